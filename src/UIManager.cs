/*
 * Hosts the login, lobby, header, loader and dialog panels, loads one game at a time into the
 * shared Canvas, and passes UI requests to whichever game component sits on that game's root
 * object. The current game is held in game and gameType. Most properties and methods switch on
 * gameType and call GetComponent for the matching class. They return null or do nothing for types
 * they do not list. SwitchGame starts WaitForSceneLoad, which records gameType and asks
 * AssetLoader for the bundle; OnDownloadSuccess then parents the game under the Canvas, binds gc
 * through AssignInterface, runs its Init and moves the tabs from the lobby to the game. Remembered
 * login details go to PlayerPrefs under a key built from the application identifier and version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Sfs2X.Entities.Data;
using System;
using System.Runtime.InteropServices;
using Aptitude;

public class UIManager : MonoBehaviour
{
	[Header("Start")]
	public bool calculateReportFromGameHistory = false;

	/// <summary>
	/// Bound by AssignInterface to the loaded game's component for the current gameType. The
	/// forwarders near the end of the class call it without a null check, so they need a game to
	/// have passed through OnDownloadSuccess first.
	/// </summary>
	GameCentre gc;
    /// <summary>
    /// Cache behind Instance. It is filled on first access by a scene search, not assigned in
    /// Awake.
    /// </summary>
    static UIManager uiManager;

	[Header("Panels")]
	public GameObject frontPanel;
	public GameObject header;
	public GameObject login;
	public GameObject lobby;
	public GameObject gameLoader;
    public GameObject passwordDialog;
	public GameObject bulletinBoard;

	[Header("Tabs")]
	public GameObject lobbyTab;
	public Text lobbyText;
	public GameObject tripleChanceTab;
	public Text GameNameTxt;
	public Sprite tabEnableSprite;
	public Sprite tabDisableSprite;

	[Header("BUTTONS")]
    public Sprite pwdDisable;
    public Sprite pwdEnable;
    public GameObject keyBtn;

	[Header("Dialogs")]
    public GameObject retryConPanel;
    public GameObject networkErrorPanel;
    public GameObject signupPanel;
    public GameObject winParticlePrefab;
    /// <summary>
    /// section1WinPS, section2WinPS and section3WinPS are created in Init from winParticlePrefab,
    /// one for each section index 1 to 3 that PlayWinPS accepts. They exist only at runtime, so
    /// they are hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public GameObject section1WinPS;
    [HideInInspector]
    public GameObject section2WinPS;
    [HideInInspector]
    public GameObject section3WinPS;

	[Header("Cursor")]
	public Texture2D cursor;

	[HideInInspector]
	public GameObject game = null;
	/// <summary>
	/// Selects which component class every accessor queries. WaitForSceneLoad sets it before the
	/// download starts, so it already names the new game when OnDownloadSuccess runs. Its default
	/// is NO_GAME, which matches no case.
	/// </summary>
	public GameType gameType { get; set; }
	/// <summary>
	/// Only TC1 and DOUBLE_CHANCE provide this box. Any other type, or no loaded game, yields null,
	/// so callers must check the result.
	/// </summary>
	public GameObject insuffBalanceBox {
		get {
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().insuffBalanceBox;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().insuffBalanceBox;
						break;
				}
			}
			return go;
		}
	}
	public GameObject insuffBalanceBoxR {
		get {
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().insuffBalanceBoxR;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().insuffBalanceBoxR;
						break;
				}
			}
			return go;
		}
	}

	/// <summary>
	/// Covers only the three card games: GameJJ1, Game16C and Game52C. Unlike most forwarders it
	/// does not test game first, so it needs a loaded game of one of those types.
	/// </summary>
	internal void UpdateTotalBalanceGroupJJ() {
		switch (gameType) {
			case UIManager.GameType.GameJJ1:
				game.GetComponent<GameJoker> ().UpdateTotalBalanceGroup ();
				break;
			case UIManager.GameType.Game16C:
				game.GetComponent<GameJoker16C> ().UpdateTotalBalanceGroup ();
				break;
			case UIManager.GameType.Game52C:
				game.GetComponent<Game52C> ().UpdateTotalBalanceGroup ();
				break;
		}
	}
	public GameObject betSlotInfoUI 
	{
		get 
		{
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().betSlotInfoUI;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().betSlotInfoUI;
						break;
				}
			}
			return go;
		}
	}
    /// <summary>
    /// Only TC1 is listed here. DOUBLE_CHANCE gets null from this property even though it supplies
    /// totalPlayInfoRUI below.
    /// </summary>
    public GameObject totalPlayInfoUI
    {
        get
        {
            GameObject go = null;
            if (game != null)
            {
                switch (gameType)
                {
                    case UIManager.GameType.TC1:
                        go = game.GetComponent<Game>().totalPlayInfoUI;
                        break;
                }
            }
            return go;
        }
    }

    public GameObject betSlotInfoRUI
	{
		get 
		{
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go =  game.GetComponent<Game> ().betSlotInfoRUI;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go =  game.GetComponent<GameDC> ().betSlotInfoRUI;
						break;
				}
			}
			return go;
		}
	}

	/// <summary>
	/// The five sprite accessors from here down to wonImg read from the TC1 or DOUBLE_CHANCE
	/// component only. They are null for every other type.
	/// </summary>
	public Sprite redImg {
		get {
			Sprite img = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						img = game.GetComponent<Game> ().redImg;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						img = game.GetComponent<GameDC> ().redImg;
						break;
				}
			}
			return img;
		}
	}
	public Sprite greenImg {
		get {
			Sprite img = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						img = game.GetComponent<Game> ().greenImg;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						img = game.GetComponent<GameDC> ().greenImg;
						break;
				}
			}
			return img;
		}
	}
	public Sprite redSelectedImg {
		get {
			Sprite img = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						img = game.GetComponent<Game> ().redSelectedImg;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						img = game.GetComponent<GameDC> ().redSelectedImg;
						break;
				}
			}
			return img;
		}
	}
	public Sprite greenSelectedImg {
		get {
			Sprite img = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						img = game.GetComponent<Game> ().greenSelectedImg;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						img = game.GetComponent<GameDC> ().greenSelectedImg;
						break;
				}
			}
			return img;
		}
	}
	public Sprite wonImg {
		get {
			Sprite img = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						img = game.GetComponent<Game> ().wonImg;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						img = game.GetComponent<GameDC> ().wonImg;
						break;
				}
			}
			return img;
		}
	}

	public GameObject totalPlayInfoRUI {
		get {
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().totalPlayInfoRUI;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().totalPlayInfoRUI;
						break;
				}
			}
			return go;
		}
	}
				
	/// <summary>
	/// Lists all seven game types, so only NO_GAME or a missing game gives null.
	/// </summary>
	public GameObject wheel 
	{
		get 
		{
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
				case UIManager.GameType.TC1:
					go = game.GetComponent<Game> ().wheel;
					break;
				case UIManager.GameType.GameS2W:
					go = game.GetComponent<GameSpin> ().wheel;
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					go = game.GetComponent<GameDC> ().wheel;
					break;
				case UIManager.GameType.GameJJ1:
					go = game.GetComponent<GameJoker> ().wheel;
					break;
				case UIManager.GameType.Game16C:
					go = game.GetComponent<GameJoker16C> ().wheel;
					break;
				case UIManager.GameType.Game52C:
					go = game.GetComponent<Game52C> ().wheel;
					break;
				case UIManager.GameType.RT1:
					go = game.GetComponent<GameR> ().wheel;
					break;
				}
			}
			return go;
		}
	}
	/// <summary>
	/// RT1's component calls this field winText, while the other six use winTxt.
	/// </summary>
	public Text winTxt 
	{
		get
		{
			Text txt = null;
			if (game != null) {
				switch (gameType) {
				case UIManager.GameType.TC1:
					txt = game.GetComponent<Game> ().winTxt;
					break;
				case UIManager.GameType.GameS2W:
					txt = game.GetComponent<GameSpin> ().winTxt;
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					txt = game.GetComponent<GameDC> ().winTxt;
					break;
				case UIManager.GameType.GameJJ1:
					txt = game.GetComponent<GameJoker> ().winTxt;
					break;
				case UIManager.GameType.Game16C:
					txt = game.GetComponent<GameJoker16C> ().winTxt;
					break;
				case UIManager.GameType.Game52C:
					txt = game.GetComponent<Game52C> ().winTxt;
					break;
				case UIManager.GameType.RT1:
					txt = game.GetComponent<GameR> ().winText;
					break;
				}
			}
			return txt;
		}
	}

	/// <summary>
	/// Read by the On*Pressed handlers further down. Every game type except NO_GAME has an info
	/// panel.
	/// </summary>
	public GameObject infoPanel
	{
		get {
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().infoPanel;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().infoPanel;
						break;
				case UIManager.GameType.GameS2W:
					go = game.GetComponent<GameSpin> ().infoPanel;
					break;
				case UIManager.GameType.GameJJ1:					
					go =  game.GetComponent<GameJoker> ().infoPanel;
					break;
				case UIManager.GameType.Game16C:
					go =  game.GetComponent<GameJoker16C> ().infoPanel;
					break;
				case UIManager.GameType.Game52C:
					go =  game.GetComponent<Game52C> ().infoPanel;
					break;
				case UIManager.GameType.RT1:					
					go = game.GetComponent<GameR> ().infoPanel;
					break;	
				}
			}
			return go;
		}
	}

	/// <summary>
	/// Returns the game's own array reference, or null when no game is loaded or the type is
	/// NO_GAME.
	/// </summary>
	public GameObject[] selectedChip
	{
		get {
			GameObject[] go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().selectedChip;
						break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().selectedChip;
						break;
				case UIManager.GameType.GameS2W:
					go = game.GetComponent<GameSpin> ().selectedChip;
					break;
				case UIManager.GameType.GameJJ1:					
					go = game.GetComponent<GameJoker> ().selectedChip;
					break;
				case UIManager.GameType.Game16C:
					go = game.GetComponent<GameJoker16C> ().selectedChip;
					break;
				case UIManager.GameType.Game52C:
					go = game.GetComponent<Game52C> ().selectedChip;
					break;
				case UIManager.GameType.RT1:					
					go = game.GetComponent<GameR> ().selectedChip;
					break;
				}
			}
			return go;
		}
	}

	/// <summary>
	/// The accessors from here to rightButtonContainer, plus winMarker, read GameR directly. They
	/// check neither gameType nor game. They are meant for an RT1 game; with any other game,
	/// GetComponent&lt;GameR&gt; returns null and the field access throws.
	/// </summary>
	public GameObject betChipPrefab {
		get {
			GameObject go = game.GetComponent<GameR> ().betChipPrefab; 
			return go;
		}
	}

	/// <summary>
	/// Reads and writes the flag on the RT1 component and has the same RT1-only precondition as
	/// betChipPrefab.
	/// </summary>
	public bool startG {
		get 
		{   bool start = false;
			start = game.GetComponent<GameR> ().startG;
			return start;
		}
		set{ game.GetComponent<GameR> ().startG = value;}
	}
	public Transform buttonContainer {
		get {
			Transform container = null;
			container = game.GetComponent<GameR> ().buttonContainer;
			return container;
		}
	}
	public Transform leftButtonContainer {
		get {
			Transform container = null;
			container = game.GetComponent<GameR> ().leftButtonContainer;
			return container;;
		}
	}
	public Transform midButtonContainer {
		get {
			Transform container = null;
			container = game.GetComponent<GameR> ().midButtonContainer;
			return container;;
		}
	}
	public Transform rightButtonContainer {
		get {
			Transform container = null;
			container = game.GetComponent<GameR> ().rightButtonContainer;
			return container;;
		}
	}
	/// <summary>
	/// Only GameJJ1 and Game16C are handled here, so Game52C gets null. The normalSprite property
	/// further down also covers Game52C.
	/// </summary>
	internal Sprite normalSpriteJJ {
		get
		{
			Sprite s=null;
			switch (gameType) {
			case UIManager.GameType.GameJJ1:
				s = game.GetComponent<GameJoker> ().normalSprite;
				break;
			case UIManager.GameType.Game16C:
				s = game.GetComponent<GameJoker16C> ().normalSprite;
				break;
			}
			return s;
		}
	}
	public GameObject winMarker {
		get {
			GameObject WM=null;
			WM = game.GetComponent<GameR> ().winMarker;
			return WM;
		}
	}
	/// <summary>
	/// Uses Unity's implicit bool conversion on game, which is false when game is missing or
	/// destroyed. Beyond that, it assumes the loaded game is RT1.
	/// </summary>
	public void SplitIndicatorTxtUpdate(string split2)
	{
		if (game) {
			game.GetComponent<GameR> ().SplitIndicatorTxtUpdate (split2);
		}
	}
	/// <summary>
	/// RT1 is not listed, so it yields null. ResetHighlight depends on this property for the other
	/// six types.
	/// </summary>
	public GameObject highlight {
		get { 
			GameObject go = null;
			if (game != null) {
				switch (gameType) {
					case UIManager.GameType.TC1:
						go = game.GetComponent<Game> ().highlight;
						break;
				case UIManager.GameType.GameS2W:
					go = game.GetComponent<GameSpin> ().highlight;
					break;
					case UIManager.GameType.DOUBLE_CHANCE:
						go = game.GetComponent<GameDC> ().highlight;
						break;
				case UIManager.GameType.GameJJ1:					
					go = game.GetComponent<GameJoker> ().highlight;
					break;
				case UIManager.GameType.Game16C:
					go = game.GetComponent<GameJoker16C> ().highlight;
					break;
				case UIManager.GameType.Game52C:
					go = game.GetComponent<Game52C> ().highlight;
					break;
				}
			}
			return go;
		}
	}

	/// <summary>
	/// Relies on the user32 imports below, so it can only run in a Windows player. GetActiveWindow
	/// returns the active window attached to the calling thread, and 2 is passed to ShowWindow as
	/// the show command.
	/// </summary>
	public void OnMinimizeButtonClick()
	{
		IntPtr hwnd = GetActiveWindow ();
		ShowWindow (hwnd, 2);
	}

    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    static extern int GetWindowThreadProcessId(HandleRef handle, out int processId);

    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    static extern bool EnumWindows(EnumWindowsProc callback, IntPtr extraData);

    [DllImport("user32.dll")]
    static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

    [DllImport("user32.dll")]
    static extern IntPtr GetActiveWindow();

	/// <summary>
	/// Returns the cached UIManager or searches loaded objects with FindObjectOfType. If none
	/// exists, it returns null and searches again on the next access.
	/// </summary>
	public static UIManager Instance
    {
        get
        {
            if (uiManager == null)
            {
                uiManager = FindObjectOfType<UIManager>();
            }

            return uiManager;
        }
    }

	/// <summary>
	/// Path to Data.json under Application.dataPath, built in Awake.
	/// </summary>
	private string dataPath;
	/// <summary>
	/// Awake runs before Start. As a result, panels are hidden and saved login data is loaded
	/// before Start subscribes to AssetLoader's download event.
	/// </summary>
	void Awake()
    {
		dataPath = Application.dataPath + "/Data.json";
		Init();
    }

	/// <summary>
	/// Order matters here. Panels are hidden and remember-me is cleared first. Then LoadUser may
	/// turn the rememberMeT toggle back on from saved data. Last, three hidden particle instances
	/// are created for PlayWinPS. Needs signupPanel, updateDialog and login assigned in the
	/// Inspector.
	/// </summary>
	public void Init(){
		header.SetActive (false);
		passwordDialog.SetActive (false);
		gameLoader.SetActive (false);
        signupPanel.GetComponent<Signup>().Init();
        updateDialog.SetActive(false);
		login.GetComponent<Login>().rememberMe.isOn = false;
		rememberMe = false;
		LoadUser();
        section1WinPS = Instantiate(winParticlePrefab);
        section2WinPS = Instantiate(winParticlePrefab);
        section3WinPS = Instantiate(winParticlePrefab);
        section1WinPS.SetActive(false);
        section2WinPS.SetActive(false);
        section3WinPS.SetActive(false);
	}
	public Text[] gameVersion;
	/// <summary>
	/// Writes "V " followed by Application.version into every Text in gameVersion. An empty array
	/// leaves nothing to update.
	/// </summary>
	void UpdateGameVersion()
	{
		foreach(Text txt in gameVersion)
		{
			txt.text = "V "+Application.version;
		}
	}
	/// <summary>
	/// From here on, each onDownloadSuccess raised by AssetLoader reaches OnDownloadSuccess in this
	/// object.
	/// </summary>
	void Start()
	{
		UpdateGameVersion();
		AssetLoader.Instance.onDownloadSuccess += OnDownloadSuccess;
	}
    /// <summary>
    /// Stores one comma-separated string, "name,password,flag", in PlayerPrefs. With rememberMe
    /// off, the password field is written empty and the flag is 0, giving "name,,0". The key is the
    /// application identifier joined directly to the version, so a new app version finds no saved
    /// entry. Needs a scene object named Main Camera with a LoginController.
    /// </summary>
    public void SaveUser()
	{
		var lc = GameObject.Find("Main Camera").GetComponent<LoginController>();
		var content = lc.nameInput.text+","+(rememberMe?lc.passInput.text:string.Empty)+","+(rememberMe?"1":"0");
		Debug.Log("Saving Data : "+lc.nameInput.text+","+(rememberMe?"1":"0"));
		PlayerPrefs.SetString(Application.identifier+string.Empty+Application.version,content);
	}
	public Toggle rememberMeT;
	/// <summary>
	/// Reads the key written by SaveUser and splits it on commas into name (arr[0]), password
	/// (arr[1]) and flag (arr[2]). A flag of "1" fills both inputs and turns rememberMeT on; any
	/// other value clears both inputs. If the key is absent, the toggle is turned off and
	/// PlayerPrefs.DeleteAll removes every stored preference, including entries saved under earlier
	/// versions.
	/// </summary>
	public void LoadUser()
	{
		Debug.Log(Application.identifier+string.Empty+Application.version);
		if (PlayerPrefs.HasKey(Application.identifier+string.Empty+Application.version))
		{
			var lc = GameObject.Find("Main Camera").GetComponent<LoginController>();
			var content = PlayerPrefs.GetString(Application.identifier+string.Empty+Application.version);
			var arr = content.Split(',');
			var include = arr[2]=="1" ? true : false;
			if(include)
			{
				lc.nameInput.text = arr[0];
				lc.passInput.text = arr[1];
				rememberMeT.isOn = true;
			}else{
				lc.nameInput.text = string.Empty;
				lc.passInput.text = string.Empty;
				rememberMeT.isOn = false;
			}
		} else {
			rememberMeT.isOn = false;
			PlayerPrefs.DeleteAll ();
		}
	}	
	/// <summary>
	/// Flips rememberMe and mirrors the new value onto the Login component's toggle. SaveUser reads
	/// rememberMe to decide whether the password and a "1" flag are stored.
	/// </summary>
	public void RemeberToggle(){
		if (rememberMe) {
			login.GetComponent<Login>().rememberMe.isOn = false;
			rememberMe = false;
		} else {
			login.GetComponent<Login>().rememberMe.isOn = true;
			rememberMe = true;
		}
	}

	public bool rememberMe;

	public bool GameActive;

    /// <summary>
    /// Returns AssetLoader's current scene load on every read. When no load is pending it is null
    /// and Update skips the progress bar.
    /// </summary>
    AsyncOperation sceneLoadAsync { get { return AssetLoader.Instance.sceneLoad; } }
    /// <summary>
    /// Holding C and L together deletes the PlayerPrefs key "PJ" plus the version on every frame
    /// they are down. While a scene load runs, Unity reports progress only up to 0.9 before
    /// activation, so dividing by 0.9 maps that range onto 0 to 1. For example, 0.45 becomes 0.5,
    /// and 0.9 becomes 1 after the clamp.
    /// </summary>
    void Update()
    {
        if(Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.L))
        {
            PlayerPrefs.DeleteKey("PJ"+Application.version);
        }
        if (sceneLoadAsync != null && !sceneLoadAsync.isDone)
        {
            float progress = Mathf.Clamp(sceneLoadAsync.progress / 0.9f, 0f, 1f);

            gameLoader.GetComponent<GenericLoader>().SetProgress(progress);
        }
    }

	/// <summary>
	/// Only TC1 and DOUBLE_CHANCE have slot info to initialise. Other types and a missing game do
	/// nothing.
	/// </summary>
	void InitSlotInfo()
	{
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().InitSlotInfo ();
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().InitSlotInfo ();
					break;
			}
		}
	}
	
	/// <summary>
	/// Pairs each button with the chip value at the same index, so secRandBetChips must be at least
	/// as long as randButtons. randomChip and randButton are copied inside the loop, so each lambda
	/// captures its own pair rather than the shared index i. Listeners are only added, so calling
	/// this twice on the same buttons makes each click run RandBet twice.
	/// </summary>
	void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
	{
		for(int i=0; i < randButtons.Length; i++){
			var randomChip = secRandBetChips[i];
			var randButton = randButtons[i];
			randButtons[i].onClick.AddListener(() => {
                RandBet(section, randomChip, randButton);
            });
		}
	}
    /// <summary>
    /// Only TC1, GameS2W and DOUBLE_CHANCE accept random bets. For any other type, a click falls
    /// through the switch and does nothing.
    /// </summary>
    void RandBet(int section, int randomChip, Button button){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().RandBet (section, randomChip, button);
					break;
				case UIManager.GameType.GameS2W:
					game.GetComponent<GameSpin> ().RandBet (section, randomChip, button);
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().RandBet (section, randomChip, button);
					break;	
			}
		}
	}
	/// <summary>
	/// Handles five types; Game52C and RT1 fall through the switch and do nothing.
	/// </summary>
	public void OnClearLeftRandom(){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().OnClearLeftRandom ();
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().OnClearLeftRandom ();
					break;
				case UIManager.GameType.GameS2W:
					game.GetComponent<GameSpin> ().OnClearLeftRandom ();
					break;
			case UIManager.GameType.GameJJ1:				
				game.GetComponent<GameJoker> ().OnClearLeftRandom ();
				break;
			case UIManager.GameType.Game16C:
				game.GetComponent<GameJoker16C> ().OnClearLeftRandom ();
				break;
		}
		}
	}
	/// <summary>
	/// Only TC1 has a right-hand random area to clear.
	/// </summary>
	public void OnClearRightRandom(){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().OnClearRightRandom ();
					break;
			}
		}
	}

	/// <summary>
	/// Sets login and lobby visibility independently and passes the login flag on to
	/// Login.EnableBtnHolderBg. OnDownloadSuccess calls it with false, false to hide both once a
	/// game is on screen.
	/// </summary>
	public void RestLoginAndLobby(bool enableLogin, bool enableLobby){
		EnableLogin(enableLogin);
		EnableLobby(enableLobby);
		login.GetComponent<Login>().EnableBtnHolderBg(enableLogin);
	}
	public void EnableLogin(bool enable){
		login.SetActive(enable);
	}
	public void EnableLobby(bool enable){
		lobby.SetActive(enable);
	}
	public void EnableHeader(bool enable){
		header.SetActive(enable);
	}

	/// <summary>
	/// normalSprite and betSprite serve the three card games and read game without a null check, so
	/// they need a loaded card game. Other types return null.
	/// </summary>
	public Sprite normalSprite {
		get
		{
			Sprite s=null;
			switch (gameType) {
			case UIManager.GameType.GameJJ1:
				s = game.GetComponent<GameJoker> ().normalSprite;
				break;
			case UIManager.GameType.Game16C:
				s = game.GetComponent<GameJoker16C> ().normalSprite;
				break;
			case UIManager.GameType.Game52C:
				s = game.GetComponent<Game52C> ().normalSprite;
				break;
			}
			return s;
		}
	}
	public Sprite betSprite {
		get
		{
			Sprite s=null;
			switch (gameType) {
			case UIManager.GameType.GameJJ1:
				s = game.GetComponent<GameJoker> ().betSprite;
				break;
			case UIManager.GameType.Game16C:
				s = game.GetComponent<GameJoker16C> ().betSprite;
				break;
			case UIManager.GameType.Game52C:
				s = game.GetComponent<Game52C> ().betSprite;
				break;
			}
			return s;
		}
	}

	/// <summary>
	/// Supplies the title shown on the game tab. NO_GAME returns null, which would blank
	/// GameNameTxt.
	/// </summary>
	string GameName()
	{
		string returnVal = null;
		switch (gameType) {
		case UIManager.GameType.GameS2W:
			returnVal = "SPIN2WIN TIMER";
			break;
		case UIManager.GameType.TC1:
			returnVal = "TRIPLE CHANCE TIMER";
			break;
		case UIManager.GameType.DOUBLE_CHANCE:
			returnVal = "DOUBLE CHANCE TIMER";
			break;
		
		case UIManager.GameType.GameJJ1:
			returnVal = "JEETO JOKER TIMER";
			break;
		case UIManager.GameType.Game16C:
			returnVal = "16 CARDS TIMER";
			break;
		case UIManager.GameType.Game52C:
			returnVal = "52 CARDS TIMER";
			break;
		case UIManager.GameType.RT1:			
			returnVal = "JEETO VIP 36 TIMER";
			break;
		}
		return returnVal;
	}
	/// <summary>
	/// Moves the header between the lobby view (lobby true) and the current game's tab (false).
	/// Every branch swaps the two tab sprites in opposite directions. It enables the password
	/// button in the lobby and disables it in a game. The game-side branches also make the lobby
	/// tab non-interactive, write GameName into GameNameTxt and call Header.SwitchGame. NO_GAME
	/// matches no case and changes nothing.
	/// </summary>
	public void SwitchTab(bool lobby){
		switch (gameType) {
			case UIManager.GameType.TC1:
				if (lobby) {
					bulletinBoard.GetComponent<BulletinBoard> ().Enable (true);
					SwapLobbyTabSprite (true);
					SwapTCTabSprite (false);
					lobbyTab.SetActive (true);
					header.GetComponent<Header> ().ToggleLoobyFontOpacity (false);
					header.GetComponent<Header> ().logo.SetActive(false);
					EnableWinLabel(false);
					// Lobby-side text colour for TC1. The game-side branch below sets a different
					// colour on the same label.
					lobbyText.color = new Color32 (73, 29, 1, 255);
					EnablePasswordButton (true);
				} else {
					bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);
					lobbyTab.GetComponent<Button> ().interactable = false;
					lobbyText.color = new Color32 (68, 48, 11, 255);
					SwapLobbyTabSprite (false);
					SwapTCTabSprite (true);
					lobbyTab.SetActive (true);
					tripleChanceTab.SetActive (true);
					GameNameTxt.text = GameName ();					
					// TC1 sets its right panel back to index 0 through tripleNumberPanelSwitch
					// every time its game tab opens. It reads the Game component directly.
					game.GetComponent<Game> ().rightPanel.GetComponent<tripleNumberPanelSwitch>().Switch(0);
					header.GetComponent<Header> ().ToggleLoobyFontOpacity (true);
					EnablePasswordButton (false);
					header.GetComponent<Header> ().SwitchGame(gameType);
					header.GetComponent<Header> ().logo.SetActive(true);
					// Places the header logo at a fixed local offset with unit scale. The
					// DOUBLE_CHANCE branch uses the same values.
					header.GetComponent<Header>().logo.transform.localPosition = new Vector3(-265, -20, 0);
					header.GetComponent<Header>().logo.transform.localScale = new Vector3(1,1,1);
				}
				break;
			case UIManager.GameType.GameS2W:
				if (lobby) {
					bulletinBoard.GetComponent<BulletinBoard> ().Enable (true);				
					SwapLobbyTabSprite (true);
					SwapTCTabSprite (false);
					
					// GameS2W toggles the header's first two children by index. The lobby shows
					// only the first; the game view shows both. Reordering the header's children
					// changes what this hides.
					header.transform.GetChild (0).gameObject.SetActive(true);
					header.transform.GetChild (1).gameObject.SetActive(false);
					EnableWinLabel(false);
					lobbyText.gameObject.SetActive (false);
					EnablePasswordButton (true);
				} else {
					header.transform.GetChild (0).gameObject.SetActive(true);
					header.transform.GetChild (1).gameObject.SetActive(true);
					bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);
					lobbyTab.GetComponent<Button> ().interactable = false;
					lobbyText.gameObject.SetActive (true);
					SwapLobbyTabSprite (false);
					SwapTCTabSprite (true);
					lobbyTab.SetActive (true);
					tripleChanceTab.SetActive (true);					
					GameNameTxt.text = GameName ();
					UIManager.Instance.EnablePasswordButton (false);

					header.GetComponent<Header> ().SwitchGame(gameType);
					header.GetComponent<Header> ().logo.SetActive (false);
				}
				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				if (lobby) {
					bulletinBoard.GetComponent<BulletinBoard> ().Enable (true);	
					SwapLobbyTabSprite (true);
					SwapTCTabSprite (false);
					lobbyTab.SetActive (true);
					EnableWinLabel(false);
					lobbyText.gameObject.SetActive (false);
					
					EnablePasswordButton (true);
				} else {
					bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);	
					lobbyTab.GetComponent<Button> ().interactable = false;
					lobbyText.gameObject.SetActive (true);
					SwapLobbyTabSprite (false);
					SwapTCTabSprite (true);
					lobbyTab.SetActive (true);
					tripleChanceTab.SetActive (true);
					GameNameTxt.text = GameName ();
					UIManager.Instance.EnablePasswordButton (false);
					
					header.GetComponent<Header> ().SwitchGame(gameType);
					header.GetComponent<Header> ().logo.SetActive (true);
					header.GetComponent<Header> ().logo.transform.localPosition = new Vector3 (-265, -20, 0);
					header.GetComponent<Header> ().logo.transform.localScale = new Vector3 (1, 1, 1);
				}
				break;
		// The three card-game lobby branches leave the bulletin board as it is, hide the header
		// logo, and call EnableWinLabel twice with the same value.
		case UIManager.GameType.GameJJ1:
			if (lobby) {
				SwapLobbyTabSprite (true);
				SwapTCTabSprite (false);
				EnableWinLabel(false);
				EnableWinLabel (false);
				lobbyText.gameObject.SetActive (true);				
				UIManager.Instance.EnablePasswordButton (true);
				header.GetComponent<Header>().logo.SetActive(false);
			} else {
				UIManager.Instance.EnablePasswordButton (false);
				bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);	
				lobbyTab.GetComponent<Button> ().interactable = false;
				lobbyText.gameObject.SetActive (true);
				SwapLobbyTabSprite (false);
				SwapTCTabSprite (true);
				lobbyTab.SetActive (true);
				tripleChanceTab.SetActive (true);
				GameNameTxt.text = GameName ();
				header.GetComponent<Header> ().SwitchGame(gameType);
			}
			break;
		case UIManager.GameType.Game16C:
			if (lobby) {
				SwapLobbyTabSprite (true);
				SwapTCTabSprite (false);
				EnableWinLabel(false);
				EnableWinLabel (false);
				lobbyText.gameObject.SetActive (true);				
				UIManager.Instance.EnablePasswordButton (true);
				header.GetComponent<Header>().logo.SetActive(false);
			} else {
				UIManager.Instance.EnablePasswordButton (false);
				bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);	
				lobbyTab.GetComponent<Button> ().interactable = false;
				lobbyText.gameObject.SetActive (true);
				SwapLobbyTabSprite (false);
				SwapTCTabSprite (true);
				lobbyTab.SetActive (true);
				tripleChanceTab.SetActive (true);
				GameNameTxt.text = GameName ();
				header.GetComponent<Header> ().SwitchGame(gameType);
			}
			break;
		case UIManager.GameType.Game52C:
			if (lobby) {
				SwapLobbyTabSprite (true);
				SwapTCTabSprite (false);
				EnableWinLabel(false);
				EnableWinLabel (false);
				lobbyText.gameObject.SetActive (true);				
				UIManager.Instance.EnablePasswordButton (true);
				header.GetComponent<Header>().logo.SetActive(false);
			} else {
				UIManager.Instance.EnablePasswordButton (false);
				bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);	
				lobbyTab.GetComponent<Button> ().interactable = false;
				lobbyText.gameObject.SetActive (true);
				SwapLobbyTabSprite (false);
				SwapTCTabSprite (true);
				lobbyTab.SetActive (true);
				tripleChanceTab.SetActive (true);
				GameNameTxt.text = GameName ();
				header.GetComponent<Header> ().SwitchGame(gameType);
			}
			break;
		// The RT1 branches never touch the header logo, so it keeps whatever state the previous
		// game left.
		case UIManager.GameType.RT1:
			if (lobby) {
				SwapLobbyTabSprite (true);
				SwapTCTabSprite (false);
				EnableWinLabel(false);
				lobbyText.gameObject.SetActive (true);
				UIManager.Instance.EnablePasswordButton (true);
			} else {
				UIManager.Instance.EnablePasswordButton (false);
				bulletinBoard.GetComponent<BulletinBoard> ().Enable (false);	
				lobbyTab.GetComponent<Button> ().interactable = false;
				lobbyText.gameObject.SetActive (true);
				SwapLobbyTabSprite (false);
				SwapTCTabSprite (true);
				lobbyTab.SetActive (true);
				tripleChanceTab.SetActive (true);
				GameNameTxt.text = GameName ();
				header.GetComponent<Header> ().SwitchGame(gameType);
			}
			break;		
		}
	}

	/// <summary>
	/// tabEnableSprite marks the active tab. SwitchTab calls this and SwapTCTabSprite with opposite
	/// flags, so one tab shows the enabled sprite and the other the disabled one.
	/// </summary>
	public void SwapLobbyTabSprite(bool enable){ 
		if (enable) {
			lobbyTab.GetComponent<Image> ().sprite = tabEnableSprite;
		} else {
			lobbyTab.GetComponent<Image> ().sprite = tabDisableSprite;
		}
	}

	public void SwapTCTabSprite(bool enable){ 
		if (enable) {
			tripleChanceTab.GetComponent<Image> ().sprite = tabEnableSprite;
		} else {
			tripleChanceTab.GetComponent<Image> ().sprite = tabDisableSprite;
		}
	}
	/// <summary>
	/// The five info handlers check only that a game exists. Each then calls
	/// GetComponent&lt;InfoPanel&gt; on the panel returned by infoPanel for the current type.
	/// </summary>
	public void OnRulesPressed(){
		if (game != null) {
			infoPanel.GetComponent<InfoPanel>().OnRulesPressed();
		}
	}
	public void OnPayCheckPressed(){
		if (game != null) {
			infoPanel.GetComponent<InfoPanel>().OnPayCheckPressed();
		}
	}
	public void OnHistoryPressed(){
		if (game != null) {
			infoPanel.GetComponent<InfoPanel>().OnHistoryPressed();
		}
	}
	public void OnInfoPressed(){
		if (game != null) {
			infoPanel.GetComponent<InfoPanel>().OnInfoPressed();
		}
	}
	public void OnCloseInfoDialog(){
		if (game != null) {
			infoPanel.GetComponent<InfoPanel>().OnCloseInfoDialog();
		}
	}

	/// <summary>
	/// InitSingleBetContainer and InitDoubleBetContainer act only for TC1 and DOUBLE_CHANCE.
	/// </summary>
	void InitSingleBetContainer(){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().InitSingleBetContainer ();
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().InitSingleBetContainer ();
					break;
			}
		}
	 }
	void InitDoubleBetContainer(){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().InitDoubleBetContainer ();
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().InitDoubleBetContainer ();
					break;
					
			}
		}
	}
	/// <summary>
	/// Reads the Game component regardless of gameType, so it is meant for a TC1 game.
	/// </summary>
	void InitTripleBetContainer(){
		if (game != null) {
			game.GetComponent<Game> ().InitTripleBetContainer ();
		}
	}
	/// <summary>
	/// Returns null when no game is loaded or the type is anything other than TC1 or DOUBLE_CHANCE.
	/// </summary>
	public GameObject GetSeatBySeatNo (string seatNo) {
		GameObject go = null;
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					go = game.GetComponent<Game> ().GetSeatBySeatNo (seatNo);
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					go =  game.GetComponent<GameDC> ().GetSeatBySeatNo (seatNo);
					break;
			}
		}
		return go;
	}
	public void PopulatePaySlip(ISFSArray betPaySlips, int section){
	}
	/// <summary>
	/// Forwards all five arguments unchanged to each of the seven game types. The RT1 component
	/// spells its method HighLightWonNumber.
	/// </summary>
	public void HighlightWonNumber(string number, int totalWin, int s, int d, int t){
		if (game != null) {
			switch (gameType) {
			case UIManager.GameType.TC1:
				game.GetComponent<Game> ().HighlightWonNumber (number, totalWin, s, d, t);
				break;
			case UIManager.GameType.GameS2W:
				game.GetComponent<GameSpin> ().HighlightWonNumber (number, totalWin, s, d, t);
				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				game.GetComponent<GameDC> ().HighlightWonNumber (number, totalWin, s, d, t);
				break;
			case UIManager.GameType.GameJJ1:				
				game.GetComponent<GameJoker> ().HighlightWonNumber (number, totalWin, s, d, t);
				break;
			case UIManager.GameType.Game16C:
				game.GetComponent<GameJoker16C> ().HighlightWonNumber (number, totalWin, s, d, t);
				break;
			case UIManager.GameType.Game52C:
				game.GetComponent<Game52C> ().HighlightWonNumber (number, totalWin, s, d, t);
				break;
			case UIManager.GameType.RT1:				
				game.GetComponent<GameR> ().HighLightWonNumber (number, totalWin, s, d, t);
				break;
			}
		}
	}

    /// <summary>
    /// Sets keyBtn's Button interactable state to the argument. SwitchTab passes true for the lobby
    /// and false inside a game. Needs an Aptitude.GameController instance.
    /// </summary>
    public void EnablePasswordButton(bool enable){
		Aptitude.GameController gc = Aptitude.GameController.Instance;
		var balance = gc.balance;
		if(balance <= 0){
			
		}
		keyBtn.GetComponent<Button>().interactable = enable;
    }
    /// <summary>
    /// The ButtonType value is passed through unchanged to the game's own EnablePlayButton. All
    /// seven game types are covered.
    /// </summary>
    public void EnablePlayButton(ButtonType bttonType, bool enable){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().EnablePlayButton (bttonType, enable);
					break;
				case UIManager.GameType.GameS2W:
					game.GetComponent<GameSpin> ().EnablePlayButton (bttonType, enable);
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().EnablePlayButton (bttonType, enable);
					break;
				case UIManager.GameType.GameJJ1:				
					game.GetComponent<GameJoker> ().EnablePlayButton (bttonType, enable);
					break;
				case UIManager.GameType.Game16C:
					game.GetComponent<GameJoker16C> ().EnablePlayButton (bttonType, enable);
					break;
				case UIManager.GameType.Game52C:
					game.GetComponent<Game52C> ().EnablePlayButton (bttonType, enable);
					break;
				case UIManager.GameType.RT1:				
					game.GetComponent<GameR> ().EnablePlayButton (bttonType, enable);
					break;
			}
		}
	}

	/// <summary>
	/// Only TC1 and DOUBLE_CHANCE have the info animation.
	/// </summary>
	public void EnableInfoAnimation(bool enable){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().EnableInfoAnimation (enable);
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().EnableInfoAnimation (enable);
					break;
			}
		}
	}

	/// <summary>
	/// Covers all seven types and checks game first. This makes the EnableWinLabel calls inside
	/// SwitchTab's lobby branches harmless when no game is loaded.
	/// </summary>
	public void EnableWinLabel(bool enable){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().EnableWinLabel (enable);
					break;
				case UIManager.GameType.GameS2W:
					game.GetComponent<GameSpin> ().EnableWinLabel (enable);
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().EnableWinLabel (enable);
					break;
				case UIManager.GameType.GameJJ1:				
					game.GetComponent<GameJoker> ().EnableWinLabel (enable);
					break;
				case UIManager.GameType.Game16C:
					game.GetComponent<GameJoker16C> ().EnableWinLabel (enable);
					break;
				case UIManager.GameType.Game52C:
					game.GetComponent<Game52C> ().EnableWinLabel (enable);
					break;

				case UIManager.GameType.RT1:				
					game.GetComponent<GameR> ().EnableWinLabel (enable);
					break;	
			}
		}
	}

	/// <summary>
	/// Passes index, data, bonus and dTime on unchanged to the current game's history list.
	/// </summary>
	public void UpdateGamePlayHistory(int index, string data, int bonus, string dTime){
		if (game != null) {
			switch (gameType) {
				case UIManager.GameType.TC1:
					game.GetComponent<Game> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
				case UIManager.GameType.GameS2W:
					game.GetComponent<GameSpin> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
				case UIManager.GameType.DOUBLE_CHANCE:
					game.GetComponent<GameDC> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
				case UIManager.GameType.GameJJ1:				
					game.GetComponent<GameJoker> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
				case UIManager.GameType.Game16C:
					game.GetComponent<GameJoker16C> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
				case UIManager.GameType.Game52C:
					game.GetComponent<Game52C> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
				case UIManager.GameType.RT1:				
					game.GetComponent<GameR> ().UpdateGamePlayHistory (index, data, bonus, dTime);
					break;
			}
		}
	}
    /// <summary>
    /// Hides the loader, destroys the current game and seeds the loader bar with a random value
    /// between 0.17 and 0.3 before starting WaitForSceneLoad. Destroy completes at the end of the
    /// frame. From then until OnDownloadSuccess assigns a new object, game compares equal to null
    /// and the guarded forwarders do nothing.
    /// </summary>
    public void SwitchGame(GameType gameType){
        gameLoader.SetActive(false);
        if (game != null)
        {
            Destroy(game);
        }
        gameLoader.GetComponent<GenericLoader>().progress = UnityEngine.Random.Range(0.17f, 0.3f);
        StartCoroutine(WaitForSceneLoad(gameType));
        return;

    }

    /// <summary>
    /// Finishes a game switch once AssetLoader reports a download. If the Game90 scene is loaded,
    /// the argument is replaced by the first child of each Canvas root in that scene that has
    /// children, and the last match is kept. Otherwise the object passed in is used as is.
    /// </summary>
    public void OnDownloadSuccess(GameObject game)
    {
        Debug.Log("OnDownloadSuccess: " + game);

        Scene scene = SceneManager.GetSceneByName("Game90");
        if (scene.isLoaded)
        {
            GameObject[] rootGameObjects = scene.GetRootGameObjects();
            foreach (var obj in rootGameObjects)
            {
                var canvas = obj.GetComponent<Canvas>();

                if (canvas != null)
                {
                    Debug.Log("obj: " + obj.transform.GetChild(0).gameObject.name);
                    if (obj.transform.childCount > 0)
                    {
                        game = obj.transform.GetChild(0).gameObject;
                    }
                }
            }
        }

        // Reparents the game under the object named Canvas. It then zeroes the RectTransform
        // offsets so the edges sit on the anchors, and sets the offsets again after the position
        // and scale writes.
        this.game = game;
		this.game.transform.SetParent(GameObject.Find("Canvas").transform);
        this.game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        this.game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        this.game.transform.GetComponent<RectTransform>().transform.position = new Vector3(0, 0, 0);
        this.game.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        this.game.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        this.game.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

		// AssignInterface must run before InitGame, because InitGame calls Init on the gc that
		// AssignInterface binds.
		AssignInterface();
		InitGame();

        this.game.SetActive(true);
        // First sibling is drawn first, so the game renders behind the Canvas's other children.
        this.game.transform.SetAsFirstSibling();

		gameLoader.SetActive (false);
		frontPanel.SetActive (false);
		// Resets the highlight, switches the header to the game tab, registers GameController
		// listeners and sends the spawn request. It then hides login and lobby. GameController is
		// looked up on Main Camera here rather than through its Instance.
		ResetHighlight ();
		Aptitude.GameController gc = GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>();
		SwitchTab(false);
		gc.AddListener();
		gc.SendSpawnRequest();
		RestLoginAndLobby(false, false);
	}

	/// <summary>
	/// Binds gc to the loaded game's component for the current gameType; the value from
	/// GetComponent is what remains. NO_GAME leaves gc at its previous value.
	/// </summary>
	private void AssignInterface(){
		switch (gameType) {
			case UIManager.GameType.TC1:
				gc = new Game ();
				gc = game.GetComponent<Game> ();
				break;
			case UIManager.GameType.GameS2W:
				gc = new GameSpin ();
				gc = game.GetComponent<GameSpin> ();
				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				gc = new GameDC ();
				gc = game.GetComponent<GameDC> ();
				break;	
			case UIManager.GameType.GameJJ1:				
				gc = new GameJoker ();
				gc = game.GetComponent<GameJoker> ();
				break;
			case UIManager.GameType.Game16C:
				gc = new GameJoker16C ();
				gc = game.GetComponent<GameJoker16C> ();
				break;
			case UIManager.GameType.Game52C:
				gc = new Game52C ();
				gc = game.GetComponent<Game52C> ();
				break;
			case UIManager.GameType.RT1:				
				gc = new GameR ();
				gc = game.GetComponent<GameR> ();
				break;	
		}
	}

	/// <summary>
	/// TC1 and DOUBLE_CHANCE share the Highlight component, GameS2W uses HighlightSTW, and the
	/// three card games use HighLightJJ. RT1 has no case here, which matches highlight returning
	/// null for it.
	/// </summary>
	public void ResetHighlight(){
		switch (gameType) {
		case UIManager.GameType.DOUBLE_CHANCE:
		case UIManager.GameType.TC1:			
			highlight.GetComponent<Highlight> ().Reset ();
			break;
		case UIManager.GameType.GameS2W:
			highlight.GetComponent<HighlightSTW> ().Reset ();
			break;
		case UIManager.GameType.GameJJ1:
			highlight.GetComponent<HighLightJJ> ().Reset ();
			break;
		case UIManager.GameType.Game16C:
			highlight.GetComponent<HighLightJJ> ().Reset ();
			break;
		case UIManager.GameType.Game52C:
			highlight.GetComponent<HighLightJJ> ().Reset ();
			break;
		}
	}
	private void InitGame(){
		gc.Init ();
	}
    /// <summary>
    /// Marks GameController as active. For the requested type it picks the spin sound clip, asset
    /// bundle name and scene name, then stores the type in gameType and waits for
    /// AssetLoader.DownloadAsset. The two loader progress writes happen in the same frame, so the
    /// second, between 0.8 and 1, is the one left. NO_GAME leaves both names empty.
    /// </summary>
    IEnumerator WaitForSceneLoad(GameType gameType)
    {
		Aptitude.GameController gc = Aptitude.GameController.Instance;
		gc.gameActive = true;
		string sceneName = string.Empty;
		string assetBundleName = string.Empty;

        switch (gameType)
        {
            case UIManager.GameType.GameS2W:
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipSW;
			assetBundleName = "stw1";
			sceneName = "GameS2W";
                break;
            case UIManager.GameType.TC1:
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipTC;
			assetBundleName = "tc1";
			sceneName = "Game90";
                break;
            case UIManager.GameType.DOUBLE_CHANCE:
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipTC;
			assetBundleName = "dc1";
			sceneName = "GameDC";
                break;
			
			case UIManager.GameType.GameJJ1:
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
			assetBundleName = "jj1";
			sceneName = "GameJJ_PS";
			break;
			case UIManager.GameType.Game16C:
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
			assetBundleName = "jj2";
			sceneName = "Game16C";
			break;
			case UIManager.GameType.Game52C:
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelSpinClipJJ;
			assetBundleName = "fc1";
			sceneName = "Game52C";
			break;		
			case UIManager.GameType.RT1:
			assetBundleName = "rt1";
			sceneName = "GameR";
			AudioManager.Instance.wheelSpinSound.clip = AudioManager.Instance.wheelClipRT;
			break;
        }        
        this.gameType = gameType;
		gameLoader.GetComponent<GenericLoader>().progress = UnityEngine.Random.Range(0.3f, 0.8f);
		gameLoader.GetComponent<GenericLoader>().progress = UnityEngine.Random.Range(0.8f, 1);
		// Nothing follows the download in this coroutine. The game is set up in OnDownloadSuccess
		// when AssetLoader raises its event.
		yield return StartCoroutine(AssetLoader.Instance.DownloadAsset(assetBundleName, sceneName, false));
    }

    /// <summary>
    /// Before unloading, moves the current game under each Canvas root in that scene, and the last
    /// one wins. This places the game inside the scene so it is unloaded with it. A scene that is
    /// not loaded is left alone.
    /// </summary>
    public void UnloadGameScene(string sceneName)
    {
        Scene scene = SceneManager.GetSceneByName(sceneName);
        if (scene.isLoaded)
        {
            GameObject[] rootGameObjects = scene.GetRootGameObjects();

            foreach (var obj in rootGameObjects)
            {
                var canvas = obj.GetComponent<Canvas>();

                if (canvas != null)
                {
                    game.transform.SetParent(canvas.transform);
                }
            }

            SceneManager.UnloadSceneAsync(scene);
        }
    }

	/// <summary>
	/// UpdateStatusMsg, UpdateRoomID, UpdateTimer, UpdateInPlayChips and UpdateWonChips pass
	/// straight to gc and need a game bound by AssignInterface.
	/// </summary>
	public void UpdateStatusMsg(string msg){
		gc.UpdateStatusMsg (msg);
	}

	public void UpdateRoomID(string roomid){
		gc.UpdateRoomID (roomid);
	}

	public void UpdateTimer(int sec)
	{
		gc.UpdateTimer (sec);
	}

	/// <summary>
	/// Calls gc.UpdatePlayForChips, whose name differs from this wrapper's.
	/// </summary>
	public void UpdateInPlayChips(string inp){
		gc.UpdatePlayForChips (inp);
	}

	public void UpdateWonChips(string chips){
		gc.UpdateWonChips (chips);
	}

	/// <summary>
	/// RT1 only: returns the parent of the component's winNumberI, not winNumberI itself.
	/// </summary>
	public GameObject GetWinImageTray{
		get {
			GameObject go = null;
			go = game.GetComponent<GameR>().winNumberI.transform.parent.gameObject;
			return go;
		}
	}
	/// <summary>
	/// Result transform for the three card games. Other types get null, and there is no check on
	/// game.
	/// </summary>
	public Transform ResultJJ{
		get {
			Transform Res = null;
			switch (gameType) {
			case UIManager.GameType.GameJJ1:
				Res = game.GetComponent<GameJoker> ().Result;
				break;
			case UIManager.GameType.Game16C:
				Res = game.GetComponent<GameJoker16C> ().Result;
				break;
			case UIManager.GameType.Game52C:
				Res = game.GetComponent<Game52C> ().Result;
				break;
			}
			return Res;
		}
	}
	/// <summary>
	/// Returns the Text result for TC1, GameS2W, DOUBLE_CHANCE and RT1. The card games expose a
	/// Transform through ResultJJ instead and get null here.
	/// </summary>
	public Text GetResultTxt(){
		Text txt = null;
		switch (gameType) {
		case UIManager.GameType.TC1:
			txt = game.GetComponent<Game> ().Result;
			break;
		case UIManager.GameType.GameS2W:
			txt = game.GetComponent<GameSpin> ().Result;
			break;
		case UIManager.GameType.DOUBLE_CHANCE:
			txt = game.GetComponent<GameDC> ().Result;
			break;
		case UIManager.GameType.RT1:
			txt = game.GetComponent<GameR> ().Result;
			break;
		}
		return txt;
	}

	public void SwitchSpritePlayWin(bool b)
	{
		if (game != null) {
			switch (gameType) {
			case UIManager.GameType.GameJJ1:
				game.GetComponent<GameJoker> ().SwitchSpritePlayWin (b);
				break;
			case UIManager.GameType.Game16C:
				game.GetComponent<GameJoker16C> ().SwitchSpritePlayWin (b);
				break;
			case UIManager.GameType.Game52C:
				game.GetComponent<Game52C> ().SwitchSpritePlayWin (b);
				break;
			}
		}
	}

	public GameObject alertDialog;
    public GameObject popUpMsg;
    /// <summary>
    /// The text is set before the dialog is activated, so it appears with the new message already
    /// in place.
    /// </summary>
    public void ShowAlertDialog(string message)
    {
		alertDialog.GetComponent<AlertDialog>().SetText(message);
		alertDialog.SetActive(true);
    }

    /// <summary>
    /// An index of 1, 2 or 3 picks one of the particle instances created in Init, moves it to the
    /// parent's world position and plays it. Any other index does nothing. With one instance per
    /// section, up to three can play at the same time.
    /// </summary>
    public void PlayWinPS(Transform parent, int index)
    {
        switch (index)
        {
            case 1:
                section1WinPS.SetActive(true);
                section1WinPS.transform.position = parent.transform.position;
                section1WinPS.GetComponent<ParticleSystem>().Play();
                break;
            case 2:
                section2WinPS.SetActive(true);
                section2WinPS.transform.position = parent.transform.position;
                section2WinPS.GetComponent<ParticleSystem>().Play();
                break;
            case 3:
                section3WinPS.SetActive(true);
                section3WinPS.transform.position = parent.transform.position;
                section3WinPS.GetComponent<ParticleSystem>().Play();
                break;
        }
        
    }

    /// <summary>
    /// Guards on game before calling gc, unlike the plain forwarders around it.
    /// </summary>
    public void CloseWinDialog(){
        if(game != null)
        {
			gc.CloseWinDialog();
        }
    }

	/// <summary>
	/// Tweens the Image's colour to the target over 0.3 seconds with LeanTween. A null Image is
	/// ignored.
	/// </summary>
	public void UpdateTxtColor(Image text, Color32 color)
	{
		if(text != null)
		{
			LeanTween.color(text.GetComponent<RectTransform>(), color, 0.3f);
		}
	}

	/// <summary>
	/// The four power-mode wrappers pass the values to gc. UpdatePowerModeOnSpin takes them in the
	/// opposite order and swaps them back before calling gc.
	/// </summary>
	public void UpdatePowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
	{
		gc.ShowPowerModeBeforeSpin (powerSpinMode, powerSpinValue);
	}
	public void UpdatePowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
	{
		gc.ShowPowerModeAfterSpin (powerSpinMode, powerSpinValue);
	}
	public void UpdatePowerModeOnRest(bool powerSpinMode, int powerSpinValue)
	{
		gc.ShowPowerModeOnReset (powerSpinMode, powerSpinValue);
	}

	public void UpdatePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
	{
		gc.ScalePowerModeOnSpin (powerSpinMode, powerSpinValue);
	}

	/// <summary>
	/// The header receives the int, while gc receives it formatted with "F2". For example, 250
	/// becomes 250.00 in a culture that uses a dot as the decimal separator.
	/// </summary>
	public void UpdateBalance(int bal)
	{
		header.GetComponent<Header>().UpdateBalChip(bal);		
		gc.UpdateBalance(bal.ToString("F2"));
	}
	/// <summary>
	/// Shows the username upper-cased with the current culture's rules. A null name throws.
	/// </summary>
	public void UpdateUserName(string uName){
		header.GetComponent<Header>().UpdateUsername(uName.ToUpper());
	}

	/// <summary>
	/// Writes data into the first child's Text and hides the popup 2 seconds later through Invoke
	/// by method name. Each call schedules its own hide, so an earlier call's hide can close a
	/// later message before its 2 seconds have passed.
	/// </summary>
	public void ShowMsgPopUp(string data)
	{
		popUpMsg.SetActive(true);
		popUpMsg.transform.GetChild(0).GetComponent<Text>().text = data;
		Invoke("hideMsgPopUp",2);
	}
	void hideMsgPopUp()
	{
		popUpMsg.SetActive(false);
	}
	/// <summary>
	/// Only the three card games take the result here, and game is read without a null check.
	/// </summary>
	public void UpdateResult(string number){
		switch (gameType) {
		case UIManager.GameType.GameJJ1:
			game.GetComponent<GameJoker> ().UpdateResult(number);
			break;
		case UIManager.GameType.Game16C:
			game.GetComponent<GameJoker16C> ().UpdateResult(number);
			break;
		case UIManager.GameType.Game52C:
			game.GetComponent<Game52C> ().UpdateResult(number);
			break;
		}
	}
    /// <summary>
    /// Hidden in Init and shown only through ShowUpdateDialog.
    /// </summary>
    public GameObject updateDialog;
    public void ShowUpdateDialog()
    {
        updateDialog.SetActive(true);
    }

	public void CancelTweens(){
		gc.CancelTweens();
	}

	/// <summary>
	/// A null argument is turned into an empty string before it reaches gc.
	/// </summary>
	internal void UpdateDrawTime(string v)
	{
		gc.UpdateDrawTime(v == null ? string.Empty : v);
	}

	public void UpdateMsg(bool flag){
		gc.UpdateMsg(flag);
	}

	public void EnableBlocker(bool enabled){
		gc.EnableBlocker (enabled);
	}

	/// <summary>
	/// Values passed through EnablePlayButton to the game components. The numbers are explicit, so
	/// reordering the members does not change their values.
	/// </summary>
	public enum ButtonType
	{
		REMOVE = 0,
		EVENS = 1,
		ODDS = 2,
		CLEAR = 3,
		INFO = 4,
		REPEAT = 5,
		DOUBLE = 6,
	}

	/// <summary>
	/// Callback signature for the EnumWindows import above: it receives a window handle and the
	/// extra data, and returns whether enumeration should continue.
	/// </summary>
	delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

	/// <summary>
	/// NO_GAME (0) is the default of gameType before any game is chosen and matches no case in the
	/// switches. The other values select the component class, scene and bundle used for each game.
	/// </summary>
	public enum GameType
	{
		NO_GAME = 0,
		GameJJ1 = 1,
		DOUBLE_CHANCE = 2,
		TC1 = 3,
		GameS2W = 4,
		RT1 = 5,
		Game16C = 6,
		Game52C = 7,
	}
}
