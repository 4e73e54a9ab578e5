/*
 * Deactivates the GameObject this component sits on whenever DisableObject is invoked.
 */
using UnityEngine;

public class AnimationEndE : MonoBehaviour
{
    public void DisableObject()
    {
        this.gameObject.SetActive(false);
    }
}
