/*
 * Turns mouse swipes into torque on a SpinnerHandler on the same object and adds the turns it
 * makes to the shared GameManager. Each frame adds the spinner's turns to currentSpin, and each
 * released swipe spends one of the swipe limit. Once no swipes remain and the spinner has nearly
 * stopped, the result shows: once in mode 1, otherwise once per player over two turns, with the
 * limit restored between them.
 */
using UnityEngine;

public class SwipeHandler : MonoBehaviour
{
    SpinnerHandler spinnerHandler;
    Vector3 swipeStartPos;
    /// <summary>
    /// Kept from Start so that the second player's turn begins with the same number of swipes.
    /// </summary>
    int swipeLimitAtStart;
    int playerNo = 1;
    bool isSpinOver;

    // Use this for initialization
    void Start()
    {
        spinnerHandler = GetComponent<SpinnerHandler>();
        swipeLimitAtStart = GameManager.instance.swipeLimit;
        GameManager.instance.UpdateSwipeLimit();
    }

    // Update is called once per frame
    void Update()
    {
        if (isSpinOver)
            return;

        float spinSpeed = Mathf.Abs(spinnerHandler._rigid.angularVelocity);
        // angularVelocity is in degrees per second, so 720 over a 0.5 s frame adds one turn.
        GameManager.instance.currentSpin += spinSpeed * Time.deltaTime / 360f;
        GameManager.instance.UpdateSpins();

        if (GameManager.instance.swipeLimit <= 0 && spinSpeed < 1f)
        {
            OnSpinnerStopped();
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            swipeStartPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0) && GameManager.instance.swipeLimit > 0)
        {
            float swipeLength = (Input.mousePosition - swipeStartPos).magnitude;
            // A leftward swipe gives a negative length, which spins the spinner the other way.
            if (Input.mousePosition.x < swipeStartPos.x)
                swipeLength = -swipeLength;
            spinnerHandler.AddForce(swipeLength * GameData.GetSwipeSpeed() / 1000f);
            GameManager.instance.swipeLimit--;
            GameManager.instance.UpdateSwipeLimit();
        }
    }

    void OnSpinnerStopped()
    {
        if (GameData.GetMode() == 1)
        {
            isSpinOver = true;
            GameManager.instance.ShowResult();
        }
        else if (playerNo == 1)
        {
            GameManager.instance.ShowResult((int)GameManager.instance.currentSpin, 1);
            playerNo = 2;
            GameManager.instance.currentSpin = 0;
            GameManager.instance.swipeLimit = swipeLimitAtStart;
            GameManager.instance.UpdateSwipeLimit();
        }
        else
        {
            isSpinOver = true;
            GameManager.instance.ShowResult((int)GameManager.instance.currentSpin, 2);
        }
    }
}
