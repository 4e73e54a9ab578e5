/*
 * Runs one group-bet spot that covers several seats named in ConnectButtons. Hovering shows its
 * highlight image, a left click asks GameController to place a bet array, and a right click builds
 * an undo request listing each covered seat that holds a seat bet. valueUpdates and OnUndo take a
 * new total from outside and keep ChipValue, lastBet and the betHistory steps in step while
 * redrawing the chip under valueChipG. The chip's sprite and label inset follow GetTotalWinAmt,
 * which sums chipValueHistory only while every covered seat holds a positive bet in seatBetDict.
 * Start registers the instance in GameManager.clearbtnCJJ and OnDestroy removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;
using System;
using Sfs2X.Entities.Data;
using Aptitude;

public class GroupButtonJJ : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler, IPointerClickHandler {

    /// <summary>
    /// When false, hovering leaves the Image untouched.
    /// </summary>
    public bool isButtonGroup;

    /// <summary>
    /// GameObject names of the covered seats, also used as keys into seatBetDict.
    /// hasAllConnectbuttons reads the first three when row is true and the first four otherwise, so
    /// the array must be at least that long.
    /// </summary>
    [Header("Buttons")]
    public string[] ConnectButtons;

    [Space]
    private GameController gameController;

    public GroupBetType _groupBetTypes;

    /// <summary>
    /// Running total that the next valueUpdates subtracts from the new ChipValue to get one history
    /// step; ClickBtn refreshes it, OnUndo lowers it and clear zeroes it.
    /// </summary>
    private int lastBet;

    public string seat;
    public bool row;

    /// <summary>
    /// Passed unchanged, with row, to SendBetArrayRequest.
    /// </summary>
    public int tab;
    public bool isGroupbet;
    /// <summary>
    /// One counter per covered seat, sized in Start; Undo lowers each by one but not below zero.
    /// GetTotalWinAmt reads its first element, so it must not be empty.
    /// </summary>
    public int[] childBetValue;
    /// <summary>
    /// Must be above zero for GetTotalWinAmt to return anything but 0; Undo lowers it with a floor
    /// of zero.
    /// </summary>
    public int GroupbetCount;
    int[] betValues;
    public int temp; //for minimum val comparison 
    public int totalWinAmt;
    /// <summary>
    /// Chip values of the group bets placed; their sum is the displayed total, and Undo pops the
    /// newest one and sends it for every covered seat.
    /// </summary>
    public List<int> chipValueHistory = new List<int>();

    public enum GroupBetType
    {   
        AH,
        AS,
        AD,
        AC,
        AJ,
        AQ,
        AK,
        AA
    }

    /// <summary>
    /// Latest total given to valueUpdates; zero after clear.
    /// </summary>
    public int ChipValue
    {
        get;
        set;
    }

    /// <summary>
    /// Chip object whose Image and first child Text show the total. It is never assigned here, so
    /// it must be set before valueUpdates, clear, clearPlay or UpdateTotalAmount run.
    /// </summary>
    public GameObject valueChipG
    {
        get;
        set;
    }

    //bet_history
    public LinkedList<int> betHistory
    {
        get;
        set;
    }

    void Start()
    {
        // One counter per covered seat, all starting at zero.
        childBetValue = new int[ConnectButtons.Length];
        GroupbetCount = 0;
        chipValueHistory.Clear();
        seat = this.name;
        gameController = GameController.Instance;
        betHistory = new LinkedList<int>();
        // Added to the shared GameManager.clearbtnCJJ list; OnDestroy takes it out again.
        GameManager.clearbtnCJJ.Add(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Without a UIManager the hover highlight is not toggled.
        if (UIManager.Instance == null)
            return;

        if (isButtonGroup)
            GetComponent<Image>().enabled = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (UIManager.Instance == null)
            return;

        if (isButtonGroup)
            GetComponent<Image>().enabled = false;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // Right click undoes the newest group bet, left click places one and plays the
        // group-button sound; other buttons do nothing.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            Undo();
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            ClickBtn();
            AudioManager.Instance.PlayMusic(AudioManager.Music.GRP_BUTTON_JJ);
        }
    }

    void ClickBtn()
    {
        // Remembered before the request so the next valueUpdates can record the difference between
        // the new total and the total before it.
        lastBet = ChipValue;
        // Failures of the request come back through OnError.
        gameController.SendBetArrayRequest(2, row, tab, this.name, OnError);
    }

    private void OnError(Exception e)
    {
        // Exceptions other than the two known types leave the message empty, and any message is
        // shown only while UIManager has a game.
        var msg = string.Empty;
        if (e is NotEnoughCoinsException)
        {
            msg = Constants.NOT_ENOUGH_POINTS;
        }
        else if (e is MaxLimitReachedException)
        {
            msg = Constants.MAX_LIMIT_REACHED;
        } 

        var game = UIManager.Instance.game;
        if (game != null)
        {
            UIManager.Instance.UpdateStatusMsg(msg);
        }
    }

    public void OnUndo(int chip)
    {
        // Drops the newest step and takes it off lastBet, so a later valueUpdates measures its
        // difference from the right base. Example: steps 20 and 30 with lastBet 50 become just 20
        // with lastBet 20.
        var lastValue = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= lastValue;
        // undo set to true stops valueUpdates from appending a step for the lowered total.
        valueUpdates(chip, true);
        // With no step left the spot is reset and its groupBetDict entry is removed by GameObject
        // name.
        if (betHistory.Count <= 0)
        {
            clear();
            gameController.groupBetDict.Remove(this.gameObject.name);
        }
    }

    void Undo()
    {

        ISFSArray array = new SFSArray();

        // Group and per-seat counters fall by one but never below zero.
        if (GroupbetCount > 0)
        {
            GroupbetCount--;
        }
        for (int i = 0; i < childBetValue.Length; i++)
        {
            if (childBetValue[i] > 0)
            {
                childBetValue[i]--;
            }
        }

        // With group history, every covered seat is sent the same newest chip value, removed once
        // after the loop; without it, each seat is sent the last entry of its own betHistory, or 0
        // when that is empty.
        if (chipValueHistory.Count > 0)
        {

            foreach (var item in ConnectButtons)
            {
                // Only seats holding a seat bet are changed and listed in the request.
                if (gameController.seatBetDict.ContainsKey(item))
                {
                    ButtonJJ childbtn = null;

                    if (GameObject.Find(item).GetComponent<ButtonJJ>())
                    {
                        childbtn = GameObject.Find(item).GetComponent<ButtonJJ>();
                        // Keeps the seat's own group-bet count in step with this undo; once it is
                        // negative nothing is removed from parentName.
                        childbtn.groupBetCount--;
                        // The seat's latest entry goes with the chip this undo takes from it.
                        if (childbtn.groupBetCount >= 0)
                            childbtn.parentName.RemoveAt(childbtn.groupBetCount);
                        // Redraws this spot's chip from the lowered counters.
                        UpdateTotalAmount();

                    }

                    var lastValue = chipValueHistory[chipValueHistory.Count - 1];
                    ISFSObject obj = new SFSObject();
                    obj.PutText("seat", item);
                    obj.PutInt("bet", lastValue);
                    array.AddSFSObject(obj);
                }
            }
            chipValueHistory.RemoveAt(chipValueHistory.Count - 1);
        }
        else
        {
            foreach (var item in ConnectButtons)
            {
                if (gameController.seatBetDict.ContainsKey(item))
                {
                    ButtonJJ childbtn = null;

                    if (GameObject.Find(item).GetComponent<ButtonJJ>())
                    {
                        childbtn = GameObject.Find(item).GetComponent<ButtonJJ>();
                        childbtn.groupBetCount--;
                        // The seat's latest entry goes with the chip this undo takes from it.
                        if (childbtn.groupBetCount >= 0)
                            childbtn.parentName.RemoveAt(childbtn.groupBetCount);
                        UpdateTotalAmount();

                    }

                    var lastValue = childbtn.betHistory.LastOrDefault();
                    ISFSObject obj = new SFSObject();
                    obj.PutText("seat", item);
                    obj.PutInt("bet", lastValue);
                    array.AddSFSObject(obj);
                }
            }
        }

        // The request is sent even when the array lists no seat.
        isGroupbet = false;
        gameController.SendUndoGroupBetRequest(array);

    }

    public void clear()
    {
        // Removes the entry by name, then hides the chip, clears its label and restores the label
        // colour for the game type: white for GameJJ1, black for Game16C and Game52C, unchanged
        // otherwise.
        gameController.groupBetDict.Remove(this.name);
        valueChipG.GetComponent<Image>().enabled = false;
        valueChipG.transform.GetChild(0).GetComponent<Text>().text = string.Empty;

        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ1:
                valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                break;
            case UIManager.GameType.Game16C:
            case UIManager.GameType.Game52C:
                valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;
                break;
        }

        //image
        transform.GetChild(3).GetComponent<Image>().enabled = false;
        transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;

        // Same 5-unit inset UpdateTotalAmount uses when the total is zero.
        transform.GetChild(3).GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(5, -5);
        transform.GetChild(3).GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(-5, 5);

        // With ChipValue, betHistory and lastBet zeroed, the next valueUpdates records its whole
        // total as one step.
        ChipValue = 0;
        betHistory.Clear();
        lastBet = 0;

        // Table-wide buttons change only when neither seatBetDict nor groupBetDict holds a bet:
        // CLEAR and DOUBLE turn off, and REPEAT stays on only if a previous seat or group bet is
        // stored.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0)
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
            }
            else
            {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }
        }
    }

    public void valueUpdates(int chip, bool undo = false)
    {
        ChipValue = chip;

        // A zero or negative total goes to clear instead of being drawn.
        if (chip > 0)
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().color = Color.black;
            // Wider 10-unit inset for a chip with a value, matching UpdateTotalAmount.
            valueChipG.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(10, -10);
            valueChipG.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(-10, 10);

            betButtonChipUpdate();

            if (!undo)
            {
                // Records what this update added. Example: ClickBtn set lastBet to 20 and the new
                // total is 50, so 30 is appended and lastBet becomes 50.
                int diff = chip - lastBet;
                betHistory.AddLast(diff);
                lastBet = chip;
            }
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
        }
        else
        {
            clear();
        }
    }
    public void clearV()
    {
        // Resets the counters and group history only; the chip display and betHistory keep their
        // state.
        for (int i = 0; i < childBetValue.Length; i++)
        {
            childBetValue[i] = 0;
        }
        chipValueHistory.Clear();
    }
    public void clearPlay(bool enable)
    {
        if (valueChipG.transform.GetChild(0).GetComponent<Text>().text == "Play" && enable)
        {
            valueChipG.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }
    void betButtonChipUpdate()
    {
        int totalWinAmt = GetTotalWinAmt();

        // Walks selectedChip in array order and keeps the sprite of the last chip whose
        // HoverButton value does not exceed the total. Example: chips 10, 50, 100 and a total of
        // 60 leave the 50 sprite; a total below every chip leaves the sprite as it was.
        for (int i = 0; i < UIManager.Instance.selectedChip.Length; i++)
        {

            if (totalWinAmt >= UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips)
            {
                valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
            }
        }
    }
    
    public void UpdateTotalAmount()
    {
        // A total of 0 gets the narrower 5-unit label inset, anything above it the 10-unit one.
        if (GetTotalWinAmt() <= 0)
        {
            valueChipG.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(5, -5);
            valueChipG.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(-5, 5);
        }
        else
        {
            valueChipG.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(10, -10);
            valueChipG.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(-10, 10);
        }
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ1:
                break;
            case UIManager.GameType.Game16C:
            case UIManager.GameType.Game52C:
                break;
        }

        //to update the value sprite
        betButtonChipUpdate();
    }
    public int GetTotalWinAmt()
    {
        totalWinAmt = 0;
        // betValues refers to the same array as childBetValue, not a copy.
        betValues = childBetValue;
        // temp ends as the smallest per-seat counter and is left in the public field without
        // feeding the total. Example: counters 3, 1, 2 give temp 1.
        temp = betValues[0];

        foreach (int num in betValues)
        {
            if (num < temp)
            {
                temp = num;
            }
        }
        // The total is the sum of chipValueHistory only while every covered seat has a positive
        // seat bet and GroupbetCount is above zero, otherwise 0. Example: history 10 and 20 with
        // all seats bet gives 30.
        if (hasAllConnectbuttons())
        {
            if (GroupbetCount > 0)
            {
                foreach (var item in chipValueHistory)
                {
                    totalWinAmt += item;
                }
            }
            else
            {
                totalWinAmt = 0;
            }
        }
        else
        {
            totalWinAmt = 0;
        }

        return totalWinAmt;
    }
    private bool hasAllConnectbuttons()
    {
        bool isAllbtnHaveBet = false;

        // row selects three covered seats, otherwise four; each must be a key in seatBetDict with
        // a value above 0. A missing key reads as 0 through TryGetValue.
        if (row)
        {
            int v;
            gameController.seatBetDict.TryGetValue(ConnectButtons[0], out v);

            int v1;
            gameController.seatBetDict.TryGetValue(ConnectButtons[1], out v1);

            int v2;
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out v2);
            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) && gameController.seatBetDict.ContainsKey(ConnectButtons[1]) && gameController.seatBetDict.ContainsKey(ConnectButtons[2]))
            {
                if (v > 0 && v1 > 0 && v2 > 0)
                {
                    isAllbtnHaveBet = true;
                }
                else
                {
                    isAllbtnHaveBet = false;
                }
            }
            else
            {
                isAllbtnHaveBet = false;
            }
        }
        else
        {
            int v;
            gameController.seatBetDict.TryGetValue(ConnectButtons[0], out v);

            int v1;
            gameController.seatBetDict.TryGetValue(ConnectButtons[1], out v1);

            int v2;
            gameController.seatBetDict.TryGetValue(ConnectButtons[2], out v2);

            int v3;
            gameController.seatBetDict.TryGetValue(ConnectButtons[3], out v3);

            if (gameController.seatBetDict.ContainsKey(ConnectButtons[0]) && gameController.seatBetDict.ContainsKey(ConnectButtons[1]) && gameController.seatBetDict.ContainsKey(ConnectButtons[2]) && gameController.seatBetDict.ContainsKey(ConnectButtons[3]))
            {
                if (v > 0 && v1 > 0 && v2 > 0 && v3 > 0)
                {
                    isAllbtnHaveBet = true;
                }
                else
                {
                    isAllbtnHaveBet = false;
                }
            }
            else
            {
                isAllbtnHaveBet = false;
            }
        }
        return isAllbtnHaveBet;
    }

    void OnDestroy()
    {
        // betHistory is created in Start, so it is null if the object is destroyed before Start
        // ran.
        if (betHistory != null)
        {
            betHistory.Clear();
        }

        GameManager.clearbtnCJJ.Remove(this);
    }
}
