/*
 * Drives one clickable bet slot on a betting board in three layouts chosen by
 * UIManager.Instance.gameType: TC1, DOUBLE_CHANCE and GameS2W. A click reaches numberSelection,
 * which asks the shared GameController to place a bet named after this slot and routes failures to
 * OnError. valueUpdates takes the slot's new total, redraws the label or chip stack, and records
 * the increase in betHistory. Right click and OnUndo walk that history backwards, and clear resets
 * the slot and removes it from the controller's seatBetDict. The hover handlers and
 * RefreshSuggestionBox keep a shared info panel showing the stake and possible win for the hovered
 * slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The GameObject name is the slot number. Its length of 1, 2 or 3 characters selects the font
/// sizes, which shared panel and error box are used, and the price read from betPriceMap.
/// </summary>
public class UISetup : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Picks the red rather than the green sprite pair in changeBtnBG, clear and EnableHighlight.
    /// </summary>
    public bool redBtn;
    /// <summary>
    /// Taken from child index 2 in TC1 and DOUBLE_CHANCE only. It stays null in GameS2W, which is
    /// why OnEnable and OnDisable check it.
    /// </summary>
    Animator animator;
    /// <summary>
    /// Copied from the GameObject name in Start. It is the key into seatBetDict, and its length is
    /// the key into betPriceMap.
    /// </summary>
    [HideInInspector]
    public string seat;

    /// <summary>
    /// Running total drawn as a chip stack in GameS2W. valueUpdates sets it and clear resets it to
    /// 0.
    /// </summary>
    [HideInInspector]
    public int chipValue { get; set; }

    Aptitude.GameController gameController;

    /// <summary>
    /// Each entry is the increase between two successive totals passed to valueUpdates, oldest
    /// first. The last entry is what a right click sends and what OnUndo removes.
    /// </summary>
    public LinkedList<int> betHistory { get; set; }
    /// <summary>
    /// Set between pointer enter and exit in TC1 and DOUBLE_CHANCE. RefreshSuggestionBox only shows
    /// the panel while it is true.
    /// </summary>
    bool onMouseOver;
    /// <summary>
    /// The last total recorded in betHistory; the next increase is measured from it. clear sets it
    /// back to 0 and OnUndo lowers it.
    /// </summary>
    int lastBet = 0;

    /// <summary>
    /// Parent of the chip images that BetButtonChipUpdate and clear rebuild or remove in GameS2W.
    /// </summary>
    public GameObject ChipContainer;
    public GameObject chipImage;

    /// <summary>
    /// Scratch remainder used only by BetButtonChipUpdate.
    /// </summary>
    int temp;

    void Start()
    {
        // Unity calls OnEnable before Start, so animator is still null on the first OnEnable and
        // is not hidden then. The other methods depend on gameController and betHistory, which are
        // assigned here.
        gameController = Aptitude.GameController.Instance;
        // Registers the slot in GameManager.clearbtn; OnDestroy removes it again.
        GameManager.clearbtn.Add(this);
        seat = name;
        betHistory = new LinkedList<int>();
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                animator = transform.GetChild(2).GetComponent<Animator>();
                break;
            case UIManager.GameType.GameS2W:
                // In GameS2W child 0 starts hidden until a bet or a hover shows it.
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                break;

            case UIManager.GameType.DOUBLE_CHANCE:
                animator = transform.GetChild(2).GetComponent<Animator>();
                break;
        }
    }

    void OnEnable()
    {
        // Keeps the animator's object hidden every time the slot is enabled.
        if (animator != null)
            animator.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        if (animator != null)
            animator.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // betHistory is still null if the slot is destroyed before Start ran.
        if (betHistory != null)
        {
            betHistory.Clear();
        }
        GameManager.clearbtn.Remove(this);
    }

    /// <summary>
    /// Plays the button sound for the current layout and sends a bet request under the GameObject
    /// name. Besides the sound, the only UI change here is turning off REPEAT in GameS2W; the new
    /// total is drawn by valueUpdates.
    /// </summary>
    public void numberSelection()
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:

                // Only TC1 checks the header mute flag before playing its sound.
                if (!UIManager.Instance.header.GetComponent<Header>().muteB)
                {
                    AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
                }

                gameController.SendBetRequest(gameObject.name, new Action<Exception>(OnError));
                break;

            case UIManager.GameType.GameS2W:
                AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
                UIManager.Instance.game.GetComponent<GameSpin>().EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                gameController.SendBetRequest(gameObject.name, new Action<Exception>(OnError));
                break;

            case UIManager.GameType.DOUBLE_CHANCE:
                AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_DC);
                gameController.SendBetRequest(gameObject.name, new Action<Exception>(OnError));
                break;
        }
    }

    /// <summary>
    /// Handles failures of the bet request sent by numberSelection. Only NotEnoughCoinsException
    /// and MaxLimitReachedException set a status message; any other exception leaves statusText
    /// empty. Nothing happens when UIManager.Instance.game is null.
    /// </summary>
    public void OnError(Exception e)
    {
        string statusText = string.Empty;

        var gridContainer = UIManager.Instance.game;
        if (gridContainer != null)
        {
            if (e is NotEnoughCoinsException)
            {
                statusText = "INSUFFICIENT BALANCE";
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            else if (e is MaxLimitReachedException)
            {
                statusText = "LIMIT EXCEEDED";
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
            // Only TC1 shows the error box; the other layouts stop after the status message.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    {
                        var betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                        var insuffBalanceBox = UIManager.Instance.insuffBalanceBox;
                        Vector3 pos = new Vector3(0.5f, 0.7f, 0.0f);
                        // Three-character slots use the right-hand box and panel and place the box
                        // 0.5 units to the left instead of the right. For example, a slot at x = 2
                        // puts the box at x = 1.5 instead of 2.5.
                        if (seat.Length == 3)
                        {
                            pos = new Vector3(-0.5f, 0.7f, 0.0f);
                            insuffBalanceBox = UIManager.Instance.insuffBalanceBoxR;
                            betSlotInfoUI = UIManager.Instance.betSlotInfoRUI;
                        }

                        insuffBalanceBox.transform.position = this.transform.position + pos;
                        insuffBalanceBox.SetActive(true);
                        insuffBalanceBox.transform.GetChild(0).GetComponent<Text>().text = statusText;
                        // The info panel is hidden while the error box shows. OnPointerEnter keeps
                        // it hidden while insuffBalanceBox is active.
                        betSlotInfoUI.SetActive(false);
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// chip is the slot's new total, not the amount added. With undo set to true the slot is
    /// redrawn without adding to betHistory, which is how OnUndo calls it. A total of zero or less
    /// hands over to clear.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false)
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                {
                    // The amount and name font sizes depend on the seat length: 1 character gives
                    // 20 and 18, 2 or 3 give 16 and 15, and any other length keeps 25 and 18.
                    // Child 1 shows the amount and child 0 shows the slot name.
                    int fontSize = 25, dSize = 18;
                    if (seat.Length == 3)
                    {
                        fontSize = 16;
                        dSize = 15;
                    }
                    else if (seat.Length == 2)
                    {
                        fontSize = 16;
                        dSize = 15;
                    }
                    else if (seat.Length == 1)
                    {
                        fontSize = 20;
                        dSize = 18;
                    }

                    string temt = chip.ToString();
                    gameObject.transform.GetChild(1).GetComponent<Text>().fontSize = fontSize;
                    gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.LowerCenter;
                    gameObject.transform.GetChild(1).GetComponent<Text>().color = new Color32(114, 62, 8, 255);
                    gameObject.transform.GetChild(1).GetComponent<Text>().text = temt;
                    gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.UpperCenter;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
                    gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = dSize;
                    gameObject.transform.GetChild(0).GetComponent<Text>().fontStyle = FontStyle.Bold;
                    gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;

                    if (chip > 0)
                    {
                        if (name.Length == 3)
                        {
                            // The hundreds digit selects the tab. For example, "347" gives zeroNo
                            // 3 and the path "Panel/tab300". "047" gives 0, and the D3 format
                            // turns that into "Panel/tab000". The tab found is switched to the BET
                            // state.
                            int zeroNo = Convert.ToInt32(name) / 100;
                            var dedicatedBetSlot = UIManager.Instance.game.GetComponent<Game>().tripleBetContainer.GetComponent<tripleNumberPanelSwitch>();
                            var tabScript = dedicatedBetSlot.gameObject.transform.Find("Panel/tab" + (zeroNo * 100).ToString("D3")).GetComponent<Tab>();
                            tabScript.tabState = tripleNumberPanelSwitch.TabState.BET;
                            dedicatedBetSlot.ChangeTabSprite(zeroNo, tripleNumberPanelSwitch.TabState.BET);
                        }

                        changeBtnBG();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                        // For example, with lastBet at 10 and a new total of 30, the method
                        // appends 20 and sets lastBet to 30.
                        if (!undo)
                        {
                            int lastBet = chip - this.lastBet;
                            betHistory.AddLast(lastBet);
                            this.lastBet = chip;
                        }
                    }
                    else
                    {
                        // Also removes the seat from seatBetDict and empties its history.
                        clear();
                    }
                    // Runs after the history update or after clear, so the panel shows the latest
                    // stake from seatBetDict.
                    RefreshSuggestionBox();
                }

                break;
            case UIManager.GameType.GameS2W:
                {
                    string temt = chip.ToString();
                    // GameS2W writes the total into the first child of child 1, then redraws the
                    // chip stack from chipValue.
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = temt;

                    chipValue = chip;
                    BetButtonChipUpdate();

                    if (chip > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                        // REMOVE is enabled only in GameS2W, and clear disables it again in that
                        // layout.
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);

                        // Child 0 stays visible while the slot has a bet. OnPointerExit only hides
                        // it when seatBetDict has no entry for this slot.
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);

                        if (!undo)
                        {
                            int lastBet = chip - this.lastBet;
                            betHistory.AddLast(lastBet);
                            this.lastBet = chip;
                        }
                    }
                    else
                    {
                        clear();
                    }
                    RefreshSuggestionBox();
                }
                break;


            case UIManager.GameType.DOUBLE_CHANCE:
                {
                    int fontSize = 25, dSize = 18;
                    if (seat.Length == 3)
                    {
                        fontSize = 16;
                        dSize = 15;
                    }
                    else if (seat.Length == 2)
                    {
                        fontSize = 16;
                        dSize = 15;
                    }
                    else if (seat.Length == 1)
                    {
                        fontSize = 20;
                        dSize = 18;
                    }

                    gameObject.transform.GetChild(1).GetComponent<Text>().fontSize = fontSize;
                    // For one-character seats the amount stays at 20, and the name is enlarged to
                    // 35 further down instead of 18.
                    if (seat.Length == 1)
                    {
                        gameObject.transform.GetChild(1).GetComponent<Text>().fontSize = 20;
                    }

                    gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.LowerCenter;
                    string temt = chip.ToString();
                    gameObject.transform.GetChild(1).GetComponent<Text>().color = new Color32(114, 62, 8, 255);
                    gameObject.transform.GetChild(1).GetComponent<Text>().text = temt;
                    gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.UpperCenter;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
                    gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = dSize;
                    if (seat.Length == 1)
                    {
                        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 35;
                    }
                    gameObject.transform.GetChild(0).GetComponent<Text>().fontStyle = FontStyle.Bold;
                    gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;

                    if (chip > 0)
                    {
                        if (name.Length == 3)
                        {
                            int zeroNo = Convert.ToInt32(name) / 100;
					        tripleNumberPanelSwitch dedicatedBetSlot = new tripleNumberPanelSwitch();
					        dedicatedBetSlot = UIManager.Instance.game.GetComponent<Game>().tripleBetContainer.GetComponent<tripleNumberPanelSwitch>();
                            var tabScript = dedicatedBetSlot.gameObject.transform.Find("Panel/tab" + (zeroNo * 100).ToString("D3")).GetComponent<Tab>();
                            tabScript.tabState = tripleNumberPanelSwitch.TabState.BET;
                            dedicatedBetSlot.ChangeTabSprite(zeroNo, tripleNumberPanelSwitch.TabState.BET);
                        }

                        changeBtnBG();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                        if (!undo)
                        {
                            int lastBet = chip - this.lastBet;
                            betHistory.AddLast(lastBet);
                            this.lastBet = chip;
                        }
                    }
                    else
                    {
                        clear();
                    }
                    RefreshSuggestionBox();
                }
                break;


        }

    }

    /// <summary>
    /// Builds the GameS2W chip stack greedily, walking selectedChip from its last entry to its
    /// first. Each denomination is taken at most once, when it fits the remainder. For example,
    /// with chips 1, 5, 10 and 50 and a total of 66, the steps are 66-50=16, 16-10=6, 6-5=1 and
    /// 1-1=0, giving one image of each chip.
    /// </summary>
    void BetButtonChipUpdate()
    {
        temp = chipValue;
        int[] num = new int[UIManager.Instance.selectedChip.Length];
        for (int index = UIManager.Instance.selectedChip.Length - 1; index > -1; index--)
        {
            if (temp >= UIManager.Instance.selectedChip[index].GetComponent<HoverButton>().chips)
            {
                num[index]++;
                temp -= UIManager.Instance.selectedChip[index].GetComponent<HoverButton>().chips;
            }
        }
        // Unity's Destroy takes effect at the end of the frame, so the children stay in place
        // while this loop indexes through them.
        for (int i = 0; i < ChipContainer.transform.childCount; i++)
        {
            Destroy(ChipContainer.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < num.Length; i++)
        {
            for (int j = 0; j < num[i]; j++)
            {
                // The spawn position is overwritten on the next line. Every copy gets the local
                // position (-40, -40), so the images lie on top of each other.
                var chipv = Instantiate(chipImage, new Vector3(-50, -40, 0), Quaternion.identity, ChipContainer.transform);
                chipv.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
                chipv.transform.localPosition = new Vector3(-40, -40, 0);
            }
        }
    }

    /// <summary>
    /// Switches to the selected sprite; clear and EnableHighlight(false) switch back to the idle
    /// one.
    /// </summary>
    public void changeBtnBG()
    {
        var instance = UIManager.Instance;
        if (!redBtn)
            GetComponent<Image>().sprite = instance.greenSelectedImg;
        else
            GetComponent<Image>().sprite = instance.redSelectedImg;
    }

    /// <summary>
    /// Resets the slot to its idle state and forgets its bet locally. In TC1 and DOUBLE_CHANCE,
    /// dontChangeBg keeps the label and background as they are; GameS2W always resets its visuals.
    /// </summary>
    public void clear(bool dontChangeBg = false)
    {
        UIManager instance = UIManager.Instance;
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                {
                    int fontSize = 25;

                    if (gameObject.name.Length == 3)
                    {
                        fontSize = 18;
                    }
                    else if (gameObject.name.Length == 2)
                    {
                        fontSize = 18;
                    }
                    else if (gameObject.name.Length == 1)
                    {
                        fontSize = 25;
                    }

                    if (!dontChangeBg)
                    {
                        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;
                        gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                        gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
                        gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 255);

                        gameObject.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        if (redBtn)
                            GetComponent<Image>().sprite = instance.redImg;
                        else
                            GetComponent<Image>().sprite = instance.greenImg;
                    }
                    // The seat is removed before RefreshSuggestionBox, so the panel text shows a
                    // stake and win of 0 and is not activated.
                    gameController.seatBetDict.Remove(seat);
                    RefreshSuggestionBox();
                    betHistory.Clear();
                    lastBet = 0;
                    // The shared buttons are turned off only once no slot has a bet left.
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                }
                break;
            case UIManager.GameType.GameS2W:
                {
                    int fontSize = 25;

                    if (gameObject.name.Length == 3)
                    {
                        fontSize = 18;
                    }
                    else if (gameObject.name.Length == 2)
                    {
                        fontSize = 18;
                    }
                    else if (gameObject.name.Length == 1)
                    {
                        fontSize = 25;
                    }

                    // GameS2W hides child 0, blanks the amount and destroys the chip images before
                    // zeroing chipValue.
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
                    for (int i = 0; i < ChipContainer.transform.childCount; i++)
                    {
                        Destroy(ChipContainer.transform.GetChild(i).gameObject);
                    }
                    chipValue = 0;

                    gameController.seatBetDict.Remove(seat);
                    RefreshSuggestionBox();
                    betHistory.Clear();
                    lastBet = 0;
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                }
                break;

            case UIManager.GameType.DOUBLE_CHANCE:
            {
                if (!dontChangeBg)
                {
                    gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 20;
                    if (seat.Length == 1)
                    {
                        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 40;
                    }
                    gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
                    gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 255);

                    gameObject.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                    if (!redBtn)
                        GetComponent<Image>().sprite = instance.greenImg;
                    else
                        GetComponent<Image>().sprite = instance.redImg;
                }
                gameController.seatBetDict.Remove(seat);
                RefreshSuggestionBox();
                betHistory.Clear();
                lastBet = 0;
                if (gameController.seatBetDict.Count <= 0)
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                }
                }
                break;
        }

    }

    /// <summary>
    /// chip is the total after undoing. betHistory must not be empty, since LinkedList.RemoveLast
    /// throws InvalidOperationException on an empty list. For example, with history [10, 20] and
    /// lastBet 30, undo removes 20, sets lastBet to 10 and redraws with the given total.
    /// </summary>
    public void OnUndo(int chip)
    {
        int curBet = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        Debug.Log("OnUndo curBet: " + curBet);
        lastBet -= curBet;
        valueUpdates(chip, true);

        // Once the last entry is gone, the slot is reset. The second Remove is harmless, because
        // Dictionary.Remove just returns false for a missing key.
        if (betHistory.Count <= 0)
        {
            clear();
            gameController.seatBetDict.Remove(seat);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the right button undoes; the sound plays even when there is nothing to undo.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_TC);
            int lastByte = 0;
            // Nothing is sent when the history is empty. The amount sent is the most recent
            // increase, not the slot total.
            if (betHistory.Count > 0)
            {
                lastByte = betHistory.LastOrDefault();
                gameController.SendClearSingleBetRequest(lastByte, seat, false);
            }
        }
    }

    /// <summary>
    /// In TC1 and DOUBLE_CHANCE, fills and places the info panel for this slot; in GameS2W, only
    /// reveals child 0.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
            {
                onMouseOver = true;
                var suggestionPrice = new Vector3(0.5f, 0.7f, 0.0f);
                var betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                if (seat.Length == 3)
                {
                    betSlotInfoUI = UIManager.Instance.betSlotInfoRUI;
                    suggestionPrice = new Vector3(-0.5f, 0.7f, 0.0f);
                }

                // While the error box is up, the panel stays hidden and nothing else is updated.
                if (UIManager.Instance.insuffBalanceBox.activeSelf)
                {
                    betSlotInfoUI.SetActive(false);
                    return;
                }
                // When no price exists for this seat length, the panel is left untouched.
                // Otherwise win is stake times price; for example, a stake of 10 at price 90 shows
                // 900.
                if (gameController.betPriceMap.ContainsKey(seat.Length))
                {
                    int price = gameController.betPriceMap[seat.Length];

                    if (betSlotInfoUI == null)
                        return;
                    int value = 0;
                    bool found = false;
                    if (gameController.seatBetDict.ContainsKey(seat))
                    {
                        value = gameController.seatBetDict[seat];
                        found = true;

                    }
                    betSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = seat;
                    betSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = (value).ToString();
                    betSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (value * price).ToString();
                    // The panel is only switched on for a slot that has a bet, but it is moved
                    // next to the slot either way.
                    if (found)
                        betSlotInfoUI.SetActive(true);

                    betSlotInfoUI.transform.position = this.transform.position + suggestionPrice;
                }
            }
                break;

            // Same steps as TC1.
            case UIManager.GameType.DOUBLE_CHANCE:
            {
                onMouseOver = true;
                var suggestionPrice = new Vector3(0.5f, 0.7f, 0.0f);
                var betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                if (seat.Length == 3)
                {
                    betSlotInfoUI = UIManager.Instance.betSlotInfoRUI;
                    suggestionPrice = new Vector3(-0.5f, 0.7f, 0.0f);
                }

                if (UIManager.Instance.insuffBalanceBox.activeSelf)
                {
                    betSlotInfoUI.SetActive(false);
                    return;
                }
                if (gameController.betPriceMap.ContainsKey(seat.Length))
                {
                    int price = gameController.betPriceMap[seat.Length];

                    if (betSlotInfoUI == null)
                        return;
                    int value = 0;
                    bool found = false;
                    if (gameController.seatBetDict.ContainsKey(seat))
                    {
                        value = gameController.seatBetDict[seat];
                        found = true;

                    }
                    betSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = seat;
                    betSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = (value).ToString();
                    betSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (value * price).ToString();
                    if (found)
                        betSlotInfoUI.SetActive(true);

                    betSlotInfoUI.transform.position = this.transform.position + suggestionPrice;
                }
            }
                break;

            case UIManager.GameType.GameS2W:
                // Shows child 0 while hovered; OnPointerExit hides it again unless the slot has a
                // bet.
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// true gives the selected look with an amount of "0"; false restores the idle label and
    /// sprite, with the same font rule as clear in TC1.
    /// </summary>
    public void EnableHighlight(bool enable)
    {
        if (enable)
        {
            gameObject.transform.GetChild(1).GetComponent<Text>().alignment = TextAnchor.LowerCenter;
            gameObject.transform.GetChild(1).GetComponent<Text>().text = "0";
            gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.UpperCenter;
            gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
            gameObject.transform.GetChild(0).GetComponent<Text>().fontStyle = FontStyle.Bold;
            gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            changeBtnBG();
        }
        else
        {
            int fontSize = 25;

            // Two- and three-character names get 18; any other length keeps 25.
            if (gameObject.name.Length == 3)
            {
                fontSize = 18;
            }
            else if (gameObject.name.Length == 2)
            {
                fontSize = 18;
            }
            else if (gameObject.name.Length == 1)
            {
                fontSize = 25;
            }

            gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = fontSize;
            gameObject.transform.GetChild(0).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            gameObject.transform.GetChild(0).GetComponent<Text>().text = name;
            gameObject.transform.GetChild(0).GetComponent<Text>().color = new Color32(0, 0, 0, 255);
            gameObject.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
            if (redBtn)
                GetComponent<Image>().sprite = UIManager.Instance.redImg;
            else
                GetComponent<Image>().sprite = UIManager.Instance.greenImg;
        }
    }

    /// <summary>
    /// Rewrites the panel text from seatBetDict and betPriceMap and moves the panel to this slot.
    /// It never hides the panel, and it only shows it when the stake is above 0, the seat is in
    /// seatBetDict and the pointer is over the slot. With no price for the seat length, it does
    /// nothing.
    /// </summary>
    void RefreshSuggestionBox()
    {
        Vector3 suggestionPrice = new Vector3(0.5f, 0.7f, 0.0f);
        GameObject betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
        if (seat.Length == 3)
        {
            suggestionPrice = new Vector3(-0.5f, 0.7f, 0.0f);
            betSlotInfoUI = UIManager.Instance.betSlotInfoRUI;
        }

        if(betSlotInfoUI != null)
        {
            int val = 0;
            bool found = false;

            if (gameController.seatBetDict.ContainsKey(seat))
            {
                found = true;
                val = gameController.seatBetDict[seat];
            }
            if (gameController.betPriceMap.ContainsKey(seat.Length))
            {
                int price = gameController.betPriceMap[seat.Length];
                betSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = seat;
                betSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = (val).ToString();
                betSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = (val * price).ToString();

                if (val > 0 && found && onMouseOver)
                {
                    betSlotInfoUI.SetActive(true);
                }
                betSlotInfoUI.transform.position = this.transform.position + suggestionPrice;

            }
        }
    }

    /// <summary>
    /// Leaving a slot clears onMouseOver, hides the panel and the error box, and drops the
    /// highlight from slots without a bet.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                {
                    onMouseOver = false;
                    // A slot that still has a bet keeps its selected look.
                    if (!Aptitude.GameController.Instance.seatBetDict.ContainsKey(this.name))
                    {
                        EnableHighlight(false);
                    }

                    GameObject betSlotInfoUI = null;
                    // Only three-character seats use the right-hand panel; every other length uses
                    // the left one.
                    if (seat.Length == 2)
                    {
                        betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                    }
                    else if (seat.Length == 3)
                    {
                        betSlotInfoUI = UIManager.Instance.betSlotInfoRUI;
                    }
                    else
                    {
                        betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                    }

                    if (betSlotInfoUI == null)
                        return;
                    betSlotInfoUI.SetActive(false);


                    GameObject insuffBalanceBox = UIManager.Instance.insuffBalanceBox;
                    if (seat.Length == 3)
                    {
                        insuffBalanceBox = UIManager.Instance.insuffBalanceBoxR;
                    }
                    // The error box is moved onto the slot and hidden, so OnPointerEnter no longer
                    // sees it active.
                    insuffBalanceBox.transform.position = this.transform.position;
                    insuffBalanceBox.SetActive(false);
                }
                break;

            case UIManager.GameType.DOUBLE_CHANCE:
            {
                    onMouseOver = false;
                    if (!Aptitude.GameController.Instance.seatBetDict.ContainsKey(this.name))
                    {
                        EnableHighlight(false);
                    }

                    GameObject betSlotInfoUI = null;
                    if (seat.Length == 2)
                    {
                        betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                    }
                    else if (seat.Length == 3)
                    {
                        betSlotInfoUI = UIManager.Instance.betSlotInfoRUI;
                    }
                    else
                    {
                        betSlotInfoUI = UIManager.Instance.betSlotInfoUI;
                    }

                    if (betSlotInfoUI == null)
                        return;
                    betSlotInfoUI.SetActive(false);


                    GameObject insuffBalanceBox = UIManager.Instance.insuffBalanceBox;
                    if (seat.Length == 3)
                    {
                        insuffBalanceBox = UIManager.Instance.insuffBalanceBoxR;
                    }
                    insuffBalanceBox.transform.position = this.transform.position;
                    insuffBalanceBox.SetActive(false);
                }
                break;

            case UIManager.GameType.GameS2W:
                // Child 0 stays visible for slots that hold a bet.
                if (!Aptitude.GameController.Instance.seatBetDict.ContainsKey(this.name))
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
        }

    }
}
