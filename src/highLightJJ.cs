/*
 * Marks a winning result on the board with a frame animation, an inner suit image, an outer value
 * image or text, and a diamond animation that depends on the game type. ShowHighlight decodes the
 * winning card string and fills the highlights, PlayHighlightAnim starts the animations, and Reset
 * and EnableFrame hide them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighLightJJ : MonoBehaviour
{
    public GameObject frame;

    Animator animator;
    public GameObject HighLightBG;

    public Animator diamondAnim;
    public GameObject outerHighlight;
    public GameObject innerHighlight;

    void Start()
    {
        animator = frame.GetComponent<Animator>();

        // diamondAnim is optional here, but PlayHighlightAnim uses it for GameJJ1 and Game52C.
        if (diamondAnim)
            diamondAnim.gameObject.SetActive(false);
    }

    public void Reset()
    {
        frame.SetActive(false);
        outerHighlight.SetActive(false);
        innerHighlight.SetActive(false);
    }

    public void PlayHighlightAnim()
    {
        // Game52C replays the diamond clip and GameJJ1 shows the diamond for 3 s; Game16C shows no
        // diamond.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.Game52C:
                diamondAnim.Play("diamondAnim");
                break;
            case UIManager.GameType.GameJJ1:
                diamondAnim.gameObject.SetActive(true);
                Invoke("HideHighlight", 3f);
                break;
        }

        // The frame Animator is fetched again and restarted at normal speed from FrameAnim with no
        // blend.
        animator = frame.GetComponent<Animator>();
        animator.enabled = true;
        animator.speed = 1;
        animator.CrossFade("FrameAnim", 0);
    }

    public void ShowHighlight(int index, string winNum)
    {
        frame.SetActive(true); ;
        Sprite cardSuit = null;
        Sprite cardValue = null;
        string cardValueTxt = string.Empty;

        // For GameJJ1 and Game16C the first digit is the value index and the second the suit
        // index, so 25 gives value 2, suit 5. Game52C reverses this and allows a two-digit value:
        // 312 gives suit 3, value 12. A non-digit makes int.Parse throw.
        int value = int.Parse(winNum.Substring(0, 1));
        int suit = int.Parse(winNum.Substring(1, 1));

        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ1:
                cardValue = UIManager.Instance.game.GetComponent<GameJoker>().CardValueI[value];
                cardSuit = UIManager.Instance.game.GetComponent<GameJoker>().CardSuiteI[suit];
                break;
            case UIManager.GameType.Game16C:
                cardValue = UIManager.Instance.game.GetComponent<GameJoker16C>().CardValueI[value];
                cardSuit = UIManager.Instance.game.GetComponent<GameJoker16C>().CardSuiteI[suit];
                break;
            case UIManager.GameType.Game52C:
                suit = int.Parse(winNum.Substring(0, 1));
                value = int.Parse(winNum.Substring(1, 1));
                if (winNum.Length == 3)
                    value = int.Parse(winNum.Substring(1, 2));

                cardValueTxt = UIManager.Instance.game.GetComponent<Game52C>().CardValueI[value];
                cardSuit = UIManager.Instance.game.GetComponent<Game52C>().CardSuiteI[suit];
                break;
        }

        // Index 0 shows the suit on the inner highlight and 1 the value on the outer one, as text
        // for Game52C and a sprite otherwise; any other index shows only the frame.
        switch (index)
        {
            case 0: //inner
                innerHighlight.SetActive(true);
                innerHighlight.transform.GetChild(0).GetComponent<Image>().sprite = cardSuit;
                break;
            case 1: //outer
                outerHighlight.SetActive(true);
                switch (UIManager.Instance.gameType)
                {
                    case UIManager.GameType.Game52C:
                        outerHighlight.transform.GetChild(0).GetComponent<Text>().text = cardValueTxt;
                        break;
                    default:
                        outerHighlight.transform.GetChild(0).GetComponent<Image>().sprite = cardValue;
                        break;
                }
                break;
        }
    }

    void HideHighlight()
    {
        diamondAnim.gameObject.SetActive(false);
    }

    internal void EnableFrame(bool v)
    {
        frame.SetActive(v);

        // Showing the frame schedules DisableFrame to hide it again after 5 s.
        if(v)
            Invoke("DisableFrame", 5f);
    }

    void DisableFrame()
    {
        EnableFrame(false);
    }
}
