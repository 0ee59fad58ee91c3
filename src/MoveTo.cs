/*
 * Tweens this object over one second to moveToObj's local x and y when it starts, and again
 * whenever test is ticked; the flag is cleared so each tick causes one move.
 */
using UnityEngine;

public class MoveTo : MonoBehaviour {
    public Transform moveToObj;

    public iTween.EaseType type;
    public bool test;
    void Start()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", moveToObj.transform.localPosition.x, "y", moveToObj.transform.localPosition.y, "islocal", true, "time", 1, "delay", 0, "easetype", type));
    }

    void Update()
    {
        if(test)
        {
            test = false;
            iTween.MoveTo(gameObject, iTween.Hash("x", moveToObj.transform.localPosition.x, "y", moveToObj.transform.localPosition.y, "islocal", true, "time", 1, "delay", 0, "easetype", type));
        }
    }
}
