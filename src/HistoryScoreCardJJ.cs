/*
 * Hides this score card and turns the scoreCard1 Animator and its Image back on in one call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryScoreCardJJ : MonoBehaviour
{
    public Animator scoreCard1;

    public void DisableObject()
    {
        scoreCard1.enabled = true;
        scoreCard1.GetComponent<Image>().enabled = true;
        gameObject.SetActive(false);
    }
}
