/*
 * Turns a UI element into a roulette bet target. Hovering lights up the linked buttons and shows a
 * split label. A left click sends a group bet for this object's name to GameController, and a
 * right click undoes every bet on it. Each instance owns one chip object, chipV, built from
 * UIManager's prefab, which valueUpdates draws with the running total. betHistory keeps each
 * increase and lastBet keeps the total, so OnUndo can remove the latest increase and Undo can
 * remove all of them. Start must run before the pointer handlers, because it caches gameController
 * and creates betHistory.
 */
using Aptitude;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonConnecter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// When true, this element's Image stays hidden and is shown only while the pointer is over it.
    /// </summary>
    public bool isButtonGroup;
    [Header("Buttons")]
    public string[] ConnectButtons;

    [Space]
    private GameController gameController;
    public GameObject chipV;
    public GroupBetType _groupBetTypes;
    public int ChipValue
    {
        get; set;
    }

    /// <summary>
    /// Total last drawn on the chip. After each non-undo valueUpdates it equals the sum of
    /// betHistory, because every stored entry is the new total minus this value.
    /// </summary>
    private int lastBet;
    /// <summary>
    /// One entry per bet increase, oldest first. For example, totals of 10 then 30 store 10 and 20.
    /// It is null until Start runs.
    /// </summary>
    public LinkedList<int> betHistory
    {
        get; set;
    }
    
    //handles bet 
    public string seat;

    #region unity Methods
    void Start()
    {
        // Setting seat here means a renamed object must be renamed before Start runs.
        seat = name;
        gameController = GameController.Instance;
        betHistory = new LinkedList<int>();

        // disable chip value visual
        if (UIManager.Instance && UIManager.Instance.game)
        {
            // The chip is first parented to this button, so a local position of zero puts it at
            // the button's centre. SetParent keeps world position by default, so after it is moved
            // under the shared buttonContainer it stays over this button.
            chipV = Instantiate(UIManager.Instance.betChipPrefab);
            chipV.name = name + "CV";
            chipV.transform.SetParent(transform);
            chipV.transform.SetAsLastSibling();
            chipV.transform.localScale = new Vector3(1f, 1f, 1f);
            chipV.transform.localPosition = new Vector3(0, 0, 0);
            chipV.SetActive(false);
            chipV.transform.GetComponent<BetChip>().seat = false;
            chipV.transform.GetComponent<BetChip>().seatNo = seat;
            chipV.transform.SetParent(UIManager.Instance.buttonContainer.transform);
        }

        // disable visuals
        if (isButtonGroup)
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            // Alpha zero keeps the Image component on but invisible. Group buttons instead switch
            // the Image off until hovered.
            GetComponent<Image>().color = new Color(255, 255, 255, 0);
        }
       
    }
    #endregion  // unity Methods

    #region IPointerEnterHandler
    public void OnPointerEnter(PointerEventData eventData)
    {
        // default bet value visual
        if (chipV)
        {
            // An existing chip that is already showing gets its undo prompt. A missing chip is
            // built here, as long as UIManager exists.
            if (chipV.activeSelf)
            {
                chipV.GetComponent<BetChip>().ShowUndo();
            }
        }
        else if (UIManager.Instance)
        {
            updateChipV();
        }

        // null UIManager
        if (UIManager.Instance == null)
            return;

        // group button visual
        for (int i = 0; i < ConnectButtons.Length; i++)
        {
            // Each linked name points at a child whose parent's Image and second child (index 1)
            // form the highlight.
            GameObject.Find(ConnectButtons[i]).transform.parent.GetComponent<Image>().enabled = true;
            GameObject.Find(ConnectButtons[i]).transform.parent.GetChild(1).gameObject.SetActive(true);
        }
        
        // chipV is not null here: the block above builds it whenever UIManager.Instance exists,
        // and the method has already returned otherwise.
        chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.gameObject.SetActive(true);

        // The number of linked buttons picks the label. For example, 4 names give Corner4. Counts
        // not listed, such as 1, leave the current label unchanged.
        switch (ConnectButtons.Length)
        {
            case 2:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Split2);
                break;

            case 3:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Street3);
                break;

            case 4:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Corner4);
                break;

            case 5:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.TopLine5);
                break;

            case 6:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Line6);
                break;

            case 12:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Split12);
                break;

            case 18:
                UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Split18);
                break;
        }

        // enable if group button
        if (isButtonGroup)
        {
            GetComponent<Image>().enabled = true;
        }
    }
    #endregion  //IPointerEnterHandler

    #region IPointerExitHandler
    public void OnPointerExit(PointerEventData eventData)
    {
        // null UIManager
        if (UIManager.Instance == null)
            return;
        // Blanks the label set on enter, then reverses each highlight that OnPointerEnter turned
        // on.
        UIManager.Instance.SplitIndicatorTxtUpdate(string.Empty);
        for (int i = 0; i < ConnectButtons.Length; i++)
        {
            GameObject.Find(ConnectButtons[i]).transform.parent.GetComponent<Image>().enabled = false;
            GameObject.Find(ConnectButtons[i]).transform.parent.GetChild(1).gameObject.SetActive(false);
        }

        chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.gameObject.SetActive(false);

        // disable if group button
        if (isButtonGroup)
        {
            GetComponent<Image>().enabled = false;
        }
    }
    #endregion

    #region IPointerClickHandler
    public void OnPointerClick(PointerEventData eventData)
    {
        // Right click removes every bet on this target and left click adds one. Other buttons are
        // ignored.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            Undo();
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            ClickBtn();
        }
    }
    #endregion  //IPointerClickHandler

    #region ButtonConnecter Methods

    /// <summary>
    /// Builds the chip the same way Start does. Assigning transform.parent keeps world position, so
    /// the chip ends up under buttonContainer at this button's place.
    /// </summary>
    void updateChipV()
    {
        chipV = Instantiate(UIManager.Instance.betChipPrefab);
        chipV.name = name + "CV";
        chipV.transform.parent = transform;
        chipV.transform.SetAsLastSibling();
        chipV.transform.localScale = new Vector3(1f, 1f, 1f);
        chipV.transform.localPosition = new Vector3(0, 0, 0);
        chipV.SetActive(false);
        chipV.transform.GetComponent<BetChip>().seat = false;
        chipV.transform.GetComponent<BetChip>().seatNo = seat;
        chipV.transform.parent = UIManager.Instance.buttonContainer.transform;
    }
    void ClickBtn()
    {
        // The object's name goes in as both arguments. Errors come back through OnError.
        gameController.SendGroupBetRequest(gameObject.name, gameObject.name,OnError);
    }

    void OnError(Exception e)
    {
        // Any exception other than the two handled ones leaves message empty, so the status text
        // is blanked.
        string message = string.Empty;

        if (e is NotEnoughCoinsException)
        {
            message = Constants.NOT_ENOUGH_POINTS;
        }
        else if (e is MaxLimitReachedException)
        {
            message = Constants.MAX_LIMIT_REACHED;
        }

        UIManager.Instance.UpdateStatusMsg(message);
    }

    public void clear()
    {
        // Removes this target's entry and hides the chip's value texts. If no chip exists yet, one
        // is built instead. DOUBLE and CLEAR are switched off only when no seat or group bets
        // remain at all.
        gameController.groupBetDict.Remove(name);
        ChipValue = 0;
        if (chipV)
        {
            chipV.SetActive(false);

            chipV.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

            if (chipV.GetComponent<BetChip>().chipHighLightTxt)
            {
                chipV.GetComponent<BetChip>().chipHighLightTxt.text = string.Empty;
            }
        }
        else
        {
            updateChipV();
        }

        // clear ui buttons
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        }

        betHistory.Clear();
        lastBet = 0;
    }
    public void Undo()
    {
        // Sums every stored increase. For example, history 10 and 20 gives count 30; lastBet 30
        // becomes 0, in-play drops by 30 and balance rises by 30.
        int count = 0;
        foreach (var lastValue in betHistory)
        {
            count = count + lastValue;
        }
        lastBet = lastBet - count;
        // With undo set, valueUpdates adds no history entry. A count of 0 sends it straight to
        // clear. clear then runs regardless.
        valueUpdates(count, true);
        clear();
        gameController.inPlay = gameController.inPlay - count;
        gameController.balance = gameController.balance + count;

        UIManager.Instance.UpdateBalance(gameController.balance);
        UIManager.Instance.UpdateInPlayChips(gameController.inPlay.ToString());
    }

    /// <summary>
    /// chip is the total to draw after the undo. betHistory must hold at least one entry, because
    /// LinkedList.RemoveLast throws InvalidOperationException on an empty list.
    /// </summary>
    public void OnUndo(int chip)
    {
        int lastBetvalue = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet = lastBet - lastBetvalue;
        valueUpdates(chip, true);

        // Once the last increase is gone, the target is reset and its dictionary entry removed.
        if (betHistory.Count <= 0)
        {
            clear();
            gameController.groupBetDict.Remove(gameObject.name);
        }
    }

    /// <summary>
    /// chip is the new total on this target, not the size of one click. For example, lastBet 10 and
    /// chip 30 store 20 and set lastBet to 30. Undo redraws without recording, initBet draws
    /// without touching the play buttons, and a total of 0 or less clears the target.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false, bool initBet = false)
    {
        if (chip > 0)
        {
            if (!undo)
            {
                int value = chip - lastBet;
                betHistory.AddLast(value);
                lastBet = chip;
            }
            // No chip exists when Start ran without UIManager.game, so one is built before it is
            // drawn.
            if (!chipV)
            {
                updateChipV();
            }
            // The chip sprite comes from the selector whose chip value equals
            // gameController.curChip. If several match, the last one wins. If none match, the
            // sprite is left as it was.
            for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().selectedChip.Length; i++)
            {
                if (gameController.curChip == UIManager.Instance.game.GetComponent<GameR>().selectedChip[i].GetComponent<HoverButton>().chips)
                {
                    chipV.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameR>().selectChipsSprites[i];
                }
            }

            // high light chip value visual if last bet is greater than 0
            for (int i = 0; i < ConnectButtons.Length; i++)
            {
                // Runs once for each linked name, but only activates the highlight when lastBet is
                // above 0. With no linked names it does nothing.
                if (lastBet > 0)
                {
                    chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.gameObject.SetActive(true);
                }
            }
            chipV.SetActive(true);
            chipV.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            if (lastBet > 0)
                chipV.GetComponent<BetChip>().EnableChipHighlightValue();
            chipV.GetComponent<BetChip>().chipHighLightTxt.text = chip.ToString();
            // enable ui buttons
            if (!initBet)
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }
        }
        else
        {
            clear();
        }
    }

    /// <summary>
    /// Numbered values 0 to 13 that can be assigned to _groupBetTypes.
    /// </summary>
    public enum GroupBetType
    {
        Connecter = 0,
        R1 = 1,
        R2 = 2,
        R3 = 3,
        C1 = 4,
        C2 = 5,
        C3 = 6,
        FH = 7,
        SH = 8,
        EVEN = 9,
        ODD = 10,
        RED = 11,
        BLACK = 12,
        BetButton = 13
    }
    #endregion  //ButtonConnecter Methods



    private void OnDestroy()
    {
        // betHistory is still null when the object is destroyed before Start, hence the check. The
        // instance is always removed from GameManager.clearBtnCR.
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearBtnCR.Remove(this);
    }
}
