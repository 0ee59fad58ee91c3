using UnityEngine;

public class FilledAnimator : MonoBehaviour
{
    bool isBottom;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void SwitchOrigin()
    {
        // Each call flips the fill direction, so two calls restore the original.
        this.GetComponent<UnityEngine.UI.Image>().fillClockwise = !this.GetComponent<UnityEngine.UI.Image>().fillClockwise;

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
