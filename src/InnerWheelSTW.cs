/*
 * Passes the controller's current power-spin value and mode to the WheelSTW on this object's
 * grandparent, which must exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class InnerWheelSTW : MonoBehaviour {

    void OnXAnimComplete()
	{
		Aptitude.GameController gameController = Aptitude.GameController.Instance;
        transform.parent.parent.GetComponent<WheelSTW>().ShowPowerModeOnSpin(gameController.powerSpinValue, gameController.powerSpinMode);
	}

}
