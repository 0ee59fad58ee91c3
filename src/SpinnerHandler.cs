/*
 * Applies the selected spinner's stored upgrades to its Rigidbody2D: the speed level sets the
 * torque multiplier (15 at level 1, plus 2 per level), and the grease level lowers angular drag.
 */
using UnityEngine;
using System.Collections;

public class SpinnerHandler : MonoBehaviour {

    [HideInInspector]
    public Rigidbody2D _rigid;

    float extraSpeed = 15;
	// Use this for initialization
	void Start () {
        _rigid = GetComponent<Rigidbody2D>();
        AddUpgradeSpeed();
        AddUpgradeGrease();
	}

    public void AddForce(float value)
    {
        _rigid.AddTorque(value * extraSpeed, ForceMode2D.Force);
    }

    public void AddUpgradeSpeed()
    {
        extraSpeed = 15 + (GameData.GetCurrentSpinnerSpeed(GameData.GetSelectedSpinnerNo()) - 1) * 2;
    }

    public void AddUpgradeGrease()
    {
        if (!_rigid)
            return;

        // Drag drops 0.002 per level above 1, so level 11 gives 0.28; a result at or below zero
        // becomes 0.1.
        _rigid.angularDrag = .3f - ((GameData.GetCurrentSpinnerGrease(GameData.GetSelectedSpinnerNo()) -1) * 2 * 0.001f);
        if (_rigid.angularDrag <= 0)
        {
            _rigid.angularDrag = 0.1f;
        }
    }

    IEnumerator AddForce()
    {
        for(int i =0;i<5;i++)
        {
            yield return new WaitForSeconds(.35f);
            _rigid.AddTorque(500, ForceMode2D.Force);
        }
    }
}
