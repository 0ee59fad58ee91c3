/*
 * Shows either a play button or a lock button with its price for spinnerNo, and forwards play and
 * buy presses to the shared Menu instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinnerButtons : MonoBehaviour {
    public GameObject playBtn;
    public GameObject lockBtn;
    public int spinnerNo;
    public Text priceTextLock;
    // Use this for initialization
    void Awake()
    {

    }


	void Start () {
        Invoke("CheckLocks", 1);
    }

    /// <summary>
    /// Hides both buttons first and then shows exactly one; Menu.BuySpin calls this on every
    /// instance after an unlock.
    /// </summary>
    public void CheckLocks()
    {
        Debug.Log(gameObject.name);
        Debug.Log("What is the prices" + Menu.spinnerPrice[spinnerNo]
            + "Spinner Value");

        priceTextLock.text = "" + Menu.spinnerPrice[spinnerNo];

        playBtn.SetActive(false);
        lockBtn.SetActive(false);
        if (!GameData.IsSpinnerUnlock(spinnerNo))
        {
            lockBtn.SetActive(true);
        }
        else
        {
            playBtn.SetActive(true);
        }
    }

    public void OnGo()
    {
        Menu.instance.OnGo(spinnerNo);
    }

    public void OnBuy()
    {
        Menu.instance.BuySpin();
    }
}
