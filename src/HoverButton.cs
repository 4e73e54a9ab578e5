using Aptitude;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Chip button for every timed game; UIManager.Instance.gameType picks the hover, click and
/// highlight behaviour, so one prefab serves all tables. Game types not listed in a switch get no
/// effect for that event.
/// </summary>
public class HoverButton:HandCursorButton, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public int chips; // Index or amount of the chip

    public bool selected { get; set; }

    public Transform dummyChipHighliht;

    void Start()
    {
    }

    void Update()
    {

        // Runs every frame so the shared highlight follows the selected chip's local position even
        // if the chip layout moves. Only one chip should have selected set, otherwise the last one
        // updated each frame wins.
        switch(UIManager.Instance.gameType)
        {
            case UIManager.GameType.DOUBLE_CHANCE:

                // If this chip is selected, highlight it
                if(selected)
                {
                    // GameDC keeps its highlight as a GameObject, so its transform is reached
                    // explicitly; the other games hold a Transform directly.
                    UIManager.Instance.game.GetComponent<GameDC>().chipHighLight.transform.localPosition = transform.localPosition;
                }
                break;

            case UIManager.GameType.GameJJ1:

                // If this chip is selected, highlight it
                if(selected)
                {
                    UIManager.Instance.game.GetComponent<GameJoker>().chipHighlight.localPosition = transform.localPosition;
                }
                break;

            case UIManager.GameType.Game16C:

                // If this chip is selected, highlight it
                if(selected)
                {
                    UIManager.Instance.game.GetComponent<GameJoker16C>().chipHighlight.localPosition = transform.localPosition;
                }
                break;

            case UIManager.GameType.Game52C:

                // If this chip is selected, highlight it
                if(selected)
                {
                    UIManager.Instance.game.GetComponent<Game52C>().chipHighlight.localPosition = transform.localPosition;
                }
                break;

            case UIManager.GameType.RT1:

                // If this chip is selected, highlight it
                if(selected)
                {
                    UIManager.Instance.game.GetComponent<GameR>().chipHightLight.localPosition = transform.localPosition;
                }
                break;
        }
    }

    /// <summary>
    /// When our mouse pointer enters this chip, trigger animations
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        switch(UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                // For TC1 the hover size of 1.2 matches the selected size, so a hovered chip looks
                // picked until the pointer leaves.
                base.OnPointerEnter(eventData);

                transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;

            case UIManager.GameType.RT1:

                // Highlights this chip
                base.OnPointerEnter(eventData);

                // RT1 keeps chips at 1 on hover; the check leaves a selected chip's scale
                // untouched.
                if(!selected)
                {
                    // On hover, scale it only upon hover if it's not selected
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }

                break;
        }
    }

    /// <summary>
    /// When our mouse points on this chip or tap the chip
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // The base call runs for every mouse button; only the left button changes the selection.
        base.OnPointerClick(eventData);

        // Take care only of the left-click
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            // Loads the selected chip information
            SelectChip(chips);
        }
    }

    /// <summary>
    /// When our mouse pointer exits this chip, reset animation
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerExit(PointerEventData eventData)
    {
        // A selected chip keeps its enlarged scale and highlight after the pointer leaves, so only
        // unselected chips reset.
        if(!selected)
        {
            base.OnPointerExit(eventData);

            // Return to normal scale
            transform.localScale = new Vector3(1f, 1f, 1f);

            // Hide the dummy highlights
            if(dummyChipHighliht)
                dummyChipHighliht.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Order in each branch matters: all siblings are reset before this chip is marked, otherwise
    /// the loop would clear this chip's own selected flag and scale.
    /// </summary>
    public void SelectChip(int chip)
    {
        // Set the chip and animation of the selected chip
        switch(UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS_TC);

                // Reset all chips
                int hack = transform.parent.childCount;
                // TC1 assumes every sibling has a HoverButton; a sibling without one throws here,
                // unlike the other branches, which check first.
                for(int i = 0; i < hack; i++)
                {
                    transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                    transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                }

                // Set the chip
                GameController.Instance.curChip = chip;

                // Positive feedback on selected
                transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                selected = true;

                break;

            // DOUBLE_CHANCE snaps the highlight to world position here, while Update keeps
            // matching local position each frame afterwards.
            case UIManager.GameType.DOUBLE_CHANCE:
                
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS_DC);

                // Reset all chips
                hack = transform.parent.childCount;
                for(int i = 0; i < hack; i++)
                {
                    transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                    if(transform.parent.GetChild(i).GetComponent<HoverButton>())
                        transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                }

                // Set the chip
                GameController.Instance.curChip = chip;

                // Positive feedback on selected
                transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                selected = true;

                // Highlight the selected chip
                UIManager.Instance.game.GetComponent<GameDC>().chipHighLight.SetActive(true);
                UIManager.Instance.game.GetComponent<GameDC>().chipHighLight.transform.position = transform.position;
                break;

            // This 0.95 scale is overwritten by the reset loop and then by 1.2, so the chip ends
            // at 1.2.
            case UIManager.GameType.GameS2W:

                // Smaller than others
                transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);

                // With bets already on seats, picking a chip also enables the remove button.
                if(GameController.Instance.seatBetDict.Count > 0)
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
                }

                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS_SW);

                // Reset all chips
                hack = transform.parent.childCount;
                for(int i = 0; i < hack; i++)
                {
                    transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                    if(transform.parent.GetChild(i).GetComponent<HoverButton>())
                        transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                }

                // Set the chip
                GameController.Instance.curChip = chip;

                // Positive feedback on selected
                transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                selected = true;
                break;

            case UIManager.GameType.GameJJ1:
                
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS_JJ);

                // Reset all chips
                hack = transform.parent.childCount;
                for(int i = 0; i < hack; i++)
                {
                    transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                    if(transform.parent.GetChild(i).GetComponent<HoverButton>())
                        transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                }

                // Set the chip
                GameController.Instance.curChip = chip;

                // Positive feedback on selected
                transform.localScale = new Vector3(1f, 1f, 1f);
                selected = true;
                break;

            // Both card games share the Jeeto Joker chip sound and leave the chip at scale 1;
            // their highlight is moved in Update.
            case UIManager.GameType.Game16C:
            case UIManager.GameType.Game52C:
                
                AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS_JJ);

                // Reset all chips
                hack = transform.parent.childCount;
                for(int i = 0; i < hack; i++)
                {
                    transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);
                    if(transform.parent.GetChild(i).GetComponent<HoverButton>())
                        transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                }

                // Set the chip
                GameController.Instance.curChip = chip;

                // Positive feedback on selected
                transform.localScale = new Vector3(1f, 1f, 1f);
                selected = true;

                break;

            // Every RT1 chip needs at least two children: child 0 is the spinning ring and child 1
            // a second highlight. A chip with fewer children throws here.
            case UIManager.GameType.RT1:

                // Reset all chips
                hack = transform.parent.childCount;
                for(int i = 0; i < hack; i++)
                {
                    transform.parent.GetChild(i).transform.localScale = new Vector3(1f, 1f, 1f);

                    if(transform.parent.GetChild(i).GetComponent<HoverButton>())
                    {
                        transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;

                        // The tween is cancelled before the ring is hidden, so a deselected chip
                        // does not keep looping rotations in the background.
                        LeanTween.cancel(transform.parent.GetChild(i).GetChild(0).gameObject);
                        transform.parent.GetChild(i).GetChild(0).gameObject.SetActive(false);

                        transform.parent.GetChild(i).GetChild(0).rotation = Quaternion.identity;
                        transform.parent.GetChild(i).GetChild(1).gameObject.SetActive(false);
                    }
                }

                // Set the chip
                GameController.Instance.curChip = chip;
                // For RT1 no sound plays on selection.
                selected = true;

                //Highlight the chip
                transform.localScale = new Vector3(1f, 1f, 1f);
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(true);

                // Rotate always
                LeanTween.rotateAround(transform.GetChild(0).gameObject, Vector3.back, 360f, 4f).setLoopClamp();

                // The table moves its own highlight to this chip; Update then keeps it on the
                // chip's local position.
                UIManager.Instance.game.GetComponent<GameR>().SetChipHighLightPos(transform);
                break;
        }
    }
}
