/*
 * Drives the betting board and the result display of a three-wheel number game. Start fills the
 * version label, and Init then builds the single-, two- and three-digit slot grids, wires the
 * clear, rebet, double-up, info and random-bet buttons, and finds the three wheels. Button presses
 * are checked against each button's HandCursorButton.btnEnabled flag and forwarded to
 * GameController, whose error callbacks become status messages through OnError. HighlightWonNumber
 * splits a drawn three-digit number into its triple, double and single seats, marks them and shows
 * win popups. Seats are found again by GameObject name, so the naming in the Init*Container
 * methods and these lookups must stay in step.
 */
using System;
using System.Collections;
using Aptitude;
using UnityEngine;
using UnityEngine.UI;

//Games Should Implement The Game Centre Interface
public class Game : MonoBehaviour, GameCentre
{
  /// <summary>
  /// Slot art: red and green alternate across the grids. wonImg marks a drawn seat that has no win
  /// amount, and myNumberWonImg marks a drawn seat that paid out and holds a stake in seatBetDict.
  /// </summary>
  public Sprite redImg;
  public Sprite greenImg;
  public Sprite redSelectedImg;
  public Sprite greenSelectedImg;
  public Sprite wonImg;
  public Sprite myNumberWonImg;


  /// <summary>
  /// Slot prefabs fill the three grids, and the info prefabs become the hidden popups built by
  /// InitSlotInfo. The R variants back betSlotInfoRUI, totalPlayInfoRUI and
  /// winTripleBetSlotInfoRUI.
  /// </summary>
  public GameObject singleBetSlotPrefab;
  public GameObject doubleBetSlotPrefab;
  public GameObject tripleBetSlotPrefab;
  public GameObject betSlotInfoPrefab;
  public GameObject totalPlayInfoPrefab;
  public GameObject betSlotInfoRPrefab;
  public GameObject totalPlayInfoRPrefab;
  public GameObject rowSelectRightPrefab;
  public GameObject rowSelectLeftPrefab;
  public GameObject colSelectUpPrefab;

  public GameObject rightPanel;
  public GameObject betSlotInfoLayer;
  /// <summary>
  /// singleBetContainer receives 10 slots and doubleBetContainer 100. tripleBetContainer must
  /// already hold ten tab children named "000Pan" to "900Pan", each with an InnerFrame child that
  /// receives 100 slots.
  /// </summary>
  public GameObject singleBetContainer;
  public GameObject doubleBetContainer;
  public GameObject tripleBetContainer;
  
  //Random Buttons 
  public Sprite[] randSpritesDisabled;
  /// <summary>
  /// Both this array and randSpritesDisabled are indexed 0 to 7 for the chips 5, 10, 15, 20, 25,
  /// 50, 75 and 100, as RandBet and the OnClear methods read them.
  /// </summary>
  public Sprite[] randSpritesEnabled;
  
  //Repeat Buttons
  public Button clearBtn;
  public Sprite clearBtnEnabled;
  public Button rebetBtn;
  public Sprite rebetBtnEnabled;
  public Button infoBtn;
  public Sprite infoBtnEnabled;
  public Button doubleUpBtn;
  public Sprite doubleUpBtnEnabled;

  //SectionRandom Buttons
  public Button[] secLeftRandom;
  /// <summary>
  /// Random-bet buttons for section 2 (left) and section 3 (right). Button i uses chip i of
  /// sec2RandBetChips or sec3RandBetChips, so neither array of buttons may be longer than seven.
  /// </summary>
  public Button[] secRightRandom;
  
  /// <summary>
  /// Hover and total popups, created hidden by InitSlotInfo and destroyed in OnDestroy.
  /// </summary>
  public GameObject betSlotInfoUI {get; private set;}
  public GameObject totalPlayInfoUI {get; private set;}
  public GameObject betSlotInfoRUI {get; private set;}
  public GameObject totalPlayInfoRUI {get; private set;}

  /// <summary>
  /// Win popups, placed over the drawn seats by HighlightWonNumber and by the delayed coroutine for
  /// the triple seat.
  /// </summary>
  public GameObject winSingleBetSlotInfoUI {get; private set;}
  public GameObject winDoubleBetSlotInfoUI {get; private set;}
  public GameObject winTripleBetSlotInfoRUI {get; private set;}

  //InsuffBalance Box
  public GameObject insuffBalanceBox;
  public GameObject insuffBalanceBoxR;

  /// <summary>
  /// Returns null instead of throwing when the Result text is unassigned or destroyed, because a
  /// Unity object compares false in that state.
  /// </summary>
  public Transform GetResult()
  {
    Transform result = null;
    if(Result)
    {
      result = Result.transform;
    }
    return result;
  }


