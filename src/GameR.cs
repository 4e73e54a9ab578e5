/*
 * Drives the roulette table's screen. It holds references to the table's texts, images and
 * buttons, and each method updates one part of that view from values the game code passes in. Init
 * must run first: it resets GameController's in-play total and both bet dictionaries, hooks up the
 * clear, repeat, double, info, refresh and mute buttons, and selects the first chip. The clear,
 * repeat and double handlers act only when the button's HandCursorButton.btnEnabled flag is set;
 * EnablePlayButton toggles that flag, and the handlers then call GameController on the "Main
 * Camera" object. Result numbers arrive as strings, and "37" becomes "00" before it is coloured
 * and shown.
 */
using System;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;

public class GameR : MonoBehaviour, GameCentre
{
    // game details
    public Sprite[] powerSpinImages;
    public Image powerspinImage;

    public Sprite[] winImages;
    public Sprite[] selectChipsSprites;
    public Image winNumberI;
    public Text version;

    public Button[] BetButtons;

    // bet chip selection
    public GameObject[] selectedChip;

    // bet chip value visual
    public GameObject betChipPrefab;

    //general
    public Text txtRoomID;
    public Text TimerTxt;
    public Text txtMsg;
    public Text txtInPlay;
    public Text Result;
    public Text splitIndicator;

    [Header("Bet Button Container")]
    public Transform buttonContainer;
    public Transform leftButtonContainer, midButtonContainer, rightButtonContainer;
    [Space]

    public Button clearBtn;
    public Button repeatBtn;
    public Button betButton;
    public Button doubleBtn;
    public Button infoBtn;
    public Button refreshBtn;
    public Button exitBtn;
    public Button muteBtn;
    public Button takeBtn;
    public Sprite muteEnabled;
    public Sprite muteDisabled;
    public Transform chipHightLight;

    public bool MuteB = false;
    public Transform[] gamePlayHis;
    public Image TimerImage;
    public Image TimerAnimImage;
    public GameObject wheel;
    public GameObject infoPanel;
    public GameObject winMarker;
    public GameObject instructionPanel;
    public Image ButtonBlocker;
    public Text winNameText;
    public Text winText;
    public float GameTimer = 0;
    /// <summary>
    /// UpdateGamePlayHistory and SetWheelPos use these lists to colour a number: black if listed
    /// here, red if in blackButtonID's partner list, green for "0" and "00".
    /// </summary>
    public string[] redButtonID = { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
    public string[] blackButtonID = { "2", "4", "6", "8", "10", "11", "13", "15", "17", "20", "22", "24", "26", "28", "29", "31", "33", "35" };
    public string[] greenButtonID = { "0", "00" };
    public float SpinTime = 15;

    //For Roulette
    public GameObject spinWheelCtrl;
    [HideInInspector]
    public SpinWheelRoulette spinScriptCS;
    public WindialogR winDialog;

    public Text userNameTxt;
    public Text balanceTxt;
    public string websiteUrl = "";
    public Transform GetResult()
    {
        // Returns null when no Result text is assigned.
        Transform tranformRef = null;
        if(Result)
        {
            tranformRef = Result.transform;
        }
        return tranformRef;
    }
    public GameObject starAnimPanel;
    public bool startG { get; set; }


    public void Init()
    {
        powerspinImage.gameObject.SetActive(false);
        DisableStartAnimPanel();
        // Bet state is reset before any button is wired, so a fresh table starts with nothing in
        // play.
        GameController.Instance.inPlay = 0;
        GameController.Instance.seatBetDict.Clear();
        GameController.Instance.groupBetDict.Clear();

        winMarker.SetActive(false);

        version.text = "V " + Application.version; // Build Version 

        clearBtn.onClick.AddListener(ClearBtnPressed);
        repeatBtn.onClick.AddListener(RepeatBtnpressed);
        doubleBtn.onClick.AddListener(DoubleBtnPressed);
		infoBtn.onClick.AddListener(InfoBtnPressed);
        refreshBtn.onClick.AddListener(RefreshBtnPressed);
        muteBtn.onClick.AddListener(MutebtnPressed);

        // Every chip selector is reset: unselected, its spin tween stopped, its rotation reset and
        // both overlay children hidden. Then only the first one is reselected.
        foreach (GameObject chip in selectedChip)
        {
            chip.transform.localScale = new Vector3(1f, 1f, 1f);
            chip.GetComponent<HoverButton>().selected = false;
            LeanTween.cancel(chip.transform.GetChild(0).gameObject);
            chip.transform.GetChild(0).gameObject.SetActive(false);
            chip.transform.GetChild(0).rotation = Quaternion.identity;
            chip.transform.GetChild(1).gameObject.SetActive(false);
        }
        // selectedChip must have at least one entry. Its first chip becomes the current bet value.
        GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

        selectedChip[0].GetComponent<HoverButton>().selected = true;
        selectedChip[0].transform.localScale = new Vector3(1f, 1f, 1f);

        selectedChip[0].transform.GetChild(0).gameObject.SetActive(true);
        selectedChip[0].transform.GetChild(1).gameObject.SetActive(true);

        // Spins the first chip's overlay a full turn every 4 seconds, looping until
        // LeanTween.cancel stops it.
        LeanTween.rotateAround(selectedChip[0].transform.GetChild(0).gameObject, Vector3.back, 360, 4).setLoopClamp();
        SetChipHighLightPos(selectedChip[0].transform);

        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.INFO, true);
        MuteB = true;
        spinScriptCS = spinWheelCtrl.GetComponent<SpinWheelRoulette>();
        EnableWinLabel(false);
        infoPanel.SetActive(false);
        wheel.GetComponent<WheelR1>().ball.gameObject.SetActive(false);
        wheel.GetComponent<WheelR1>().StartWheelSpin(8);
        UpdateStatusMsg(Constants.MIN_BET);

        winDialog.gameObject.SetActive(false);

        UpdateUsername();
    }
    public void OpenUrl()
    {
        Application.OpenURL(websiteUrl);
    }

