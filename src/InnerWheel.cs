/*
 * OnXAnimComplete passes GameController's power spin value and mode to the parent's
 * Wheel.ShowPowerModeOnSpin.
 */
using Aptitude;
using UnityEngine;

public class InnerWheel : MonoBehaviour
{
    public InnerWheel()
    {

    }

    void OnXAnimComplete()
    {
        GameController gc = GameController.Instance;

        ((Wheel)transform.parent.GetComponent(typeof(Wheel))).ShowPowerModeOnSpin(gc.powerSpinValue, gc.powerSpinMode);
    }
}
