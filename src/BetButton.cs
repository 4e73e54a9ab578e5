/*
 * One bet seat button. A click sends a bet for the seat named by this GameObject. valueUpdates
 * then shows the seat's running total on a chip object, chipV, which Start or updateChip builds
 * and parents under a board container. betHistory stores each increment, so Undo can return the
 * whole stake to the balance and OnUndo can remove only the latest one. clear resets the seat and
 * drops it from GameController.seatBetDict.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Aptitude;
using System.Collections.Generic;
using System.Linq;
using System;

public class BetButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,
IPointerClickHandler {

    /// <summary>
    /// Each entry is the rise in the seat's total from one valueUpdates call, so the entries sum to
    /// the shown total; e.g. totals 10 then 25 store 10 and 15.
    /// </summary>
    public LinkedList<int> betHistory = new LinkedList<int>();

    private GameController gameController;

    /// <summary>
    /// The seat total last passed to valueUpdates, used to work out the next increment.
    /// </summary>
    private int lastBet = 0;

    /// <summary>
    /// Set from the GameObject name in Start; the same string keys seatBetDict and is sent with
    /// each bet.
    /// </summary>
    [HideInInspector]
    public string seat;

    public GameObject chipV;

    void Start() {
        gameController = GameController.Instance;
        transform.GetChild(0).SetParent(transform);
        transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        seat = name;

        // The chip is only built while a game panel exists; otherwise OnPointerEnter or clear
        // build it later through updateChip.
        if (UIManager.Instance.game) {
            chipV = Instantiate(UIManager.Instance.betChipPrefab);
            chipV.transform.GetComponent<BetChip>().seatNo = seat;
            chipV.transform.GetComponent<BetChip>().seat = true;
            chipV.transform.SetParent(this.transform);
            chipV.transform.SetAsLastSibling();
            chipV.transform.localScale = new Vector3(1f, 1f, 1f);
            chipV.transform.localPosition = new Vector3(0f, 0f, 0f);
            chipV.gameObject.SetActive(false);

            // Seats 0 and 37 put the chip in buttonContainer. Seats 1–12, 13–24 and 25–36 move it
            // under the child named " (n)" of the left, middle or right container; e.g. seat 14
            // goes to " (14)" in midButtonContainer. Any other name leaves it under this button.
            switch (seat) {
                case "37":
                case "0":
                    chipV.transform.parent = UIManager.Instance.buttonContainer;
                    break;
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case "10":
                case "11":
                case "12":
                    Transform t = UIManager.Instance.leftButtonContainer.Find(" (" + seat + ")");
                    chipV.transform.SetParent(t);
                    break;
                case "13":
                case "14":
                case "15":
                case "16":
                case "17":
                case "18":
                case "19":
                case "20":
                case "21":
                case "22":
                case "23":
                case "24":
                    t = UIManager.Instance.midButtonContainer.Find(" (" + seat + ")");
                    chipV.transform.SetParent(t);
                    break;
                case "25":
                case "26":
                case "27":
                case "28":
                case "29":
                case "30":
                case "31":
                case "32":
                case "33":
                case "34":
                case "35":
                case "36":
                    t = UIManager.Instance.rightButtonContainer.Find(" (" + seat + ")");
                    chipV.transform.SetParent(t);
                    break;
            }
        }

        GetComponent<Button>().onClick.AddListener(delegate () {
            numberSelection();
        });
        // The parent's Image and its second child stay hidden until the pointer enters;
        // OnPointerEnter shows that child and OnPointerExit hides it again.
        transform.parent.GetComponent<Image>().enabled = false;
        transform.parent.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds and places chipV the same way Start does, but without checking for a game panel;
    /// callers use it whenever chipV is missing.
    /// </summary>
    void updateChip() {
        chipV = Instantiate(UIManager.Instance.betChipPrefab);
        chipV.transform.GetComponent<BetChip>().seatNo = seat;
        chipV.transform.GetComponent<BetChip>().seat = true;
        chipV.transform.SetParent(this.transform);
        chipV.transform.SetAsLastSibling();
        chipV.transform.localScale = new Vector3(1f, 1f, 1f);
        chipV.transform.localPosition = new Vector3(0f, 0f, 0f);
        chipV.gameObject.SetActive(false);

        switch (seat) {
            case "0":
            case "37":
                chipV.transform.parent = UIManager.Instance.buttonContainer;
                break;
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
            case "6":
            case "7":
            case "8":
            case "9":
            case "10":
            case "11":
            case "12":
                Transform t = UIManager.Instance.leftButtonContainer.Find(" (" + seat + ")");
                chipV.transform.SetParent(t);
                break;
            case "13":
            case "14":
            case "15":
            case "16":
            case "17":
            case "18":
            case "19":
            case "20":
            case "21":
            case "22":
            case "23":
            case "24":
                t = UIManager.Instance.midButtonContainer.Find(" (" + seat + ")");
                chipV.transform.SetParent(t);
                break;
            case "25":
            case "26":
            case "27":
            case "28":
            case "29":
            case "30":
            case "31":
            case "32":
            case "33":
            case "34":
            case "35":
            case "36":
                t = UIManager.Instance.rightButtonContainer.Find(" (" + seat + ")");
                chipV.transform.SetParent(t);
                break;
        }
    }


    public void OnPointerEnter(PointerEventData eventData) {
        transform.parent.GetChild(1).gameObject.SetActive(true);
        // chipV must exist before the highlight line below reads it, so a missing chip is rebuilt
        // here.
        if (chipV) {
            if (chipV.activeSelf) {
                chipV.GetComponent<BetChip>().ShowUndo();
            }
        } else {
            updateChip();
        }

        UIManager.Instance.SplitIndicatorTxtUpdate(ButtonSplits.Single1);
        chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// Relies on chipV already existing, built in Start or by an earlier OnPointerEnter.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData) {
        transform.parent.GetChild(1).gameObject.SetActive(false);
        UIManager.Instance.SplitIndicatorTxtUpdate(string.Empty);
        chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.gameObject.SetActive(false);
    }


    public void OnPointerClick(PointerEventData eventData) {
        // Only a right click reaches Undo here; left clicks go through the Button listener that
        // Start adds for numberSelection.
        if (eventData.button == PointerEventData.InputButton.Right) {
            Undo();
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_RT);
        }
    }

    public void numberSelection() {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_RT);

        // GameController receives this object's name as the seat and calls OnError if the bet is
        // refused.
        gameController.SendBetRequest(this.gameObject.name, OnError);
    }

    #region Error Handeling    
    /// <summary>
    /// Only NotEnoughCoinsException and MaxLimitReachedException get a message; any other exception
    /// sends an empty string to the status line, and nothing is shown without a game panel.
    /// </summary>
    public void OnError(Exception e) {
        string err = string.Empty;
        GameObject game = UIManager.Instance.game;
        if (game != null) {
            if (e is NotEnoughCoinsException) {
                err = Constants.NOT_ENOUGH_POINTS;
            } else if (e is MaxLimitReachedException) {
                err = Constants.MAX_LIMIT_REACHED;
            }

            UIManager.Instance.UpdateStatusMsg(err);
        }
    }
    #endregion


    public int ChipValue { get; set; }
    public bool red;

    static Dictionary<string, int> fa;
    static Dictionary<string, int> fb;

    public void clear() {
        Aptitude.GameController.Instance.seatBetDict.Remove(seat);
        ChipValue = 0;

        if (chipV) {
            chipV.SetActive(false);
            chipV.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            if (chipV.GetComponent<BetChip>().chipHighLightTxt) {
                chipV.GetComponent<BetChip>().chipHighLightTxt.text = string.Empty;
            }
            chipV.GetComponent<BetChip>().chipHighLightTxt.transform.parent.gameObject.SetActive(false);
        } else {
            updateChip();
        }

        // Double and Clear switch off only when no seat bets and no group bets remain.
        if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count <= 0) {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        }

        betHistory.Clear();
        lastBet = 0;
    }

    public void Undo() {
        // The history must be summed before clear empties it; e.g. entries 10 and 15 give 25,
        // lastBet drops from 25 to 0, and 25 moves from inPlay back to balance.
        int lastBets = 0;
        foreach (int b in betHistory) {
            lastBets += b;
        }
        lastBet -= lastBets;
        valueUpdates(lastBets, true);
        clear();

        gameController.inPlay -= lastBets;
        gameController.balance += lastBets;
        UIManager.Instance.UpdateBalance(gameController.balance);
        UIManager.Instance.UpdateInPlayChips(gameController.inPlay.ToString());
    }

    /// <summary>
    /// Removes only the newest increment and shows chip as the seat's total; e.g. history 10, 15
    /// with lastBet 25 leaves history 10 and lastBet 10. RemoveLast throws on an empty LinkedList,
    /// so history must hold at least one entry.
    /// </summary>
    public void OnUndo(int chip) {
        int betToRemove = betHistory.LastOrDefault();
        betHistory.RemoveLast();
        lastBet -= betToRemove;
        valueUpdates(chip, true);
        if (betHistory.Count <= 0) {
            clear();
            gameController.seatBetDict.Remove(seat);
        }
    }

    /// <summary>
    /// chip is the seat's new total, not the amount added, and the increment is chip minus lastBet.
    /// undo skips recording it, initBet leaves the Double, Clear and Repeat buttons alone, and a
    /// chip of zero or less clears the seat.
    /// </summary>
    public void valueUpdates(int chip, bool undo = false, bool initBet = false) {
        if (chip > 0) {
            if (!undo) {
                int toAdd = chip - lastBet;
                betHistory.AddLast(toAdd);
                lastBet = chip;
            }

            // selectedChip and selectChipsSprites are parallel arrays: the sprite at the index
            // whose HoverButton.chips equals the current chip becomes chipV's image.
            for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().selectedChip.Length; i++) {
                if (gameController.curChip == UIManager.Instance.game.GetComponent<GameR>().selectedChip[i].GetComponent<HoverButton>().chips) {
                    chipV.GetComponent<Image>().sprite = UIManager.Instance.game.GetComponent<GameR>().selectChipsSprites[i];
                }
            }

            if (!initBet) {
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            }
            chipV.SetActive(true);
            chipV.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
            chipV.GetComponent<BetChip>().chipHighLightTxt.text = chip.ToString();
            // The highlight only appears while lastBet is positive, so after Undo has brought
            // lastBet to 0 none is shown.
            if (lastBet > 0) {
                chipV.GetComponent<BetChip>().EnableChipHighlightValue();
            }
        } else {
            clear();
        }
    }

    private void OnDestroy() {
        // Also removes this button from GameManager.clearBtnR.
        if (betHistory != null)
            betHistory.Clear();
        GameManager.clearBtnR.Remove(this);
    }
}