  public GameObject wheel;
  public Text winTxt;
  public GameObject highlight;
  /// <summary>
  /// Fetched from infoBtn in Init, so EnableInfoAnimation must not run before Init.
  /// </summary>
  Animator infoAnimator;
  public Text txtInPlay;
  public Text txtTimer;
  public Text txtMsg;
  public Text txtRoomID;
  /// <summary>
  /// Two overlays that block betting input. UpdateMsg and EnableBlocker toggle both of them, while
  /// HighlightWonNumber lifts only ButtonBlocker2.
  /// </summary>
  public Image ButtonBlocker;
  public Image ButtonBlocker2;
  public Text Result;
  /// <summary>
  /// Instantiated from winDialogPrefab in Init and destroyed in OnDestroy. The scene object
  /// windialog2X is shown in its place when powerSpinValue is above 1.
  /// </summary>
  public GameObject winDialog { get; set; }
  public Text balanceTxt;
  public Text usernameTxt;

  /// <summary>
  /// History rows written by UpdateGamePlayHistory. Rows past the end of hisBonusImg get only their
  /// result text, not a bonus icon or draw time.
  /// </summary>
  public Text[] gamePlayHis;
  public Text[] drawTimeHis;
  public Image[] hisBonusImg;
  //selected Chip 
  public GameObject[] selectedChip;


  //Wheel controller;
  [HideInInspector]
  public GameObject spinWheelCtrl;
  /// <summary>
  /// Each wheel's GameObject and its SpinWheelnew script are found by child name in Init:
  /// outerWheel, midWheel and innerWheel.
  /// </summary>
  [HideInInspector]
  public SpinWheelnew spinScriptCS;

  [HideInInspector]
  public GameObject spinWheelCtrl2;
  [HideInInspector]
  public SpinWheelnew spinScriptCS2;

  [HideInInspector]
  public GameObject spinWheelCtrl3;
  [HideInInspector]
  public SpinWheelnew spinScriptCS3;

  public Animator blinkAnimator;
  public Animator frameSparkle;
  public Animator highSparkle;
  public GameObject infoPanel;
  public GameObject winDialogPrefab;
  public GameObject windialog2X;
  public Image leftTxt;
  public Text currentDate;
  public Text currentTime;
  public GameObject starAnimPanel;

  public Text gameVersion;
  /// <summary>
  /// Indexed by bonus minus one in UpdateGamePlayHistory, so it needs an entry for every bonus
  /// value the history can report.
  /// </summary>
  public Sprite[] powerValSprite;


  /// <summary>
  /// Runs once before the first frame and sets up only the labels. The board itself is built only
  /// when Init is called.
  /// </summary>
  void Start(){
    gameVersion.gameObject.SetActive(false);
    EnableWinLabel(false);
    UpdateGameVersion();
  }

  void UpdateGameVersion(){
    gameVersion.text = "V "+Application.version;
  }

  /// <summary>
  /// Chip values for the seven random buttons of sections 2 and 3. They differ only in the last
  /// value (75 against 100), which is why OnClearRightRandom remaps the sprite of its seventh
  /// button.
  /// </summary>
  int[] sec2RandBetChips = {5, 10, 15, 20, 25, 50, 75};
  int[] sec3RandBetChips = {5, 10, 15, 20, 25, 50, 100};

  /// <summary>
  /// Win amounts of the latest draw, cleared and then set from HighlightWonNumber's arguments. The
  /// delayed triple-seat coroutine reads tripleBetWinChips for its popup.
  /// </summary>
  public int singleBetWinChips { get; set; }
  public int doubleBetWinChips { get; set; }
  public int tripleBetWinChips { get; set; }
  public int totalBetWinChips { get; set; }

  public void UpdateDrawTime(string data){
    if (data != string.Empty)
    {
    }
  }
	public void UpdateBalance(string data)
	{
		balanceTxt.text = data;
	}

  public void UpdateUsername(string data){
    usernameTxt.text = data;
  }

  /// <summary>
  /// Refreshes the clock every frame from local time, as day-month-year and a 12-hour clock with an
  /// AM/PM marker.
  /// </summary>
  void Update(){
    currentDate.text = DateTime.Now.ToString("dd-MM-yyyy");
    currentTime.text = DateTime.Now.ToString("hh:mm:ss tt");
  }

  /// <summary>
  /// Must run after the Inspector references are set. The info animator, the wheel references and
  /// winDialog that later methods use exist only once it has run.
  /// </summary>
  public void Init()
  {
    UIManager.Instance.header.GetComponent<Header>().coinAnim.SetActive(false);
    DisableStartAnimPanel();
    InitSingleBetContainer();
    InitDoubleBetContainer();
    InitTripleBetContainer();
    infoPanel.SetActive(false);

    //Repeat Buttons
    clearBtn.onClick.AddListener(() => {
      AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_TC);
      ClearBtnPressed();
    });
    rebetBtn.onClick.AddListener(()=>{
      AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
      RepeatBtnPressed();
    });
    doubleUpBtn.onClick.AddListener(()=>{
      AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
      DoubleBtnPressed();
    });
    infoBtn.onClick.AddListener(()=>{
      AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
      InfoBtnPressed();
    });
    // Clear, repeat and double start disabled, so only the info button is usable at first.
    EnablePlayButton(UIManager.ButtonType.CLEAR, false);
    EnablePlayButton(UIManager.ButtonType.REPEAT, false);
    EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
    EnablePlayButton(UIManager.ButtonType.INFO, true);
    highlight.SetActive(false);
    infoAnimator = infoBtn.GetComponent<Animator>();
    InitSlotInfo();

