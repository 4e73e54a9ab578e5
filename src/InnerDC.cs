/*
 * Passes a completion callback on to the parent WheelDC, handing over GameController's current
 * power-spin value and mode.
 */
using UnityEngine;
using Aptitude;

public class InnerDC : MonoBehaviour {

	private void OnXAnimComplete()
	{
		var controller = GameController.Instance;
		this.transform.parent.GetComponent<WheelDC>().ShowPowerModeOnSpin(controller.powerSpinValue, controller.powerSpinMode);
	}
}
