/*
 * Drives one group button that stands for a line of ten seats, a row or a column, in the TC
 * section (two-digit seats) or a POWER tab (three-digit seats). A click sends a bet array request
 * for the line, and OnError places a balance or limit message beside the button. Hover fills the
 * total-play info panel with the line's summed bets. Exit unhighlights seats without bets and
 * hides the panel and the error box. A right click sends an undo built from each bet seat's last
 * stake. The last hovered button sits in a static field so RefreshInfoUI can redo the panel later.
 */
using Aptitude;
using Sfs2X.Entities.Data;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GroupBtnScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public GameObject[] groupBtn;
    public Text BalanceChip;
    public GameObject AlertBox;
    public Text AlertMsgTxt;
    public bool DoubleNo = false;
    /// <summary>
    /// True when the button's name is the tens digit of its seats, so name 3 covers seats 30 to 39;
    /// false when it is the units digit, so name 3 covers 03, 13, up to 93.
    /// </summary>
    public bool row = false;
    /// <summary>
    /// Compared with Constants.Section.TC and POWER. TC gives two-digit seat numbers, and POWER
    /// gives three-digit ones plus the right-hand error box and totalPlayInfoUI; other values build
    /// no seat number.
    /// </summary>
    public int section = 0;
    /// <summary>
    /// Used by POWER only: it adds tab * 100 to every seat number, so tab 2 with name 3 as a row
    /// gives 230 to 239, while tab 0 adds nothing and D3 padding gives 030 to 039.
    /// </summary>
    public int tab = 0;

    /// <summary>
    /// Shared by every instance and reassigned by each Start; the undo, hover, total and
    /// RefreshInfoUI code read it, so at least one Start must have run first.
    /// </summary>
    private static GameController gameController;
    /// <summary>
    /// Counts started buttons across all instances; Start is the only place that changes it.
    /// </summary>
    private static int index = 0;
    /// <summary>
    /// Last hovered button whose section had a price in betPriceMap; while it is null,
    /// RefreshInfoUI does nothing.
    /// </summary>
    private static GameObject grpBtnScript = null;

    // Use this for initialization
    void Start()
    {
        gameController = GameController.Instance;
        index++;

    }
    /// <summary>
    /// Plays the click sound and sends the bet request for this line, finding the controller on the
    /// Main Camera object on each click and passing OnError as the error callback.
    /// </summary>
    public void btnClick()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
        GameController gc = GameObject.Find("Main Camera").GetComponent<GameController>();
        // The GameObject name goes as the line id, so it must be the digit string that the other
        // methods parse with Convert.ToInt32.
        gc.SendBetArrayRequest(section, row, tab, name, OnError);
    }

    /// <summary>
    /// Turns a bet error into a message box beside this button: NotEnoughCoinsException shows
    /// INSUFFICIENT BALANCE and MaxLimitReachedException shows LIMIT EXCEEDED, and each also
    /// updates the status line.
    /// </summary>
    public void OnError(Exception e)
    {
        // Stays empty for any other exception type, so the box then opens with blank text and no
        // status update.
        string t = string.Empty;

        if (e is NotEnoughCoinsException)
        {
            t = "INSUFFICIENT BALANCE";
        }
        else if (e is MaxLimitReachedException)
        {
            t = "LIMIT EXCEEDED";
        }

        GameObject gInfoRUI = UIManager.Instance.totalPlayInfoRUI;
        GameObject boxUI = UIManager.Instance.insuffBalanceBox;
        // By default the box goes up and right of the button, using insuffBalanceBox and
        // totalPlayInfoRUI; POWER mirrors the offset to the left and swaps to insuffBalanceBoxR
        // and totalPlayInfoUI.
        Vector3 boxOffset = new Vector3(0.5f, 0.5f, 0f);
        
        if(section == (int)Constants.Section.POWER)
        {
            boxOffset = new Vector3(-0.5f, 0.5f, 0f);
            boxUI = UIManager.Instance.insuffBalanceBoxR;
            gInfoRUI = UIManager.Instance.totalPlayInfoUI;
        }

        boxUI.transform.position = this.transform.position + boxOffset;

        boxUI.SetActive(true);
        // The box's first child must carry the Text component.
        boxUI.transform.GetChild(0).GetComponent<Text>().text = t;

        // Hides the matching info panel while the error box is open, and a missing panel is
        // skipped; OnPointerEnter likewise keeps that panel hidden for as long as the box stays
        // open.
        if (gInfoRUI)
        {
            gInfoRUI.SetActive(false);
        }

        if (e is NotEnoughCoinsException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }

        if (e is MaxLimitReachedException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
        }
    }

    /// <summary>
    /// Rewrites WinTxt on the last hovered button's info panel, but only while that panel is
    /// active, so nothing changes when no button has been hovered or the panel is hidden.
    /// </summary>
    public static void RefreshInfoUI()
    {
        if (grpBtnScript == null)
        {
            return;
        }

        GameObject gInfoRUI = UIManager.Instance.totalPlayInfoRUI;

        // Section 3 reads totalPlayInfoUI, and every other section reads totalPlayInfoRUI.
        if(grpBtnScript.GetComponent<GroupBtnScript>().section == 3)
        {
            gInfoRUI = UIManager.Instance.totalPlayInfoUI;
        }

        if (gInfoRUI != null && gInfoRUI.activeSelf)
        {
            int totalWinAmt = grpBtnScript.GetComponent<GroupBtnScript>().GetTotalWinAmt();
            int section = grpBtnScript.GetComponent<GroupBtnScript>().section;
            if (gameController.betPriceMap.ContainsKey(section))
            {
                int chip = gameController.betPriceMap[section];
            }

            // The panel needs a child named WinTxt with a Text component.
            gInfoRUI.transform.Find("WinTxt").GetComponent<Text>().text = totalWinAmt.ToString();
        }
    }

    /// <summary>
    /// Only a right click acts: it plays the undo sound and sends one undo request for the seats of
    /// this line that hold a bet, while left and middle clicks do nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
        }
        else if (eventData.button == PointerEventData.InputButton.Middle)
        {
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_TC);
            ISFSArray objArr = new SFSArray();
            string seatId = null;

            // Seat ids depend on the game type; any other game type adds no seats, so an empty
            // undo request is still sent.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    tripleNumberPanelSwitch tnps = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();

                    // Walks the ten seats of the line: for a TC row with name 4 the ids are 40 to
                    // 49, and for a TC column with name 4 they are 04, 14, up to 94.
                    for (int loop = 0; loop < 10; loop++)
                    {
                        if (this.row)
                        {
                            if (this.section == (int)Constants.Section.TC)
                            {
                                seatId = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                            }
                            else if (this.section == (int)Constants.Section.POWER)
                            {
                                // tabId is tab * 100, with tab 0 giving 0, and D3 pads to three
                                // digits, so tab 1 as a column with name 5 gives 105, 115, up to
                                // 195.
                                int tabId = this.tab == 0 ? 0 : this.tab * 100;
                                seatId = (tabId + (loop + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                            }
                        }
                        else
                        {
                            if (this.section == (int)Constants.Section.TC)
                            {
                                seatId = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                            }
                            else if (this.section == (int)Constants.Section.POWER)
                            {
                                int tabId = this.tab == 0 ? 0 : this.tab * 100;
                                seatId = (tabId + ((loop * 10) + Convert.ToInt32(this.name))).ToString("D3");
                            }
                        }

                        // Seats without an entry in seatBetDict are left out of the undo.
                        if (gameController.seatBetDict.ContainsKey(seatId))
                        {
                            UISetup s = null;

                            // GameObject.Find only sees active objects, so a seat that is not
                            // found leaves s null here.
                            if (GameObject.Find(seatId) && GameObject.Find(seatId).GetComponent<UISetup>())
                            {
                                s = GameObject.Find(seatId).GetComponent<UISetup>();
                            }

                            // Three-digit seats live on a POWER tab panel. The first digit picks
                            // the panel through GetTabById (seat 230 gives tab 2), and the seat is
                            // found by name under its InnerFrame child, which Transform.Find
                            // reaches even on an inactive tab.
                            if (seatId.Length == 3)
                            {
                                string first = Convert.ToString(Math.Floor(Convert.ToInt32(seatId) / 100f) * 100);
                                int tabId = Convert.ToInt32(seatId.Substring(0, 1));
                                GameObject panel = tnps.GetTabById(tabId);

                                s = panel.transform.Find("InnerFrame/" + seatId).GetComponent<UISetup>();
                            }

                            // The undo amount is the seat's most recent stake from betHistory; an
                            // empty history gives 0.
                            int Bet = s.betHistory.LastOrDefault();
                        
                        
                            ISFSObject objSfs = new SFSObject();
                            objSfs.PutText("seat", seatId);
                            objSfs.PutInt("bet", Bet);
                            objArr.AddSFSObject((SFSObject)objSfs);
                        }
                    }

                    break;

                // Double Chance builds ids only for the TC section and finds seats with
                // GameObject.Find alone, without the tab panel step.
                case UIManager.GameType.DOUBLE_CHANCE:
                    for (int loop = 0; loop < 10; loop++)
                    {
                        if (this.row)
                        {
                            if (this.section == (int)Constants.Section.TC)
                            {
                                seatId = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                            }
                        }
                        else
                        {
                            if (this.section == (int)Constants.Section.TC)
                            {
                                seatId = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                            }
                        }

                        if (gameController.seatBetDict.ContainsKey(seatId))
                        {
                            UISetup s = null;

                            if (GameObject.Find(seatId).GetComponent<UISetup>())
                            {
                                s = GameObject.Find(seatId).GetComponent<UISetup>();
                            }

                            int Bet = s.betHistory.LastOrDefault();
                        
                        
                            ISFSObject objSfs = new SFSObject();
                            objSfs.PutText("seat", seatId);
                            objSfs.PutInt("bet", Bet);
                            objArr.AddSFSObject((SFSObject)objSfs);
                        }
                    }

                    break;
            }
            // Sent once after the loop, even when no seat had a bet and the array is empty.
            gameController.SendUndoGroupBetRequest(objArr);
        }
    }

    /// <summary>
    /// On hover, hides the info panel and stops if this button's error box is open. Otherwise it
    /// sums the line's bets and, when the section has a bet price, writes the sum to WinTxt, moves
    /// the panel next to the button and records this button for RefreshInfoUI.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Uses the same offsets and panel choice as OnError, so the info panel and the error box
        // land on the same spot.
        Vector3 boxOffset = new Vector3(0.5f, 0.5f, 0f);
        GameObject gInfoRUI = UIManager.Instance.totalPlayInfoRUI;
        GameObject boxUI = UIManager.Instance.insuffBalanceBox;

        if (section == (int)Constants.Section.POWER)
        {
            boxOffset = new Vector3(-0.5f, 0.5f, 0f);
            gInfoRUI = UIManager.Instance.totalPlayInfoUI;
            boxUI = UIManager.Instance.insuffBalanceBoxR;
        }

        // The error box that this button's errors open is checked, the right one for POWER buttons.
        if (boxUI.activeSelf)
        {
            gInfoRUI.SetActive(false);
            return;
        }

        string seatNo = null;

        // Any other game type skips the hover update entirely.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                tripleNumberPanelSwitch tnps = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();

                // Resolves each seat's UISetup with the same id rules and tab lookup as
                // OnPointerClick.
                for (int loop = 0; loop < 10; loop++)
                {
                    if (this.row)
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                        }
                        else if (this.section == (int)Constants.Section.POWER)
                        {
                            int tabId = this.tab == 0 ? 0 : this.tab * 100;
                            seatNo = (tabId + (loop + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                        }
                    }
                    else
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                        }
                        else if (this.section == (int)Constants.Section.POWER)
                        {
                            int tabId = this.tab == 0 ? 0 : this.tab * 100;
                            seatNo = (tabId + ((loop * 10) + Convert.ToInt32(this.name))).ToString("D3");
                        }
                    }

                    UISetup s = null;

                    if (GameObject.Find(seatNo) && GameObject.Find(seatNo).GetComponent<UISetup>())
                    {
                        s = GameObject.Find(seatNo).GetComponent<UISetup>();
                    }

                    if (seatNo.Length == 3)
                    {
                        string first = Convert.ToString(Math.Floor(Convert.ToInt32(seatNo) / 100f) * 100);
                        int tabId = Convert.ToInt32(seatNo.Substring(0, 1));
                        GameObject panel = tnps.GetTabById(tabId);

                        s = panel.transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>();
                    }
                }

                // Find total winning amt
                int totalWinAmt = GetTotalWinAmt();

                // Without a panel the hover ends here, and grpBtnScript stays on the previously
                // hovered button.
                if (gInfoRUI == null)
                {
                    return;
                }

                // If the section has no entry in betPriceMap, the panel text and position are left
                // as they were and grpBtnScript is not updated.
                if (gameController.betPriceMap.ContainsKey(this.section))
                {
                    int chip = gameController.betPriceMap[this.section];

                    gInfoRUI.transform.Find("WinTxt").GetComponent<Text>().text = totalWinAmt.ToString();
                    gInfoRUI.transform.position = this.transform.position + boxOffset;
                    grpBtnScript = this.gameObject;
                }
                break;

            // Double Chance hover only resolves seats; it neither fills the panel nor sets
            // grpBtnScript.
            case UIManager.GameType.DOUBLE_CHANCE:
                for (int loop = 0; loop < 10; loop++)
                {
                    if (this.row)
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                        }
                    }
                    else
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                        }
                    }

                    UISetup s = null;

                    if (GameObject.Find(seatNo).GetComponent<UISetup>())
                    {
                        s = GameObject.Find(seatNo).GetComponent<UISetup>();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds up the seatBetDict values of the line's ten seats, and seats without an entry add 0.
    /// For example, TC row 3 with 5 on seat 30 and 10 on seat 37 returns 15.
    /// </summary>
    public int GetTotalWinAmt()
    {
        int totalWinAmt = 0;
        string seatNo = null;
        UIManager.GameType gameType = UIManager.Instance.gameType;

        for (int loop = 0; loop < 10; loop++)
        {
            seatNo = null;
            if (this.row)
            {
                if (this.section == (int)Constants.Section.TC)
                {
                    seatNo = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                }
                else if (this.section == (int)Constants.Section.POWER)
                {
                    int tabId = this.tab == 0 ? 0 : this.tab * 100;
                    seatNo = (tabId + (loop + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                }
            }
            else
            {
                if (this.section == (int)Constants.Section.TC)
                {
                    seatNo = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                }
                else if (this.section == (int)Constants.Section.POWER)
                {
                    int tabId = this.tab == 0 ? 0 : this.tab * 100;
                    seatNo = (tabId + ((loop * 10) + Convert.ToInt32(this.name))).ToString("D3");
                }
            }

            GameObject seatUI = UIManager.Instance.GetSeatBySeatNo(seatNo);

            if (gameController.seatBetDict.ContainsKey(seatNo))
            {
                totalWinAmt += gameController.seatBetDict[seatNo];
            }
        }

        return totalWinAmt;
    }

    /// <summary>
    /// On exit, removes the highlight from each line seat that has no bet, hides the info panel,
    /// and moves the error box onto the button and hides it.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        GameObject gInfoRUI = null;

        // Sections other than TC and POWER fall back to totalPlayInfoRUI.
        if (this.section == (int)Constants.Section.TC)
        {
            gInfoRUI = UIManager.Instance.totalPlayInfoRUI;
        }
        else if (this.section == (int)Constants.Section.POWER)
        {
            gInfoRUI = UIManager.Instance.totalPlayInfoUI;
        }
        else
        {
            gInfoRUI = UIManager.Instance.totalPlayInfoRUI;
        }

        // Without a panel nothing else runs, so highlights and the error box stay as they are.
        if (gInfoRUI == null)
        {
            return;
        }

        string seatNo = null;
        // Any other game type skips the highlight pass but still hides the panel and the error
        // box.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.TC1:
                tripleNumberPanelSwitch tnps = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();

                for (int loop = 0; loop < 10; loop++)
                {
                    if (this.row)
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                        }
                        else if (this.section == (int)Constants.Section.POWER)
                        {
                            int tabId = this.tab == 0 ? 0 : this.tab * 100;
                            seatNo = (tabId + (loop + (Convert.ToInt32(this.name) * 10))).ToString("D3");
                        }
                    }
                    else
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                        }
                        else if (this.section == (int)Constants.Section.POWER)
                        {
                            int tabId = this.tab == 0 ? 0 : this.tab * 100;
                            seatNo = (tabId + ((loop * 10) + Convert.ToInt32(this.name))).ToString("D3");
                        }
                    }

                    UISetup s = null;
                    if (GameObject.Find(seatNo) && GameObject.Find(seatNo).GetComponent<UISetup>())
                    {
                        s = GameObject.Find(seatNo).GetComponent<UISetup>();
                    }

                    if (seatNo.Length == 3)
                    {
                        string first = Convert.ToString(Math.Floor(Convert.ToInt32(seatNo) / 100f) * 100);
                        int tabId = Convert.ToInt32(seatNo.Substring(0, 1));
                        GameObject panel = tnps.GetTabById(tabId);

                        s = panel.transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>();
                    }

                    // Seats with a bet keep their highlight; the lookup key is the seat object's
                    // name, so seat objects must be named by their seat number.
                    if (s && !GameController.Instance.seatBetDict.ContainsKey(s.name))
                    {
                        s.EnableHighlight(false);
                    }
                }

                break;

            case UIManager.GameType.DOUBLE_CHANCE:
                for (int loop = 0; loop < 10; loop++)
                {
                    if (this.row)
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop) + (Convert.ToInt32(this.name) * 10)).ToString("D2");
                        }
                    }
                    else
                    {
                        if (this.section == (int)Constants.Section.TC)
                        {
                            seatNo = ((loop * 10) + Convert.ToInt32(this.name)).ToString("D2");
                        }
                    }

                    UISetup s = null;

                    if (GameObject.Find(seatNo).GetComponent<UISetup>())
                    {
                        s = GameObject.Find(seatNo).GetComponent<UISetup>();
                    }

                    // Double Chance uses the same bet check, with seats found only through
                    // GameObject.Find.
                    if (s && !GameController.Instance.seatBetDict.ContainsKey(s.name))
                    {
                        s.EnableHighlight(false);
                    }
                }
                break;
        }


        // Hidden after the highlights are cleared, whatever the game type.
        gInfoRUI.SetActive(false);

        GameObject boxUI = UIManager.Instance.insuffBalanceBox;
        Vector3 boxOffset = new Vector3(0.5f, 0.5f, 0f);

        if (section == (int)Constants.Section.POWER)
        {
            boxUI = UIManager.Instance.insuffBalanceBoxR;
        }

        if (boxUI == null)
        {
            return;
        }

        // The box is parked on the button and hidden; OnError sets its position again before
        // showing it.
        boxUI.transform.position = this.transform.position;
        boxUI.SetActive(false);
    }
}