    //Initialize Random
    initRandomBetUI(secLeftRandom,sec2RandBetChips,2);
    initRandomBetUI(secRightRandom,sec3RandBetChips,3);

    //Selected Chip
    foreach (var item in selectedChip)
    {
      item.transform.localScale = new Vector3(1f,1f,1f);
      item.GetComponent<HoverButton>().selected=false;
    }
    // The first chip becomes the default: it is scaled to 1.2 and its chips value is copied to
    // GameController.curChip. An empty selectedChip array would throw here.
    selectedChip[0].transform.localScale = new Vector3(1.2f,1.2f,1.2f);
    selectedChip[0].GetComponent<HoverButton>().selected = true;
    GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
      

    frameSparkle.Play("IdleFrameSparkle");
    highSparkle.Play("HighSparkleIdle");


    //Spin Wheels
    spinWheelCtrl = wheel.transform.Find("outerWheel").gameObject;
    spinScriptCS = (SpinWheelnew)spinWheelCtrl.GetComponent(typeof(SpinWheelnew));

    spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
    spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

    spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
    spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

    // The dialog is parented under betSlotInfoLayer and starts hidden. ShowWinDialog and
    // CloseWinDialog only toggle it.
    winDialog = (GameObject)Instantiate(winDialogPrefab);
    winDialog.GetComponent<WinDialog>().EnableDialog(false);
    winDialog.transform.SetParent(betSlotInfoLayer.transform);

    windialog2X.GetComponent<Windialog2X>().EnableDialog(false);

