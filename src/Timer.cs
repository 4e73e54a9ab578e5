/*
 * Finds the scene's Timer lazily and shows a countdown as the fill of its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    private static Timer timer;

    public static Timer Instance
    {
        get
        {
            if (timer == null)
            {

                timer = FindObjectOfType<Timer>();
            }

            return timer;
        }
    }

    public void updateImageTimer(int timer)
    {
        // Fill runs from empty at 160 to full at 0. Example: 40 gives 120 / 160 = 0.75.
        float current = 160-timer ;
        gameObject.GetComponent<Image>().fillAmount = current / 160.0f;
    }

}
