/*
 * When its animation step ends, passes the controller's power-spin mode and value to the WheelJJ
 * on the parent transform, which must have one.
 */
using UnityEngine;

public class InnerJJ : MonoBehaviour
{
    void OnXAnimComplete()
    {
        Aptitude.GameController gameController = Aptitude.GameController.Instance;

        transform.parent.GetComponent<WheelJJ>().ShowPowerModeOnSpin(gameController.powerSpinMode, gameController.powerSpinValue);
    }
}
