/*
 * Deactivates its own GameObject whenever OnStop is called.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{

    public void OnStop()
    {
        gameObject.SetActive(false);
    }
}
