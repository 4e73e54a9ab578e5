/*
 * Drives the betting screen of a wheel game. It wires the clear, repeat, double, odds, evens, info
 * and random-bet buttons to requests on Aptitude.GameController, and shows what that controller
 * reports back: balance, timer, status text, round history, result and wins. Init must run before
 * any button works, because it registers the listeners, picks the first chip as the current one
 * and caches the inner wheel. Request handlers pass OnError as a callback, so limit and funds
 * failures appear as status text. Power-spin display calls are forwarded to the WheelSTW on the
 * wheel object with their two arguments swapped into that component's order.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameSpin : MonoBehaviour, GameCentre
{
    public GameObject singleBetSlotPrefab;
    public GameObject betSlotInfoLayer;

    /// <summary>
    /// Parent whose children are named by single characters; HighlightWonNumber looks up the child
    /// named by the third character of the winning number.
    /// </summary>
    public GameObject singleBetContainer;

    public Button clearBtn;
    public Button rebetBtn;
    public Button infoBtn;
    public Button doubleUpBtn;
    public Button oddsBtn;
    public Button evensBtn;

    // Buttons enabled
    public Sprite clearBtnEnabled;
    public Sprite rebetBtnEnabled;
    public Sprite doubleUpBtnEnabled;
    public Sprite oddsBtnEnabled;
    public Sprite evensBtnEnabled;

    public GameObject wheel;
    public Text winTxt;

    public GameObject highlight;
    public Text txtInPlay;
    public Text txtTimer;
    public Text txtMsg;
    public Text txtRoomID;

    public InstructionPanel instructionPanel;

    public Image ButtonBlocker;
    public Image ButtonBlocker2;

    public Text Result;
    public UISetup[] betButton;
    public GameObject[] gamePlayHis;
    public Color[] scoreCardColors;

    /// <summary>
    /// Chip selector objects, each with a HoverButton holding its chip value. Init selects index 0
    /// and copies each Image sprite into chipSprite in the same order, so the two arrays share
    /// indices.
    /// </summary>
    public GameObject[] selectedChip;
    public GameObject chipHighLight;
    public GameObject startAnimPanel;

    /// <summary>
    /// Round-history backgrounds indexed by the parsed result number in UpdateGamePlayHistory, so
    /// there must be an entry for every result value that can arrive.
    /// </summary>
    public Sprite[] hisSprites;
    public Sprite[] chipSprite { get; set; }

    public Sprite randSpritesDisabled;
    /// <summary>
    /// Chip amounts for the random-bet buttons, paired by index with secLeftRandom; there must be
    /// at least as many entries as buttons.
    /// </summary>
    private int[] sec2RandBetChips = { 2, 4, 6, 8 };
    public Button[] secLeftRandom;

    /// <summary>
    /// Inner wheel object and its SpinWheelnew script, found by name in Init rather than assigned
    /// in the Inspector.
    /// </summary>
    [HideInInspector] public GameObject spinWheelCtrl3;
    [HideInInspector] public SpinWheelnew spinScriptCS3;

    public GameObject infoPanel;

    public GameObject winDialogPrefab;

    public Text balance;

    public Image loadingBar;

    public Text currentDateT;

    public Text gameVersion;

    public Text usernameTxt;

    public Text drawTimeTxt;

    /// <summary>
    /// Destroyed together with this component in OnDestroy.
    /// </summary>
    public GameObject winDialog
    {
        get; set;
    }

    /// <summary>
    /// Win amount for the latest round; HighlightWonNumber zeroes it, then sets it from its s
    /// argument and uses it to choose win or no-win feedback.
    /// </summary>
    public int singleBetWinChips
    {
        get; set;
    }

    /// <summary>
    /// Returns null when Result is unassigned or destroyed, since Unity's bool conversion of an
    /// object is false in both cases.
    /// </summary>
    public Transform GetResult()
    {
        Transform res = null;
        if (Result)
        {
            res = Result.transform;
        }
        return res;
    }

    /// <summary>
    /// Multiplier badges indexed by bonus minus one, so a bonus of 2 uses index 1.
    /// </summary>
    public Sprite[] powerValSprite;

    void UpdateGameVersion()
    {
        gameVersion.text = "V " + Application.version;
    }

    public void UpdateUsername(string data)
    {
        usernameTxt.text = data;
    }

    /// <summary>
    /// An empty string is shown as is, and so is text without a space. With a space, the text is
    /// rebuilt from the part before the first colon, a colon, the part between the first and second
    /// colons, a space, and the second space-separated token; this needs at least one colon in the
    /// text.
    /// </summary>
    public void UpdateDrawTime(string data)
    {
        if (data != string.Empty)
        {
            if (data.Contains(" "))
            {
                string[] splitData = data.Split(' ');
                string[] fDigitSplitData = data.Split(':');

                //2017/07/11 18:50:03

                drawTimeTxt.text = "" + fDigitSplitData[0] + ":" + fDigitSplitData[1] + " " + splitData[1];
            }
            else
            {
                drawTimeTxt.text = data;
            }
        }
        else
        {
            drawTimeTxt.text = data;

        }
    }

    /// <summary>
    /// The version label is hidden but still filled in, so enabling it later shows the right text.
    /// </summary>
    void Start()
    {
        gameVersion.gameObject.SetActive(false);
        UpdateGameVersion();
    }

    void Update()
    {
    }



    /// <summary>
    /// Run once, before any button is pressed: a second call would add another listener to every
    /// button, so each click would fire its handler twice.
    /// </summary>
    public void Init()
    {
        InitSingleBetContainer();
        startAnimPanel.SetActive(false);


        infoPanel.SetActive(false);



        // register events
        clearBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_SW);
            ClearBtnPressed();
        });

        rebetBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
            RepeatBtnPressed();
        });

        doubleUpBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
            DoubleBtnPressed();
        });

        infoBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
            InfoBtnPressed();
        });

        oddsBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
            OddsPressed();
        });

        evensBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
            EvensPressed();
        });

        UpdateUsername(Aptitude.GameController.Instance.userName);

        // Clear, repeat and double stay disabled until EnablePlayButton turns them on, as
        // ClearBtnPressed does for repeat.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
        highlight.SetActive(false);

        // Resets every chip to normal size and unselected, then enlarges and marks the first, so
        // exactly one chip is selected; its chips value becomes the controller's current chip.
        foreach (GameObject go in selectedChip)
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.GetComponent<HoverButton>().selected = false;
        }

        selectedChip[0].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        selectedChip[0].GetComponent<HoverButton>().selected = true;

        Aptitude.GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

        // Section 1 is passed for every random-bet button.
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 1);

        chipSprite = new Sprite[selectedChip.Length];

        for (int i = 0; i < selectedChip.Length; i++)
        {
            chipSprite[i] = selectedChip[i].GetComponent<Image>().sprite;
		}

        // Transform.Find checks only direct children by name, so innerWheel must be a direct child
        // of wheel or reading gameObject throws.
        spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
        spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

        Debug.Log(txtTimer.text + " s2w timer");

        txtInPlay.text = string.Empty;

    }

	/// <summary>
	/// Fill shrinks over a 180-second span: time 0 gives a full bar, time 45 gives (180 - 45) / 180
	/// = 0.75, and time 180 gives an empty one.
	/// </summary>
	public void UpdateTimerBar(float time)
    {
        float fullBar = 180 - time;
        loadingBar.fillAmount = (fullBar) / 180f;
    }

    public void UpdateBalance(string data)
    {
        balance.text = data;
    }

    /// <summary>
    /// Copies the chip amount and button into locals inside the loop so each listener captures its
    /// own pair. Chips are read by button index, so secRandBetChips must be at least as long as
    /// randButtons.
    /// </summary>
    void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
    {

        for (int i = 0; i < randButtons.Length; i++)
        {

            int randomChip = secRandBetChips[i];

            Button randButton = randButtons[i];

            randButtons[i].onClick.AddListener(() => { RandBet(section, randomChip, randButton); });
            
        }
    }

    /// <summary>
    /// Asks the controller for a random bet of the chip on the section. FULL needs no warning,
    /// while PARTIAL and NONE are logged as warnings; limit and funds errors come back through
    /// OnError.
    /// </summary>
    public void RandBet(int section, int randomChip, Button button)
    {
        Debug.Log("section: " + section + ", chip: " + randomChip);
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_SW);
        Aptitude.GameController gameController = Aptitude.GameController.Instance;
        Aptitude.GameController.RandomBet status = gameController.GenRandomBet(section, randomChip, OnError);

        bool enable = false;
        bool showMsg = false;
        switch (status)
        {
            case Aptitude.GameController.RandomBet.FULL:
                enable = true;
                break;
            case Aptitude.GameController.RandomBet.PARTIAL:
                enable = true;
                showMsg = true;
                break;
            case Aptitude.GameController.RandomBet.NONE:
                enable = false;
                break;
        }

        if (enable == false || showMsg == true)
        {
            Debug.Log("show warning " + status.ToString());
            GameObject d = UIManager.Instance.game;
        }
    }

    public void Quit()
    {
    }

    /// <summary>
    /// Only the two known exception types change the status text; any other exception is ignored
    /// here.
    /// </summary>
    public void OnError(System.Exception e)
    {
        if (e is MaxLimitReachedException)
        {
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
        }
        else if (e is NotEnoughCoinsException)
        {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }
    }

    /// <summary>
    /// Shows the disabled sprite on every random-bet button; their interactable flags are left as
    /// they are.
    /// </summary>
    public void OnClearLeftRandom()
    {
        int i = 0;

        foreach (Button btn in secLeftRandom)
        {
            btn.GetComponent<Image>().sprite = randSpritesDisabled;
            i++;
        }
    }

    //----------------------------------------------------------------
    /* SINGLE BET SLOT AREA ******************************************/
    //----------------------------------------------------------------
    public void InitSingleBetContainer()
    {
    }

    /// <summary>
    /// GameObject.Find searches the whole scene for an active object with that name and returns
    /// null when none exists.
    /// </summary>
    public GameObject GetSeatBySeatNo(string seatNo)
    {
        return GameObject.Find(seatNo);
    }

    //----------------------------------------------------------------
    /* WIN DIALOG AREA ***********************************************/
    //----------------------------------------------------------------
    public void HighlightWonNumber(string number, int totalWin, int s, int d, int t)
    {
        // number needs at least three characters: Substring(1, 2) reads indices 1 and 2, and the
        // third character must name an existing child of singleBetContainer, or Find returns null
        // and reading gameObject throws.
        singleBetWinChips = 0;

        string firstNumber = number.ToString();
        string secondChar = number.Substring(1, 2);
        string lastChar = number.Substring(2, 1);

        GameObject panelTab = singleBetContainer.transform.Find(lastChar).gameObject;

        Aptitude.GameController gc = Aptitude.GameController.Instance;

        // A positive s starts the delayed win sequence and the 5-second start panel; zero or less
        // plays the no-win effect at once.
        singleBetWinChips = s;
        
        AudioManager.Instance.wheelSpinSound.Stop();
        if (singleBetWinChips > 0)
        {
            StartCoroutine(winHighLight(1, singleBetWinChips));
            ShowStartAnimPanel();
        }
        else
        {
            AudioManager.Instance.wheelSpinSound.Stop();

            AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_SW);
        }

        // Whatever the outcome, betting reopens: the status text is reset, the second blocker
        // hidden, and the close and info buttons enabled.
        UpdateStatusMsg(Constants.PLACE_YOUR_BETS);

        ButtonBlocker2.gameObject.SetActive(false);

        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
        // enable only which required many time
        EnablePlayButton(UIManager.ButtonType.INFO, true);
    }

    /// <summary>
    /// Invoke calls DisableStartAnimPanel by name after 5 seconds, so renaming that method leaves
    /// the panel showing with no error.
    /// </summary>
    private void ShowStartAnimPanel()
    {

        startAnimPanel.SetActive(true);
        startAnimPanel.GetComponent<Animator>().Play("StartPanelAnim");

        Invoke("DisableStartAnimPanel", 5f);
    }

    private void DisableStartAnimPanel()
    {

        startAnimPanel.SetActive(false);
    }

    /// <summary>
    /// Waits 3 seconds, then stops the spin sound, plays the win effect and calls ShowWinDialog.
    /// </summary>
    IEnumerator winHighLight(int seat, int bet)
    {
        yield return new WaitForSeconds(3f);

        AudioManager.Instance.wheelSpinSound.Stop();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_SW);
        ShowWinDialog();
    }

    public void ShowWinDialog()
    {
    }

    IEnumerator test(GameObject panelTab, string number, bool tripleBetWon)
    {
        yield return new WaitForSeconds(0.5f);
        GameObject seatObj = panelTab.transform.Find("InnerFrame").Find(number).gameObject;
        Aptitude.GameController gameController = Aptitude.GameController.Instance;
    }

    public void CloseWinDialog()
    {
    }

    /// <summary>
    /// Each type maps to one button's interactable flag; a type with no case here changes nothing.
    /// </summary>
    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
                if (enable)
                {
                }
                clearBtn.interactable = enable;
                break;
            case UIManager.ButtonType.DOUBLE:
                if (enable)
                {
                }
                doubleUpBtn.interactable = enable;
                break;
            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;
            case UIManager.ButtonType.REPEAT:
                if (enable)
                {
                }
                rebetBtn.interactable = enable;
                break;
            case UIManager.ButtonType.ODDS:
                if (enable)
                {
                }
                oddsBtn.interactable = enable;
                break;
            case UIManager.ButtonType.EVENS:
                if (enable)
                {
                }
                evensBtn.interactable = enable;
                break;
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Fills history slot index: child 1 gets the result text, the background becomes hisSprites at
    /// the parsed result (0 if data is not a number), child 0 shows the multiplier badge only when
    /// bonus is above 1, and child 2 gets the time. The badge is powerValSprite[bonus - 1] with 0
    /// kept at 0, so bonus 3 uses index 2. Only an empty history array is guarded; index and the
    /// parsed values must be in range.
    /// </summary>
    public void UpdateGamePlayHistory(int index, string data, int bonus,string dTime)
    {
        if (gamePlayHis.Length > 0)
        {
            gamePlayHis[index].transform.GetChild(1).GetComponent<Text>().text = data;

            int dataN = 0;
            int.TryParse(data, out dataN);

            gamePlayHis[index].GetComponent<Image>().sprite = hisSprites[dataN];

            Aptitude.GameController gameController = Aptitude.GameController.Instance;
            gamePlayHis[index].transform.GetChild(0).gameObject.SetActive(bonus > 1);
            gamePlayHis[index].transform.GetChild(0).GetComponent<Image>().sprite = powerValSprite[bonus == 0 ? 0 : bonus - 1];

            //History time
            gamePlayHis[index].transform.GetChild(2).GetComponent<Text>().text = dTime;
        }
    }

    /// <summary>
    /// Lifts the result text 20 units from the bottom and tints the slot with scoreCardColors at
    /// the parsed value, which is 0 for non-numeric data.
    /// </summary>
    public void UpdatePowerImage(int index, string data)
    {
        if (gamePlayHis.Length > 0)
        {
            gamePlayHis[index].transform.GetChild(1).GetComponent<RectTransform>().offsetMin = new Vector2(0f, 20f);

            gamePlayHis[index].transform.GetChild(1).GetComponent<Text>().text = data;


            int scoreCard = 0;
            int.TryParse(data, out scoreCard);
            gamePlayHis[index].GetComponent<Image>().color = scoreCardColors[scoreCard];
        }
    }

    /// <summary>
    /// A zero amount clears the label rather than showing 0.
    /// </summary>
    public void UpdatePlayForChips(string chips)
    {
        txtInPlay.text = chips == "0" ? string.Empty : chips;
    }

    public void UpdateWonChips(string chips)
    {
        winTxt.text = chips;
    }

    /// <summary>
    /// Fetches the controller from the object named Main Camera instead of the Instance used
    /// elsewhere. After the clear request, repeat is enabled when the controller still holds a
    /// previous bet.
    /// </summary>
    public void ClearBtnPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_SW);

        Aptitude.GameController gc = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
        gc.SendClearRequest();

        if (Aptitude.GameController.Instance.previousBet.Count > 0)
        {
            EnablePlayButton(UIManager.ButtonType.REPEAT, true);
        }

    }

    /// <summary>
    /// Repeat is disabled before sending, so another press cannot send a second rebet until
    /// something enables it again.
    /// </summary>
    public void RepeatBtnPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_SW);
        Aptitude.GameController gc = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        gc.SendRebetRequest(OnError);
    }

    public void InfoBtnPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_SW);
        UIManager.Instance.OnInfoPressed();
    }

    public void DoubleBtnPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_SW);
        Aptitude.GameController gc = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
        gc.SendDoubleRequest(OnError);
    }

    /// <summary>
    /// Odds and Evens send the same request, differing only in the O or E code, and both disable
    /// repeat.
    /// </summary>
    public void OddsPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_SW);
        Aptitude.GameController gc = Aptitude.GameController.Instance;
        gc.SendBetArrayRequest(1, true, 1, "O", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void EvensPressed()
    {
        AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_SW);
        Aptitude.GameController gc = Aptitude.GameController.Instance;
        gc.SendBetArrayRequest(1, true, 1, "E", OnError);
        EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    }

    public void UpdateStatusMsg(string msg)
    {
        txtMsg.text = msg;
    }

    public void UpdateResult(string data)
    {
        Result.text = (data);
    }

    public void CancelTweens()
    {
        wheel.GetComponent<WheelSTW>().CancelTweens();
    }

    /// <summary>
    /// These four forwarders take (mode, value) but call WheelSTW with (value, mode).
    /// </summary>
    public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
    {
        wheel.GetComponent<WheelSTW>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
    }

    public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue)
    {
        wheel.GetComponent<WheelSTW>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
    }

    public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
    {
        wheel.GetComponent<WheelSTW>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
    }

    public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
    {
        wheel.GetComponent<WheelSTW>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
    }

    /// <summary>
    /// Invoke calls hideInstruction by name after 3 seconds; calling this again before then
    /// schedules a second hide.
    /// </summary>
    public void ShowInstructionpanel()
    {
        instructionPanel.gameObject.SetActive(true);
        Invoke("hideInstruction", 3f);
    }
    void hideInstruction()
    {
        instructionPanel.gameObject.SetActive(false);
    }

	void OnDestroy() {
		Destroy(this.winDialog);
	}

	/// <summary>
	/// Inserts SW at the middle of ids of two or more characters, with the extra character of an
	/// odd length going to the second half: 1234 becomes 12SW34, and 12345 becomes 12SW345. Shorter
	/// ids get SW appended, so 7 becomes 7SW. The result goes to this label and to the header.
	/// </summary>
	public void UpdateRoomID(string roomid)
	{
		if (roomid.Length >= 2)
		{
			int len = roomid.Length / 2;
			string s1 = roomid.Substring(0, len);
			string s2 = roomid.Substring(len, roomid.Length - len);
			roomid = s1 + "SW" + s2;
		}
		else
		{
			roomid += "SW";
		}
		txtRoomID.text = roomid;
		UIManager.Instance.header.GetComponent<Header>().UpdateGameID(roomid);
	}

	/// <summary>
	/// Formats whole seconds as mm:ss, so 125 gives 02:05. Five seconds or less turns the text red,
	/// up to 180 pale yellow, and above 180 keeps the current color.
	/// </summary>
	public void UpdateTimer(int sec)
	{

		string m = Mathf.Floor(sec / 60).ToString("00");
		string s = Mathf.Floor(sec % 60).ToString("00");

		txtTimer.text = m + ":" + s;

		if (sec <= 5)
		{
			txtTimer.color = new Color32(204, 1, 5, 255);
		}
		else if (sec <= 180)
		{
			txtTimer.color = new Color32(255, 250, 149, 255);
		}

        UpdateTimerBar(sec);
	}

	/// <summary>
	/// false closes betting: both blockers cover the buttons and the no-more-bets text is shown.
	/// true only removes the blockers and leaves the message as it is.
	/// </summary>
	public void UpdateMsg(bool flag)
	{
		if (!flag)
		{
			ButtonBlocker.gameObject.SetActive(true);
            ButtonBlocker2.gameObject.SetActive(true);
			UpdateStatusMsg(Constants.NO_MORE_BETS);
		}
		else
		{
			ButtonBlocker.gameObject.SetActive(false);
            ButtonBlocker2.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike UpdateMsg, this tolerates a missing or destroyed ButtonBlocker2, but ButtonBlocker
	/// must exist.
	/// </summary>
	public void EnableBlocker(bool enabled)
	{
		if (enabled)
		{
			ButtonBlocker.gameObject.SetActive(true);

            if(ButtonBlocker2){
                ButtonBlocker2.gameObject.SetActive(true);
            }
						

		}
		else
		{
            
            if (ButtonBlocker2)
            {
                ButtonBlocker2.gameObject.SetActive(false);
            }

			ButtonBlocker.gameObject.SetActive(false);
		}
	}
}
