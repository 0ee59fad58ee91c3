using UnityEngine;

public class PlayerCam : MonoBehaviour {
    Vector3 currentPosition;
	// Use this for initialization
	void Start () {
        currentPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	    if(GameManager.instance.currentSpinner)
        {
            // Each frame closes deltaTime*2 of the remaining gap, about 3.3% at 60 fps.
            transform.localPosition = Vector3.Lerp(transform.localPosition, GameManager.instance.currentSpinner.transform.localPosition, Time.deltaTime * 2);
        }
	}
}
