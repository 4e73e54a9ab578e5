/*
 * Drives the UI of a card-and-wheel betting screen. Init hooks up the buttons, selects the first
 * chip, finds the two wheel scripts, puts value chips on the betting buttons and creates the win
 * dialog. Other callers then push state in: balance, timer, room ID, result card and history, all
 * decoded from two-digit strings. HighlightWonNumber stores the win amounts in the chip
 * properties, and ShowWinDialog reads them four seconds later through the winHighLight coroutine.
 * A timed Invoke then closes that dialog, and another hides each status message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;

public class GameJoker16C : MonoBehaviour,GameCentre
{
	public GameObject betSlotInfoLayer;

	public Button clearBtn;
	public Button rebetBtn;
	public Button infoBtn;
	public Button doubleUpBtn;

	public Sprite BtnEnabled;

	public GameObject wheel;
	public GameObject highlight;

	Animator infoAnimator;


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
	public Text Balance;

	//BetUI
	public InstructionPanel instructionPanel;
	public Transform chipHighlight;
	public GameObject[] selectedChip;

	public GameObject winDialog { get; set; }
	public int singleBetWinChips { get; set; }
	public int doubleBetWinChips { get; set; }
	public int totalBetWinChips { get; set; }

	public Button[] secLeftRandom;
	public Sprite randSpritesDisabled;

	//BetUI

	public bool FirstGame;

	public GameObject chipVPrefab;

	public Transform rowButtonPanel;

	public Transform columnButtonPanel;

	public Transform betButtonContainer;

	public GameObject winDialogPrefab;
	public GameObject windialog2X;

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
	public Text gameVersion;

	/// <summary>
	/// Chip amounts matched by index to the secLeftRandom buttons in initRandomBetUI, so that array
	/// must hold at most four buttons or the lookup throws IndexOutOfRangeException.
	/// </summary>
	private int[] sec2RandBetChips = new int[4] { 4, 6, 8, 10 };


	/// <summary>
	/// Returns null when Result is unassigned, because Unity's object-to-bool check fails for
	/// missing references.
	/// </summary>
	public Transform GetResult(){
		Transform result = null;
		if (this.Result) {
			result = this.Result.transform;
		}
		return result;
	}

	// Use this for initialization
	void Start () {
		gameVersion.transform.gameObject.SetActive(false);
		FirstGame = true;
		instructionPanel.gameObject.SetActive(false);
		UpdateGameVersion();
	}

	private void UpdateGameVersion(){
		gameVersion.text = "V " + Application.version;
	}

	/* update draw time */
	public void UpdateDrawTime(string data){
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame and shows the local date, then the time on a 12-hour clock with an
		// AM/PM marker.
		currentDateT.text = System.DateTime.Now.ToString("dd-MM-yyyy") + " " + System.DateTime.Now.ToString("hh:mm:ss tt");
	}


	internal void DisableInputFields(){
		foreach (ButtonJJ button in GameManager.clearbtnJJ) {
		}
	}

	/// <summary>
	/// Each call adds the listeners again, so calling Init twice would make every click fire its
	/// handler twice.
	/// </summary>
	public void Init() {

		infoPanel.SetActive(false);
		// Every button plays its sound first, then forwards to the matching Pressed method.
		clearBtn.onClick.AddListener (delegate {
			AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_JJ);
			ClearBtnPressed();
		});

		rebetBtn.onClick.AddListener(delegate {
			AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
			RepeatBtnPressed();
		});

		doubleUpBtn.onClick.AddListener(delegate {
			AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
			DoubleBtnPressed();
		});

		infoBtn.onClick.AddListener(delegate {
			AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
			InfoBtnPressed();
		});


		// Clear, double and repeat start disabled, and the win panel starts on its normal
		// background.
		playWinWI.sprite = normalPlayWinBG;
		EnablePlayButton (UIManager.ButtonType.CLEAR, false);
		EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
		EnablePlayButton (UIManager.ButtonType.REPEAT, false);

		highlight.SetActive (false);

		infoAnimator = infoBtn.GetComponent<Animator> ();

		// The first chip is the default: it is marked selected, the highlight moves onto it and
		// the controller's current chip value is taken from it.
		selectedChip[0].GetComponent<HoverButton>().selected = true;
		chipHighlight.transform.localPosition = selectedChip[0].transform.localPosition;
		Aptitude.GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;


		// All random-bet buttons share section 5, and each one passes its own chip amount from
		// sec2RandBetChips.
		initRandomBetUI(secLeftRandom, sec2RandBetChips, 5);

		// Transform.Find returns null when the named child is missing, so reading .gameObject
		// would throw here.
		spinWheelCtrl0 = wheel.transform.Find("outerWheel").gameObject;
		spinScriptCS0 = spinWheelCtrl0.GetComponent(typeof(SpinWheelnew)) as SpinWheelnew;

		spinWheelCtrl1 = wheel.transform.Find("midWheel").gameObject;
		spinScriptCS1 = spinWheelCtrl1.GetComponent(typeof(SpinWheelnew)) as SpinWheelnew;

		PlaceValueChips();
		InitWinDialogs();
	}

	/// <summary>
	/// Puts a value chip on every row, column and card button. Game52C, which has none, overrides it.
	/// </summary>
	protected virtual void PlaceValueChips() {
		// place valuechips on row buttons
		for (int i = 0; i < rowButtonPanel.childCount; i++)
		{
			// Each chip starts hidden with an empty label and is stored in the button's
			// valueChipG, so the button can show its own bet amount later.
			var go = Instantiate(chipVPrefab, rowButtonPanel.GetChild(i));
			go.transform.localPosition = new Vector3(24f, -9f);
			go.GetComponent<RectTransform>().sizeDelta = new Vector2(40f,40f);
			rowButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().valueChipG = go;
			go.GetComponent<Image>().enabled = false;
			go.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			// Insets the label five units on each side of the 40x40 chip and draws it in black.
			go.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(5.0f, -5.0f);
			go.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(-5.0f, 5.0f);
			go.transform.GetChild(0).GetComponent<Text>().color = Color.black;
		}

		// place valuechips on column buttons
		for (int i = 0; i < columnButtonPanel.childCount; i++)
		{
			var go = Instantiate(chipVPrefab, columnButtonPanel.GetChild(i));
			columnButtonPanel.GetChild(i).GetComponent<GroupButtonJJ>().valueChipG = go;
			go.GetComponent<RectTransform>().sizeDelta = new Vector2(40f,40f);
			go.transform.localPosition = new Vector3(25f, -15f);
			go.GetComponent<Image>().enabled = false;
			go.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			go.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(5.0f, -5.0f);
			go.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(-5.0f, 5.0f);
			go.transform.GetChild(0).GetComponent<Text>().color = Color.black;
		}

		// place valuechips on bet buttons
		for (int i = 0; i < betButtonContainer.childCount; i++)
		{
			// Bet-button chips keep the prefab's label insets and colour and only get their
			// position, size and hidden state set.
			var go = Instantiate(chipVPrefab, betButtonContainer.GetChild(i));
			go.transform.localPosition = new Vector3(-1f,-15f);
			betButtonContainer.GetChild(i).GetComponent<ButtonJJ>().valueChipG = go;
			go.GetComponent<RectTransform>().sizeDelta = new Vector2(40f,40f);
			go.GetComponent<Image>().enabled = false;
			go.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
		}
	}

	void InitWinDialogs() {
		// SetParent keeps world scale by default, so localScale is reset to 1 afterwards to keep
		// the dialog at its designed size under the layer.
		winDialog = Instantiate(winDialogPrefab);
		winDialog.GetComponent<WinDialog>().EnableDialog(false);
		winDialog.transform.SetParent(betSlotInfoLayer.transform);
		winDialog.transform.localScale = new Vector3(1,1,1);
		windialog2X.GetComponent<Windialog2X>().EnableDialog(false);
		scoreCadAnim.SetActive(false);
		DisableInputFields();


	}

	/// <summary>
	/// Takes a two-digit code: the first digit indexes CardValueI and the second CardSuiteI, so
	/// "31" shows CardValueI[3] with CardSuiteI[1]. An empty string hides both images. A
	/// one-character string throws ArgumentOutOfRangeException and a non-digit throws
	/// FormatException.
	/// </summary>
	public void UpdateResult(string number) {
		if (number != string.Empty) {
			this.Result.GetChild(0).GetComponent<Image>().enabled = true;
			this.Result.GetChild(1).GetComponent<Image>().enabled = true;

			int i = int.Parse(number.Substring(0, 1));
			int j = int.Parse(number.Substring(1, 1));

			this.Result.GetChild(0).GetComponent<Image>().sprite = CardValueI[i];
			this.Result.GetChild(1).GetComponent<Image>().sprite = CardSuiteI[j];
		}else {
			this.Result.GetChild(0).GetComponent<Image>().enabled = false;
			this.Result.GetChild(1).GetComponent<Image>().enabled = false;
		}
	}

	private void initRandomBetUI(Button[] randButtons,int[] secRandBetChips,int section)
	{
		for (var i = 0; i < randButtons.Length; i++)
		{
			// Copies the amount into a variable declared inside the loop so each closure keeps its
			// own value instead of sharing the loop counter.
			var randomChip = secRandBetChips[i];

			randButtons[i].onClick.AddListener (delegate {
				RandBet(section, randomChip);
			});
		}
	}

	public void ClearGroupButtonValue() {
		// FindObjectsOfType only returns active objects, so group buttons that are inactive at the
		// time are not cleared.
		var grpButtons = FindObjectsOfType<GroupButtonJJ>();
		foreach (var grpButton in grpButtons)
		{
			grpButton.clearV();
		}
	}

	public void UpdateTotalBalanceGroup() {
		var grpButtons = FindObjectsOfType<GroupButtonJJ>();
		foreach (var grpButton in grpButtons) {
			grpButton.UpdateTotalAmount();
		}
	}

	public void UpdateBalance(string data) {
		Balance.text = data;
	}

	/// <summary>
	/// GenRandomBet reports FULL, PARTIAL or NONE. FULL shows no alert, while PARTIAL (enableClear
	/// true) and NONE (showSecWarning false) both show the not-enough-points alert, and only when
	/// UIManager.Instance.game is non-null.
	/// </summary>
	public void RandBet(int section,int randomChip)
	{
		AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
		var gc = Aptitude.GameController.Instance;
		var rndBetType = gc.GenRandomBet(section, randomChip, OnError);
		bool showSecWarning = false;
		bool enableClear = false;
		switch (rndBetType)
		{
		case GameController.RandomBet.FULL:
			showSecWarning = true;
			break;
		case GameController.RandomBet.PARTIAL:
			showSecWarning = true;
			enableClear = true;
			break;
		case GameController.RandomBet.NONE:
			showSecWarning = false;
			break;
		}

		if (!showSecWarning || enableClear)
		{
			Debug.Log("show warning");
			var notif = UIManager.Instance.game;

			if (notif != null)
			{
				UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
				UIManager.Instance.alertDialog.SetActive(true);
				UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
			}
		}
	}

	/// <summary>
	/// A MaxLimitReachedException shows the limit message, and any other exception is reported as
	/// not enough points.
	/// </summary>
	public void OnError(Exception e)
	{
		if (e is MaxLimitReachedException)
		{
			UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
			UIManager.Instance.alertDialog.SetActive(true);
			UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText(Constants.MAX_LIMIT_REACHED);
		}
		else
		{
			UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
			UIManager.Instance.alertDialog.SetActive(true);
			UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR");
		}
	}

	public void OnClearLeftRandom()
	{
		int i = 0;
		foreach (var btn in secLeftRandom)
		{
			// Puts the disabled sprite on every left random-bet button; it does not change whether
			// the buttons can be clicked.
			btn.GetComponent<Image>().sprite = randSpritesDisabled;
			i++;
		}
	}

	public GameObject GetSeatBySeatNo(String seatNo) {
		// GameObject.Find returns null when no active object has that name.
		return GameObject.Find(seatNo);
	}

	public void HighlightWonNumber(string number, int totalWin, int s, int d, int t){

		singleBetWinChips = 0; totalBetWinChips = 0;  // reset last bet win points

		// The seat object is named by the two characters of the result, so "31" looks up "31"; an
		// inactive or missing seat makes the next line throw.
		string n1 = number.Substring(0, 1);// bet position
		string n2 = number.Substring(1, 1);
		GameObject seat = GameObject.Find((n1+ n2));
		seat.transform.GetChild(1).GetComponent<SpriteChangeJJ>().PlayAnimation();

		// Stores the totals before the coroutine starts, because ShowWinDialog reads these
		// properties once the 4 s wait ends.
		totalBetWinChips = totalWin;
		singleBetWinChips = s; doubleBetWinChips = d;

		AudioManager.Instance.wheelSpinSound.Stop();

		if (totalBetWinChips > 0) {
			SwitchSpritePlayWin(true);
			AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
			StartCoroutine(winHighLight(totalWin, number));
		}

		// Whether or not anything was won, the second blocker is removed and the close and info
		// buttons are enabled again.
		if(ButtonBlocker2)ButtonBlocker2.gameObject.SetActive(false);
		UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
		EnablePlayButton (UIManager.ButtonType.INFO, true);
	}

	/// <summary>
	/// Passing false restores the colours and background but leaves winTxt visible; EnableWinLabel
	/// controls that.
	/// </summary>
	public void SwitchSpritePlayWin(bool b){

		if (b) {
			playWinWI.sprite = wonPlayWinBG;
			playWinWI.color = Color.black;
			winTxt.color = Color.green;
			winTxt.gameObject.SetActive(true);
			winNameTxt.color = Color.green;

		} else {
			playWinWI.color = Color.white;
			winTxt.color = Color.black;
			winNameTxt.color = Color.black;
			playWinWI.sprite = normalPlayWinBG;
		}
	}

	/* =====  highlight winning hand and show dialog ===== */
	IEnumerator winHighLight(int seat, string bet){

		/* =====  wait for for rotation effects ===== */
		yield return new WaitForSeconds (4.0f);

		ShowWinDialog();
	}

	public void ShowWinDialog(){

		// A power-spin multiplier above 1 uses the 2X dialog with that multiplier, and otherwise
		// the normal dialog gets the total, single and double win amounts.
		if (Aptitude.GameController.Instance.powerSpinValue > 1) {
			var windiag2x = windialog2X.GetComponent<Windialog2X> ();
			windiag2x.SetWinData (totalBetWinChips.ToString(), Aptitude.GameController.Instance.powerSpinValue);
			windiag2x.EnableDialog (true);
		} else {
			var windiag = winDialog.GetComponent<WinDialog> ();

			windiag.SetWinData (totalBetWinChips.ToString(), singleBetWinChips.ToString(), doubleBetWinChips.ToString(), string.Empty);
			windiag.EnableDialog (true);
		}
		// Invoke calls the method by name, so renaming CloseWinDialog breaks the automatic close.
		Invoke("CloseWinDialog", 7.0f);
	}

	public void CloseWinDialog(){
		/* =====  close win dialog  ===== */
		if (Aptitude.GameController.Instance.powerSpinValue > 1) {
			windialog2X.GetComponent<Windialog2X> ().EnableDialog (false);
		} else {
			winDialog.GetComponent<WinDialog> ().EnableDialog (false);
		}
	}

	public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable) {
		// Button types not listed here are ignored.
		switch (bttonType) {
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

	public void EnableWinLabel(bool enable) {
		winTxt.gameObject.SetActive (enable);
	}

	public void EnableScoreAnim(){

		// Hides the first history entry's image and stops its animator while the score card
		// animation plays in its place.
		gamePlayHis [0].GetComponent<Image> ().enabled = false;
		gamePlayHis [0].GetComponent<Animator> ().enabled = false;
		scoreCadAnim.SetActive (true);

	}

	public void UpdateGamePlayHistory(int index, String data, int bonus, string dTime){

		// Only exactly two-character codes are drawn; index must lie inside gamePlayHis. Child 0
		// holds the time, 1 the card value, 2 the suit and 3 the bonus badge.
		if (data.Length == 2) {
			int i = int.Parse ( data.Substring (0,1));
			int j = int.Parse ( data.Substring (1,1));

			if (gamePlayHis.Length > 0) {
				gamePlayHis [index].GetChild (1).GetComponent<Image> ().sprite = CardValueI [i];
				gamePlayHis [index].GetChild (2).GetComponent<Image> ().sprite = CardSuiteI [j];
				gamePlayHis [index].GetChild (0).GetComponent<Text> ().text = dTime;

				// A bonus of 0 or 1 hides the badge; any other value picks powerValSprite[bonus -
				// 1], so a bonus of 3 shows sprite 2.
				if (bonus != 1 && bonus != 0) {
					gamePlayHis [index].transform.GetChild (3).gameObject.SetActive (true);
					gamePlayHis [index].transform.GetChild (3).GetComponent<Image> ().sprite = wheel.GetComponent<WheelJJ> ().powerValSprite[bonus == 0 ? 0 : bonus - 1];
				} else {
					gamePlayHis [index].transform.GetChild (3).gameObject.SetActive (false);
				}
			}
		}
		
	}


	public void UpdatePlayForChips(string chips)
	{
		txtInPlay.text = chips;
	}

	public void UpdateRoomID(string roomid) {
		// Inserts "SC" at the middle, rounded down: "12345" has mid 2 and becomes "12SC345".
		// Shorter ids get it appended, so "7" becomes "7SC"; a null id throws.
		if (roomid.Length >= 2) {
			int mid = roomid.Length / 2; //get the middle of the String   
			string part1 = roomid.Substring(0, mid);
			string part2 =roomid.Substring(mid,roomid.Length - mid); 

			roomid = part1 + "SC" + part2;
		} else {
			roomid = roomid + "SC";
		}
		txtRoomID.text = roomid;

		UIManager.Instance.header.GetComponent<Header>().UpdateGameID (roomid);
	}

	public void UpdateTimer(int sec)
	{
		// sec/60 is integer division, so 75 gives m = 1 and s = 15, shown as "01:15" in yellow.
		// Above 15 the colour is green, and at 5 or less it is red.
		float m =  Mathf.Floor(sec/60);
		float s = Mathf.Floor(sec%60);

		string mm = m.ToString("00");
	
		string ss = s.ToString("00");
		txtTimer.text = mm + ":" + ss;
		if (sec <= 15 && sec > 5)
		{
			txtTimer.color = Color.yellow;
		}
		else if (sec <= 5)
		{
			txtTimer.color = Color.red;
		}
		else
		{

			txtTimer.color = Color.green;
		}
	}
			
	public void UpdateInPlayChips(string inp)
	{
		txtInPlay.text = Convert.ToString(inp);
	}

	public void UpdateMsg(bool flag)
	{
		// Closing bets puts the blockers up and posts NO_MORE_BETS through UIManager rather than
		// this screen's own status line.
		if (!flag){
			EnableBlocker(true);

			UIManager.Instance.UpdateStatusMsg(Constants.NO_MORE_BETS);
		}else{
			EnableBlocker(false);

		}
	}

	/// <summary>
	/// ButtonBlocker must be assigned; ButtonBlocker2 is optional and is checked before use.
	/// </summary>
	public void EnableBlocker(bool enabled) {

		if (enabled) {
			ButtonBlocker.gameObject.SetActive(true);
			if (ButtonBlocker2) {
				ButtonBlocker2.gameObject.SetActive(true);
			}
		}else {
			if (ButtonBlocker2) {
				ButtonBlocker2.gameObject.SetActive(false);
			}
			ButtonBlocker.gameObject.SetActive(false);
		}
	}

	public void UpdateWonChips(string chips)
	{
		winTxt.text = chips;
	}


	public void ClearBtnPressed()
	{
		// Looks up the GameController on the object named "Main Camera" on every press, so
		// renaming that object breaks clear, rebet and double.
		var gc = GameObject.Find("Main Camera").GetComponent<GameController>();
		gc.SendClearRequest();

	}

	public void RepeatBtnPressed()
	{
		var gc = GameObject.Find("Main Camera").GetComponent<GameController>();
		gc.SendRebetRequest(OnError);
	}

	/* =====  info Panel ===== */
	public void InfoBtnPressed()
	{
		UIManager.Instance.OnInfoPressed ();
	}

	public void DoubleBtnPressed()
	{
		var gc = GameObject.Find("Main Camera").GetComponent<GameController>();
		gc.SendDoubleRequest(OnError);

	}

	public void CancelTweens(){
		wheel.GetComponent<WheelJJ>().CancelTweens();
	}

	public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<WheelJJ>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
	}

	public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<WheelJJ>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
	}

	public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<WheelJJ>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
	}

	public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<WheelJJ>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
	}

	/// <summary>
	/// Every message also opens the instruction panel for three seconds.
	/// </summary>
	public void UpdateStatusMsg(string msg){
		txtMsg.text = msg;
		ShowInstructionpanel ();
	}

	public void ShowInstructionpanel()
	{
		instructionPanel.gameObject.SetActive (true);
		// Earlier pending hides are not cancelled, so a second message can be hidden less than
		// three seconds after it appears.
		Invoke("hideInstruction", 3.0f);
	}

	private void hideInstruction()
	{
		instructionPanel.gameObject.SetActive (false);
	}
}