    //update username
    UpdateUsername(GameController.Instance.userName);
  }

  //Initializing the uicomponent slot which shows number  bet amount and win amount
  public void InitSlotInfo()
  {
    //betSlotTxt slot
    betSlotInfoUI = (GameObject)Instantiate(betSlotInfoPrefab);
    // Each popup is hidden, reparented and reset to scale 1. SetParent keeps world scale by
    // default, so without the reset the popup's local scale would compensate for the layer's
    // scale.
    betSlotInfoUI.SetActive(false);
    betSlotInfoUI.transform.SetParent(betSlotInfoLayer.transform);
    betSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    //singleNumber slot
    winSingleBetSlotInfoUI = (GameObject)Instantiate(betSlotInfoPrefab);
    winSingleBetSlotInfoUI.SetActive(false);
    winSingleBetSlotInfoUI.transform.SetParent(betSlotInfoLayer.transform);
    winSingleBetSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    //doubleNumber slot
    winDoubleBetSlotInfoUI = (GameObject)Instantiate(betSlotInfoPrefab);
    winDoubleBetSlotInfoUI.SetActive(false);
    winDoubleBetSlotInfoUI.transform.SetParent(betSlotInfoLayer.transform);
    winDoubleBetSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    //tripleNumber slot
    winTripleBetSlotInfoRUI = (GameObject)Instantiate(betSlotInfoRPrefab);
    winTripleBetSlotInfoRUI.SetActive(false);
    winTripleBetSlotInfoRUI.transform.SetParent(betSlotInfoLayer.transform);
    winTripleBetSlotInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    //totalBet slot
    totalPlayInfoUI = (GameObject)Instantiate(totalPlayInfoPrefab);
    totalPlayInfoUI.SetActive(false);
    totalPlayInfoUI.transform.SetParent(betSlotInfoLayer.transform);
    totalPlayInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    //tripleBet slot
    betSlotInfoRUI = (GameObject)Instantiate(betSlotInfoRPrefab);
    betSlotInfoRUI.SetActive(false);
    betSlotInfoRUI.transform.SetParent(betSlotInfoLayer.transform);
    betSlotInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    //totalPlay QS slot
    totalPlayInfoRUI = (GameObject)Instantiate(totalPlayInfoRPrefab);
    totalPlayInfoRUI.SetActive(false);
    totalPlayInfoRUI.transform.SetParent(betSlotInfoLayer.transform);
    totalPlayInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

  }

  //initializing random bet buttons
  void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
  {
    // The chip and button are copied into locals on each iteration so that every listener keeps
    // its own values. A lambda capturing i would see the loop's final value instead. Index i also
    // reads secRandBetChips, so randButtons must not be longer than that array.
    for (int i = 0; i < randButtons.Length; i++)
    {
      var randomChip = secRandBetChips[i];
      var randButton = randButtons[i];
      randButtons[i].onClick.AddListener(()=>{
        RandBet(section,randomChip,randButton);
      });
    }
  }
    
  //random bet functionality
  public void RandBet(int section, int randomChip,Button button)
  {
    // GenRandomBet reports FULL, PARTIAL or NONE. For FULL and PARTIAL, the section's buttons are
    // reset to their disabled art and only the pressed button is lit. NONE leaves the art
    // untouched. Errors come back through OnError.
    AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
    GameController gc = GameController.Instance;
    GameController.RandomBet randbet = gc.GenRandomBet(section, randomChip, (error)=>{OnError(error);});
    bool showButtonSprite = false;
    bool showWarning = false;
    switch(randbet)
    {
      case GameController.RandomBet.FULL:
        showButtonSprite = true;
      break;
      case GameController.RandomBet.PARTIAL:
        showButtonSprite = true;
        showWarning = true;
      break;
      case GameController.RandomBet.NONE:
        showButtonSprite = false;
      break;
    }
    //enabling random button
    if (showButtonSprite)
    {
      if (section == 2)
      {
        OnClearLeftRandom();
      }
      else
      {
        OnClearRightRandom();
      }
      // Maps the chip value to its lit sprite, for example 75 to index 6 and 100 to index 7. Any
      // other value leaves the button with the cleared sprite that was just set.
      switch (randomChip)
      {
        case 5:
          button.GetComponent<Image>().sprite = randSpritesEnabled[0];
        break;
        case 10:
          button.GetComponent<Image>().sprite = randSpritesEnabled[1];
        break;
        case 15:
          button.GetComponent<Image>().sprite = randSpritesEnabled[2];
        break;
        case 20:
          button.GetComponent<Image>().sprite = randSpritesEnabled[3];
        break;
        case 25:
          button.GetComponent<Image>().sprite = randSpritesEnabled[4];
        break;
        case 50:
          button.GetComponent<Image>().sprite = randSpritesEnabled[5];
        break;
        case 75:
          button.GetComponent<Image>().sprite = randSpritesEnabled[6];
        break;
        case 100:
          button.GetComponent<Image>().sprite = randSpritesEnabled[7];
        break;
      }
    }
    //log a warning when the random bet was not placed in full
    if (!showButtonSprite || showWarning)
    {
      // Runs for NONE and PARTIAL but only writes a log line. Messages the player can see come
      // only from OnError.
      Debug.Log("show warning");
    }
  }

  //onError callback
  public void OnError(Exception e)
  {
    // Only the two limit exceptions become status messages. Any other exception is ignored here.
    if ( e is MaxLimitReachedException )
    {
      UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
    }
    else if ( e is NotEnoughCoinsException )
    {
      UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
    }
  }

  //clearing the random bet functionality
  public void OnClearLeftRandom()
  {
    // Button i gets disabled sprite i, so the seven left buttons map to sprites 0 to 6, the chips
    // 5 through 75.
    int count=0;
    foreach (var item in secLeftRandom)
    {
      item.GetComponent<Image>().sprite = randSpritesDisabled[count];
      count++;
    }
  }
  public void OnClearRightRandom()
  {
    int count=0;
    foreach (var item in secRightRandom)
    {
      item.GetComponent<Image>().sprite = randSpritesDisabled[count];
      // The seventh right button carries the 100 chip, so it takes sprite 7 instead of sprite 6.
      if(count == 6){ // for 75chip button random
        item.GetComponent<Image>().sprite = randSpritesDisabled[7];
      }
      count++;
    }
  }


  public void InitSingleBetContainer()
  {
    //Delete existing childs
    foreach (Transform child in singleBetContainer.transform)
    {
      // Destroy takes effect only at the end of the frame, so the old children still sit under the
      // container, next to the new ones, until then.
      Destroy(child.gameObject);
    }
    // Ten single-digit slots named "0" to "9". Even digits get the red sprite and the redBtn flag,
    // and odd digits get green.
    for (int i = 0; i < 10; i++)
    {
      GameObject ins = (GameObject)Instantiate(singleBetSlotPrefab);
      GridLayoutGroup gr = singleBetContainer.GetComponent<GridLayoutGroup>();
      ins.transform.SetParent(singleBetContainer.transform);
      ins.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
      if (i % 2 == 0)
      {
        ins.GetComponent<UISetup>().redBtn = true;
        ins.GetComponent<Image>().sprite = redImg;
      }
      else
      {
        ins.GetComponent<Image>().sprite = greenImg;
      }
      ins.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
      ins.transform.GetChild(0).GetComponent<Outline>().enabled = false;
      ins.name = i.ToString();
    }
  }
  public void InitDoubleBetContainer()
  {
    //Delete existing childs
    foreach (Transform child in doubleBetContainer.transform)
    {
      Destroy(child.gameObject);
    }

    string firstColor = string.Empty;
    // firstColor flips at every multiple of ten, starting at "red" for 0 to 9, so the rows
    // alternate into a checkerboard. Slot 0 is green and 1 red, 10 is red and 11 green, and 20 is
    // green again.
    for (int i = 0; i < 100; i++)
    {
      if (i % 10 == 0)
      {
        firstColor = firstColor == string.Empty ? "red" : string.Empty;
      }
      GameObject ins = (GameObject)Instantiate(doubleBetSlotPrefab);
      ins.transform.SetParent(doubleBetContainer.transform);
      ins.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

      if (firstColor == string.Empty)
      {
        if ( i % 2 == 0 )
        {
          ins.GetComponent<UISetup>().redBtn = true;
          ins.GetComponent<Image>().sprite = redImg;
        }
        else
        {
          ins.GetComponent<Image>().sprite = greenImg;
        }
      }
      else
      {
        if ( i % 2 == 0)
        {
          ins.GetComponent<Image>().sprite = greenImg;
        }
        else
        {
          ins.GetComponent<UISetup>().redBtn = true;
          ins.GetComponent<Image>().sprite = redImg;
        }
      }
      ins.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
      ins.transform.GetChild(0).GetComponent<Outline>().enabled = false;
      // Names are zero-padded ("07") so HighlightWonNumber can find the slot by the last two
      // digits of a draw. The label text stays unpadded.
      ins.name = i.ToString("D2");
    }
  }
  public void InitTripleBetContainer()
  {
    // Each of the ten tabs gets the same checkerboard. firstColor is reset for every tab, so every
    // tab starts the same way.
    for (int t = 0; t < 10; t++)
    {
      // Tab 0 is spelled "000" because 0*100 would give "0". The other tabs are "100" to "900",
      // each found through the path "<tab>Pan/InnerFrame".
      string tripletab = t == 0 ? "000" : (t*100).ToString();
      GameObject obj = tripleBetContainer.transform.Find(tripletab + "Pan/InnerFrame").gameObject;
      string firstColor = string.Empty;
      //Delete existing childs
      foreach (Transform child in obj.transform)
      {
        Destroy(child.gameObject);
      }

      for (int i = 0; i < 100; i++)
      {
        if (i % 10 == 0)
        {
          firstColor = firstColor == string.Empty ? "red" : string.Empty;
        }
        GameObject ins = (GameObject)Instantiate(tripleBetSlotPrefab);
        ins.transform.SetParent(obj.transform);
        ins.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        if (firstColor == string.Empty)
        {
          if ( i % 2 == 0 )
          {
            ins.GetComponent<UISetup>().redBtn = true;
            ins.GetComponent<Image>().sprite = redImg;
          }
          else
          {
            ins.GetComponent<Image>().sprite = greenImg;
          }
        }
        else
        {
          if ( i % 2 == 0)
          {
            ins.GetComponent<Image>().sprite = greenImg;
          }
          else
          {
            ins.GetComponent<UISetup>().redBtn = true;
            ins.GetComponent<Image>().sprite = redImg;
          }
        }
        ins.transform.GetChild(0).GetComponent<Text>().text = i.ToString();
        ins.transform.GetChild(0).GetComponent<Outline>().enabled = false;
        // The triple slot names carry the tab's hundreds, "400" to "499" in tab 4.
        ins.name = (t * 100 + i).ToString("D3");
      }
    }
  }
  /// <summary>
  /// A three-digit seat is looked up inside the tab chosen by its first digit, so "437" resolves to
  /// tab 4 and then InnerFrame/437. A non-digit first character makes Convert.ToInt32 throw.
  /// Shorter seat numbers fall back to a scene-wide GameObject.Find by name, which sees only active
  /// objects.
  /// </summary>
  public GameObject GetSeatBySeatNo(string seatNo)
  {
    if (seatNo.Length == 3)
    {
      string tripletab = Convert.ToString(System.Math.Floor(Convert.ToInt32(seatNo)/100f)*100);
      int t = Convert.ToInt32(seatNo.Substring(0,1));
      tripleNumberPanelSwitch TNPanelSwitch = tripleBetContainer.GetComponent<tripleNumberPanelSwitch>();
      GameObject TNPanelObj = TNPanelSwitch.GetTabById(t);
      GameObject SNPanelObj = TNPanelObj.transform.Find("InnerFrame/"+seatNo).gameObject;
      return SNPanelObj;
    }
    return GameObject.Find(seatNo);
  }

  
  //Highlight the won number on the board
  public void HighlightWonNumber(string number, int totalWin, int s , int d , int t)
  {
    int powerVal = 1;
    if (GameController.Instance.powerSpinMode)
    {
      powerVal = GameController.Instance.powerSpinValue;
    }
    // The win fields are cleared here and then set from the arguments, so afterwards they hold
    // only this draw's amounts.
    singleBetWinChips = 0;
    doubleBetWinChips = 0;
    tripleBetWinChips = 0;
    totalBetWinChips = 0;

    // number must have three digits. For "437", the triple seat is "437", the double seat "37" and
    // the single seat "7", matching the slot names given when the grids were built.
    var trippan = number;
    var doubleNum = number.Substring(1, 2);
    var singleNum = number.Substring(2, 1);

    //double seat for given number
    GameObject doubleAwardNode = doubleBetContainer.transform.Find(doubleNum).gameObject;
    //single seat given number
    GameObject singleAwardNode = singleBetContainer.transform.Find(singleNum).gameObject;

    GameController gameController = GameController.Instance;

    //setting the winning prize
    singleBetWinChips = s;
    doubleBetWinChips = d;
    tripleBetWinChips = t;
    totalBetWinChips = totalWin;

    //Clearing the previous highlights
    UISetup[] ISetupComponents = FindObjectsOfType<UISetup>();
    // Clears the highlight on every active UISetup in the scene, across all grids and tabs, before
    // the new result is marked.
    foreach (UISetup component in ISetupComponents)
    {
      component.EnableHighlight(false);
    }

    //shows the winning prize for the user who won
    Vector3 popPosOffset = new Vector3(0.5f, .7f, 0);
    // A seat with a win amount gets myNumberWonImg only when seatBetDict holds a stake on it. Its
    // popup, offset right and up by (0.5, 0.7), appears only when betPriceMap has an entry for the
    // seat's length, 1 here. With a win amount but no stake the sprite is left as is, and with no
    // win amount the seat gets wonImg.
    if (singleBetWinChips > 0)
    {
      string singleSeatNo = singleAwardNode.GetComponent<UISetup>().seat;
      if (gameController.seatBetDict.ContainsKey(singleSeatNo))
      {
        var playfor = gameController.seatBetDict[singleSeatNo];
        singleAwardNode.GetComponent<Image>().sprite = myNumberWonImg;
        if (gameController.betPriceMap.ContainsKey(singleSeatNo.Length))
        {
          winSingleBetSlotInfoUI.SetActive(true);
          winSingleBetSlotInfoUI.transform.position = singleAwardNode.transform.position + popPosOffset;
          winSingleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = singleSeatNo;
          winSingleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = playfor.ToString();
          winSingleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = singleBetWinChips.ToString();
        }
      }
    }
    else
    {  
      singleAwardNode.GetComponent<Image>().sprite = wonImg;
    }

    // The two-digit seat follows the same rules, with betPriceMap checked for length 2.
    if (doubleBetWinChips > 0)
    {
      string doubleSeatNo = doubleAwardNode.GetComponent<UISetup>().seat;
      if (gameController.seatBetDict.ContainsKey(doubleSeatNo))
      {
        var playfor = gameController.seatBetDict[doubleSeatNo];
        doubleAwardNode.GetComponent<Image>().sprite = myNumberWonImg;
        if(gameController.betPriceMap.ContainsKey(doubleSeatNo.Length))
        {
          winDoubleBetSlotInfoUI.SetActive(true);
          winDoubleBetSlotInfoUI.transform.position = doubleAwardNode.transform.position + popPosOffset;
          winDoubleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<Text>().text = doubleSeatNo;
          winDoubleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<Text>().text = playfor.ToString();
          winDoubleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = doubleBetWinChips.ToString();
        }
      }
    }
    else
    {  
        doubleAwardNode.GetComponent<Image>().sprite = wonImg;
    }


    //for active tab
    string tripletab = Convert.ToString(System.Math.Floor(Convert.ToInt32(trippan)/100f)*100);
    // The first digit of the draw picks the triple tab, which is switched into view before its
    // seat is marked.
    int t1 = Convert.ToInt32(trippan.Substring(0,1));
    tripleNumberPanelSwitch TNPanelSwitch = tripleBetContainer.GetComponent<tripleNumberPanelSwitch>();
    TNPanelSwitch.Switch(t1);
    GameObject TNPanelObj = TNPanelSwitch.GetTabById(t1);

    // The triple seat is marked by the coroutine half a second later. Its win flag is taken now,
    // from tripleBetWinChips.
    StartCoroutine(test(TNPanelObj, number, (tripleBetWinChips > 0) ? true : false));     
      AudioManager.Instance.wheelSpinSound.Stop();
    // The coin animation, the blink and the choice between win and no-win sound depend only on the
    // total win, not on which seat paid.
    if (totalBetWinChips > 0)
    {
      UIManager.Instance.header.GetComponent<Header>().coinAnim.SetActive(true);       
      //Audio
      AudioManager.Instance.wheelSpinSound.Stop();
      AudioManager.Instance.PlayEffects (AudioManager.Effects.WIN_TC);
      this.Blink();
    }
    else
    {
      //Audio
      AudioManager.Instance.wheelSpinSound.Stop();
      AudioManager.Instance.PlayEffects (AudioManager.Effects.NO_WIN_TC);
    }
    // Betting reopens for the next round: the status returns to the place-your-bets message and
    // only ButtonBlocker2 is lifted, while ButtonBlocker keeps its state.
    UpdateStatusMsg(Constants.PLACE_YOUR_BETS);
    ButtonBlocker2.gameObject.SetActive(false);
    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
    EnablePlayButton(UIManager.ButtonType.INFO, true);
  }

  /// <summary>
  /// Plays the start animation and hides the panel five seconds later. Invoke calls
  /// DisableStartAnimPanel by its name string, so renaming that method silently breaks the timer.
  /// </summary>
  void ShowStartAnimPanel()
  {
    starAnimPanel.SetActive(true);
    starAnimPanel.GetComponent<Animator>().Play("StartPanelAnim");
    Invoke("DisableStartAnimPanel",5f);
        
  }
  void DisableStartAnimPanel()
  {
      starAnimPanel.SetActive(false);
  }
  /// <summary>
  /// Finds the drawn triple seat under the tab's InnerFrame by its full name, such as "437". It
  /// then applies the same stake and betPriceMap rules as the single and double seats, but offsets
  /// the popup to the left.
  /// </summary>
  IEnumerator test(GameObject panelTab, string number, bool tripleBetWon)
  {
    yield return new WaitForSeconds(.5f);

    GameObject seatObj = panelTab.transform.Find("InnerFrame").Find(number).gameObject;

    GameController gameController = GameController.Instance;

    //shows the winning prize for the user who won
    if (tripleBetWon)
    {
      string tripleSeatNo = seatObj.GetComponent<UISetup>().seat;
      if (gameController.seatBetDict.ContainsKey(tripleSeatNo))
      {
        var playfor = GameController.Instance.seatBetDict[tripleSeatNo];
        seatObj.GetComponent<Image>().sprite = myNumberWonImg;
        if (gameController.betPriceMap.ContainsKey(tripleSeatNo.Length))
        {
          winTripleBetSlotInfoRUI.SetActive(true);
          winTripleBetSlotInfoRUI.transform.position = seatObj.transform.position + new Vector3(-0.5f, .7f, 0);
          winTripleBetSlotInfoRUI.transform.Find("NumberTxt").GetComponent<Text>().text = tripleSeatNo;
          winTripleBetSlotInfoRUI.transform.Find("PlayForTxt").GetComponent<Text>().text = playfor.ToString();
          winTripleBetSlotInfoRUI.transform.Find("WinTxt").GetComponent<Text>().text = tripleBetWinChips.ToString();
        }
      }
    }
    else
    {
      seatObj.GetComponent<Image>().sprite = wonImg;
    }
  }
    /// <summary>
    /// Chooses the 2X dialog when powerSpinValue is above 1 and the plain dialog otherwise.
    /// CloseWinDialog is scheduled by name four seconds later.
    /// </summary>
    public void ShowWinDialog()
    {
        //show 2X dialog if power mode is activated
        if(GameController.Instance.powerSpinValue>1)
        {
            windialog2X.GetComponent<Windialog2X>().EnableDialog(true);
        }
        else
        {
            winDialog.GetComponent<WinDialog>().EnableDialog(true);
        }
        //Close all win dialogs after 4seconds
        Invoke("CloseWinDialog",4f);
    }

  /// <summary>
  /// Reads powerSpinValue again at call time and applies the same test as ShowWinDialog to choose
  /// which dialog to hide.
  /// </summary>
  public void CloseWinDialog()
  {
    if(GameController.Instance.powerSpinValue>1)
        {
            windialog2X.GetComponent<Windialog2X>().EnableDialog(false);
        }
        else
        {
            winDialog.GetComponent<WinDialog>().EnableDialog(false);
        }
  }
    
  public void UpdateResult(string data)
  {
    Result.text = data;
  }

  //enable/disable play (repeat,3x,3+) buttons
  public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
  {
    // Availability is stored on each button's HandCursorButton and checked by the press handlers.
    // For INFO only enabling is applied, so a request to disable it has no effect.
    switch (bttonType)
    {
      case UIManager.ButtonType.CLEAR:
        clearBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
      break;
      case UIManager.ButtonType.DOUBLE:
        doubleUpBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
      break;
      case UIManager.ButtonType.INFO:
        if(enable)
          infoBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
      break;
      case UIManager.ButtonType.REPEAT:
        rebetBtn.GetComponent<HandCursorButton>().btnEnabled = enable;
      break;
    }
  }

  //Blinks the info button, one its clicked once
  public void EnableInfoAnimation(bool enable)
  {
    if (enable)
    {
      // A zero-length crossfade switches the info button's animator state at once.
      infoAnimator.CrossFade("InfoBtnAnimation", 0f);
    }
    else
    {
      infoAnimator.CrossFade("InfoIdleAnimation", 0f);
    }
  }

  public void EnableWinLabel(bool enable)
  {
    winTxt.gameObject.SetActive(enable);
  }

  public void UpdateGamePlayHistory(int index, string data, int bonus, string dTime)
  {
    gamePlayHis[index].text = data;
    // The bonus icon shows only when bonus is above 1. Its sprite index is bonus minus one, with 0
    // also mapped to 0, so bonus 1 gives sprite 0 hidden and bonus 3 gives sprite 2 shown. index
    // must also be valid for gamePlayHis.
    if(index<hisBonusImg.Length)
    {
      hisBonusImg[index].gameObject.SetActive(bonus>1);
      hisBonusImg[index].sprite = powerValSprite[bonus==0?0:bonus-1];
      drawTimeHis[index].text = dTime;
    }
  }

  #region PlayButton
  public void UpdatePlayForChips(string chips)
  {
    txtInPlay.text = chips;
  }

  public void UpdateWonChips (string chips)
  {
    winTxt.text = chips;
  }
  public void ClearBtnPressed()
  {
    // Each press handler does nothing unless the button's btnEnabled flag is set. It reaches
    // GameController through the object named "Main Camera", not through GameController.Instance.
    if(clearBtn.GetComponent<HandCursorButton>().btnEnabled)
    {
      AudioManager.Instance.PlayEffects (AudioManager.Effects.GAME_BTN_TC);
      Aptitude.GameController gameController = GameObject.Find ("Main Camera").GetComponent<Aptitude.GameController> ();
      gameController.SendClearRequest();
    }
  }

  public void RepeatBtnPressed()
  {
    if(rebetBtn.GetComponent<HandCursorButton>().btnEnabled)
    {
      AudioManager.Instance.PlayEffects (AudioManager.Effects.GAME_BTN_TC);
      Aptitude.GameController gameController = GameObject.Find ("Main Camera").GetComponent<Aptitude.GameController> ();
      // Rebet and double-up send failures to OnError, which turns the two limit errors into status
      // messages. The clear request passes no error callback.
      gameController.SendRebetRequest((error) =>{OnError(error);});
    }
  }

  public void InfoBtnPressed()
  {
    if (infoBtn.GetComponent<HandCursorButton>().btnEnabled)
    {
      AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_TC);
      UIManager.Instance.OnInfoPressed();
    }
  }

  public void DoubleBtnPressed()
  {
    if(doubleUpBtn.GetComponent<HandCursorButton>().btnEnabled)
    {
      AudioManager.Instance.PlayEffects (AudioManager.Effects.GAME_BTN_TC);
      Aptitude.GameController gameController = GameObject.Find ("Main Camera").GetComponent<Aptitude.GameController> ();
      gameController.SendDoubleRequest((error) =>{OnError(error);});
    }
  }

  public void CancelTweens(){
    wheel.GetComponent<Wheel>().CancelTweens();
  }

  /// <summary>
  /// These forwarders pass their arguments to Wheel in the opposite order: value first, then mode.
  /// </summary>
  public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue){
     wheel.GetComponent<Wheel>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
  }

  public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue){
     wheel.GetComponent<Wheel>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
  }
  public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue){
    wheel.GetComponent<Wheel>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
  }
  
  public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue){
     wheel.GetComponent<Wheel>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
  }
  #endregion
  #region StatusMessages
  public void UpdateStatusMsg (string msg)
  {
    // Every status change also plays the blink animation.
    txtMsg.text = msg;
    this.Blink();
  }
  void hideMsg ()
  {
    // Empties the status text without blinking.
    txtMsg.text = string.Empty;
  }
  #endregion

  void OnDestroy(){
    // Destroys the dialog and popups that Init and InitSlotInfo instantiated, together with this
    // component. windialog2X is a scene object and is left alone.
    Destroy(winDialog);
    Destroy(betSlotInfoUI);
    Destroy(winSingleBetSlotInfoUI);
    Destroy(winDoubleBetSlotInfoUI);
    Destroy(winTripleBetSlotInfoRUI);
    Destroy(totalPlayInfoUI);
    Destroy(betSlotInfoRUI);
    Destroy(totalPlayInfoRUI);
  }

  //Updated from GameController to game module.
  public void UpdateRoomID(string roomid)
  {
    // Inserts "TC" at the middle of the ID: "1234" becomes "12TC34", and odd lengths put the extra
    // character after it, so "12345" becomes "12TC345". A one-character ID gets "TC" appended ("7"
    // becomes "7TC"), and a null ID throws.
    if(roomid.Length>=2){
         int mid = roomid.Length / 2; //get the middle of the String
         string[] parts = {roomid.Substring(0,mid),roomid.Substring (mid,roomid.Length-mid)};
         roomid = parts[0]+"TC"+parts[1];
      }
    else
      roomid = roomid+"TC";
    txtRoomID.text = roomid;
    UIManager.Instance.header.GetComponent<Header>().UpdateGameID(roomid);
  }

  //update countdown timer. in seconds
  public void UpdateTimer(int sec)
  {
    // Shows at least two digits, so 7 becomes "07". Five seconds or less turn the timer red and up
    // to 90 turn it yellow, while above 90 the colour is left unchanged.
    txtTimer.text = sec.ToString("D2");
    if (sec <= 5) 
    {
        txtTimer.color = new Color32(255,0,0,255);
    } 
    else if(sec<=90)
    {
      txtTimer.color = new Color32(244,208,16,255);
    }
  }

  //Updated from GameController to game module.
  public void UpdateMsg (bool flag)
  {
    //1 => ok to bet
    //0 => dont bet
    if (!flag) // not OK to bet
    {
      // Closing betting turns the timer red, raises both blockers and posts the no-more-bets
      // message. Reopening sets the timer to the same yellow used by UpdateTimer and lowers both
      // blockers.
      txtTimer.color = Color.red;
      ButtonBlocker.gameObject.SetActive(true);
      ButtonBlocker2.gameObject.SetActive(true);
      UpdateStatusMsg(Constants.NO_MORE_BETS);
     }
     else//Ok to bet
     {
      Blink();
      txtTimer.color = new Color32(244,208,16,255);
      ButtonBlocker.gameObject.SetActive(false);
      ButtonBlocker2.gameObject.SetActive(false);
     }
  }

  //blinks the status txt on top left coner
  public void Blink()
  {
    // The animator's object is activated first, because an Animator on an inactive object does not
    // play.
    blinkAnimator.gameObject.SetActive(true);
    blinkAnimator.Play("blinkanim");
  }

  //activates or deactives the blocker pannel which block all the betting functionality except countdown and messages
  public void EnableBlocker(bool enabled)
  {
    // ButtonBlocker2 is null-checked but ButtonBlocker is not, so ButtonBlocker must always be
    // assigned.
    if (enabled)
    {
      ButtonBlocker.gameObject.SetActive(true);
      if(ButtonBlocker2)
      ButtonBlocker2.gameObject.SetActive(true);
     
    }
    else
    {
      if(ButtonBlocker2)
      ButtonBlocker2.gameObject.SetActive(false);
      ButtonBlocker.gameObject.SetActive(false);
    }
  }
}
