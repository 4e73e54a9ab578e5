/*
 * Runs the betting board for a two-digit draw. Init builds the 0–9 single-digit and 00–99
 * double-digit slot grids, wires the clear, rebet, double, info and random-bet buttons to
 * GameController, creates the hidden info panels and finds the wheel's child objects. Init must
 * run before the wheel, chip or info-animation members are used. Callers then push balance, timer,
 * history, room and result text through the Update methods. After a draw, HighlightWonNumber marks
 * the winning slots, fills the win panels from GameController's seatBetDict and betPriceMap, and
 * reopens the board for betting. Power-mode calls are passed on to the WheelDC component on the
 * wheel object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Aptitude;
using UnityEngine.UI;

public class GameDC : MonoBehaviour, GameCentre {

		public Sprite redImg;
		public Sprite greenImg;

		public GameObject betSlotInfoUI { get; private set; }

		public GameObject betSlotInfoRUI { get; private set; }
		public GameObject totalPlayInfoRUI { get; private set; }

		public Sprite redSelectedImg;
		public Sprite greenSelectedImg;
		public Sprite wonImg;

		public Sprite myNumberWonImg;
 
		public GameObject singleBetSlotPrefab;
		public GameObject doubleBetSlotPrefab;

		public GameObject chipHighLight;

		public GameObject betSlotInfoPrefab;
		public GameObject totalPlayInfoPrefab;

		public GameObject winSingleBetSlotInfoUI { get; private set; }
		public GameObject winDoubleBetSlotInfoUI { get; private set; }

		public GameObject betSlotInfoRPrefab;
		public GameObject totalPlayInfoRPrefab;

		public GameObject rowSelectRightPrefab;
		public GameObject rowSelectLeftPrefab;
		public GameObject colSelectUpPrefab;

		public GameObject betSlotInfoLayer;
		public GameObject singleBetContainer;
		public GameObject doubleBetContainer;

		public Sprite randSpritesDisabled;
		public Sprite randSpritesEnabled;
		/// <summary>
		/// Chip amounts for the random-bet buttons. initRandomBetUI pairs entry i with
		/// secLeftRandom[i], so this array needs at least as many entries as that button array.
		/// </summary>
		private int[] sec2RandBetChips = {5,10,15,20,25,50,75};

		public UnityEngine.UI.Button clearBtn;
		public UnityEngine.UI.Button rebetBtn;
		public UnityEngine.UI.Button infoBtn;
		public UnityEngine.UI.Button doubleUpBtn;


		//btn Enabled sprite
		public Sprite clearBtnEnabled;
		public Sprite rebetBtnEnabled;
		public Sprite infoBtnEnabled;
		public Sprite doubleUpBtnEnabled;

		public Button[] secLeftRandom;

		public GameObject insuffBalanceBox;
		public GameObject insuffBalanceBoxR;
		public GameObject wheel;
		public UnityEngine.UI.Text winTxt;
		public GameObject highlight;
		private Animator infoAnimator;
		public UnityEngine.UI.Text txtInPlay;    
		public UnityEngine.UI.Text txtTimer;     
		public UnityEngine.UI.Text txtMsg;
		public UnityEngine.UI.Text txtRoomID;

		public UnityEngine.UI.Image ButtonBlocker;
		public UnityEngine.UI.Image ButtonBlocker2;

		public UnityEngine.UI.Text nextSpin;
		public UnityEngine.UI.Text Result;
		public UnityEngine.UI.Text[] gamePlayHis;
		public UnityEngine.UI.Text[] spinTime;
		public UnityEngine.UI.Image[] hisBonusImg;
		public GameObject[] selectedChip;

		[HideInInspector]
		public GameObject spinWheelCtrl2;
		[HideInInspector]
		public SpinWheelnew spinScriptCS2;
		[HideInInspector]
		public GameObject spinWheelCtrl3;
		[HideInInspector]
		public SpinWheelnew spinScriptCS3;
		public Animator blinkAnimator;

		public GameObject infoPanel;
		public GameObject winDialogPrefab;
		public GameObject windialog2X;
		public GameObject winDialog { get; set; }
		public UnityEngine.UI.Image leftTxt;
		public GameObject winDialogTint;
		public UnityEngine.UI.Image timerBg;

		public int singleBetWinChips { get; set; }
		public int doubleBetWinChips { get; set; }
		public int totalBetWinChips { get; set; }

		//Footer
		public UnityEngine.UI.Text currentDate;
		public UnityEngine.UI.Text currentTime;
		public UnityEngine.UI.Text balanceTxt;
		public UnityEngine.UI.Text usernameTxt;
		public UnityEngine.UI.Text drawTimeTxt;
		public UnityEngine.UI.Text gameVersion;

		//spinTime Sprite
		public Sprite[] powerValSprite;

		public GameObject starAnimPanel;

		/// <summary>
		/// Returns null when Result is unassigned or destroyed, because Unity objects test false in
		/// both cases.
		/// </summary>
		public Transform GetResult()
		{
			Transform temp = null;

			if (Result)
			{
				temp = Result.transform;
			}

			return temp;
		}

		// Use this for initialization
		void Start()
		{
			// The version text is still filled in below, but the label stays hidden unless
			// something activates it later.
			gameVersion.gameObject.SetActive(false);
			UpdateGameVersion();
			this.EnableWinLabel(false);
		}

		private void UpdateGameVersion()
		{
			gameVersion.text = "V " + Application.version;
		}

		/// <summary>
		/// An empty string leaves the label unchanged. When there is a space, the seconds are
		/// dropped by joining the first two colon-separated parts with the text after the first
		/// space. For example, "10:30:00 AM" splits on ':' into "10", "30", "00 AM" and on ' ' into
		/// "10:30:00", "AM", which gives "10:30 AM". Input with a space must also contain a colon.
		/// </summary>
		public void UpdateDrawTime(string data)
		{
			if (data != string.Empty)
			{
				if (data.Contains(" "))
				{
					string[] splitTime = data.Split(' ');
					string[] temp = data.Split(':');

					this.drawTimeTxt.text = temp[0] + ":"+temp[1] + " " + splitTime[1];
				}
				else
				{
					this.drawTimeTxt.text = data;
				}
			}
		}

		public void UpdateBalance(string data)
		{
			this.balanceTxt.text = data;
		}

		public void UpdateUsername(string data)
		{
			this.usernameTxt.text = data;
		}

		// Update is called once per frame
		void Update()
		{
			// Refreshes the footer clock from local time on every frame. "hh" with "tt" gives a
			// 12-hour clock with an AM/PM designator.
			currentDate.text = System.DateTime.Now.ToString("dd-MM-yyyy");

			currentTime.text = System.DateTime.Now.ToString("hh:mm:ss tt");
		}

		/// <summary>
		/// Each call adds another set of button listeners, so the handlers should be registered by
		/// calling this once.
		/// </summary>
		public void Init()
		{

			InitSingleBetContainer();
			InitDoubleBetContainer();
			DisableStartAnimPanel();

			infoPanel.SetActive(false);

			clearBtn.onClick.AddListener(delegate
			{
				AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_DC);
				ClearBtnPressed();
			});

			rebetBtn.onClick.AddListener(delegate
			{
				AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_DC);
				RepeatBtnPressed();
			});

			doubleUpBtn.onClick.AddListener(delegate
			{
				AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_DC);
				DoubleBtnPressed();
			});
		
			infoBtn.onClick.AddListener(delegate
			{
				AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_DC);
				InfoBtnPressed();
			});

			EnablePlayButton(UIManager.ButtonType.CLEAR, false);
			EnablePlayButton(UIManager.ButtonType.REPEAT, false);
			EnablePlayButton(UIManager.ButtonType.DOUBLE, false);

			highlight.SetActive(false);

			infoAnimator = infoBtn.GetComponent<Animator>();

			InitSlotInfo();

			// Section 2 is bound into every random-bet closure. RandBet treats that section as the
			// one that triggers OnClearLeftRandom.
			initRandomBetUI(secLeftRandom, sec2RandBetChips, 2);

			// Resets every chip to normal scale and unselected, then selects the first chip. Its
			// chip value becomes GameController's current chip and the highlight moves onto it.
			// selectedChip must have at least one entry.
			for(var i = 0; i < selectedChip.Length; i++)
			{
				selectedChip[i].transform.localScale = new Vector3(1f, 1f, 1f);
				selectedChip[i].GetComponent<HoverButton>().selected = false;
			}

			selectedChip[0].GetComponent<HoverButton>().selected = true;
			GameController.Instance.curChip = selectedChip[0].GetComponent<HoverButton>().chips;
			selectedChip[0].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			chipHighLight.SetActive(true);
			chipHighLight.transform.position = selectedChip[0].transform.position;
			// The wheel children are looked up by the names "midWheel" and "innerWheel". If either
			// child is missing, Find returns null and .gameObject throws.
			spinWheelCtrl2 = wheel.transform.Find("midWheel").gameObject;
			spinScriptCS2 = (SpinWheelnew)spinWheelCtrl2.GetComponent(typeof(SpinWheelnew));

			spinWheelCtrl3 = wheel.transform.Find("innerWheel").gameObject;
			spinScriptCS3 = (SpinWheelnew)spinWheelCtrl3.GetComponent(typeof(SpinWheelnew));

			this.UpdateUsername(GameController.Instance.userName);
		}

		/// <summary>
		/// Creates five panels from prefabs, all hidden. The three bet-slot panels share
		/// betSlotInfoPrefab: one for general slot info and one each for the single and double win.
		/// SetParent keeps world scale by default, so localScale is reset to 1 afterwards to match
		/// the layer. OnDestroy destroys these panels.
		/// </summary>
		public void InitSlotInfo()
		{
			betSlotInfoUI = Instantiate(this.betSlotInfoPrefab);
			betSlotInfoUI.SetActive(false);
			betSlotInfoUI.transform.SetParent(this.betSlotInfoLayer.transform);
			betSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);


			winSingleBetSlotInfoUI = Instantiate(this.betSlotInfoPrefab);
			winSingleBetSlotInfoUI.SetActive(false);
			winSingleBetSlotInfoUI.transform.SetParent(this.betSlotInfoLayer.transform);
			winSingleBetSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

			winDoubleBetSlotInfoUI = Instantiate(this.betSlotInfoPrefab);
			winDoubleBetSlotInfoUI.SetActive(false);
			winDoubleBetSlotInfoUI.transform.SetParent(this.betSlotInfoLayer.transform);
			winDoubleBetSlotInfoUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);


			betSlotInfoRUI = Instantiate(this.betSlotInfoRPrefab);
			betSlotInfoRUI.SetActive(false);
			betSlotInfoRUI.transform.SetParent(this.betSlotInfoLayer.transform);
			betSlotInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

			totalPlayInfoRUI = Instantiate(this.totalPlayInfoRPrefab);
			totalPlayInfoRUI.SetActive(false);
			totalPlayInfoRUI.transform.SetParent(this.betSlotInfoLayer.transform);
			totalPlayInfoRUI.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		}

		public void UpdateNextSpinTxt(string data)
		{
			this.nextSpin.text = data;
		}

		/// <summary>
		/// The chip value and button are copied into locals on each pass. A for-loop index is one
		/// variable shared by every closure, so capturing i would give each listener its final
		/// value.
		/// </summary>
		private void initRandomBetUI(Button[] randButtons, int[] secRandBetChips, int section)
		{
			for (int i = 0; i < randButtons.Length; i++)
			{
				var randomChip = secRandBetChips[i];
				var randButton = randButtons[i];

				randButtons[i].onClick.AddListener(delegate
				{
					RandBet(section, randomChip, randButton);
				});
			}
		}

		/// <summary>
		/// FULL and PARTIAL both count as success, and PARTIAL also sets the partial flag; NONE
		/// counts as failure. Errors raised during the bet reach OnError, which writes a status
		/// message. Failure or a partial bet only produces a debug log.
		/// </summary>
		public void RandBet(int section, int randomChip, Button button)
		{
			AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_DC);
			GameController game = GameController.Instance;
			var errCode = game.GenRandomBet(section, randomChip, (e) => OnError(e));

			bool success = false;
			bool partial = false;

			switch (errCode)
			{
				case GameController.RandomBet.FULL:
					success = true;
					break;
				case GameController.RandomBet.PARTIAL:
					success = true;
					partial = true;
					break;
				case GameController.RandomBet.NONE:
					success = false;
					break;
			}

			if (success && section == 2)
			{
				this.OnClearLeftRandom();
			}

			if (!success || partial)
			{
				Debug.Log("show warning");
			}
		}

		/// <summary>
		/// Only these two exception types change the status message; any other exception is ignored
		/// here.
		/// </summary>
		public void OnError(Exception e)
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

		public void OnClearLeftRandom()
		{
		}

		/// <summary>
		/// Old slots are destroyed first so a rebuild does not stack duplicates. Destroy takes
		/// effect at the end of the frame, so the old children still exist until then.
		/// </summary>
		public void InitSingleBetContainer()
		{
			foreach (Transform child in this.singleBetContainer.transform)
			{
				GameObject.Destroy(child.gameObject);
			}

			for (var i = 0; i <= 9; i++)
			{
				GameObject obj = Instantiate(singleBetSlotPrefab);
				obj.transform.SetParent(this.singleBetContainer.transform);
				obj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				obj.transform.GetChild(0).GetComponent<Text>().fontSize = 40;


				// Odd digits (1, 3, 5, 7, 9) get the red sprite and the redBtn flag; even digits
				// stay green.
				if (i % 2 != 0)
				{
					obj.GetComponent<UISetup>().redBtn = true;
					obj.GetComponent<Image>().sprite = this.redImg;
				}
				else
				{
					obj.GetComponent<Image>().sprite = this.greenImg;
				}

				obj.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = i.ToString();
				obj.transform.GetChild(0).GetComponent<Outline>().enabled = false;
				// The name is the bare digit, and HighlightWonNumber finds the slot by this name.
				obj.name = i.ToString();
			}
		}

		/// <summary>
		/// Builds 100 slots in a checkerboard. color flips at every multiple of ten, so rows 0–9,
		/// 20–29 and so on take the "red" branch (even green, odd red), and rows 10–19, 30–39 and
		/// so on take the empty branch (even red, odd green). For example, 00 is green, 01 red, 10
		/// red and 11 green.
		/// </summary>
		public void InitDoubleBetContainer()
		{
			foreach (Transform child in this.doubleBetContainer.transform)
			{
				GameObject.Destroy(child.gameObject);
			}

			string color = string.Empty;

			for (var i = 0; i <= 99; i++)
			{
				if (i % 10 == 0)
				{
					color = (color == string.Empty) ? "red" : string.Empty;
				}
				GameObject obj = Instantiate(doubleBetSlotPrefab);
				obj.transform.SetParent(this.doubleBetContainer.transform);
				obj.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().fontSize = 20;
				obj.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

				if (color == string.Empty)
				{
					if (i % 2 == 0)
					{
						obj.GetComponent<UISetup>().redBtn = true;
						obj.GetComponent<Image>().sprite = this.redImg;
					}
					else
					{
						obj.GetComponent<Image>().sprite = this.greenImg;
					}
				}
				else
				{
					if (i % 2 == 0)
					{
						obj.GetComponent<Image>().sprite = this.greenImg;
					}
					else
					{
						obj.GetComponent<UISetup>().redBtn = true;
						obj.GetComponent<Image>().sprite = this.redImg;
					}
				}

				obj.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = i.ToString();
				obj.transform.GetChild(0).GetComponent<Outline>().enabled = false;
				// The name is zero-padded, so 7 becomes "07" and matches the two-character key
				// HighlightWonNumber passes to Find. The label shows the unpadded "7". Padded
				// names also keep these slots distinct from the single-digit slots "0"–"9".
				obj.name = i.ToString("D2");
			}
		}


		/// <summary>
		/// Searches the whole scene for the first active object with this name, including the slot
		/// names set by the two Init containers.
		/// </summary>
		public GameObject GetSeatBySeatNo(string seatNo)
		{
			return GameObject.Find(seatNo);
		}

		/// <summary>
		/// number needs at least three characters. The second and third form the double-digit key
		/// and the third alone the single-digit key, so "123" gives "23" and "3". The win totals
		/// are stored, and every UISetup highlight is cleared before the winning slots are marked.
		/// </summary>
		public void HighlightWonNumber(string number, int totaWin, int s, int d, int t)
		{
			this.singleBetWinChips = 0;
			this.doubleBetWinChips = 0;
			this.totalBetWinChips = 0;

			string d1 = number.Substring(1, 2);
			string d2 = number.Substring(2, 1);

			GameObject doubleDigit = doubleBetContainer.transform.Find(d1).gameObject;

			GameObject singleDigit = singleBetContainer.transform.Find(d2).gameObject;

			GameController game = GameController.Instance;

			this.singleBetWinChips = s;
			this.doubleBetWinChips = d;
			this.totalBetWinChips = totaWin;

			var uiSetupArray = GameObject.FindObjectsOfType<UISetup>();
			foreach (var setup in uiSetupArray)
			{
				setup.EnableHighlight(false);
			}
			// Offset from the slot's position, so the win panel sits up and to the right of the
			// slot.
			Vector3 relativePos = new Vector3(0.5f, 0.7f, 0f);

			// A slot with a positive win that the player bet on (present in seatBetDict) gets
			// myNumberWonImg. Its panel appears only if betPriceMap has an entry for the seat's
			// length. A positive win on a seat the player did not bet on leaves the sprite
			// unchanged, while a zero win gets the plain wonImg.
			if (this.singleBetWinChips > 0)
			{
				string seat = singleDigit.GetComponent<UISetup>().seat;

				if (game.seatBetDict.ContainsKey(seat))
				{
					int playFor = game.seatBetDict[seat];
					singleDigit.GetComponent<Image>().sprite = this.myNumberWonImg;

					if (game.betPriceMap.ContainsKey(seat.Length))
					{
						this.winSingleBetSlotInfoUI.SetActive(true);
						this.winSingleBetSlotInfoUI.transform.position = singleDigit.transform.position + relativePos;

						this.winSingleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<UnityEngine.UI.Text>().text = seat;
						this.winSingleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<UnityEngine.UI.Text>().text = playFor.ToString();
						this.winSingleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<UnityEngine.UI.Text>().text = singleBetWinChips.ToString();
					}
				}
			}
			else
			{
				singleDigit.GetComponent<Image>().sprite = this.wonImg;
			}

			if (this.doubleBetWinChips > 0)
			{
				string seat = doubleDigit.GetComponent<UISetup>().seat;

				if (game.seatBetDict.ContainsKey(seat))
				{
					int playFor = game.seatBetDict[seat];
					doubleDigit.GetComponent<Image>().sprite = this.myNumberWonImg;

					if (game.betPriceMap.ContainsKey(seat.Length))
					{
						this.winDoubleBetSlotInfoUI.SetActive(true);
						this.winDoubleBetSlotInfoUI.transform.position = doubleDigit.transform.position + relativePos;

						this.winDoubleBetSlotInfoUI.transform.Find("NumberTxt").GetComponent<UnityEngine.UI.Text>().text = seat;
						this.winDoubleBetSlotInfoUI.transform.Find("PlayForTxt").GetComponent<UnityEngine.UI.Text>().text = playFor.ToString();
						this.winDoubleBetSlotInfoUI.transform.Find("WinTxt").GetComponent<UnityEngine.UI.Text>().text = doubleBetWinChips.ToString();
					}
				}

			}
			else
			{
				doubleDigit.GetComponent<Image>().sprite = this.wonImg;
			}
			// The spin sound is stopped before either the win or the no-win effect plays. A
			// positive total also starts the star animation, which hides itself after five
			// seconds.
			AudioManager.Instance.wheelSpinSound.Stop();
			if (this.totalBetWinChips > 0)
			{
				AudioManager.Instance.wheelSpinSound.Stop();
				AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_DC);
				StartCoroutine(this.ShowWinDialog());
				ShowStartAnimPanel();
			}
			else
			{
				AudioManager.Instance.wheelSpinSound.Stop();
				AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_WIN_DC);
			}

			// Reopens betting: status back to "place your bets", the second blocker removed, and
			// the close-game and info buttons enabled.
			this.UpdateStatusMsg(Constants.PLACE_YOUR_BETS);
			ButtonBlocker2.gameObject.SetActive(false);
			UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
			this.EnablePlayButton(UIManager.ButtonType.INFO, true);
		}

		void ShowStartAnimPanel()
		{
			starAnimPanel.SetActive(true);
			starAnimPanel.GetComponent<Animator>().Play("StartPanelAnim");
			// Invoke resolves the method by name, so this string must match DisableStartAnimPanel
			// exactly.
			Invoke("DisableStartAnimPanel", 5f);
		}

		void DisableStartAnimPanel()
		{
			starAnimPanel.SetActive(false);
		}

		IEnumerator ShowWinDialog()
		{
			yield return new WaitForSeconds(3f);
		}


		public void CloseWinDialog()
		{
		}

		/// <summary>
		/// Disabling shrinks every chip to normal scale. Enabling enlarges only the chips whose
		/// HoverButton is marked selected.
		/// </summary>
		public void EnableChipHighlight(bool enable)
		{
			if (!enable)
			{
				foreach (GameObject obj in selectedChip)
				{
					obj.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			else
			{
				foreach (GameObject obj in selectedChip)
				{
					if (obj.GetComponent<HoverButton>().selected)
					{
						obj.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
				}
			}
		}

		public void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
		{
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

		/// <summary>
		/// A zero-length CrossFade switches state immediately. infoAnimator is assigned in Init, so
		/// this must not run before Init.
		/// </summary>
		public void EnableInfoAnimation(bool enable)
		{
			if (enable)
			{
				infoAnimator.CrossFade("InfoBtnAnimation", 0f);
			}
			else
			{
				infoAnimator.CrossFade("InfoIdleAnimation", 0f);
			}
		}

		public void EnableWinLabel(bool enable)
		{
			this.winTxt.gameObject.SetActive(enable);
		}

		/// <summary>
		/// index must be valid for gamePlayHis. The bonus image and spin time are updated only when
		/// index is also below hisBonusImg.Length, and spinTime is indexed under that same bound.
		/// The image shows only for bonus above 1. The sprite index is bonus − 1, with 0 mapped to
		/// 0, so bonus 3 uses powerValSprite[2] and bonus 0 or 1 uses powerValSprite[0]. A null or
		/// empty dTime keeps the previous time text.
		/// </summary>
		public void UpdateGamePlayHistory(int index, string data, int bonus, string dTime)
		{
			this.gamePlayHis[index].text = data;

			if (index < hisBonusImg.Length)
			{
				hisBonusImg[index].gameObject.SetActive((bonus > 1));

				if(dTime != null && dTime.Length != 0)
				{
					this.spinTime[index].text = dTime;
				}

				hisBonusImg[index].sprite = powerValSprite[(bonus == 0) ? 0 : bonus - 1];
			}
		}

		public void UpdatePlayForChips(string chips)
		{
			this.txtInPlay.text = chips;
		}

		public void UpdateWonChips(string chips)
		{
			this.winTxt.text = chips;
		}

		/// <summary>
		/// Finds GameController as a component on "Main Camera", and that object must exist. The
		/// button listener in Init has already played a music cue, so a press plays both that cue
		/// and this effect.
		/// </summary>
		public void ClearBtnPressed()
		{
			AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_DC);

			var game = GameObject.Find("Main Camera");
			GameController controller = game.GetComponent<GameController>();
			controller.SendClearRequest();
		}

		public void RepeatBtnPressed()
		{
			AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_DC);

			var game = GameObject.Find("Main Camera");
			GameController controller = game.GetComponent<GameController>();
			// Rebet and double pass OnError as their error callback, so coin and limit failures
			// show up as status messages.
			controller.SendRebetRequest((e) => OnError(e));
		}

		public void InfoBtnPressed()
		{
			AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_DC);

			UIManager.Instance.OnInfoPressed();
		}

		public void DoubleBtnPressed()
		{
			AudioManager.Instance.PlayEffects(AudioManager.Effects.GAME_BTN_DC);

			var game = GameObject.Find("Main Camera");
			GameController controller = game.GetComponent<GameController>();
			controller.SendDoubleRequest((e) => OnError(e));
		}

		public void UpdateResult(string data)
		{
			this.Result.text = data;
		}

		public void UpdateStatusMsg(string msg)
		{
			txtMsg.text = msg;
		}
        
		public void UpdateTimerBar(float time)
		{
			timerBg.fillAmount =  time;
		}

		void HideMsg()
		{
			txtMsg.text = string.Empty;
		}

		public void CancelTweens()
		{
			this.wheel.GetComponent<WheelDC>().CancelTweens();
		}

		/// <summary>
		/// These forwarders take (mode, value) but WheelDC's methods take (value, mode), so the
		/// arguments are swapped on the way through.
		/// </summary>
		public void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue)
		{
			this.wheel.GetComponent<WheelDC>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
		}

		public void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue)
		{
			this.wheel.GetComponent<WheelDC>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
		}

		public void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue)
		{
			this.wheel.GetComponent<WheelDC>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
		}

		public void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
		{
			this.wheel.GetComponent<WheelDC>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
		}

		/// <summary>
		/// Destroys the runtime-created panels, which are parented under betSlotInfoLayer rather
		/// than this object, together with the win dialog.
		/// </summary>
		void OnDestroy()
		{
			GameObject.Destroy(this.winDialog);
			GameObject.Destroy(this.betSlotInfoUI);

			GameObject.Destroy(this.winSingleBetSlotInfoUI);
			GameObject.Destroy(this.winDoubleBetSlotInfoUI);

			GameObject.Destroy(this.betSlotInfoRUI);
			GameObject.Destroy(this.totalPlayInfoRUI);
		}

		/// <summary>
		/// Inserts "DC" at the midpoint of the id. "1234" has middle 2 and gives "12DC34"; an odd
		/// length puts the extra character after, so "12345" gives "12DC345". An id shorter than
		/// two characters gets "DC" appended, so "7" becomes "7DC". The header receives the same
		/// string.
		/// </summary>
		public void UpdateRoomID(string roomid)
		{
			if (roomid.Length >= 2)
			{
				int middle = roomid.Length / 2;
				string tempString1 = roomid.Substring(0, middle);
				string tempString2 = roomid.Substring(middle, roomid.Length - middle);
				roomid = tempString1 + "DC" + tempString2;
			}
			else
			{
				roomid = roomid + "DC";
			}
            
			this.txtRoomID.text = roomid;

			UIManager.Instance.header.GetComponent<Header>().UpdateGameID(roomid);
		}


		public void UpdateTimer(int sec)
		{
			// D2 pads single digits, so 7 shows as "07". Seconds up to 5 turn red, 6 through 180
			// turn white, and above 180 the colour is left as it was.
			txtTimer.text = sec.ToString("D2");

			if (sec <= 5)
			{
				txtTimer.color = Color.red;
			}
			else if (sec >= 5 && sec <= 180)
			{
				txtTimer.color = Color.white;
			}

			// The bar fills as time runs out from 119: sec 119 gives 0, sec 60 gives 59/119 ≈
			// 0.50, and sec 0 gives 1. Image.fillAmount clamps to 0–1, so values above 119 show an
			// empty bar.
			float temp = 119f - sec;

			UpdateTimerBar(temp / 119f);
		}

		/// <summary>
		/// false blocks both button layers and shows "no more bets". true removes both blockers but
		/// leaves the current message in place.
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
		/// ButtonBlocker2 is null-checked before use, but ButtonBlocker must be assigned.
		/// </summary>
		public void EnableBlocker(bool enabled)
		{

			if (enabled)
			{
				ButtonBlocker.gameObject.SetActive(true);
				if (ButtonBlocker2)
				{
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