    internal void UpdatePowerSpinImg(int powerBonus)
    {
        // Only bonuses above 1 show an image. The sprite index is bonus minus one, so bonus 3 uses
        // index 2, and powerSpinImages needs at least powerBonus entries.
        if (powerBonus > 1)
        {
            powerspinImage.gameObject.SetActive(true);
            powerspinImage.sprite = powerSpinImages[powerBonus== 0 ? 0 : powerBonus-1];
        }
    }
    public void HidePowerImg()
    {
        powerspinImage.gameObject.SetActive(false);
    }
    public void UpdateUsername()
    {
        userNameTxt.text = GameController.Instance.userName;
    }

    public void UpdateDrawTime(string data)
    {
        if (data != string.Empty)
        {
            if (data.Contains(" "))
            {
                string[] sp = data.Split(' ');
                string[] year = data.Split(':');
            }
        }
    }
    #region General

    public void ClearBtnPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_RT);
        // The sound and prompt play even when the button is switched off. Only the clear request
        // itself depends on btnEnabled.
        UpdateStatusMsg(Constants.PLEASE_MAKE_BET);

        if (clearBtn.GetComponent<HandCursorButton>().btnEnabled)
        {
            // GameController is looked up by the camera's object name on every press.
            GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gameController.SendClearRequest();
            // clear ui buttons
            EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        }
    }

    public void RefreshBtnPressed()
    {

    }
    public void SplitIndicatorTxtUpdate(string data)
    {
        splitIndicator.text = data;
    }

	public void InfoBtnPressed ()
	{
        if (infoBtn.GetComponent<HandCursorButton>().btnEnabled)
        {
            AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_RT);
            infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
        }
    }

    public void EnableTimerBlink()
    {
        TimerAnimImage.gameObject.SetActive(true);
        // Invoke calls the method by name, so renaming DisableTimerBlink stops the blink from
        // ending after 25 seconds.
        Invoke("DisableTimerBlink", 25);
    }

    public void DisableTimerBlink()
    {
        TimerAnimImage.gameObject.SetActive(false);
    }

    public void RepeatBtnpressed()
    {
        if (repeatBtn.GetComponent<HandCursorButton>().btnEnabled)
        {
            AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_RT);
            GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gameController.SendRebetRequest(OnError);
        }
    }

    public void DoubleBtnPressed()
    {
        if (doubleBtn.GetComponent<HandCursorButton>().btnEnabled)
        {
            AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_RT);
            GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
            gameController.SendDoubleRequest(OnError);
        }
    }

    public void MutebtnPressed()
    {
        // Header's mute runs first, then MuteB flips. Init sets MuteB to true, so the first press
        // shows "Sound Off".
        UIManager.Instance.header.GetComponent<Header>().Mute();
        MuteB = !MuteB;
        if (MuteB)
        { 
                muteBtn.GetComponent<Image>().sprite = muteEnabled;
                muteBtn.transform.GetChild(0).GetComponent<Text>().text = "Sound On";
        }
        else
        {
            muteBtn.GetComponent<Image>().sprite = muteDisabled;
            muteBtn.transform.GetChild(0).GetComponent<Text>().text = "Sound Off";
        }
    }

    public void UpdateResult(string data)
    {
        Result.text = data;
    }

    /// <summary>
    /// Only the HandCursorButton flag changes, and the press handlers read that flag. Button types
    /// not listed here are ignored.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType buttonType, bool enable)
    {
        switch (buttonType)
        {
            case UIManager.ButtonType.CLEAR:
                clearBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
                break;

            case UIManager.ButtonType.DOUBLE:
                doubleBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
                break;

            case UIManager.ButtonType.REPEAT:
                repeatBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
                break;

            case UIManager.ButtonType.INFO:
                infoBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
                break;
        }
    }

    /// <summary>
    /// Unlike ButtonConnecter's handler, any other exception leaves the status text as it was.
    /// </summary>
    void OnError(Exception e)
    {
        if (e is NotEnoughCoinsException)
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }
        else if (e is MaxLimitReachedException)
        {
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
        }
    }

    public int singleBetWinChips { get; set; }
    public int doubleBetWinChips { get; set; }
    public int tripleBetWinChips { get; set; }
    public int totalBetWinChips { get; set; }
    /// <summary>
    /// number must name an object in the scene. GameObject.Find returns null otherwise, and reading
    /// .gameObject then throws. A positive totalWin shows its value and the star panel; otherwise
    /// the win text shows 0 with the no-win sound.
    /// </summary>
    public void HighLightWonNumber(string number, int totalWin, int s, int d, int t)
    {
        totalBetWinChips = 0;
        GameObject G_O = GameObject.Find(number).gameObject;
        totalBetWinChips = totalWin;
        EnableWinLabel(true);
        AudioManager.Instance.wheelSpinSound.Stop();
        if (totalBetWinChips > 0)
        {
            winText.text = totalBetWinChips.ToString();
            AudioManager.Instance.wheelSpinSound.Stop();
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_RT);
            ShowStartAnimPanel();
        }
        else
        {
            AudioManager.Instance.wheelSpinSound.Stop();
            AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_RT);
            winText.text = "0";
        }

        UpdateStatusMsg(Constants.PLACE_YOUR_BETS);
    }

    void ShowStartAnimPanel()
    {
        starAnimPanel.SetActive(true);
        starAnimPanel.GetComponent<Animator>().Play("StartPanelAnim");
        // The star panel is hidden again by name-based Invoke after 5 seconds.
        Invoke("DisableStartAnimPanel", 5);
    }

    private void DisableStartAnimPanel()
    {
        starAnimPanel.SetActive(false);
    }

    // bets win amount equals winPrizes + bet value
    private int winPrizes(int length)
    {
        // Maps how many numbers a bet covers to its prize. For example, 4 covered numbers give 8
        // and 12 give 2. Counts not listed, such as 7, give 0.
        int prize = 0;
        switch (length)
        {
            case 1:
                prize = 35;
                break;

            case 2:
                prize = 17;
                break;

            case 3:
                prize = 11;
                break;

            case 4:
                prize = 8;
                break;

            case 5:
                prize = 6;
                break;

            case 6:
                prize = 5;
                break;

            case 12:
                prize = 2;
                break;

            case 18:
                prize = 1;
                break;
        }

        return prize;
    }

    public void UpdateGamePlayHistory(int index, string data, int bonus, string dTime)
    {
        // The server's 37 is shown as "00". Colours are applied in order black, red, green, so
        // green wins for 0 and 00.
        if (data == "37")
        {
            data = "00";
        }
        for (int i = 0; i < blackButtonID.Length; i++)
        {
            if (data == blackButtonID[i])
            {
                gamePlayHis[index].GetChild(0).GetComponent<Text>().color = Color.black;
            }
        }

        for (int i = 0; i < redButtonID.Length; i++)
        {
            if (data == redButtonID[i])
            {
                gamePlayHis[index].GetChild(0).GetComponent<Text>().color = Color.red;
            }
        }

        if (data == "0" || data == "00")
        {
            gamePlayHis[index].GetChild(0).GetComponent<Text>().color = Color.green;
        }

        // The bonus icon shows only above 1, but a sprite is still assigned: index 0 for bonus 0
        // or 1, otherwise bonus minus one.
        gamePlayHis[index].GetChild(1).gameObject.SetActive(bonus > 1 );
        gamePlayHis[index].GetChild(1).GetComponent<Image>().sprite = powerSpinImages[bonus == 0?0:bonus-1];
        gamePlayHis[index].GetChild(2).GetComponent<Text>().text = dTime;
        // The number text is written only for an index inside gamePlayHis.
        if (index < gamePlayHis.Length)
        {
            gamePlayHis[index].GetChild(0).GetComponent<Text>().text = data;
        }
    }

    void Update()
    {
        // Escape closes the game through Header.CloseTripleChance.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }
    }

    /// <summary>
    /// update the balance chips
    /// </summary>
    public void UpdateBalance(string balance)
    {
        balanceTxt.text = balance;
    }

    /// <summary>
    /// sets won label state
    /// </summary>
    public void EnableWinLabel(bool enable)
    {
        winText.enabled = enable;
    }

    public void TimerProgress(int progress)
    {
        // The ring empties as progress rises toward 119. For example, progress 29 gives 90/119,
        // about 0.76, and progress 0 fills it. Image.fillAmount clamps the result to 0 to 1.
        float tempTimer = 119 - progress;

        TimerImage.fillAmount = tempTimer / 119;
    }

    public void CloseWinDialog()
    {
    }

    #endregion

    #region Misc

    public void CancelTweens()
    {
    }

    public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
    {
    }

    public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue)
    {
    }

    public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
    {
    }

    public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
    {
    }

    #endregion
    /// <summary>
    /// displays status text at the bottom
    /// </summary>
    /// <param name="data">text to show</param>
    public void UpdateStatusMsg(string data)
    {
        txtMsg.text = data;
        Debug.Log(data);
        // Only BET_SAVED changes the colour, and nothing here sets it back, so later messages keep
        // it green.
        if (data == Constants.BET_SAVED)
        {
            txtMsg.color = Color.green;
        }
    }

    private void HideMsg()
    {
        txtMsg.text = string.Empty;
    }

    private void ShowInstructionPanel()
    {
        instructionPanel.SetActive(true);
        // hideIns is called by name after 3 seconds.
        Invoke("hideIns", 3);
    }

    private void hideIns()
    {
        instructionPanel.SetActive(false);
    }

    void Quit()
    {
        UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
    }

    public void ShowWindialog(string win)
    {
    }

    private void DisableWinD()
    {
        winDialog.gameObject.SetActive(false);
    }

    public void UpdateWonChips(string chips)
    {
        winText.text = chips;
    }
    public void SetChipHighLightPos(Transform chip)
    {
        // The highlight moves under the chip's parent, so the chip's local coordinates apply. It
        // sits 4.3 units below the chip.
        chipHightLight.SetParent(chip.parent);
        chipHightLight.localPosition = new Vector3(chip.localPosition.x, chip.localPosition.y - 4.3f, 0);
    }
    internal void SetWheelPos(string number)
    {
        // Colours and shows the result the same way the history does, then turns the wheel
        // straight to that number and places the ball on it.
        if (number == "37")
        {
            number = "00";
        }
        for (int i = 0; i < blackButtonID.Length; i++)
        {
            if (number == blackButtonID[i])
            {
                Result.color = Color.black;
            }
        }

        for (int i = 0; i < redButtonID.Length; i++)
        {
            if (number == redButtonID[i])
            {
                Result.color = Color.red;
            }
        }

        if (number == "0" || number == "00")
        {
            Result.color = Color.green;
        }
        Result.transform.parent.gameObject.SetActive(true);
        Result.text = number;
        spinWheelCtrl.GetComponent<SpinWheelRoulette>().startWheelRotationImmediate(number, 0);
        wheel.GetComponent<WheelR1>().SetBallPos(number);
    }

    public void UpdateRoomID(string roomid)
    {
        
        // Inserts "RT" at the midpoint; odd lengths put the extra character in the second half.
        // For example, "12345" gives "12RT345", "7" gives "7RT" and an empty ID gives "RT".
        if (roomid.Length >= 2)
        {
            int len = roomid.Length/2;
            string firstHalf = roomid.Substring(0, len);
            string secondHalf = roomid.Substring(len, (roomid.Length - len));

            roomid = firstHalf + "RT" + secondHalf;
           
        }
        else
        {
            roomid = roomid + "RT";
        }

        txtRoomID.text = roomid;
        UIManager.Instance.header.GetComponent<Header>().UpdateGameID(roomid);
    }

    public void UpdateTimer(int sec)
    {
        // 6 seconds or less shows red. 7 to 180 shows dark green (0,143,0). Above 180 the colour
        // is left unchanged.
        if (sec <= 6)
        {
            TimerTxt.color = Color.red;
        }
        else if (sec >= 6 && sec <= 180)
        {
            TimerTxt.color = new Color32(0, 143, 0, 255);
        }

        // The "D" format prints plain digits, with a minus sign for negative values.
        TimerTxt.text = sec.ToString("D");

        TimerProgress(sec);
            
    }

    public void UpdatePlayForChips(string inp)
    {
        // An in-play value of "0" is shown as empty text.
        txtInPlay.text = inp == "0" ? string.Empty : inp.ToString();
    }

    public void UpdateMsg(bool flag)
    {
        // false blocks bet input and announces that betting is closed. true only removes the
        // blocker and leaves the status text alone.
        if (!flag)
        {
            ButtonBlocker.gameObject.SetActive(true);
            UpdateStatusMsg(Constants.NO_MORE_BETS);
        }
        else
        {
            ButtonBlocker.gameObject.SetActive(false);
        }
    }
    public void EnableBlocker(bool enabled)
    {
        if (enabled)
        {
            ButtonBlocker.gameObject.SetActive(true);
        }
        else
        {
            ButtonBlocker.gameObject.SetActive(false);
        }
    }
}
