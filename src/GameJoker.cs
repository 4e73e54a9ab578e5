/*
 * Runs the table screen of a card-and-wheel betting round. It wires the action buttons, puts a
 * hidden "Play" value chip on every bet cell, and shows the drawn card, history, balance, timer,
 * room ID and status text. Init must be called before the other members that depend on its
 * listeners, chip setup or wheel references. Bet actions such as clear, rebet, double and random
 * bets go to Aptitude.GameController, and OnError turns two known exception types into status
 * messages. HighlightWonNumber, UpdateMsg and EnableBlocker switch the input-blocking images
 * between rounds, and the power-mode calls pass through to the WheelJJ component on the wheel
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Start does not call Init, so the owning code must call Init itself. Until it does, no click
/// listeners exist and the spin wheel fields stay null.
/// </summary>
public class GameJoker : MonoBehaviour, GameCentre {
    // MARK: Public Members
    public GameObject betSlotInfoLayer;

    public Button clearBtn;
    public Button rebetBtn;
    public Button infoBtn;

    public Button doubleUpBtn;         
	public Sprite BtnEnabled;         

	public GameObject wheel;

    public GameObject highlight;
    private Animator infoAnimator;

	public Text txtInPlay;
	public Text winTxt;
    public Text winNameTxt;
    public Text txtTimer;
    public Text txtMsg;
	public Text txtRoomID;
	public Image ButtonBlocker;
    public Image ButtonBlocker2;
    public Transform Result;
	public GameObject scoreCadAnim;
    public Transform[] gamePlayHis;
    public Sprite[] CardSuiteI;
    public Sprite[] CardValueI;

    public Sprite normalSprite;
    public Sprite betSprite;
    public Sprite winSprite;
    public Sprite normalPlayWinBG;
    public Sprite wonPlayWinBG;
    public Image playWinWI;
    public Text userNameTxt;
    public Text balanceTxt;
    public InstructionPanel instructionPanel;

    public Transform chipHighlight;
    public GameObject[] selectedChip;
    public Button[] secLeftRandom;
    public Sprite randSpritesDisabled;

    public bool FirstGame = false;

    public GameObject chipVPrefab;
    public Transform rowButtonPanel;
    public Transform columnButtonPanel;
    public Transform betButtonContainer;
    public GameObject winDialogPrefab;

    public GameObject windialog2X;

    /// <summary>
    /// Big and small wheel setters
    /// </summary>
    [HideInInspector]
    public GameObject spinWheelCtrl0;
    [HideInInspector]
    public SpinWheelnew spinScriptCS0;

    [HideInInspector]
    public GameObject spinWheelCtrl1;
    [HideInInspector]
    public SpinWheelnew spinScriptCS1;
    public GameObject infoPanel;
    public GameObject betChipPrefab;
    public Text currentDateT;
    public GameObject starAnimPanel;
    public Text gameVersion;

    public Sprite[] powerValSprite;

    /// <summary>
    /// Chip amounts for the random-bet buttons, paired by index: secLeftRandom[0] bets 4 and
    /// secLeftRandom[3] bets 10. initRandomBetUI reads one entry per button, so this array needs at
    /// least as many entries as secLeftRandom.
    /// </summary>
    private int[] sec2RandBetChips = new int[] { 4, 6, 8, 10 };

    /// <summary>
    /// Unity's overloaded bool check treats an unassigned or destroyed Result as false, so callers
    /// get null in that case instead of an exception.
    /// </summary>
    public Transform GetResult () {
        Transform transform = null;
        if (Result) {
            transform = Result.transform;
        }
        return transform;
    }

    public GameObject winDialog{ get; set; }

    /// <summary>
    /// HighlightWonNumber resets singleBetWinChips and totalBetWinChips at the start of each
    /// result, then stores the round total in totalBetWinChips.
    /// </summary>
    public int singleBetWinChips { get; set; }

    public int doubleBetWinChips { get; set; }

    public int totalBetWinChips { get; set; }

    

    void Start() {
        // The version label is hidden, but UpdateGameVersion still fills its text so that showing
        // the object later displays the current version.
        gameVersion.gameObject.SetActive(false);
        FirstGame = true;

        UpdateGameVersion();

	}

    private void UpdateGameVersion() {

        gameVersion.text = "V " + Application.version;
    }

    public void UpdateDrawTime(string data) {
    }
    //Calender update
    void Update() {
        // Runs every frame, so the clock updates live. The format is day-month-year followed by a
        // 12-hour time and the culture's AM/PM designator.
        currentDateT.text = DateTime.Now.ToString("dd-MM-yyyy") + " "+ DateTime.Now.ToString("hh:mm:ss tt");
    }
    

    // MARK: Instantiate
    /// <summary>
    /// Instantiates the betting groups for all bet types (straight, split, corner, etc)
    /// </summary>
    public void Init()
    {


        infoPanel.SetActive(false);
        ShowStartAnimPanel();
        // Listeners are added and not replaced, so a second call to Init would make each click run
        // its handler twice.
        clearBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_JJ);
            ClearBtnPressed();
        });

     

        rebetBtn.onClick.AddListener(() => {
			AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
			RepeatBtnPressed();
		});
        
		doubleUpBtn.onClick.AddListener(() => {
			AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
			DoubleBtnPressed();
		});

        infoBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
            InfoBtnPressed();
        });

        userNameTxt.text = Aptitude.GameController.Instance.userName;

        playWinWI.sprite = normalPlayWinBG;
        // Clear, Double and Repeat start non-interactable, and only EnablePlayButton turns them
        // back on. Info is left in whatever state the scene has.
        EnablePlayButton(UIManager.ButtonType.CLEAR, false);     
        EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
		EnablePlayButton (UIManager.ButtonType.REPEAT, false);		
        highlight.SetActive(false);

        infoAnimator = infoBtn.GetComponent<Animator>();

        // The first chip is marked selected, the highlight frame is moved onto it, and its chip
        // value becomes the controller's current chip, so betting starts with selectedChip[0].
        selectedChip[0].GetComponent<HoverButton>().selected = true;
        chipHighlight.transform.localPosition = selectedChip[0].transform.localPosition;
        Aptitude.GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;

        // All buttons in secLeftRandom place random bets on section 4.
        initRandomBetUI(secLeftRandom, sec2RandBetChips, 4);

		// Transform.Find only searches direct children by name. If "outerWheel" or "midWheel" is
		// missing, it returns null and the .gameObject access throws.
		spinWheelCtrl0 = wheel.transform.Find("outerWheel").gameObject;
		spinScriptCS0 = (SpinWheelnew)spinWheelCtrl0.GetComponent(typeof(SpinWheelnew));

		spinWheelCtrl1 = wheel.transform.Find("midWheel").gameObject;
		spinScriptCS1 = (SpinWheelnew)spinWheelCtrl1.GetComponent(typeof(SpinWheelnew));

        // Each row cell gets a centred chip whose image is hidden and whose label reads "Play" in
        // white. Storing the chip in GroupButtonJJ.valueChipG lets the cell's component reach it
        // later.
        for (int i = 0; i < rowButtonPanel.childCount; i++) {
            GameObject chipObj = (GameObject)Instantiate(chipVPrefab, rowButtonPanel.GetChild(i));
            chipObj.transform.localPosition = new Vector3(0f, 0f);
            rowButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().valueChipG = chipObj;
            chipObj.GetComponent<Image>().enabled = false;
            chipObj.transform.GetChild(0).GetComponent<Text>().text = "Play";
            chipObj.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
        for (int i = 0; i < columnButtonPanel.childCount; i++)
        {
            GameObject chipObj = (GameObject)Instantiate(chipVPrefab, columnButtonPanel.GetChild(i));
            columnButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().valueChipG = chipObj;
            // Column chips are offset by (17.5, -7.5) from the cell centre, not centred like the
            // row chips.
            chipObj.transform.localPosition = new Vector3(17.5f, -7.5f);
            chipObj.GetComponent<Image>().enabled = false;
            chipObj.transform.GetChild(0).GetComponent<Text>().text = "Play";
            chipObj.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
        // Single bet buttons put their chip 20 units below centre and keep the prefab's label
        // colour.
        for (int i = 0; i < betButtonContainer.childCount; i++) {
            GameObject chipObj = (GameObject)Instantiate(chipVPrefab, betButtonContainer.GetChild(i));
            chipObj.transform.localPosition = new Vector3(0f, -20f);
            betButtonContainer.GetChild(i).GetComponent<ButtonJJ>().valueChipG = chipObj;
            chipObj.GetComponent<Image>().enabled = false;
            chipObj.transform.GetChild(0).GetComponent<Text>().text = "Play";
        }

        scoreCadAnim.SetActive(false);
	}

    /// <summary>
    /// Updates the table result panel with the drawn card.
    /// ex) "41"
    /// </summary>
    /// <param name="number">Card value digit followed by card suite digit.</param>
    public void UpdateResult(string number)
    {
        // An empty string hides both card images. Otherwise the first character indexes CardValueI
        // and the second indexes CardSuiteI; for "41" that gives CardValueI[4] and CardSuiteI[1].
        // A non-digit character throws FormatException, and any characters after the second are
        // ignored.
        if (number != string.Empty)
        {
            Result.GetChild(0).GetComponent<Image>().enabled = true;
            Result.GetChild(1).GetComponent<Image>().enabled = true;

            int cardValue = int.Parse(number.Substring(0, 1));
            int cardSuite = int.Parse(number.Substring(1, 1));

            Result.GetChild(0).GetComponent<Image>().sprite = CardValueI[cardValue];
            Result.GetChild(1).GetComponent<Image>().sprite = CardSuiteI[cardSuite];
        }
        else
        {
            Result.GetChild(0).GetComponent<Image>().enabled = false;
            Result.GetChild(1).GetComponent<Image>().enabled = false;
        }
    }

    private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section) {

        for (int i = 0; i < randButtons.Length; i++) {
            // The chip is copied into a loop-local variable so each lambda captures its own
            // amount. Capturing i instead would share one variable across all the lambdas.
            int randomChip = secRandBetChips[i];

            randButtons[i].onClick.AddListener(() =>
            {
                RandBet(section, randomChip);
            });
        }
    }

  

    

    /// <summary>
    /// Clears the table.
    /// </summary>
    public void ClearGroupButtonValue()
    {
        // FindObjectsOfType returns only active objects, so groups on inactive objects keep their
        // values.
        GroupButtonJJ[] buttonGroups = FindObjectsOfType<GroupButtonJJ>();

        foreach (GroupButtonJJ group in buttonGroups)
        {
            group.clearV();
        }
    }

    /// <summary>
    /// Updates individual betting groups balance amounts
    /// </summary>
    public void UpdateTotalBalanceGroup()
    {
        GroupButtonJJ[] buttonGroups = FindObjectsOfType<GroupButtonJJ>();

        foreach (GroupButtonJJ group in buttonGroups)
        {
            group.UpdateTotalAmount();
        }
    }

    public void UpdateBalance(string data)
    {
        balanceTxt.text = data;
    }

    /// <summary>
    /// Places a random bet on a section.
    /// </summary>
    /// <param name="section">Section.</param>
    public void RandBet(int section, int randomChip) {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
		Aptitude.GameController controller = Aptitude.GameController.Instance;
		// GenRandomBet reports a FULL, PARTIAL or NONE outcome. Failures can also be passed back
		// through the OnError callback handed to it here.
		Aptitude.GameController.RandomBet success = controller.GenRandomBet(section, randomChip, OnError);

		bool isEnabled = false;
        bool isPartial = false;
		switch (success) {
		    case Aptitude.GameController.RandomBet.FULL:
                                                                       isEnabled = true;
	            break;
		    case Aptitude.GameController.RandomBet.PARTIAL:
                                                                       isEnabled = true;
                                                                       isPartial = true;
		        break;
		    case Aptitude.GameController.RandomBet.NONE:
                                                                       isEnabled = false;
		        break;
		}

		// NONE and PARTIAL both reach this branch, but the outcome is only written to the debug
		// log. Any on-screen message depends on the controller calling OnError.
		if (!isEnabled || isPartial) {
			Debug.Log ("show warning");
		}
	}
    
    public void OnError(Exception e)
	{
        // Only these two exception types change the status text; any other exception passed in is
        // ignored.
        if (e is NotEnoughCoinsException) {
            UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        } else if (e is MaxLimitReachedException) {
            UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
        }
    }

    

    /// <summary>
    /// Clears the left random button pressed.
    /// </summary>
    public void OnClearLeftRandom()
    {
        int s = 0;
        foreach (Button bt in secLeftRandom)
        {
            // Every random-bet button gets the disabled sprite back; nothing else about the
            // buttons changes.
            bt.GetComponent<Image>().sprite = randSpritesDisabled;
            s++; 
        }
    }

   

    public GameObject GetSeatBySeatNo(string seatNo) {
        // GameObject.Find searches active objects by name across the whole scene and returns null
        // if none matches.
        GameObject bet = GameObject.Find(seatNo);
        return bet;
    }

    // MARK: Game Flow
    public void HighlightWonNumber(string number, int totalWin, int s, int d, int t) {
        singleBetWinChips = 0;
        totalBetWinChips = 0;

        // The first two characters name the winning cell object; for "41", the object named "41"
        // is found and the SpriteChangeJJ on its second child plays. If no active object has that
        // name, the next line throws.
        string col = number.Substring(0, 1);
        string row = number.Substring(1, 1);
        GameObject winObj = GameObject.Find(col + row);

        winObj.transform.GetChild(1).GetComponent<SpriteChangeJJ>().PlayAnimation();
        

        totalBetWinChips = totalWin;

        AudioManager.Instance.wheelSpinSound.Stop();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.BET_PLACED_JJ);

        // On a win, the win effect plays, ShowWinDialog is called after a 4 second delay, and the
        // start panel animation replays. Both paths then reset the status text, lift the second
        // blocker and re-enable the close and info buttons.
        if (totalBetWinChips > 0) {
            SwitchSpritePlayWin(true);
            AudioManager.Instance.wheelSpinSound.Stop();
            AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
            StartCoroutine(winHighLight(totalWin, number));
            ShowStartAnimPanel();
        } else {
            AudioManager.Instance.wheelSpinSound.Stop();
            AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_JJ);
        }
        UpdateStatusMsg (Constants.PLACE_YOUR_BETS);
        // ButtonBlocker2 is optional here, so the null check avoids an exception when it is
        // unassigned.
        if (ButtonBlocker2) {
            ButtonBlocker2.gameObject.SetActive(false);
        }
        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
        EnablePlayButton(UIManager.ButtonType.INFO, true);

    }

    private void ShowStartAnimPanel() {
        starAnimPanel.SetActive(true);
        starAnimPanel.GetComponent<Animator>().Play("StartPanelAnim");
        // Invoke looks the method up by its string name, so renaming DisableStartAnimPanel is not
        // caught by the compiler. Earlier pending calls still fire: if the panel is shown again 2
        // seconds after a first call, it hides 3 seconds into the second showing.
        Invoke("DisableStartAnimPanel", 5f);
    }
    
    private void DisableStartAnimPanel() {
        starAnimPanel.SetActive(false);
    }

    public void SwitchSpritePlayWin(bool b) {
    }

    // MARK: Game Flow
    private IEnumerator winHighLight(int seat, string bet)
    {
        // This delay gives the win animation and sound time to play before ShowWinDialog is
        // called.
        yield return new WaitForSeconds(4f);

        ShowWinDialog();
    
    }

    public void ShowWinDialog() {

        
    }

    public void CloseWinDialog() {
      

    }

    public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
    {
        // ButtonType values other than these four leave every button unchanged.
        switch (bttonType)
        {
            case UIManager.ButtonType.CLEAR:
               clearBtn.interactable = enable;
                break;

            case UIManager.ButtonType.DOUBLE:
                doubleUpBtn.interactable = enable;
                break;

            case UIManager.ButtonType.INFO:
                infoBtn.interactable = enable;
                break;

            case UIManager.ButtonType.REPEAT:
                rebetBtn.interactable = enable;
                break;
        }

    }

    public void EnableWinLabel(bool enable)
    {
        winTxt.gameObject.SetActive(enable);
    }

    

    public void EnableScoreAnim()
    {
        // The newest history slot's image and animator are turned off while scoreCadAnim plays in
        // its place.
        gamePlayHis[0].GetComponent<Image>().enabled = false;
        gamePlayHis[0].GetComponent<Animator>().enabled = false;
        scoreCadAnim.SetActive(true);
    }

    public void UpdateGamePlayHistory(int index, string data, int bonus, string dTime) { 

        // Only two-character entries are shown; any other length leaves the slot unchanged. The
        // card digits are read the same way as in UpdateResult.
        if(data.Length == 2) {
            int cardValue = int.Parse(data.Substring(0, 1));
            int cardSuite = int.Parse(data.Substring(1, 1));

            // This check only skips an empty array, so index must still lie within gamePlayHis.
            if (gamePlayHis.Length > 0) {
                gamePlayHis[index].GetChild(0).GetChild(0).GetComponent<Image>().sprite = CardValueI[cardValue];
                gamePlayHis[index].GetChild(0).GetChild(1).GetComponent<Image>().sprite = CardSuiteI[cardSuite];
                gamePlayHis[index].GetChild(0).GetChild(2).GetComponent<Text>().text = dTime;

                //Bonus
                gamePlayHis[index].transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = powerValSprite[bonus == 0 ? 0 : bonus - 1];
            }
        }
    }

   

    // MARK: Accessing UI Elements
    public void UpdatePlayForChips(string chips) {
        txtInPlay.text = chips;
    }

    public void UpdateWonChips(string chips) {
        winTxt.text = chips;
    }

    public void ClearBtnPressed() {
		AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_JJ);
        // The controller is looked up on the object named "Main Camera" on every press. If that
        // object is missing or renamed, Find returns null and this line throws.
        Aptitude.GameController controller = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
			controller.SendClearRequest();
    }

    public void RepeatBtnPressed() {
		AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_JJ);
        Aptitude.GameController controller = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
			controller.SendRebetRequest(OnError);
    }

    public void InfoBtnPressed() {
		AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_JJ);
        UIManager.Instance.OnInfoPressed();
    }

    public void DoubleBtnPressed() {
		AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_JJ);
        Aptitude.GameController controller = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
			controller.SendDoubleRequest(OnError);
    }
    public void CancelTweens() {
        wheel.GetComponent<WheelJJ>().CancelTweens();
    }
    public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue) {
        // WheelJJ takes the value before the mode, so each of these power-mode forwarders swaps
        // its two arguments.
        wheel.GetComponent<WheelJJ>().ShowPowerModeAfterSpin(powerSpinValue ,powerSpinMode);
    }
    public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue) {
        wheel.GetComponent<WheelJJ>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
    }
    public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue) {
        wheel.GetComponent<WheelJJ>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
    }
    public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue) {
        wheel.GetComponent<WheelJJ>().ScalePowerModeOnSpin(powerSpinValue ,powerSpinMode);
    }

    public void UpdateStatusMsg(string msg)
    {
    
        txtMsg.text = msg;

    }

    public void ShowInstructionpanel()
    {
        instructionPanel.gameObject.SetActive(true);
        // The panel hides after 3 seconds through a name-based Invoke, so the method name
        // hideInstruction must stay in sync with this string.
        Invoke("hideInstruction", 3f);

    }

    

    void hideInstruction()
    {
        instructionPanel.gameObject.SetActive(false);
    }
    
    public void UpdateRoomID(string roomid)
    {
        // "JJ" is inserted at the midpoint, and odd lengths round the midpoint down: "12345" has
        // middle 2 and becomes "12JJ345". Shorter IDs get it appended, so "7" becomes "7JJ" and ""
        // becomes "JJ".
        if (roomid.Length >= 2) {
            int middle = roomid.Length / 2;
            // and then split it according to middle
            String roomId1 = roomid.Substring(0, middle);
            String roomId2 = roomid.Substring(middle, roomid.Length-middle);
            roomid = roomId1 + "JJ" + roomId2;

        } else {
            roomid = roomid + "JJ";
        }
        txtRoomID.text = roomid;
       // The same decorated ID is shown both in the room label and in the header.
       UIManager.Instance.header.GetComponent<Header>().UpdateGameID(roomid);
    }

    /// <summary>
    /// Updates the UI timer.
    /// </summary>
    /// <param name="sec">Number of seconds left for the round.</param>
    public void UpdateTimer(int sec)
    {  
        // "D2" pads to at least two digits: 7 shows as "07", 120 shows as "120" and -5 shows as
        // "-05".
        txtTimer.text = sec.ToString("D2");

    }

    /// <summary>
    /// Updates the message UI.
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void UpdateMsg(bool flag)
    {

        // False blocks input and shows the no-more-bets text. True only lifts the blockers and
        // leaves the status text unchanged. Unlike EnableBlocker, this method requires
        // ButtonBlocker2 to be assigned.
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

    public void EnableBlocker(bool enabled)
    {

        // ButtonBlocker must always be assigned here, while ButtonBlocker2 is optional and skipped
        // when absent.
        if (enabled)
        {
            ButtonBlocker.gameObject.SetActive(true);
            if (ButtonBlocker2){
                ButtonBlocker2.gameObject.SetActive(true);
            }
        }
        else
        {
            if (ButtonBlocker2) {
                ButtonBlocker2.gameObject.SetActive(false);
            }
            ButtonBlocker.gameObject.SetActive(false);
        }
    }
}
