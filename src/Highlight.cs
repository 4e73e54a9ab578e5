/*
 * Shows and clears a seat's highlight layers. Reset empties the outer, mid and inner highlight
 * texts and hides them along with the frame and this object. Play and Stop switch the animated
 * effect: the frame's first child in TC1, the wheel's centre animator in Double Chance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Highlight : MonoBehaviour
{
    public GameObject outerHighlight;
    public GameObject midHighlight;
    public GameObject innerHighlight;
    public GameObject frame;

    private Animator animator = null;
    public Sprite frameImage;
    public GameObject HighLightBG = null;

    // Use this for initialization
    void Start()
    {
        // The frame animator, which Reset hides; in Double Chance StopHighlightAnim drives the
        // wheel's centre animator through a local of its own, so this one stays the frame's.
        animator = this.frame.GetComponent<Animator>();
        // Needs UIManager.Instance, and in Double Chance the wheel with its WheelDC, to be ready
        // when this starts.
        StopHighlightAnim();
    }

    /// <summary>
    /// Each highlight layer needs a Text as its first child.
    /// </summary>
    public void Reset()
    {
        outerHighlight.SetActive(false);
        outerHighlight.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

        midHighlight.SetActive(false);
        midHighlight.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

        innerHighlight.SetActive(false);
        innerHighlight.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

        frame.SetActive(false);
        this.gameObject.SetActive(false);

        // animator is null until Start has run, so a Reset before that skips this step.
        if (animator != null)
        {
            animator.gameObject.SetActive(false);
        }
    }

    public void PlayHighlightAnim()
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                this.frame.transform.GetChild(0).gameObject.SetActive(true);
                break;

            // Double Chance has nothing to start here.
            case UIManager.GameType.DOUBLE_CHANCE:
                break;
        }
    }

    public void StopHighlightAnim()
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.DOUBLE_CHANCE:
                Animator animator = UIManager.Instance.wheel.GetComponent<WheelDC>().centerWheel.GetComponent<Animator>();

                animator.speed = 1f;
                if (!UIManager.Instance.wheel.GetComponent<WheelDC>().firstRun)
                {
                    // A cross-fade of duration 0 jumps at normal speed straight to centreWheelAnim
                    // once firstRun is false, and to DoubleChance while it is true.
                    animator.CrossFade("centreWheelAnim", 0);
                }
                else
                {
                    animator.CrossFade("DoubleChance", 0);
                }

            break;
            case UIManager.GameType.TC1:
                this.frame.transform.GetChild(0).gameObject.SetActive(false);
                break;
        }
    }
}
