/*
 * Runs the client side of several round-based wheel and table betting games over one
 * SmartFoxServer (Sfs2X) connection: it turns server responses into local state and screen
 * updates, keeps the player's pending stakes, and drives the spin and result animations.
 * OnExtensionResponse dispatches on the command name. "init" and "reset" open a betting window and
 * start StartCountdown, which lowers gameTime once per real second. Stakes placed in the window
 * are validated, stored in seatBetDict and groupBetDict with balance and inPlay adjusted locally,
 * and sent as one "bet" request when "stop_betting" arrives. A "lucky" result waits in
 * WaitForGameOver until gameTime reaches 0, then StartWheelRotation, Highlight and Res show it.
 * Almost every step branches on UIManager.Instance.gameType, and AddListener must be called before
 * any game response can be handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Logging;
using Sfs2X.Core;
using Sfs2X;

namespace Aptitude
{
    /// <summary>
    /// A single scene component reached through Instance. Its fields carry over from one round to
    /// the next, so each handler that opens a round must clear or copy them itself: the reset paths
    /// snapshot the stake maps into previousBet and previousGroupBet, then empty them. Balance and
    /// stake figures are changed locally as soon as the player acts and are overwritten again by
    /// the server's numbers in the responses that carry them.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Result of GenRandomBet. FULL means every randomly drawn seat fitted within balance plus
        /// the stake already on that section. PARTIAL means only the first few fitted and were
        /// kept. NONE means validation or the draw threw, or not one seat fitted.
        /// </summary>
        public enum RandomBet
        {
            FULL,
            PARTIAL,
            NONE
        }

        /// <summary>
        /// Backing field for Instance and only assigned there. The clrmb handler,
        /// SendUndoGroupBetRequest and Res read this field directly rather than through Instance,
        /// so Instance must have been read at least once before they run.
        /// </summary>
        private static GameController gameController;

        public bool gameActive;

        /// <summary>
        /// The player's spendable chips as this client tracks them. Local bet operations subtract
        /// from it immediately, before any server reply, and add back on undo or clear. Server
        /// replies such as "betting", "double", "clear", "reBet", "clrsb", "betarr", "clrmb",
        /// "randomBet" and a result carrying "balance" overwrite it with the server's figure.
        /// </summary>
        public int balance { get; set; }

        /// <summary>
        /// True while bets may be placed. "init" sets it when more than 5 seconds remain, and every
        /// reset path sets it. StartCountdown clears it at 8 seconds (RT1 at 10), and DisableUI
        /// clears it. SendBetRequest, SendGroupBetRequest, SendBetArrayRequest, SendDoubleRequest,
        /// SendRebetRequest, SendRandomBetRequest, SendPaySlipRequest and SendClearRequest do
        /// nothing while it is false.
        /// </summary>
        private bool playstatus;
        /// <summary>
        /// Set in Start from the "Canvas" object. Clear and every reset path call its clrAction, so
        /// none of them can run before Start.
        /// </summary>
        private GameManager gameMan;

        /// <summary>
        /// Used by revertUISelectionSystem when the scene object found under a seat name has no
        /// UISetup component. Entries 0 to 9 correspond to the seat names "50", "100", "200" and so
        /// on up to "900", in that order.
        /// </summary>
        public GameObject[] notResBtns;

        public Text HandIDTxt;

        /// <summary>
        /// Chips staked in the current round as tracked locally. In every local bet operation it
        /// moves by the same amount as balance but in the opposite direction, so balance plus
        /// inPlay stays fixed across those operations. Each reset path sets it to 0. Server replies
        /// show their own in-play figure on screen without assigning it here.
        /// </summary>
        public int inPlay { get; set; }

        private int afterluckybal;
        private int afterluckyInPlay;

        /// <summary>
        /// Seat names that the random bet can draw from, filled once in Start. Section 1 holds the
        /// ten one-digit names "0" to "9".
        /// </summary>
        public List<string> section1Slots = new List<string>();
        /// <summary>
        /// Section 2 holds the hundred two-digit names "00" to "99".
        /// </summary>
        public List<string> section2Slots = new List<string>();
        /// <summary>
        /// Section 3 holds the thousand names "000" to "999" in numeric order. Entries 100*t to
        /// 100*t+99 are therefore exactly the names that start with digit t, which lets
        /// GenRandomBet and ValidateRandBet slice one triple-number tab out by index.
        /// </summary>
        public List<string> section3Slots = new List<string>();
        /// <summary>
        /// Section 4 holds twelve two-digit names: the first four of each row starting with 0, 1
        /// and 2, that is "00"-"03", "10"-"13" and "20"-"23".
        /// </summary>
        public List<string> section4Slots = new List<string>();
        /// <summary>
        /// Section 5 holds sixteen two-digit names: the first four of each row starting with 0 to
        /// 3, that is "00"-"03" up to "30"-"33".
        /// </summary>
        public List<string> section5Slots = new List<string>();
        /// <summary>
        /// Section 6 holds fifty-two names built by string concatenation, so the second part is not
        /// padded. "0" with 5 gives "05", but "0" with 12 gives "012". The names are a mix of two
        /// and three characters, which matters wherever a limit is chosen by name length.
        /// </summary>
        public List<string> section6Slots = new List<string>();
        /// <summary>
        /// Maps a section number to its prize, filled from "prize_chips" during "init". ContainsKey
        /// keeps the first prize seen for each section. The map is never emptied here, so a later
        /// init cannot replace an existing entry.
        /// </summary>
        public Dictionary<int, int> betPriceMap = new Dictionary<int, int>();

        //menu configs
        private string rules;
        /// <summary>
        /// singleBetLimit, doubleBetLimit and tripleBetLimit are per-seat ceilings sent by the
        /// server in "init" and "reset". For games other than the card tables and RT1,
        /// ValidateSingleBet, SendDoubleRequest and SendRandomBetRequest pick one of them by the
        /// seat name's length: 1, 2 or 3 characters.
        /// </summary>
        public int singleBetLimit;
        public int doubleBetLimit;
        public int tripleBetLimit;
        /// <summary>
        /// Which hundred-block of section 3 the random bet draws from; 4 selects "400" to "499". It
        /// must be 0 to 9, because the slot list is indexed up to (tab + 1) * 100 - 1.
        /// </summary>
        public int tripleBetTabIndex { get; set; }
        /// <summary>
        /// Multiplier for the current spin. "init" reads it from the server when power-spin mode is
        /// on and sets 1 otherwise. "lucky" overwrites it with "psv". An RT1 reset in power mode
        /// reloads it, and Res drops it back to 1 after an RT1 spin when the mode is off. The coin
        /// effect in Highlight needs a value above 1.
        /// </summary>
        public int powerSpinValue;
        /// <summary>
        /// On "lucky" this follows powerSpinValue: true exactly when "psv" is above 1. "init" and
        /// the RT1 reset read it from "power_spin_mode" instead.
        /// </summary>
        public bool powerSpinMode { get; set; }
        public string userName { get; set; }
        /// <summary>
        /// Guards gameTime inside UpdateGameTimer, which is reached both from the countdown
        /// coroutine and from the ping handler.
        /// </summary>
        private readonly object lock_ = new object();

        /// <summary>
        /// The current round's stake per single seat name, stored as a running total rather than
        /// per chip. Doubling, the rebet snapshot, random-bet replacement and the final "bet"
        /// request all read it. Any path that changes a seat's chips on screen must write the same
        /// total here, or the server receives a different figure from the one shown.
        /// </summary>
        public Dictionary<string, int> seatBetDict = new Dictionary<string, int>();
        /// <summary>
        /// The stake per group key, such as the card keys "AK" to "AA" or roulette outside bets. It
        /// is kept apart from seatBetDict because SendAllBetRequest expands each group key into the
        /// member seats listed by its group button.
        /// </summary>
        public Dictionary<string, int> groupBetDict = new Dictionary<string, int>();
        [HideInInspector]
        public int curChip = 2;

        /// <summary>
        /// Recent results keyed 0, 1, 2 in the order the server sent them. "init" also uses entry 0
        /// to place the wheels. "init" and UpdateSpinHistory rebuild it from scratch,
        /// ShowSpinHistory renders it, and ClearHistory empties it.
        /// </summary>
        private Dictionary<int, ISFSObject> spinHistoryDict = new Dictionary<int, ISFSObject>();
        public List<GameHistory> gameHistory = new List<GameHistory>();

        /// <summary>
        /// Holds a "reset" message that arrived while the previous round's countdown was still
        /// running. "lucky" sets it to null before starting WaitForGameOver, so it is non-null
        /// there only if such a reset came after the result. WaitForGameOver replays it through
        /// PopulateResetData.
        /// </summary>
        private ISFSObject resetData = new SFSObject();

        /// <summary>
        /// previousBet and previousGroupBet are snapshots of last round's seat and group stakes,
        /// taken by the reset paths. SendRebetRequest replays them, and ValidateRebet checks their
        /// total against balance.
        /// </summary>
        public Dictionary<string, int> previousBet = new Dictionary<string, int>();
        public Dictionary<string, int> previousGroupBet = new Dictionary<string, int>();
        public List<string> assginedGames = new List<string>();

        public GameObject alertBox;
        public Text alertMsgTxt;

        /// <summary>
        /// Set from "psa" in each result. TC1 and the card tables use it to choose the centre-wheel
        /// animation for the spin.
        /// </summary>
        public bool playerBonus;
        private bool wheelAnimToggle;
        public const string baseURL = "http://games.example/api/";

        #region UnityMethods
        /// <summary>
        /// Finds the first GameController in the scene on first use and caches it. If none exists
        /// it returns null and searches again on the next read.
        /// </summary>
        public static GameController Instance
        {
            get
            {
                if (gameController == null)
                {
                    gameController = FindObjectOfType<GameController>();
                }
                return gameController;
            }
        }

        /// <summary>
        /// Subscribes to ping results in Awake, so lag correction is wired up before AddListener
        /// connects the game responses.
        /// </summary>
        void Awake()
        {
            SFSConnect.Instance.onPingPong += OnPingPong;
        }
        /// <summary>
        /// Caches the GameManager and fills the six slot lists once. The random-bet code indexes
        /// these lists and the reset paths call gameMan, so neither can run before Start.
        /// </summary>
        void Start()
        {
            // Found by the object name "Canvas". If that object is missing or renamed, Find
            // returns null and this line throws, so gameMan stays unset.
            gameMan = GameObject.Find("Canvas").GetComponent<GameManager>();
            // Makes sure the wheel spin sound is silent until a spin starts; StartWheelRotation
            // plays it.
            AudioManager.Instance.wheelSpinSound.Stop();

            InitSec1BetSlots();
            InitSec2BetSlots();
            InitSec3BetSlots();
            InitSec4BetSlots();
            InitSec5BetSlots();
            InitSec6BetSlots();
        }
        #endregion

        #region CustomMethods

        /// <summary>
        /// Appends "0" to "9" in order, ten entries.
        /// </summary>
        void InitSec1BetSlots()
        {
            for (int i = 0; i < 10; i++)
            {
                section1Slots.Add(i.ToString());
            }
        }
        /// <summary>
        /// ToString("D2") pads to two digits, so 7 becomes "07"; this gives 100 entries, "00" to
        /// "99".
        /// </summary>
        void InitSec2BetSlots()
        {
            for (int i = 0; i < 100; i++)
            {
                section2Slots.Add(i.ToString("D2"));
            }
        }
        /// <summary>
        /// ToString("D3") pads to three digits, so 42 becomes "042". Entry i is always i written in
        /// three digits, which the tab slicing in the random-bet code depends on.
        /// </summary>
        void InitSec3BetSlots()
        {
            for (int i = 0; i < 1000; i++)
            {
                section3Slots.Add(i.ToString("D3"));
            }
        }
        /// <summary>
        /// Three runs of four values (0-3, 10-13, 20-23), each padded to two digits, giving twelve
        /// names.
        /// </summary>
        void InitSec4BetSlots()
        {
            for (int i = 0; i < 4; i++)
            {
                section4Slots.Add(i.ToString("D2"));
            }
            for (int i = 10; i < 14; i++)
            {
                section4Slots.Add(i.ToString("D2"));
            }
            for (int i = 20; i < 24; i++)
            {
                section4Slots.Add(i.ToString("D2"));
            }
        }
        /// <summary>
        /// Four runs of four values (0-3, 10-13, 20-23, 30-33), padded to two digits, giving
        /// sixteen names.
        /// </summary>
        void InitSec5BetSlots()
        {
            for (int i = 0; i < 4; i++)
            {
                section5Slots.Add(i.ToString("D2"));
            }
            for (int i = 10; i < 14; i++)
            {
                section5Slots.Add(i.ToString("D2"));
            }
            for (int i = 20; i < 24; i++)
            {
                section5Slots.Add(i.ToString("D2"));
            }
            for (int i = 30; i < 34; i++)
            {
                section5Slots.Add(i.ToString("D2"));
            }
        }
        /// <summary>
        /// Four blocks of thirteen, each a leading digit followed by the unpadded number 0 to 12.
        /// With i = 5 that gives "05", with i = 12 "012", fifty-two names in all.
        /// </summary>
        void InitSec6BetSlots()
        {
            for (int i = 0; i < 13; i++)
            {
                section6Slots.Add("0" + i);
            }
            for (int i = 0; i < 13; i++)
            {
                section6Slots.Add("1" + i);
            }
            for (int i = 0; i < 13; i++)
            {
                section6Slots.Add("2" + i);
            }
            for (int i = 0; i < 13; i++)
            {
                section6Slots.Add("3" + i);
            }
        }
        /// <summary>
        /// Connects OnExtensionResponse to the connection's response event. C# events keep
        /// duplicate handlers, so calling this twice without RemoveListener in between makes every
        /// response run twice.
        /// </summary>
        public void AddListener()
        {
            SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
        }

        /// <summary>
        /// Removes one subscription of OnExtensionResponse. ConnectionLost and Disconnect call it
        /// so that nothing arriving later changes the torn-down game.
        /// </summary>
        public void RemoveListener()
        {
            SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;

        }

        /// <summary>
        /// Uses one ping per round to correct the countdown for network delay. It acts only while
        /// time remains and lagProcessed is false. A lag above 5 seconds is treated as a dead
        /// connection; a smaller one is taken off the timer. lagProcessed then stays true until a
        /// reset path clears it, so later pings in the same round are ignored.
        /// </summary>
        public void OnPingPong(int lagValue)
        {
            if (gameTime > 0 && !lagProcessed)
            {
                // lagValue is in milliseconds. Dividing by 1000f keeps the fraction, so the
                // 5-second test is exact and the correction below can round up.
                float lag = lagValue / 1000f;
                if (lag > 5)
                {
                    Debug.Log("Lag greater than 5 secs");
                    ConnectionLost();
                }
                else
                {
                    // The lag is rounded up to whole seconds before it is subtracted: 1200 ms
                    // removes 2 seconds and 300 ms removes 1.
                    UpdateGameTimer(Mathf.CeilToInt(lag));
                }
                // Set on both branches, so a round gets at most one correction.
                lagProcessed = true;
            }
        }

        /// <summary>
        /// Ends a dead connection (server "stop", lag over 5 s, connection lost): the game is torn
        /// down and the player goes back to the login panel with the retry panel and the alert.
        /// </summary>
        public void ConnectionLost()
        {
            RemoveListener();
            ClearHistory();
            Clear();
            StopGame();
            // Stops every coroutine on this component: the countdown, a waiting WaitForGameOver,
            // and any running Highlight, Res or updateWin.
            StopAllCoroutines();
            // Reloads curChip from the chip selector, so the next session starts with the selected
            // chip.
            Reset();
            SFSConnect.Instance.CancelInvoke();
            UIManager.Instance.lobby.GetComponent<LobbyCS>().showBanner = true;
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
            UIManager.Instance.frontPanel.SetActive(true);
            UIManager.Instance.retryConPanel.SetActive(true);
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("Unable to connect server...");
            UIManager.Instance.alertDialog.GetComponent<AlertDialog>().ButtonEnable(true);
            UIManager.Instance.alertDialog.SetActive(true);
        }

        /// <summary>
        /// Seconds left in the betting window as this client sees it. "init", "reset" and
        /// PopulateResetData write it. It otherwise falls through UpdateGameTimer, which never lets
        /// it go below 0, and once through the timeDiff subtraction. WaitForGameOver waits for it
        /// to reach 0.
        /// </summary>
        int gameTime = 0;
        /// <summary>
        /// Set once the first ping of a round has adjusted gameTime, and cleared by each reset path
        /// so the next round gets its own single correction.
        /// </summary>
        bool lagProcessed = false;

        /// <summary>
        /// Keeps the StartCountdown loop running. "init" copies it from the server's "started"
        /// field, and each reset path sets it true. It is cleared when the timer reaches 0 and by
        /// StopGame.
        /// </summary>
        bool gameStarted = false;

        /// <summary>
        /// Ticks once per real second while gameStarted holds and time remains. Each tick lowers
        /// gameTime by one, shows it, and fires the round's fixed cues. At 10 seconds RT1 closes
        /// betting and the other games warn when nothing is staked. From 8 seconds every game
        /// refuses bets and plays the no-more-bets sounds, and at 5 the status changes to no more
        /// bets.
        /// </summary>
        public IEnumerator StartCountdown()
        {
            while (gameTime > 0 && gameStarted)
            {
                // A realtime wait, so a timeScale of 0 does not freeze the betting window.
                yield return new WaitForSecondsRealtime(1);
                UpdateGameTimer(1);
                UIManager.Instance.UpdateTimer(gameTime);

                // While a reset is waiting in resetData, each tick is counted. PopulateResetData
                // then takes those seconds off the new round's sec value.
                if (resetResponse)
                    timeDiff++;


                if (gameTime <= 10)
                {
                    if (gameTime == 10)
                    {
                        switch (UIManager.Instance.gameType)
                        {
                            case UIManager.GameType.RT1:
                                // RT1 closes betting at 10 seconds, earlier than the other games,
                                // and hides the win marker and power image from the last spin.
                                playstatus = false;
                                UIManager.Instance.winMarker.SetActive(false);
                                UIManager.Instance.game.GetComponent<GameR>().HidePowerImg();
                                break;
                            default:
                                // The other games only show a reminder at 10 seconds when nothing
                                // is staked; betting stays open until 8.
                                if (inPlay <= 0)
                                    UIManager.Instance.UpdateStatusMsg(Constants.BET_ATLEAST_TWO);
                                break;
                        }
                    }
                }
                if (gameTime <= 8)
                {
                    // Set on every tick from 8 down, so betting that was reopened elsewhere is
                    // closed again within a second.
                    playstatus = false;

                    if (gameTime == 8)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.NO_MORE_BET_TC);
                        // A scaled-time wait between the no-more-bets sound and the countdown
                        // sound; the next tick comes only after it.
                        yield return new WaitForSeconds(1);
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.COUNTDOWN_TC);
                    }
                    else if (gameTime == 5)
                    {
                        // From 5 seconds the status shows no more bets; playstatus has been false
                        // since 8.
                        UIManager.Instance.UpdateStatusMsg(Constants.NO_MORE_BETS);
                    }
                }

                if (gameTime <= 0)
                {
                    // Ends the loop at 0. WaitForGameOver polls gameTime and continues from this
                    // point.
                    gameStarted = false;
                }
            }
        }
        /// <summary>
        /// Subtracts under the lock and clamps at 0, so 3 seconds left minus a 5-second correction
        /// gives 0, not -2. Reaching 0 is what releases WaitForGameOver and the pending result.
        /// </summary>
        public void UpdateGameTimer(int seconds)
        {
            lock (lock_)
            {
                gameTime -= seconds;
                if (gameTime < 0)
                    gameTime = 0;
            }
        }

        /// <summary>
        /// Closes betting on screen. With notification true it posts the message for a closed
        /// state; with false it raises the input blocker instead. It then disables the close-game
        /// button, hides the info panel, and switches off the current game's table buttons. "init"
        /// calls it with notification when 5 seconds or fewer remain, and "stop_betting" calls it
        /// without.
        /// </summary>
        void DisableUI(bool notification = true)
        {
            // Cleared before any screen work, so bet calls made while the UI changes are already
            // refused.
            playstatus = false;
            GameObject gameObj = UIManager.Instance.game;
            if (gameObj != null)
            {
                if (notification)
                {
                    UIManager.Instance.UpdateMsg(playstatus);
                }
                else
                {
                    UIManager.Instance.EnableBlocker(true);
                }
                UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(false);
                UIManager.Instance.infoPanel.SetActive(false);
                // Each game type switches off its own set of buttons. Types without a case get
                // only the shared steps above.
                switch (UIManager.Instance.gameType)
                {

                    case UIManager.GameType.TC1:
                        // Turns the left text red. The TC1 and double-chance reset paths set it
                        // back to white.
                        UIManager.Instance.UpdateTxtColor(gameObj.GetComponent<Game>().leftTxt, new Color32(255, 0, 0, 255));
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnableInfoAnimation(false);
                        break;
                    case UIManager.GameType.GameS2W:
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, false);
                        // S2W also disables its odds and evens buttons; its reset paths enable
                        // them again.
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, false);
                        break;
                    case UIManager.GameType.DOUBLE_CHANCE:
                        UIManager.Instance.UpdateTxtColor(gameObj.GetComponent<GameDC>().leftTxt, new Color32(255, 0, 0, 255));
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnableInfoAnimation(false);
                        break;
                    case UIManager.GameType.GameJJ1:
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnableWinLabel(false);
                        // The card tables hide the win label and set the play/win sprite back to
                        // its play state.
                        UIManager.Instance.SwitchSpritePlayWin(false);
                        break;
                    case UIManager.GameType.Game16C:
                    case UIManager.GameType.Game52C:
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        UIManager.Instance.EnableWinLabel(false);
                        UIManager.Instance.SwitchSpritePlayWin(false);
                        break;
                    case UIManager.GameType.RT1:
                        // RT1 also returns its wheel to the starting position when betting closes.
                        UIManager.Instance.wheel.GetComponent<WheelR1>().ResetWheel();
                        UIManager.Instance.EnableWinLabel(false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
        /// <summary>
        /// The single dispatcher for every game command on this connection. Each case reads the
        /// fields it needs from the message and updates local state and the screen. Any exception,
        /// such as a missing key or a seat with no matching scene object, is caught and logged. The
        /// rest of that case is then skipped, so its state may be only partly applied.
        /// </summary>
        private void OnExtensionResponse(string cmd, ISFSObject dt)
        {
            try
            {
                Debug.Log("OnExtensionResponse :cmd - " + cmd);

                switch (cmd)
                {
                    case "init":
                        {
                            Debug.Log("OnExtensionResponse : init");
                            // A fresh init discards any bookkeeping for a reset that was waiting.
                            timeDiff = 0;
                            resetResponse = false;
                            int userId = dt.GetInt("id");
                            int balance = dt.GetInt("balance");
                            int ip = dt.GetInt("inPlay");
                            gameTime = dt.GetInt("sec");
                            responceTime = System.DateTime.Now;
                            // sec is the time left when the server answered. The whole seconds
                            // since SendSpawnRequest stamped requesTime are taken off it: sec 40
                            // with a 2.3 s round trip gives 38. TimeSpan.Seconds is only the
                            // seconds part of the span, so a trip of 1 min 3 s counts as 3.
                            System.TimeSpan astro = responceTime.Subtract(requesTime);
                            // Only adjusted when positive, so a closed round stays at 0; a round
                            // trip longer than the seconds left also stops at 0.
                            if (gameTime > 0)
                                UpdateGameTimer(astro.Seconds);
                            // next_spin is shown as given and kept in nextSpin for the delayed
                            // UpdateNextSpin call made by later resets.
                            nextSpin = dt.GetText("next_spin");
                            Debug.Log(nextSpin + " next spin");
                            UIManager.Instance.UpdateDrawTime(nextSpin);
                            Debug.Log(gameTime + " game Timer init");

                            // spin_no is shown as the room or round ID.
                            int roomId = dt.GetInt("spin_no");
                            string tempRoomId = roomId.ToString();
                            ISFSArray historyArray = new SFSArray();
                            string ln = string.Empty;
                            string username = string.Empty;
                            int bonus;
                            int count = 0;

                            // For each game: rebuild the history from "result", place the wheels
                            // on the first entry without animation, show the in-play total, then
                            // render the history at once.
                            switch (UIManager.Instance.gameType)
                            {
                                case UIManager.GameType.TC1:
                                    historyArray = dt.GetSFSArray("result");

                                    // Emptied before the loop so that Add with keys 0, 1, 2 cannot
                                    // collide with entries from an earlier init.
                                    spinHistoryDict.Clear();
                                    count = 0;
                                    UIManager.Instance.UpdateInPlayChips(ip.ToString());
                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        spinHistoryDict.Add(count, result);
                                        if (count == 0)
                                        {
                                            SpinWheelnew spinScript = UIManager.Instance.game.GetComponent<Game>().spinScriptCS;
                                            SpinWheelnew spinScript2 = UIManager.Instance.game.GetComponent<Game>().spinScriptCS2;
                                            SpinWheelnew spinScript3 = UIManager.Instance.game.GetComponent<Game>().spinScriptCS3;

                                            // TC1 results are three digits, one per wheel: "472"
                                            // puts wheel 1 on 4, wheel 2 on 7 and wheel 3 on 2.
                                            // temp and the immediate rotation receive the same
                                            // digit.
                                            int numberC1 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            int numberC2 = System.Convert.ToInt32(ln.Substring(1, 1));
                                            int numberC3 = System.Convert.ToInt32(ln.Substring(2, 1));
                                            spinScript.temp = numberC1;
                                            spinScript2.temp = numberC2;
                                            spinScript3.temp = numberC3;
                                            spinScript.startRotationImmediate(ln.Substring(0, 1), 1);
                                            spinScript2.startRotationImmediate(ln.Substring(1, 1), 2);
                                            spinScript3.startRotationImmediate(ln.Substring(2, 1), 3);
                                        }
                                        count++;
                                    }
                                    // History is rendered immediately on init. After a "lucky"
                                    // result it is shown only once Highlight finishes the reveal.
                                    ShowSpinHistory();
                                    break;
                                case UIManager.GameType.GameS2W:
                                    spinHistoryDict.Clear();
                                    // S2W blanks the in-play display on init instead of showing a
                                    // number.
                                    UIManager.Instance.UpdateInPlayChips(string.Empty);
                                    historyArray = dt.GetSFSArray("result");
                                    count = 0;

                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        bonus = result.GetInt("bonus");
                                        spinHistoryDict.Add(count, result);
                                        if (count == 0)
                                        {
                                            SpinWheelnew spinScript3 = UIManager.Instance.game.GetComponent<GameSpin>().spinScriptCS3;

                                            // S2W has one wheel, so the whole lucky number goes to
                                            // it: "7" positions that wheel on 7.
                                            int numberC3 = System.Convert.ToInt32(ln);
                                            spinScript3.temp = numberC3;
                                            spinScript3.startRotationImmediate(ln, 3);
                                        }
                                        count++;
                                    }
                                    ShowSpinHistory();
                                    break;
                                case UIManager.GameType.DOUBLE_CHANCE:
                                    spinHistoryDict.Clear();
                                    count = 0;
                                    historyArray = dt.GetSFSArray("result");
                                    UIManager.Instance.UpdateInPlayChips(ip.ToString());

                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        spinHistoryDict.Add(count, result);
                                        if (count == 0)
                                        {
                                            SpinWheelnew spinScript2 = UIManager.Instance.game.GetComponent<GameDC>().spinScriptCS2;
                                            SpinWheelnew spinScript3 = UIManager.Instance.game.GetComponent<GameDC>().spinScriptCS3;
                                            // Double chance reads two digits, one per wheel: "38"
                                            // puts wheel 2 on 3 and wheel 3 on 8.
                                            int numberC2 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            int numberC3 = System.Convert.ToInt32(ln.Substring(1, 1));
                                            spinScript2.temp = numberC2;
                                            spinScript3.temp = numberC3;
                                            spinScript2.startRotationImmediate(ln.Substring(0, 1), 2);
                                            spinScript3.startRotationImmediate(ln.Substring(1, 1), 3);
                                        }
                                        count++;
                                    }
                                    ShowSpinHistory();
                                    break;
                                case UIManager.GameType.GameJJ1:
                                    spinHistoryDict.Clear();
                                    count = 0;
                                    historyArray = dt.GetSFSArray("result");
                                    UIManager.Instance.UpdateInPlayChips(ip.ToString());

                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        bonus = result.GetInt("bonus");
                                        spinHistoryDict.Add(count, result);
                                        if (count == 0)
                                        {
                                            SpinWheelnew spinScript2 = UIManager.Instance.game.GetComponent<GameJoker>().spinScriptCS0;
                                            SpinWheelnew spinScript3 = UIManager.Instance.game.GetComponent<GameJoker>().spinScriptCS1;

                                            Debug.Log(ln + " lucky");
                                            // JJ1 reads the first two characters, one per wheel,
                                            // and passes them with wheel indices 1 and 2.
                                            int numberC2 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            int numberC3 = System.Convert.ToInt32(ln.Substring(1, 1));
                                            int numberC4 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            spinScript2.temp = numberC2;
                                            spinScript3.temp = numberC3;
                                            spinScript2.startRotationImmediate(ln.Substring(0, 1), 1);
                                            spinScript3.startRotationImmediate(ln.Substring(1, 1), 2);
                                        }
                                        count++;
                                    }
                                    ShowSpinHistory();
                                    break;
                                case UIManager.GameType.Game16C:
                                    spinHistoryDict.Clear();
                                    count = 0;
                                    historyArray = dt.GetSFSArray("result");
                                    UIManager.Instance.UpdateInPlayChips(ip.ToString());
                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        bonus = result.GetInt("bonus");
                                        spinHistoryDict.Add(count, result);
                                        if (count == 0)
                                        {
                                            SpinWheelnew spinScript2 = UIManager.Instance.game.GetComponent<GameJoker16C>().spinScriptCS0;
                                            SpinWheelnew spinScript3 = UIManager.Instance.game.GetComponent<GameJoker16C>().spinScriptCS1;

                                            Debug.Log(ln + " lucky");
                                            // 16C uses the same two-character split as JJ1 for its
                                            // two wheels.
                                            int numberC2 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            int numberC3 = System.Convert.ToInt32(ln.Substring(1, 1));
                                            int numberC4 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            Debug.Log(numberC2 + " " + numberC3 + " " + numberC4);
                                            spinScript2.temp = numberC2;
                                            spinScript3.temp = numberC3;
                                            spinScript2.startRotationImmediate(ln.Substring(0, 1), 1);
                                            spinScript3.startRotationImmediate(ln.Substring(1, 1), 2);
                                        }
                                        count++;
                                    }
                                    ShowSpinHistory();
                                    break;
                                case UIManager.GameType.Game52C:
                                    spinHistoryDict.Clear();
                                    count = 0;
                                    historyArray = dt.GetSFSArray("result");
                                    UIManager.Instance.UpdateInPlayChips(ip.ToString());
                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        bonus = result.GetInt("bonus");
                                        spinHistoryDict.Add(count, result);
                                        if (count == 0)
                                        {
                                            SpinWheelnew spinScript2 = UIManager.Instance.game.GetComponent<Game52C>().spinScriptCS0;
                                            SpinWheelnew spinScript3 = UIManager.Instance.game.GetComponent<Game52C>().spinScriptCS1;

                                            Debug.Log(ln + " lucky");
                                            // 52C reads the number the other way round: the first
                                            // character sets wheel 2 and the rest sets wheel 1,
                                            // two digits wide when the number has three
                                            // characters. "312" puts wheel 1 on 12 and wheel 2 on
                                            // 3.
                                            int numberC2 = System.Convert.ToInt32(ln.Substring(1, 1));
                                            int numberC3 = System.Convert.ToInt32(ln.Substring(0, 1));
                                            if (ln.Length == 3)
                                                numberC2 = System.Convert.ToInt32(ln.Substring(1, 2));
                                            Debug.Log(numberC2 + " " + numberC3);
                                            spinScript2.temp = numberC2;
                                            spinScript3.temp = numberC3;
                                            spinScript2.startRotationImmediate(numberC2.ToString(), 1);
                                            spinScript3.startRotationImmediate(numberC3.ToString(), 2);
                                        }
                                        count++;
                                    }
                                    ShowSpinHistory();
                                    break;
                                case UIManager.GameType.RT1:
                                    // RT1 empties both stake maps and both rebet snapshots on
                                    // init, so Repeat has nothing to replay until the next reset
                                    // takes a snapshot.
                                    seatBetDict.Clear();
                                    groupBetDict.Clear();
                                    spinHistoryDict.Clear();
                                    UIManager.Instance.UpdateInPlayChips(string.Empty);
                                    previousBet.Clear();
                                    previousGroupBet.Clear();
                                    count = 0;

                                    historyArray = dt.GetSFSArray("result");
                                    foreach (SFSObject result in historyArray)
                                    {
                                        ln = result.GetText("lucky_no");
                                        if (count == 0)
                                        {
                                            // RT1 writes the latest number straight into the
                                            // result text and jumps the wheel to it.
                                            UIManager.Instance.GetResultTxt().text = ln;
                                            UIManager.Instance.game.GetComponent<GameR>().SetWheelPos(ln);
                                        }
                                        spinHistoryDict.Add(count, result);
                                        count++;
                                    }
                                    ShowSpinHistory();
                                    break;
                                default:
                                    break;
                            }

                            User userData = SFSConnect.Instance.GetUserById(userId);
                            username = userData.Name;

                            // With 5 seconds or fewer left, the round is joined with betting
                            // already closed. Otherwise betting opens with the place-your-bets
                            // sound and message, and StartCountdown closes it again at 8 seconds
                            // (RT1 at 10).
                            if (gameTime <= 5)
                            {
                                playstatus = false;
                                DisableUI(true);
                            }
                            else
                            {
                                UIManager.Instance.EnableInfoAnimation(true);
                                playstatus = true;
                                AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BETS_TC);
                                UIManager.Instance.UpdateStatusMsg(Constants.PLACE_YOUR_BETS);
                            }

                            // The name, balance, room, timer and state fields in the header are
                            // updated only when the message is about this client's own user.
                            if (userId == SFSConnect.Instance.MySelf().Id)
                            {
                                UIManager.Instance.UpdateUserName(string.Empty + username.ToUpper());
                                UIManager.Instance.UpdateBalance(balance);
                                UIManager.Instance.UpdateRoomID(tempRoomId);
                                UIManager.Instance.UpdateTimer(gameTime);
                                UIManager.Instance.UpdateMsg(playstatus);
                            }
                            // balance is read a second time and applied whatever the user id, so
                            // the local balance always follows init.
                            int playBalance = dt.GetInt("balance");
                            rules = dt.GetText("rules");
                            singleBetLimit = dt.GetInt("single_bet_limit");
                            doubleBetLimit = dt.GetInt("double_bet_limit");
                            tripleBetLimit = dt.GetInt("triple_bet_limit");
                            powerSpinMode = dt.GetBool("power_spin_mode");

                            // Without power-spin mode the multiplier is 1. The coin effects then
                            // stay off, and the power-mode visuals receive 1.
                            if (powerSpinMode)
                                powerSpinValue = dt.GetInt("power_spin_value");
                            else
                                powerSpinValue = 1;

                            Debug.Log("powerSpinMode: " + powerSpinMode);
                            Debug.Log("powerSpinValue: " + powerSpinValue);

                            UIManager.Instance.UpdatePowerModeBeforeSpin(powerSpinMode, powerSpinValue);
                            this.balance = playBalance;
                            UIManager.Instance.UpdateBalance(playBalance);
                            ISFSArray betSpinPrices = dt.GetSFSArray("prize_chips");
                            if (betSpinPrices != null && betSpinPrices.Count > 0)
                            {
                                // Only the first prize per section is kept; the ContainsKey test
                                // stops a repeated section from throwing on Add.
                                foreach (SFSObject betSpinPrice in betSpinPrices)
                                {
                                    int prize = betSpinPrice.GetInt("prize");
                                    int section = betSpinPrice.GetInt("section");
                                    if (!betPriceMap.ContainsKey(section))
                                    {
                                        betPriceMap.Add(section, prize);
                                    }
                                }
                            }
                            // "started" decides whether the countdown loop runs at all. If it is
                            // false, StartCountdown exits at once and gameTime stays at the
                            // corrected sec value.
                            gameStarted = dt.GetBool("started");
                            if (playBalance <= 0)
                                UIManager.Instance.EnablePasswordButton(false);
                            // The enumerator is kept so "reset" and PopulateResetData can stop
                            // this exact instance. A countdown still running from an earlier
                            // open of the game in this round is stopped first.
                            if (countdownTimerCo != null)
                                StopCoroutine(countdownTimerCo);
                            // The countdown reads gameTime and gameStarted as set above, so it
                            // must be created after them.
                            countdownTimerCo = StartCountdown();
                            StartCoroutine(countdownTimerCo);
                            break;
                        }
                    case "timer":
                        {
                            break;
                        }
                    case "lucky":
                        {
                            // The round's result. "psv" above 1 turns power-spin mode on for this
                            // spin, and anything else turns it off.
                            powerSpinValue = dt.GetInt("psv");
                            Debug.Log(powerSpinValue + " psv");

                            if (powerSpinValue > 1)
                            {
                                powerSpinMode = true;
                            }
                            else
                            {
                                powerSpinMode = false;
                            }

                            // The history is rebuilt from "lucky_nos" now but shown later, by
                            // Highlight after the wheels reveal the number.
                            UpdateSpinHistory(dt);

                            // After this, only a reset that arrives while the countdown for this
                            // result is still running is stored for replay by WaitForGameOver.
                            resetData = null;

                            // A second result arriving while the first still waits replaces it, so
                            // at most one spin is queued.
                            if (waitForGame != null)
                                StopCoroutine(waitForGame);

                            waitForGame = WaitForGameOver(dt);
                            StartCoroutine(waitForGame);
                            break;
                        }
                    // The server's echo of a single bet. UIUpdate applies the seat's total from
                    // the server, and the balance and in-play figures shown are the server's, not
                    // the local ones.
                    case "betting":
                        {
                            //add bet to UI
                            UIUpdate(dt);
                            balance = dt.GetInt("balance");
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            break;
                        }
                    case "double":
                        {
                            // Each entry in "seats" is an object whose first key is the seat name
                            // and whose value is that seat's doubled total.
                            ISFSArray bets = dt.GetSFSArray("seats");
                            if (bets != null && bets.Count > 0)
                            {
                                foreach (SFSObject bet in bets)
                                {
                                    string[] key = bet.GetKeys();
                                    string seatNo = key[0];
                                    int chip = bet.GetInt(seatNo);
                                    UpdateChipsOnSeat(seatNo, chip);
                                    // Remove followed by Add replaces any old total without
                                    // throwing on a duplicate key.
                                    seatBetDict.Remove(seatNo);
                                    seatBetDict.Add(seatNo, chip);
                                }
                            }
                            balance = dt.GetInt("balance");
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            break;
                        }
                    // Server-confirmed clear: applies the server balance, then empties the local
                    // maps and the table through Clear.
                    case "clear":
                        {
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            balance = dt.GetInt("balance");
                            UIManager.Instance.UpdateBalance(balance);
                            Clear();
                            break;
                        }
                    // The server ended the game; the same teardown as a lost connection follows.
                    case "stop":
                        {
                            Debug.Log("Game Stopped");
                            ConnectionLost();
                            break;
                        }
                    case "bonus":
                        {
                            break;
                        }
                    case "bet_not_saved":
                        {
                            break;
                        }
                    // Starts the next round. If the local countdown has already reached 0, the new
                    // round is applied here at once. Otherwise the message is parked in resetData
                    // and replayed by WaitForGameOver after the current result's countdown runs
                    // out.
                    case "reset":
                        {
                            if (gameTime == 0)
                            {
                                // A finished iterator cannot restart, so each round gets a new
                                // countdown enumerator. It is started only at the end of this
                                // branch, after the per-game block has set gameTime and
                                // gameStarted.
                                if (countdownTimerCo != null)
                                    StopCoroutine(countdownTimerCo);
                                countdownTimerCo = StartCountdown();
                                GameObject game = UIManager.Instance.game;
                                ISFSArray betSpinPrices = dt.GetSFSArray("prize_chips");
                                // Shows the local balance; this branch reads no balance from the
                                // reset message.
                                UIManager.Instance.UpdateBalance(balance);
                                UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                playstatus = true;
                                UIManager.Instance.UpdateMsg(playstatus);

                                switch (UIManager.Instance.gameType)
                                {
                                    case UIManager.GameType.TC1:

                                        // seatBetDict still holds last round's stakes at this
                                        // point. They are copied to previousBet so Repeat can
                                        // replay them, and seatBetDict is cleared further down.
                                        // When last round had no stakes, TC1 keeps the snapshot it
                                        // already held.
                                        inPlay = 0;
                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            previousBet.Clear();
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }

                                        playstatus = true;
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        // The per-seat limits are refreshed every round from the
                                        // reset message.
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");
                                        // The power-mode display uses the values left by the last
                                        // result; TC1 does not read "power_spin_mode" from the
                                        // reset.
                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                                        UIManager.Instance.game.GetComponent<Game>().frameSparkle.Play("IdleFrameSparkle");
                                        UIManager.Instance.game.GetComponent<Game>().highSparkle.Play("HighSparkleIdle");
                                        gameMan.clrAction(true);
                                        if (game != null)
                                        {
                                            game.GetComponent<Game>().winSingleBetSlotInfoUI.SetActive(false);
                                            game.GetComponent<Game>().winDoubleBetSlotInfoUI.SetActive(false);
                                            game.GetComponent<Game>().winTripleBetSlotInfoRUI.SetActive(false);
                                            // Resets the triple-number panel to its starting state
                                            // for the new round.
                                            game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Reset();
                                            // White undoes the red that DisableUI set on the left
                                            // text when betting closed.
                                            UIManager.Instance.UpdateTxtColor(game.GetComponent<Game>().leftTxt, new Color32(255, 255, 255, 255));
                                        }
                                        if (betSpinPrices != null && betSpinPrices.Count > 0)
                                        {
                                            foreach (SFSObject betSpinPrice in betSpinPrices)
                                            {
                                                int prize = betSpinPrice.GetInt("prize");
                                                int section = betSpinPrice.GetInt("section");
                                            }
                                        }
                                        int roomId = dt.GetInt("spin_no");
                                        string tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        // gameStarted must be true before the countdown starts at
                                        // the end of this branch, or the loop exits on its first
                                        // check.
                                        gameStarted = true;
                                        // The new round's full time is applied without a
                                        // round-trip correction; the first ping of the round
                                        // adjusts it instead.
                                        gameTime = dt.GetInt("sec");
                                        string next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");
                                        UIManager.Instance.UpdateDrawTime(next_spin);
                                        if (gameTime > 0)
                                        {
                                        }

                                        UIManager.Instance.UpdateTimer(gameTime);

                                        // Allows one lag correction from the next ping in the new
                                        // round.
                                        lagProcessed = false;
                                        UIManager.Instance.EnableInfoAnimation(true);

                                        UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();


                                        // Cleared only after the snapshot above, so Repeat still
                                        // has last round's stakes.
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        break;

                                    case UIManager.GameType.GameS2W:

                                        inPlay = 0;

                                        // S2W re-enables the odds and evens buttons that DisableUI
                                        // switched off.
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
                                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            previousBet.Clear();
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }
                                        else
                                        {
                                            // S2W, unlike TC1 and double chance, empties the
                                            // snapshot and disables Repeat when last round had no
                                            // stakes.
                                            previousBet.Clear();
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                                        }

                                        playstatus = true;
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                                        // dontChangeBg false also resets each seat's label and
                                        // background.
                                        gameMan.clrAction(false);
                                        roomId = dt.GetInt("spin_no");
                                        tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        gameStarted = true;
                                        gameTime = dt.GetInt("sec");
                                        next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");

                                        // The draw time is refreshed 15 seconds later by
                                        // UpdateNextSpin, which shows the nextSpin field.
                                        Invoke("UpdateNextSpin", 15);
                                        UIManager.Instance.UpdateTimer(gameTime);

                                        lagProcessed = false;

                                        UIManager.Instance.highlight.GetComponent<HighlightSTW>().StopHighlightAnim();


                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        // With playstatus now true, this returns inPlay (already
                                        // 0) to balance and runs Clear, resetting the table for
                                        // the new round.
                                        SendClearRequest();
                                        break;
                                    case UIManager.GameType.DOUBLE_CHANCE:

                                        inPlay = 0;

                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            previousBet.Clear();
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }
                                        // Double chance switches its chip highlight back on;
                                        // StartWheelRotation switches it off during the spin.
                                        UIManager.Instance.game.GetComponent<GameDC>().EnableChipHighlight(true);
                                        playstatus = true;
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");
                                        Debug.Log("reset powerSpinMode: " + powerSpinMode);
                                        Debug.Log("reset powerSpinValue: " + powerSpinValue);

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                                        gameMan.clrAction(true);
                                        if (game != null)
                                        {
                                            game.GetComponent<GameDC>().winSingleBetSlotInfoUI.SetActive(false);
                                            game.GetComponent<GameDC>().winDoubleBetSlotInfoUI.SetActive(false);
                                            UIManager.Instance.UpdateTxtColor(game.GetComponent<GameDC>().leftTxt, new Color32(255, 255, 255, 255));
                                        }
                                        if (betSpinPrices != null && betSpinPrices.Count > 0)
                                        {
                                            foreach (SFSObject betSpinPrice in betSpinPrices)
                                            {
                                                int prize = betSpinPrice.GetInt("prize");
                                                int section = betSpinPrice.GetInt("section");
                                            }
                                        }
                                        roomId = dt.GetInt("spin_no");
                                        tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        gameStarted = true;
                                        gameTime = dt.GetInt("sec");
                                        next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");
                                        Invoke("UpdateNextSpin", 15);
                                        UIManager.Instance.UpdateTimer(gameTime);

                                        lagProcessed = false;
                                        UIManager.Instance.EnableInfoAnimation(true);

                                        UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();


                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        break;
                                    case UIManager.GameType.GameJJ1:
                                        inPlay = 0;
                                        previousBet.Clear();
                                        previousGroupBet.Clear();
                                        // The first-game flag is turned off from the first reset
                                        // on.
                                        if (UIManager.Instance.game.GetComponent<GameJoker>().FirstGame)
                                        {
                                            UIManager.Instance.game.GetComponent<GameJoker>().FirstGame = false;
                                        }
                                        // The card tables and RT1 always empty both snapshots
                                        // first, then copy seat and group stakes separately.
                                        // Repeat is enabled if either map held stakes.
                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }
                                        if (groupBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                                            {
                                                previousGroupBet.Add(bet.Key, bet.Value);
                                            }
                                        }

                                        playstatus = true;
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");
                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        gameMan.clrAction(false);
                                        betSpinPrices = dt.GetSFSArray("prize_chips");

                                        if (betSpinPrices != null && betSpinPrices.Count > 0)
                                        {
                                            foreach (SFSObject betSpinPrice in betSpinPrices)
                                            {
                                                int prize = betSpinPrice.GetInt("prize");
                                                int section = betSpinPrice.GetInt("section");
                                            }
                                        }
                                        roomId = dt.GetInt("spin_no");
                                        tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        gameStarted = true;
                                        gameTime = dt.GetInt("sec");
                                        next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");
                                        UIManager.Instance.UpdateDrawTime(next_spin);
                                        UIManager.Instance.UpdateTimer(gameTime);
                                        lagProcessed = false;
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        SendClearRequest();
                                        break;
                                    case UIManager.GameType.Game16C:
                                        inPlay = 0;
                                        previousBet.Clear();
                                        previousGroupBet.Clear();
                                        if (UIManager.Instance.game.GetComponent<GameJoker16C>().FirstGame)
                                        {
                                            UIManager.Instance.game.GetComponent<GameJoker16C>().FirstGame = false;
                                        }
                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }
                                        if (groupBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                                            {
                                                previousGroupBet.Add(bet.Key, bet.Value);
                                            }
                                        }

                                        playstatus = true;
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");
                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        gameMan.clrAction(false);
                                        betSpinPrices = dt.GetSFSArray("prize_chips");
                                        if (betSpinPrices != null && betSpinPrices.Count > 0)
                                        {
                                            foreach (SFSObject betSpinPrice in betSpinPrices)
                                            {
                                                int prize = betSpinPrice.GetInt("prize");
                                                int section = betSpinPrice.GetInt("section");
                                            }
                                        }
                                        roomId = dt.GetInt("spin_no");
                                        tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        gameStarted = true;
                                        gameTime = dt.GetInt("sec");
                                        next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");
                                        UIManager.Instance.UpdateDrawTime(next_spin);
                                        UIManager.Instance.UpdateTimer(gameTime);
                                        lagProcessed = false;
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        SendClearRequest();
                                        break;
                                    case UIManager.GameType.Game52C:
                                        inPlay = 0;
                                        previousBet.Clear();
                                        previousGroupBet.Clear();
                                        if (UIManager.Instance.game.GetComponent<Game52C>().FirstGame)
                                        {
                                            UIManager.Instance.game.GetComponent<Game52C>().FirstGame = false;
                                        }
                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }
                                        if (groupBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                                            {
                                                previousGroupBet.Add(bet.Key, bet.Value);
                                            }
                                        }

                                        playstatus = true;
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");
                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                                        gameMan.clrAction(false);
                                        betSpinPrices = dt.GetSFSArray("prize_chips");
                                        if (betSpinPrices != null && betSpinPrices.Count > 0)
                                        {
                                            foreach (SFSObject betSpinPrice in betSpinPrices)
                                            {
                                                int prize = betSpinPrice.GetInt("prize");
                                                int section = betSpinPrice.GetInt("section");
                                            }
                                        }
                                        roomId = dt.GetInt("spin_no");
                                        tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        gameStarted = true;
                                        gameTime = dt.GetInt("sec");
                                        next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");
                                        UIManager.Instance.UpdateDrawTime(next_spin);
                                        UIManager.Instance.UpdateTimer(gameTime);
                                        lagProcessed = false;
                                        seatBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        SendClearRequest();
                                        break;
                                    case UIManager.GameType.RT1:
                                        inPlay = 0;
                                        previousBet.Clear();
                                        previousGroupBet.Clear();
                                        if (seatBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                                            {
                                                previousBet.Add(bet.Key, bet.Value);
                                            }
                                        }
                                        if (groupBetDict.Count > 0)
                                        {
                                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                                            {
                                                previousGroupBet.Add(bet.Key, bet.Value);
                                            }
                                        }

                                        playstatus = true;
                                        UIManager.Instance.startG = true;
                                        // RT1 runs Clear before loading the new data, which resets
                                        // every bet button and group connector on the table.
                                        Clear();
                                        UIManager.Instance.UpdateMsg(playstatus);
                                        rules = dt.GetText("rules");
                                        singleBetLimit = dt.GetInt("single_bet_limit");
                                        doubleBetLimit = dt.GetInt("double_bet_limit");
                                        tripleBetLimit = dt.GetInt("triple_bet_limit");
                                        // RT1 reads "power_spin_mode" from the reset.
                                        // powerSpinValue is reloaded only when the mode is on;
                                        // otherwise it keeps its current value.
                                        powerSpinMode = dt.GetBool("power_spin_mode");
                                        if (powerSpinMode)
                                            powerSpinValue = dt.GetInt("power_spin_value");

                                        Debug.Log("reset powerSpinMode: " + powerSpinMode);
                                        Debug.Log("reset powerSpinValue: " + powerSpinValue);

                                        UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                                        gameMan.clrAction(false);
                                        betSpinPrices = dt.GetSFSArray("prize_chips");
                                        if (betSpinPrices != null && betSpinPrices.Count > 0)
                                        {
                                            foreach (SFSObject betSpinPrice in betSpinPrices)
                                            {
                                                int prize = betSpinPrice.GetInt("prize");
                                                int section = betSpinPrice.GetInt("section");
                                            }
                                        }
                                        roomId = dt.GetInt("spin_no");
                                        tempRoomId = roomId.ToString();
                                        UIManager.Instance.UpdateRoomID(tempRoomId);
                                        gameStarted = true;
                                        gameTime = dt.GetInt("sec");
                                        next_spin = dt.GetText("next_spin");
                                        Debug.Log(next_spin + " next spin");
                                        UIManager.Instance.UpdateDrawTime(next_spin);
                                        lagProcessed = false;
                                        UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                                        UIManager.Instance.EnableInfoAnimation(true);
                                        seatBetDict.Clear();
                                        // RT1 also empties group stakes here, after they were
                                        // copied to previousGroupBet.
                                        groupBetDict.Clear();
                                        UIManager.Instance.CloseWinDialog();
                                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                                        UIManager.Instance.UpdateTimer(gameTime);
                                        SendClearRequest();
                                        break;
                                    default:
                                        break;

                                }
                                // Starts the new countdown now that gameTime and gameStarted hold
                                // the new round's values.
                                StopCoroutine(countdownTimerCo);
                                StartCoroutine(countdownTimerCo);

                            }
                            else
                            {
                                Debug.Log("reset data added");
                                // From here StartCountdown adds one to timeDiff per tick, so the
                                // parked round's sec can be shortened by the time spent waiting.
                                resetResponse = true;
                                resetData = dt;
                                // The parked round will get its own lag correction once it starts.
                                lagProcessed = false;
                            }
                            break;
                        }
                    case "history":
                        {
                            HandleHistory(dt);
                            break;
                        }
                    case "max":
                        {
                            break;
                        }
                    case "reBet":
                        {
                            // Each entry carries "seat" and "bet", the server's restored total for
                            // that seat, which replaces the local one.
                            ISFSArray bets = dt.GetSFSArray("seats");
                            if (bets != null && bets.Count > 0)
                            {
                                foreach (SFSObject bet in bets)
                                {
                                    string seatNo = bet.GetText("seat");
                                    int chip = bet.GetInt("bet");
                                    UpdateChipsOnSeat(seatNo, chip);
                                    seatBetDict.Remove(seatNo);
                                    seatBetDict.Add(seatNo, chip);
                                }
                            }
                            balance = dt.GetInt("balance");
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            break;
                        }
                    // Reply to taking a stake off one seat. A remaining bet of 0 or less resets
                    // the seat button and drops the seat from the map. A positive remainder is
                    // stored and redrawn.
                    case "clrsb":
                        {
                            balance = dt.GetInt("balance");
                            string seatNo = dt.GetText("seatno");
                            int chip = dt.GetInt("bet");
                            // A seat emptied by the server gets its button reset before the
                            // balance is shown.
                            if (chip <= 0)
                                revertUISelectionSystem(seatNo);
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            if (seatBetDict.ContainsKey(seatNo) && chip <= 0)
                                seatBetDict.Remove(seatNo);
                            if (chip > 0)
                            {
                                // Remove then Add stores the server's remainder whether or not the
                                // seat was present.
                                seatBetDict.Remove(seatNo);
                                seatBetDict.Add(seatNo, chip);
                                OnUndo(seatNo, chip);
                            }
                            break;
                        }
                    case "betarr":
                        {
                            // Reply to a row or column bet: each listed seat gets its server
                            // total, then the group info labels refresh.
                            ISFSArray bets = dt.GetSFSArray("bets");
                            if (bets != null && bets.Count > 0)
                            {
                                foreach (SFSObject bet in bets)
                                {
                                    int chip = bet.GetInt("bet");
                                    string seatNo = bet.GetText("seat");

                                    UpdateChipsOnSeat(seatNo, chip);
                                    seatBetDict.Remove(seatNo);
                                    seatBetDict.Add(seatNo, chip);
                                }
                            }
                            balance = dt.GetInt("balance");
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            GroupBtnScript.RefreshInfoUI();
                            break;
                        }
                    case "clrmb":
                        {
                            // Reply to undoing several chips at once. Seats whose total fell to 0
                            // are removed rather than stored.
                            ISFSArray bets = dt.GetSFSArray("bets");
                            if (bets != null && bets.Count > 0)
                            {
                                foreach (SFSObject bet in bets)
                                {
                                    int chip = bet.GetInt("bet");
                                    string seatNo = bet.GetText("seat");

                                    UpdateChipsOnSeat(seatNo, chip);
                                    seatBetDict.Remove(seatNo);
                                    // Only positive totals go back into the map, so an emptied
                                    // seat leaves no zero entry behind.
                                    if (chip > 0)
                                        seatBetDict.Add(seatNo, chip);
                                }
                            }
                            balance = dt.GetInt("balance");
                            Debug.Log("OnExtensionResponse : clrmb Ack..... " + dt.GetInt("inplay"));
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            GroupBtnScript.RefreshInfoUI();
                            // When no seat stakes remain, Clear and Double have nothing to act on
                            // and are disabled; group stakes are not counted.
                            if (gameController.seatBetDict.Count <= 0)
                            {
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                                UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                            }
                            break;
                        }
                    case "randomBet":
                        {
                            // Reply to a random bet: each drawn seat gets its server total, and
                            // the balance and in-play figures are the server's.
                            ISFSArray bets = dt.GetSFSArray("bets");
                            if (bets != null && bets.Count > 0)
                            {
                                foreach (SFSObject bet in bets)
                                {
                                    int chip = bet.GetInt("bet");
                                    string seatNo = bet.GetText("seat");

                                    UpdateChipsOnSeat(seatNo, chip);
                                    seatBetDict.Remove(seatNo);
                                    seatBetDict.Add(seatNo, chip);
                                }
                            }
                            balance = dt.GetInt("balance");
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
                            break;
                        }
                    case "paySlip":
                        {
                            // One pay table per bet size: single, double and triple, passed as
                            // tiers 1, 2 and 3.
                            ISFSArray SBpaySlip = dt.GetSFSArray("sb_pay_slip");
                            ISFSArray DBpaySlip = dt.GetSFSArray("db_pay_slip");
                            ISFSArray TBpaySlip = dt.GetSFSArray("tb_pay_slip");
                            UIManager.Instance.PopulatePaySlip(SBpaySlip, 1);
                            UIManager.Instance.PopulatePaySlip(DBpaySlip, 2);
                            UIManager.Instance.PopulatePaySlip(TBpaySlip, 3);
                            break;
                        }
                    // Acknowledgement of the "bet" request sent by SendAllBetRequest. The
                    // confirmation sound and message play only when the server reports a positive
                    // in-play total, so an empty submission is silent.
                    case "bet":
                        {
                            if (dt.GetInt("inplay") > 0)
                            {
                                AudioManager.Instance.PlayEffects(AudioManager.Effects.BET_PLACED_TC);
                                switch (UIManager.Instance.gameType)
                                {
                                    case UIManager.GameType.DOUBLE_CHANCE:
                                        UIManager.Instance.UpdateStatusMsg(Constants.YOUR_BET_ACCEPTED);
                                        break;
                                    case UIManager.GameType.GameJJ1:
                                        // JJ1 adds the shown room ID to its bet-saved message.
                                        UIManager.Instance.UpdateStatusMsg(Constants.BET_SAVED_ID + UIManager.Instance.game.GetComponent<GameJoker>().txtRoomID.text);
                                        break;
                                    default:
                                        UIManager.Instance.UpdateStatusMsg(Constants.BET_SAVED);
                                        break;
                                }
                            }
                            Debug.Log("balkance: " + dt.GetInt("balance"));
                            Debug.Log("inplay: " + dt.GetInt("inplay"));
                            break;
                        }
                    // The server closes betting. The UI is locked with the blocker rather than a
                    // message, and every local stake is submitted in one request. This is the only
                    // place in this class where stakes reach the server as a "bet" command.
                    case "stop_betting":
                        {
                            DisableUI(false);
                            SendAllBetRequest();
                            break;
                        }
                    default:
                        break;

                }
            }
            catch (System.Exception e)
            {
                // Logs and swallows the exception; the connection and the other handlers keep
                // running.
                Debug.Log("Exception handling response: " + e.Message + " >>> " + e.StackTrace);
            }
        }
        /// <summary>
        /// Called by name through Invoke from the reset paths, so renaming it silently breaks those
        /// calls. It shows the nextSpin value kept from init.
        /// </summary>
        void UpdateNextSpin()
        {
            UIManager.Instance.UpdateDrawTime(nextSpin);
        }
        /// <summary>
        /// The running countdown enumerator. A finished iterator cannot be replayed, which is why
        /// every path that restarts the countdown creates a new one with StartCountdown.
        /// </summary>
        IEnumerator countdownTimerCo;
        /// <summary>
        /// Draw-time text from "init", shown again by UpdateNextSpin.
        /// </summary>
        string nextSpin;
        /// <summary>
        /// Seconds counted by StartCountdown while a reset is parked. PopulateResetData subtracts
        /// it once and sets it back to 0.
        /// </summary>
        int timeDiff;
        /// <summary>
        /// True from the moment a reset is parked until PopulateResetData replays it;
        /// StartCountdown counts timeDiff only while it is set.
        /// </summary>
        bool resetResponse;
        /// <summary>
        /// The WaitForGameOver coroutine for the latest result, kept so a newer result can stop it.
        /// </summary>
        IEnumerator waitForGame;
        /// <summary>
        /// Applies a parked reset once the previous result's countdown is over. It follows the
        /// immediate branch of the "reset" handler case by case, with two differences: gameTime is
        /// shortened by the seconds the reset waited, and the timer display is updated once at the
        /// end for every game type.
        /// </summary>
        void PopulateResetData()
        {
            resetResponse = false;
            // resetData is non-null here; WaitForGameOver checks that before calling.
            ISFSObject dt = resetData;
            if (countdownTimerCo != null)
                StopCoroutine(countdownTimerCo);
            countdownTimerCo = StartCountdown();
            GameObject game = UIManager.Instance.game;
            ISFSArray betSpinPrices = dt.GetSFSArray("prize_chips");
            UIManager.Instance.UpdateBalance(balance);
            UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
            playstatus = true;
            UIManager.Instance.UpdateMsg(playstatus);

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:

                    // As in the immediate branch, last round's stakes are still in seatBetDict and
                    // are copied into the Repeat snapshot before being cleared.
                    inPlay = 0;
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        previousBet.Clear();
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }

                    playstatus = true;
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");



                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    UIManager.Instance.game.GetComponent<Game>().frameSparkle.Play("IdleFrameSparkle");
                    UIManager.Instance.game.GetComponent<Game>().highSparkle.Play("HighSparkleIdle");
                    gameMan.clrAction(true);
                    if (game != null)
                    {
                        game.GetComponent<Game>().winSingleBetSlotInfoUI.SetActive(false);
                        game.GetComponent<Game>().winDoubleBetSlotInfoUI.SetActive(false);
                        game.GetComponent<Game>().winTripleBetSlotInfoRUI.SetActive(false);
                        game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Reset();
                        UIManager.Instance.UpdateTxtColor(game.GetComponent<Game>().leftTxt, new Color32(255, 255, 255, 255));
                    }
                    if (betSpinPrices != null && betSpinPrices.Count > 0)
                    {
                        foreach (SFSObject betSpinPrice in betSpinPrices)
                        {
                            int prize = betSpinPrice.GetInt("prize");
                            int section = betSpinPrice.GetInt("section");
                        }
                    }
                    int roomId = dt.GetInt("spin_no");
                    string tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    // Must be true before the countdown starts at the end, or the loop exits on
                    // its first check.
                    gameStarted = true;
                    // The full sec from the parked message; the waiting time is subtracted after
                    // the switch.
                    gameTime = dt.GetInt("sec");
                    string next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");
                    UIManager.Instance.UpdateDrawTime(next_spin);
                    if (gameTime > 0)
                    {
                    }
                    // The new round gets its own single lag correction.
                    lagProcessed = false;
                    UIManager.Instance.EnableInfoAnimation(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    break;

                case UIManager.GameType.GameS2W:

                    inPlay = 0;

                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.EVENS, true);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.ODDS, true);
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        previousBet.Clear();
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }
                    else
                    {
                        previousBet.Clear();
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    }

                    playstatus = true;
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");

                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(false);
                    roomId = dt.GetInt("spin_no");
                    tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    gameStarted = true;
                    gameTime = dt.GetInt("sec");
                    next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");

                    // The draw time appears 15 seconds later through UpdateNextSpin, as in the
                    // immediate branch.
                    Invoke("UpdateNextSpin", 15);

                    lagProcessed = false;

                    UIManager.Instance.highlight.GetComponent<HighlightSTW>().StopHighlightAnim();


                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    // Returns any in-play chips to balance and resets the table for the new round,
                    // as in the immediate branch.
                    SendClearRequest();
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:

                    inPlay = 0;

                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        previousBet.Clear();
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }
                    // Switches the double-chance chip highlight back on for betting.
                    UIManager.Instance.game.GetComponent<GameDC>().EnableChipHighlight(true);
                    playstatus = true;
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");
                    Debug.Log("reset powerSpinMode: " + powerSpinMode);
                    Debug.Log("reset powerSpinValue: " + powerSpinValue);

                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(true);
                    if (game != null)
                    {
                        game.GetComponent<GameDC>().winSingleBetSlotInfoUI.SetActive(false);
                        game.GetComponent<GameDC>().winDoubleBetSlotInfoUI.SetActive(false);
                        UIManager.Instance.UpdateTxtColor(game.GetComponent<GameDC>().leftTxt, new Color32(255, 255, 255, 255));
                    }
                    if (betSpinPrices != null && betSpinPrices.Count > 0)
                    {
                        foreach (SFSObject betSpinPrice in betSpinPrices)
                        {
                            int prize = betSpinPrice.GetInt("prize");
                            int section = betSpinPrice.GetInt("section");
                        }
                    }
                    roomId = dt.GetInt("spin_no");
                    tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    gameStarted = true;
                    gameTime = dt.GetInt("sec");
                    next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");
                    Invoke("UpdateNextSpin", 15);

                    lagProcessed = false;
                    UIManager.Instance.EnableInfoAnimation(true);

                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();


                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    break;
                case UIManager.GameType.GameJJ1:
                    inPlay = 0;

                    previousBet.Clear();
                    previousGroupBet.Clear();
                    // The first-game flag is turned off from the first reset on.
                    if (UIManager.Instance.game.GetComponent<GameJoker>().FirstGame)
                    {
                        UIManager.Instance.game.GetComponent<GameJoker>().FirstGame = false;
                    }
                    // Seat and group stakes are snapshotted separately; Repeat is enabled if
                    // either map had any.
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }
                    if (groupBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            previousGroupBet.Add(bet.Key, bet.Value);
                        }
                    }

                    playstatus = true;
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                    gameMan.clrAction(false);
                    betSpinPrices = dt.GetSFSArray("prize_chips");

                    if (betSpinPrices != null && betSpinPrices.Count > 0)
                    {
                        foreach (SFSObject betSpinPrice in betSpinPrices)
                        {
                            int prize = betSpinPrice.GetInt("prize");
                            int section = betSpinPrice.GetInt("section");
                        }
                    }
                    roomId = dt.GetInt("spin_no");
                    tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    gameStarted = true;
                    gameTime = dt.GetInt("sec");
                    next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");

                    UIManager.Instance.UpdateDrawTime(next_spin);
                    lagProcessed = false;
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    SendClearRequest();
                    break;

                case UIManager.GameType.Game16C:
                    inPlay = 0;
                    previousBet.Clear();
                    previousGroupBet.Clear();
                    if (UIManager.Instance.game.GetComponent<GameJoker16C>().FirstGame)
                    {
                        UIManager.Instance.game.GetComponent<GameJoker16C>().FirstGame = false;
                    }
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }
                    if (groupBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            previousGroupBet.Add(bet.Key, bet.Value);
                        }
                    }

                    playstatus = true;
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                    gameMan.clrAction(false);
                    betSpinPrices = dt.GetSFSArray("prize_chips");
                    if (betSpinPrices != null && betSpinPrices.Count > 0)
                    {
                        foreach (SFSObject betSpinPrice in betSpinPrices)
                        {
                            int prize = betSpinPrice.GetInt("prize");
                            int section = betSpinPrice.GetInt("section");
                        }
                    }
                    roomId = dt.GetInt("spin_no");
                    tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    gameStarted = true;
                    gameTime = dt.GetInt("sec");
                    next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");
                    UIManager.Instance.UpdateDrawTime(next_spin);
                    lagProcessed = false;
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    SendClearRequest();
                    break;

                case UIManager.GameType.Game52C:
                    inPlay = 0;
                    previousBet.Clear();
                    previousGroupBet.Clear();
                    if (UIManager.Instance.game.GetComponent<Game52C>().FirstGame)
                    {
                        UIManager.Instance.game.GetComponent<Game52C>().FirstGame = false;
                    }
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }
                    if (groupBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            previousGroupBet.Add(bet.Key, bet.Value);
                        }
                    }

                    playstatus = true;
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");
                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);

                    gameMan.clrAction(false);
                    betSpinPrices = dt.GetSFSArray("prize_chips");
                    if (betSpinPrices != null && betSpinPrices.Count > 0)
                    {
                        foreach (SFSObject betSpinPrice in betSpinPrices)
                        {
                            int prize = betSpinPrice.GetInt("prize");
                            int section = betSpinPrice.GetInt("section");
                        }
                    }
                    roomId = dt.GetInt("spin_no");
                    tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    gameStarted = true;
                    gameTime = dt.GetInt("sec");
                    next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");
                    UIManager.Instance.UpdateDrawTime(next_spin);
                    lagProcessed = false;
                    seatBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    SendClearRequest();
                    break;
                case UIManager.GameType.RT1:
                    inPlay = 0;
                    previousBet.Clear();
                    previousGroupBet.Clear();
                    if (seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            previousBet.Add(bet.Key, bet.Value);
                        }
                    }
                    if (groupBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            previousGroupBet.Add(bet.Key, bet.Value);
                        }
                    }

                    playstatus = true;
                    UIManager.Instance.startG = true;
                    // RT1 resets every bet button and group connector before loading the new
                    // round.
                    Clear();
                    UIManager.Instance.UpdateMsg(playstatus);
                    rules = dt.GetText("rules");
                    singleBetLimit = dt.GetInt("single_bet_limit");
                    doubleBetLimit = dt.GetInt("double_bet_limit");
                    tripleBetLimit = dt.GetInt("triple_bet_limit");
                    // RT1 takes power mode from the reset; the multiplier is reloaded only when
                    // the mode is on.
                    powerSpinMode = dt.GetBool("power_spin_mode");
                    if (powerSpinMode)
                        powerSpinValue = dt.GetInt("power_spin_value");

                    Debug.Log("reset powerSpinMode: " + powerSpinMode);
                    Debug.Log("reset powerSpinValue: " + powerSpinValue);

                    UIManager.Instance.UpdatePowerModeOnRest(powerSpinMode, powerSpinValue);
                    gameMan.clrAction(false);
                    betSpinPrices = dt.GetSFSArray("prize_chips");
                    if (betSpinPrices != null && betSpinPrices.Count > 0)
                    {
                        foreach (SFSObject betSpinPrice in betSpinPrices)
                        {
                            int prize = betSpinPrice.GetInt("prize");
                            int section = betSpinPrice.GetInt("section");
                        }
                    }
                    roomId = dt.GetInt("spin_no");
                    tempRoomId = roomId.ToString();
                    UIManager.Instance.UpdateRoomID(tempRoomId);
                    gameStarted = true;
                    gameTime = dt.GetInt("sec");
                    next_spin = dt.GetText("next_spin");
                    Debug.Log(next_spin + " next spin");
                    UIManager.Instance.UpdateDrawTime(next_spin);
                    lagProcessed = false;
                    UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
                    UIManager.Instance.EnableInfoAnimation(true);
                    seatBetDict.Clear();
                    // Group stakes are emptied after being copied to previousGroupBet.
                    groupBetDict.Clear();
                    UIManager.Instance.CloseWinDialog();
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    SendClearRequest();
                    break;
                default:
                    break;
            }
            // Takes off the seconds that passed while the reset was parked. With sec 45 and 6
            // ticks counted, the round starts at 39. This subtraction bypasses UpdateGameTimer's
            // clamp, and any value of 0 or less makes StartCountdown end at once.
            if (timeDiff > 0)
            {
                Debug.Log("<color=blue> Timer Diff : " + timeDiff + "</color>");
                gameTime -= timeDiff;
                timeDiff = 0;
            }
            UIManager.Instance.UpdateTimer(gameTime);
            // Stops and starts the enumerator created at the top, after gameTime and gameStarted
            // hold the new round's values.
            StopCoroutine(countdownTimerCo);
            StartCoroutine(countdownTimerCo);
        }
        /// <summary>
        /// Empties the local stake maps for the current game type and resets the table through
        /// GameManager.clrAction. It does not touch balance or inPlay, so callers that refund chips
        /// do that before calling.
        /// </summary>
        public void Clear()
        {
            GameObject game = UIManager.Instance.game;

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    if (game != null)
                    {
                        // TC1 also puts the triple-number panel back on its first tab.
                        game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().ResetTabs();
                        game.GetComponent<Game>().rightPanel.GetComponent<tripleNumberPanelSwitch>().Switch(0);
                    }
                    seatBetDict.Clear();
                    gameMan.clrAction(false);
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    seatBetDict.Clear();
                    gameMan.clrAction(false);
                    break;
                case UIManager.GameType.GameS2W:
                    seatBetDict.Clear();
                    gameMan.clrAction(false);
                    break;
                case UIManager.GameType.GameJJ1:
                    seatBetDict.Clear();
                    // The card tables clear group stakes too; TC1, S2W and double chance leave
                    // groupBetDict as it is.
                    groupBetDict.Clear();
                    gameMan.clrAction(false);
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    seatBetDict.Clear();
                    groupBetDict.Clear();
                    gameMan.clrAction(false);
                    break;
                case UIManager.GameType.RT1:
                    gameMan.clrAction(false);
                    if (game != null)
                    {
                        // RT1 clears every bet button of the game, then every ButtonConnecter
                        // found anywhere in the scene.
                        for (int i = 0; i < game.GetComponent<GameR>().BetButtons.Length; i++)
                        {
                            game.GetComponent<GameR>().BetButtons[i].GetComponent<BetButton>().clear();
                        }
                        ButtonConnecter[] groups = FindObjectsOfType<ButtonConnecter>();
                        for (int i = 0; i < groups.Length; i++)
                            groups[i].clear();
                    }
                    seatBetDict.Clear();
                    groupBetDict.Clear();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Holds a result until the betting countdown has run out, checking gameTime once per
        /// frame. It then shows the win, takes the server balance, replays any parked reset, and
        /// starts the spin. The reset is applied before StartWheelRotation, so the next round's
        /// countdown is already running while the wheels turn.
        /// </summary>
        IEnumerator WaitForGameOver(ISFSObject dt)
        {
            // Waits one frame per check. A countdown that never reaches 0, for example because
            // gameStarted was false on init, keeps the result waiting.
            while (gameTime > 0)
            {
                yield return null;
            }
            // "tc" carries the lucky-number string that StartWheelRotation splits across the
            // wheels.
            string str = dt.GetText("tc");
            int win = 0;
            int singleW = 0;
            int doubleW = 0;
            int tripleW = 0;
            // Read on every result, so the bonus animation choice always matches this spin.
            playerBonus = dt.GetBool("psa");
            // Without a "win" field, the win text shows 0 and the per-tier wins stay 0.
            if (dt.ContainsKey("win"))
            {
                win = dt.GetInt("win");
                Debug.Log(win + " won");
                singleW = dt.GetInt("single_bet_won");
                doubleW = dt.GetInt("double_bet_won");
                tripleW = dt.GetInt("triple_bet_won");
                switch (UIManager.Instance.gameType)
                {
                    case UIManager.GameType.TC1:
                        UIManager.Instance.winTxt.text = win.ToString();
                        break;
                    case UIManager.GameType.GameS2W:
                        // S2W blanks the win and shows it 11 seconds later through updateWin,
                        // after its spin.
                        StartCoroutine(updateWin(win));
                        break;
                    case UIManager.GameType.DOUBLE_CHANCE:
                        UIManager.Instance.UpdateWonChips(win.ToString());
                        break;
                    case UIManager.GameType.GameJJ1:
                        UIManager.Instance.UpdateWonChips(win.ToString());
                        break;
                    case UIManager.GameType.Game16C:
                    case UIManager.GameType.Game52C:
                        UIManager.Instance.UpdateWonChips(win.ToString());
                        break;
                    case UIManager.GameType.RT1:
                        win = dt.GetInt("win");
                        Debug.Log(win);
                        UIManager.Instance.winTxt.text = win.ToString();
                        break;
                    default:
                        break;
                }
            }
            else
                UIManager.Instance.winTxt.text = "0";
            // The balance is taken only when the result carries one; otherwise the local figure
            // stands.
            if (dt.ContainsKey("balance"))
                balance = dt.GetInt("balance");

            afterluckybal = balance;
            afterluckyInPlay = dt.GetInt("inplay");

            // Clears the previous round's highlighted numbers before the new spin.
            UIManager.Instance.ResetHighlight();

            // Non-null only when a reset arrived after this result while the countdown was still
            // running.
            if (resetData != null)
            {
                Debug.Log("Reset Data Populated");
                PopulateResetData();
            }

            // Starts the spin with the same result string and win figures that were read above.
            StartWheelRotation(str, win, singleW, doubleW, tripleW);
        }
        /// <summary>
        /// Blanks the win text, then after 11 seconds of scaled time shows the amount.
        /// </summary>
        IEnumerator updateWin(int win)
        {
            Debug.Log(win + " win");
            UIManager.Instance.winTxt.text = "";
            yield return new WaitForSeconds(11);
            UIManager.Instance.winTxt.text = win.ToString();
        }
        #region SendRequests
        /// <summary>
        /// Puts curChip on chip distinct seats drawn at random from one section, replacing the
        /// stake already on that section. The method validates first, then sums the section's
        /// current stake, because those chips come back before the new ones are charged. Seats are
        /// then kept while the running cost stays within balance plus that stake. Example: balance
        /// 10, 4 already on the section, curChip 5 and chip 3. The costs run 5, 10, 15 against 14,
        /// so two seats are kept and the result is PARTIAL.
        /// </summary>
        public RandomBet GenRandomBet(int section, int chip, System.Action<System.Exception> onError)
        {
            int chipCount = 0;
            ISFSArray betArray = new SFSArray();
            int prevBet = 0;
            try
            {
                ValidateRandBet(section, chip);
                List<string> betList = null;
                List<string> selectedSlots = new List<string>();
                int startIndex = 0;
                int endIndex = 0;
                if (section == 1)
                {
                    startIndex = 0;
                    endIndex = section1Slots.Count;
                    betList = new List<string>(section1Slots);
                }
                else if (section == 2)
                {
                    startIndex = 0;
                    endIndex = section2Slots.Count;
                    betList = new List<string>(section2Slots);
                }
                else if (section == 3)
                {
                    // Section 3 draws only from the hundred names of the current tab.
                    // tripleBetTabIndex must be 0 to 9, or indexing the slot list throws and the
                    // error reaches onError.
                    startIndex = (tripleBetTabIndex) * 100;
                    endIndex = (tripleBetTabIndex + 1) * 100;
                    betList = new List<string>();
                    for (int i = startIndex; i < endIndex; i++)
                    {
                        betList.Add(section3Slots[i].ToString());
                    }
                }
                else if (section == 4)
                {
                    startIndex = 0;
                    endIndex = section4Slots.Count;
                    betList = new List<string>(section4Slots);
                }
                else if (section == 5)
                {
                    startIndex = 0;
                    endIndex = section5Slots.Count;
                    betList = new List<string>(section5Slots);
                }
                else if (section == 6)
                {
                    startIndex = 0;
                    endIndex = section6Slots.Count;
                    betList = new List<string>(section6Slots);
                }
                // prevBetSeatList records which seats of the section already hold chips, so
                // SendRandomBetRequest can empty them before placing the new ones.
                List<string> prevBetSeatList = new List<string>();

                foreach (string betSeat in betList)
                {
                    if (seatBetDict.ContainsKey(betSeat))
                    {
                        prevBet += seatBetDict[betSeat];
                        prevBetSeatList.Add(betSeat);
                    }
                }
                // Draws without replacement by removing each chosen name. Asking for more seats
                // than the list holds empties it, and the next index throws.
                for (int i = 0; i < chip; i++)
                {
                    int index = Random.Range(0, betList.Count);
                    string betSeat = betList[index];
                    selectedSlots.Add(betSeat);
                    betList.Remove(betSeat);
                }

                // chipCount grows for every drawn seat, including seats that are left out. Once
                // one seat does not fit, no later seat fits either.
                foreach (string seat in selectedSlots)
                {
                    chipCount += curChip;
                    if (chipCount <= balance + prevBet)
                    {
                        ISFSObject seatSpecBetData = new SFSObject();
                        seatSpecBetData.PutText("seat", seat);
                        seatSpecBetData.PutInt("bet", curChip);
                        betArray.AddSFSObject(seatSpecBetData);
                    }
                }
                // Hands over the accepted seats, the section's old stake and the seats that held
                // it; SendRandomBetRequest swaps them in locally.
                SendRandomBetRequest(section, betArray, tripleBetTabIndex, prevBet, prevBetSeatList, chipCount, prevBet);
            }
            catch (System.Exception e)
            {
                // Validation and draw errors go to onError and the call reports NONE.
                onError(e);
                return RandomBet.NONE;
            }
            // The result is judged on the cost of every drawn seat: FULL if all fitted, PARTIAL if
            // only some did.
            if (chipCount <= balance + prevBet)
            {
                return RandomBet.FULL;
            }
            else if (betArray.Count > 0)
            {
                return RandomBet.PARTIAL;
            }
            else
            {
                return RandomBet.NONE;
            }
        }
        /// <summary>
        /// Resets the button of a seat whose stake reached 0. The seat name is looked up as a scene
        /// object first. When that object has no UISetup, the name must be one of "50", "100",
        /// "200" and so on up to "900", which map to notResBtns 0 to 9. Any other such name falls
        /// back to index 0.
        /// </summary>
        void revertUISelectionSystem(string seatNo)
        {
            // GameObject.Find returns null for a name with no scene object, and GetComponent on it
            // then throws; the caller's catch logs this.
            if (GameObject.Find(seatNo).GetComponent<UISetup>())// seatNo it is
            {
                UISetup undoButton = GameObject.Find(seatNo).GetComponent<UISetup>();
                undoButton.clear(false);
            }
            else // not name but number  it is
            {
                int index = 0;
                if (seatNo == "50")
                {
                    index = 0;
                }
                else if (seatNo == "100")
                {
                    index = 1;
                }
                else if (seatNo == "200")
                {
                    index = 2;
                }
                else if (seatNo == "300")
                {
                    index = 3;
                }
                else if (seatNo == "400")
                {
                    index = 4;
                }
                else if (seatNo == "500")
                {

                    index = 5;
                }
                else if (seatNo == "600")
                {
                    index = 6;
                }
                else if (seatNo == "700")
                {
                    index = 7;
                }
                else if (seatNo == "800")
                {
                    index = 8;
                }
                else if (seatNo == "900")
                {
                    index = 9;
                }
                // index picks one of the fixed buttons for the amount-named seats listed above.
                UISetup undoButton = notResBtns[index].GetComponent<UISetup>();
                undoButton.clear(false);
            }
        }
        /// <summary>
        /// Redraws a seat after part of its stake was removed, with chip as the seat's remaining
        /// total. The lookup differs per game. Three-character TC1 and double-chance seats sit
        /// under the triple-number tab chosen by their first digit. S2W seats sit under
        /// BetContainer. Card-table and RT1 seats are found by name, with the single-seat component
        /// tried before the group component.
        /// </summary>
        void OnUndo(string seatNo, int chip)
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    int seatNoLen = seatNo.Length;
                    if (seatNoLen == 3)
                    {
                        string decade = System.Convert.ToString(System.Math.Floor(System.Convert.ToInt32(seatNo) / 100.0) * 100);
                        // The first digit picks the tab: "472" is found as InnerFrame/472 under
                        // tab 4.
                        int triple = System.Convert.ToInt32(seatNo.Substring(0, 1));
                        tripleNumberPanelSwitch rightPanel = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();
                        GameObject ternaryPanel = rightPanel.GetTabById(triple);

                        UISetup undoButton = ternaryPanel.transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>();
                        undoButton.OnUndo(chip);
                        return;
                    }
                    // Shorter TC1 names are found directly by scene name.
                    if (GameObject.Find(seatNo).GetComponent<UISetup>())// seatNo it is
                    {
                        UISetup undoButton = GameObject.Find(seatNo).GetComponent<UISetup>();
                        undoButton.OnUndo(chip);
                        
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    // S2W seats are looked up under BetContainer, so a same-named object elsewhere
                    // in the scene is not picked up.
                    if (GameObject.Find("BetContainer/" + seatNo).GetComponent<UISetup>())// seatNo it is
                    {
                        UISetup undoButton = GameObject.Find("BetContainer/" + seatNo).GetComponent<UISetup>();
                        undoButton.OnUndo(chip);
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    seatNoLen = seatNo.Length;
                    if (seatNoLen == 3)
                    {
                        string decade = System.Convert.ToString(System.Math.Floor(System.Convert.ToInt32(seatNo) / 100.0) * 100);
                        int triple = System.Convert.ToInt32(seatNo.Substring(0, 1));
                        tripleNumberPanelSwitch rightPanel = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();
                        GameObject ternarPanel = rightPanel.GetTabById(triple);
                        UISetup undoButton = ternarPanel.transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>();
                        undoButton.OnUndo(chip);
                        return;
                    }
                    if (GameObject.Find(seatNo).GetComponent<UISetup>())// seatNo it is
                    {
                        UISetup undoButton = GameObject.Find(seatNo).GetComponent<UISetup>();
                        undoButton.OnUndo(chip);
                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    // A card seat is either a single button or a group button, and the single-seat
                    // component is checked first.
                    if (GameObject.Find(seatNo).GetComponent<ButtonJJ>())
                    {
                        ButtonJJ undoButton = GameObject.Find(seatNo).GetComponent<ButtonJJ>();
                        undoButton.OnUndo(chip);

                    }
                    else if (GameObject.Find(seatNo).GetComponent<GroupButtonJJ>())
                    {
                        GroupButtonJJ undoButton2 = GameObject.Find(seatNo).GetComponent<GroupButtonJJ>();
                        undoButton2.OnUndo(chip);
                    }
                    break;
                case UIManager.GameType.Game16C:
                    if (GameObject.Find(seatNo).GetComponent<ButtonJJ>())
                    {
                        ButtonJJ undoButton = GameObject.Find(seatNo).GetComponent<ButtonJJ>();
                        undoButton.OnUndo(chip);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<GroupButtonJJ>())
                    {
                        GroupButtonJJ undoButton2 = GameObject.Find(seatNo).GetComponent<GroupButtonJJ>();
                        undoButton2.OnUndo(chip);
                    }
                    break;
                case UIManager.GameType.Game52C:
                    // 52C has a single button type and no group fallback.
                    Button52C undoButton3 = GameObject.Find(seatNo).GetComponent<Button52C>();
                    undoButton3.OnUndo(chip);
                    break;
                case UIManager.GameType.RT1:
                    // RT1 straight numbers carry BetButton, and outside bets carry
                    // ButtonConnecter.
                    if (GameObject.Find(seatNo).GetComponent<BetButton>())
                    {
                        BetButton undoButton = GameObject.Find(seatNo).GetComponent<BetButton>();
                        Debug.Log(undoButton.name + " undoButton");
                        undoButton.OnUndo(chip);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<ButtonConnecter>())
                    {
                        ButtonConnecter undoButton2 = GameObject.Find(seatNo).GetComponent<ButtonConnecter>();
                        Debug.Log(undoButton2.seat + " undoButton group " + chip);
                        undoButton2.OnUndo(chip);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws a seat's total stake on its button, using the same per-game lookup as OnUndo, and
        /// hides the win label. chip is the new total, not an increment, so callers pass the sum
        /// they have just stored.
        /// </summary>
        void UpdateChipsOnSeat(string seatNo, int chip)
        {
            UISetup undoButton = new UISetup();
            UIManager.Instance.EnableWinLabel(false);
            switch (UIManager.Instance.gameType)
            {

                case UIManager.GameType.TC1:
                    int seatNoLen = seatNo.Length;
                    // Three-character TC1 seats live under the tab named by their first digit and
                    // are updated there; the method returns without the name lookup.
                    if (seatNoLen == 3)
                    {
                        string decade = System.Convert.ToString(System.Math.Floor(System.Convert.ToInt32(seatNo) / 100.0) * 100);
                        int triple = System.Convert.ToInt32(seatNo.Substring(0, 1));
                        tripleNumberPanelSwitch rightPanel = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();
                        GameObject ternaryPanel = rightPanel.GetTabById(triple);

                        UISetup tripleButton = ternaryPanel.transform.Find("InnerFrame/" + seatNo).GetComponent<UISetup>();
                        tripleButton.valueUpdates(chip, false);
                        return;
                    }
                    if (GameObject.Find(seatNo).GetComponent<UISetup>())// seatNo it is
                    {

                        undoButton = GameObject.Find(seatNo).GetComponent<UISetup>();
                        undoButton.valueUpdates(chip, false);
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    // S2W looks the seat up under BetContainer and updates it only when a UISetup
                    // is found.
                    undoButton = GameObject.Find("BetContainer/" + seatNo).GetComponent<UISetup>();
                    if (undoButton)
                    {
                        undoButton.valueUpdates(chip, false);
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    if (GameObject.Find(seatNo).GetComponent<UISetup>())// seatNo it is
                    {
                        undoButton = GameObject.Find(seatNo).GetComponent<UISetup>();
                        undoButton.valueUpdates(chip, false);

                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    // Card tables switch the play/win sprite back to play whenever a stake
                    // changes.
                    UIManager.Instance.SwitchSpritePlayWin(false);
                    if (GameObject.Find(seatNo).GetComponent<ButtonJJ>())
                    {
                        ButtonJJ undoButton2 = GameObject.Find(seatNo).GetComponent<ButtonJJ>();
                        undoButton2.valueUpdates(chip, false);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<GroupButtonJJ>())
                    {
                        GroupButtonJJ undoButton2 = GameObject.Find(seatNo).GetComponent<GroupButtonJJ>();
                        undoButton2.valueUpdates(chip, false);
                    }
                    // The card table recomputes its group totals after every seat change, so the
                    // group labels match the seats.
                    UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                    break;
                case UIManager.GameType.Game16C:
                    UIManager.Instance.SwitchSpritePlayWin(false);
                    if (GameObject.Find(seatNo).GetComponent<ButtonJJ>())
                    {
                        ButtonJJ undoButton2 = GameObject.Find(seatNo).GetComponent<ButtonJJ>();
                        undoButton2.valueUpdates(chip, false);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<GroupButtonJJ>())
                    {
                        GroupButtonJJ undoButton2 = GameObject.Find(seatNo).GetComponent<GroupButtonJJ>();
                        undoButton2.valueUpdates(chip, false);
                    }
                    UIManager.Instance.game.GetComponent<GameJoker16C>().UpdateTotalBalanceGroup();
                    break;
                case UIManager.GameType.Game52C:
                    UIManager.Instance.SwitchSpritePlayWin(false);
                    UIManager.Instance.EnableWinLabel(false);
                    Button52C undoButton3 = GameObject.Find(seatNo).GetComponent<Button52C>();
                    undoButton3.ValueUpdates(chip, false);
                    break;
                case UIManager.GameType.RT1:
                    // RT1 hides the last result's marker as soon as a stake changes.
                    UIManager.Instance.game.GetComponent<GameR>().winMarker.SetActive(false);
                    if (GameObject.Find(seatNo).GetComponent<BetButton>())
                    {
                        BetButton undoButton2 = GameObject.Find(seatNo).GetComponent<BetButton>();
                        undoButton2.valueUpdates(chip, false, false);
                    }
                    else if (GameObject.Find(seatNo).GetComponent<ButtonConnecter>())
                    {
                        ButtonConnecter undoButton2 = GameObject.Find(seatNo).GetComponent<ButtonConnecter>();
                        undoButton2.valueUpdates(chip, false, false);
                    }
                    break;
                default:
                    break;
            }

        }
        void HandleHistory(ISFSObject dt)
        {
        }
        /// <summary>
        /// Takes lastBet off one seat or group locally. The chips return to balance and leave
        /// inPlay, the stored total drops by lastBet, and the button is redrawn with the remainder:
        /// a seat at 10 with lastBet 4 is left at 6. It does not check playstatus. When lastBet is
        /// positive, the key must already be in the chosen map, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void SendClearSingleBetRequest(int lastBet, string seat, bool Group = false)
        {
            SFSObject obj = new SFSObject();
            obj.PutText("seatno", seat);
            obj.PutInt("lastbet", lastBet);
            obj.PutUtfString("cmd", "clrsb");
            // Balance and in-play move even when lastBet is 0 or negative; only the map update
            // below requires a positive amount.
            balance += lastBet;
            inPlay -= lastBet;

            UIManager.Instance.UpdateBalance(balance);
            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
            if (lastBet > 0)
            {
                if (Group)
                {
                    // Group removals read groupBetDict and single-seat removals read seatBetDict,
                    // chosen by the Group flag.
                    int temp = groupBetDict[seat];
                    Debug.Log(temp + " netCHip" + seat + " " + groupBetDict[seat]);
                    temp -= lastBet;
                    groupBetDict[seat] = temp;
                    OnUndo(seat, temp);
                }
                else
                {
                    int temp = seatBetDict[seat];
                    temp -= lastBet;
                    seatBetDict[seat] = temp;
                    OnUndo(seat, temp);
                }
            }
        }
        /// <summary>
        /// Undoes several chips at once. Each entry's bet is subtracted from its seat's total and
        /// returned to balance, and the seat is redrawn with what is left. Every entry must name a
        /// seat already in seatBetDict, or the indexer throws. Seats reduced to 0 stay in the map
        /// with value 0, so Clear and Double are disabled only when the map itself is empty.
        /// </summary>
        public void SendUndoGroupBetRequest(ISFSArray betArray)
        {
            SFSObject obj = new SFSObject();
            int netChip = 0;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    obj.PutSFSArray("undobets", betArray);
                    obj.PutUtfString("cmd", "clrmb");
                    int balanceD = 0;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (SFSObject bet in betArray)
                        {
                            int chip = bet.GetInt("bet");
                            string seatNo = bet.GetText("seat");
                            balanceD += chip;
                            // netChip is the seat's remaining total: a seat at 10 with bet 4 keeps
                            // 6, and OnUndo redraws 6.
                            netChip = seatBetDict[seatNo];
                            netChip -= chip;
                            seatBetDict[seatNo] = netChip;

                            OnUndo(seatNo, netChip);
                        }
                    }
                    // balanceD is the sum of all undone chips, moved from inPlay back to balance
                    // in one step.
                    balance += balanceD;
                    inPlay -= balanceD;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());

                    GroupBtnScript.RefreshInfoUI();
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    obj.PutSFSArray("undobets", betArray);
                    obj.PutUtfString("cmd", "clrmb");
                    balanceD = 0;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (SFSObject bet in betArray)
                        {
                            int chip = bet.GetInt("bet");
                            string seatNo = bet.GetText("seat");
                            balanceD += chip;
                            netChip = seatBetDict[seatNo];
                            netChip -= chip;
                            seatBetDict[seatNo] = netChip;

                            OnUndo(seatNo, netChip);
                        }
                    }
                    balance += balanceD;
                    inPlay -= balanceD;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());

                    GroupBtnScript.RefreshInfoUI();
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                        // S2W also disables its Remove button when no seats remain.
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, false);
                    }
                    Debug.Log(seatBetDict.Count + " seatbet");
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    obj.PutSFSArray("undobets", betArray);
                    obj.PutUtfString("cmd", "clrmb");
                    balanceD = 0;
                    netChip = 0;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (SFSObject bet in betArray)
                        {
                            int chip = bet.GetInt("bet");
                            string seatNo = bet.GetText("seat");
                            balanceD += chip;
                            netChip = seatBetDict[seatNo];
                            netChip -= chip;
                            seatBetDict[seatNo] = netChip;

                            OnUndo(seatNo, netChip);
                        }
                    }
                    balance += balanceD;
                    inPlay -= balanceD;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());

                    GroupBtnScript.RefreshInfoUI();
                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    obj.PutSFSArray("undobets", betArray);
                    obj.PutUtfString("cmd", "clrmb");
                    balanceD = 0;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (SFSObject bet in betArray)
                        {
                            int chip = bet.GetInt("bet");
                            string seatNo = bet.GetText("seat");
                            balanceD += chip;
                            netChip = seatBetDict[seatNo];
                            netChip -= chip;
                            seatBetDict[seatNo] = netChip;

                            OnUndo(seatNo, netChip);
                        }
                    }
                    balance += balanceD;
                    inPlay -= balanceD;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    // Card tables recompute their group totals after the seats change.
                    UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();

                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                    break;
                case UIManager.GameType.Game16C:
                    obj.PutSFSArray("undobets", betArray);
                    obj.PutUtfString("cmd", "clrmb");
                    balanceD = 0;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (SFSObject bet in betArray)
                        {
                            int chip = bet.GetInt("bet");
                            string seatNo = bet.GetText("seat");
                            balanceD += chip;
                            netChip = seatBetDict[seatNo];
                            netChip -= chip;
                            seatBetDict[seatNo] = netChip;

                            OnUndo(seatNo, netChip);
                        }
                    }
                    balance += balanceD;
                    inPlay -= balanceD;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    UIManager.Instance.game.GetComponent<GameJoker16C>().UpdateTotalBalanceGroup();

                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                    break;
                case UIManager.GameType.Game52C:
                    obj.PutSFSArray("undobets", betArray);
                    obj.PutUtfString("cmd", "clrmb");
                    balanceD = 0;
                    if (betArray != null && betArray.Count > 0)
                    {
                        foreach (SFSObject bet in betArray)
                        {
                            int chip = bet.GetInt("bet");
                            string seatNo = bet.GetText("seat");
                            balanceD += chip;
                            netChip = seatBetDict[seatNo];
                            netChip -= chip;
                            seatBetDict[seatNo] = netChip;

                            OnUndo(seatNo, netChip);
                        }
                    }
                    balance += balanceD;
                    inPlay -= balanceD;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    UIManager.Instance.game.GetComponent<Game52C>().UpdateTotalBalanceGroup();

                    if (gameController.seatBetDict.Count <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Doubles existing stakes locally as far as balance allows. Stakes are taken in the maps'
        /// enumeration order, seats before groups, while the running sum of current stakes stays
        /// within balance. Each taken stake then doubles unless its doubled value passes the table
        /// limit, and only doubled stakes are charged. Example: balance 15 with stakes 10, 4 and 3.
        /// The sums run 10, 14, 17, so the first two double and 14 is charged.
        /// </summary>
        public void SendDoubleRequest(System.Action<System.Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    ValidateDoubleBet();
                    SFSObject obj = new SFSObject();
                    obj.PutUtfString("cmd", "double");

                    int chipsRequired = 0;
                    List<string> sendSeatList = new List<string>();
                    foreach (KeyValuePair<string, int> bet in seatBetDict)
                    {
                        chipsRequired += bet.Value;
                        // chipsRequired keeps growing even past balance, so once one stake does
                        // not fit, no later stake can.
                        if (chipsRequired <= balance)
                        {
                            sendSeatList.Add(bet.Key);
                        }
                    }
                    foreach (KeyValuePair<string, int> bet in groupBetDict)
                    {
                        chipsRequired += bet.Value;
                        if (chipsRequired <= balance)
                        {
                            sendSeatList.Add(bet.Key);
                        }
                    }
                    Debug.Log("chipsRequired after: " + chipsRequired);
                    int betSent = 0;
                    bool mLimitReached = false;
                    foreach (string seat in sendSeatList)
                    {
                        bool maxLimitReached = false;
                        int prevBet = 0;
                        if (seatBetDict.ContainsKey(seat))
                        {
                            prevBet = seatBetDict[seat];
                        }
                        else
                        {
                            prevBet = groupBetDict[seat];
                        }
                        // curBet is the doubled total. The extra cost is prevBet itself, which is
                        // what betSent adds up.
                        int curBet = prevBet * 2;
                        switch (UIManager.Instance.gameType)
                        {
                            case UIManager.GameType.GameJJ1:
                                // Card tables throw on a stake above 10000, which aborts the whole
                                // double; ValidateDoubleBet already throws before any seat is
                                // doubled. RT1 and the others only skip that seat.
                                if (curBet > 10000)
                                    throw new MaxLimitReachedException();
                                break;
                            case UIManager.GameType.Game16C:
                            case UIManager.GameType.Game52C:
                                if (curBet > 10000)
                                    throw new MaxLimitReachedException();
                                break;
                            case UIManager.GameType.RT1:
                                // A stake of 3000 would become 6000, above 5000, so it stays at
                                // 3000 and is not charged.
                                if (curBet > 5000)
                                    maxLimitReached = true;
                                break;
                            default:
                                // For the remaining games the limit follows the seat name's
                                // length: "47" is checked against doubleBetLimit, "472" against
                                // tripleBetLimit.
                                switch (seat.Length)
                                {
                                    case 1:
                                        if (curBet > singleBetLimit)
                                            maxLimitReached = true;
                                        break;
                                    case 2:
                                        if (curBet > doubleBetLimit)
                                            maxLimitReached = true;
                                        break;
                                    case 3:
                                        if (curBet > tripleBetLimit)
                                            maxLimitReached = true;
                                        break;
                                }
                                break;
                        }
                        if (!maxLimitReached)
                        {
                            UpdateChipsOnSeat(seat, curBet);
                            // isGroupKey decides which map receives the doubled total. It answers
                            // false for game types it does not list, so their totals go to
                            // seatBetDict.
                            if (isGroupKey(seat))
                                groupBetDict[seat] = curBet;
                            else
                                seatBetDict[seat] = curBet;
                            betSent += prevBet;
                        }
                        else
                        {
                            // Remembers that at least one stake was held back, so the limit
                            // message is shown once after the loop.
                            mLimitReached = maxLimitReached;
                        }
                    }
                    Debug.Log("chipsRequired: " + chipsRequired + ", balance: " + balance);

                    // Shown when some stakes could not be covered; the stakes that were doubled
                    // still stand.
                    if (chipsRequired > balance)
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
                    }
                    if (mLimitReached)
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
                    }

                    // Only the stakes actually doubled are moved from balance to inPlay.
                    balance -= betSent;
                    inPlay += betSent;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());

                    // The card tables refresh their group totals after doubling.
                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.GameJJ1:
                            UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                            break;
                        case UIManager.GameType.Game16C:
                            UIManager.Instance.game.GetComponent<GameJoker16C>().UpdateTotalBalanceGroup();
                            break;
                        default:
                            break;
                    }
                }
                catch (System.Exception e)
                {
                    onError(e);
                }
            }
        }
        /// <summary>
        /// Classifies a stake key as a group bet. On the card tables only the eight listed "A" keys
        /// are groups. On RT1 every key other than "0" to "37" is a group, so straight numbers
        /// count as seats. Every other game type answers false.
        /// </summary>
        bool isGroupKey(string key)
        {
            bool isGroup = false;

            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    if (key == "AK" || key == "AQ" || key == "AJ" || key == "AH" || key == "AD" || key == "AC" || key == "AS" || key == "AA")
                        isGroup = true;
                    else
                        isGroup = false;
                    break;
                case UIManager.GameType.RT1:
                    if (key == "0" || key == "37" || key == "1" || key == "2" || key == "3" || key == "4" || key == "5" || key == "6" || key == "7" || key == "8" || key == "9" || key == "10" || key == "11" || key == "12" || key == "13" || key == "14" || key == "15" || key == "16" || key == "17" || key == "18" || key == "19" || key == "20" || key == "21" || key == "22" || key == "23" || key == "24" || key == "25" || key == "26" || key == "27" || key == "28" || key == "29" || key == "30" || key == "31" || key == "32" || key == "33" || key == "34" || key == "35" || key == "36")
                        isGroup = false;
                    else
                        isGroup = true;
                    break;
            }
            return isGroup;
        }
        public void SendHistoryRequest()
        {
            HandleHistory(null);
        }
        /// <summary>
        /// Asks the server for the pay tables, only while betting is open; the answer arrives as
        /// "paySlip".
        /// </summary>
        public void SendPaySlipRequest()
        {
            if (playstatus)
            {
                SFSObject obj = new SFSObject();
                obj.PutUtfString("cmd", "paySlip");
                SFSConnect.Instance.SendExtensionRequest("paySlip", obj);
            }
        }
        /// <summary>
        /// Replaces the stored history with "lucky_nos" from a result, keyed 0, 1, 2 in server
        /// order. Nothing is shown here; ShowSpinHistory renders it after the reveal.
        /// </summary>
        void UpdateSpinHistory(ISFSObject dt)
        {
            spinHistoryDict.Clear();
            ISFSArray lucky_nos = new SFSArray();
            int count = 0;
            int bonus = 1;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    count = 0;
                    lucky_nos = dt.GetSFSArray("lucky_nos");
                    foreach (SFSObject luckyyNos in lucky_nos)
                    {
                        string ln = luckyyNos.GetText("lucky_no");
                        spinHistoryDict.Add(count, luckyyNos);
                        count++;
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    lucky_nos = dt.GetSFSArray("lucky_nos");
                    foreach (SFSObject luckyyNos in lucky_nos)
                    {
                        string ln = luckyyNos.GetText("lucky_no");
                        bonus = luckyyNos.GetInt("bonus");
                        spinHistoryDict.Add(count, luckyyNos);
                        count++;
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    lucky_nos = dt.GetSFSArray("lucky_nos");
                    count = 0;
                    foreach (SFSObject luckyyNos in lucky_nos)
                    {
                        string ln = luckyyNos.GetText("lucky_no");
                        spinHistoryDict.Add(count, luckyyNos);
                        count++;
                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    lucky_nos = dt.GetSFSArray("lucky_nos");
                    foreach (SFSObject luckyyNos in lucky_nos)
                    {
                        string ln = luckyyNos.GetText("lucky_no");
                        bonus = luckyyNos.GetInt("bonus");
                        spinHistoryDict.Add(count, luckyyNos);
                        count++;
                    }
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    lucky_nos = dt.GetSFSArray("lucky_nos");
                    foreach (SFSObject luckyyNos in lucky_nos)
                    {
                        string ln = luckyyNos.GetText("lucky_no");
                        bonus = luckyyNos.GetInt("bonus");
                        spinHistoryDict.Add(count, luckyyNos);
                        count++;
                    }
                    break;
                case UIManager.GameType.RT1:
                    spinHistoryDict.Clear();
                    count = 0;
                    lucky_nos = dt.GetSFSArray("lucky_nos");
                    foreach (SFSObject luckyyNos in lucky_nos)
                    {
                        spinHistoryDict.Add(count, luckyyNos);
                        count++;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Pushes the stored history into the history slots. TC1 and double chance fill several
        /// rows per entry from parts of the number; the other games show the whole number once per
        /// entry.
        /// </summary>
        public void ShowSpinHistory()
        {
            string ln = string.Empty;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    foreach (KeyValuePair<int, ISFSObject> pair in spinHistoryDict)
                    {
                        ln = pair.Value.GetText("lucky_no");

                        // TC1 spreads each entry over three rows spaced 10 slots apart. Slot k
                        // shows the full number, k+10 its last two digits and k+20 its last digit,
                        // so "472" at key 0 gives "472", "72" and "2".
                        string s2 = ln.Substring(1, 2);
                        string s3 = ln.Substring(2, 1);
                        int oo = pair.Value.GetInt("bonus");
                        string str = pair.Value.GetText("time");
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key, ln, oo, str);
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key + 10, s2, oo, str);
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key + 20, s3, oo, str);
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    foreach (KeyValuePair<int, ISFSObject> pair in spinHistoryDict)
                    {
                        ln = pair.Value.GetText("lucky_no");
                        int bonus = pair.Value.GetInt("bonus");
                        string str = pair.Value.GetText("time");

                        UIManager.Instance.UpdateGamePlayHistory(pair.Key, ln, bonus, str);
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    foreach (KeyValuePair<int, ISFSObject> pair in spinHistoryDict)
                    {
                        ln = pair.Value.GetText("lucky_no");

                        // Double chance shows the first two characters at slot k and the second
                        // character at k+6: "38" gives "38" and "8".
                        string s2 = ln.Substring(0, 2);
                        string s3 = ln.Substring(1, 1);
                        int bonus = pair.Value.GetInt("bonus");
                        string str = pair.Value.GetText("time");
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key, s2, bonus, str);
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key + 6, s3, bonus, str);
                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    foreach (KeyValuePair<int, ISFSObject> pair in spinHistoryDict)
                    {
                        ln = pair.Value.GetText("lucky_no");
                        int bonus = pair.Value.GetInt("bonus");
                        string str = pair.Value.GetText("time");
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key, ln, bonus, str);
                    }
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    foreach (KeyValuePair<int, ISFSObject> pair in spinHistoryDict)
                    {
                        ln = pair.Value.GetText("lucky_no");
                        int bonus = pair.Value.GetInt("bonus");
                        string str = pair.Value.GetText("time");
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key, ln, bonus, str);
                    }
                    break;
                case UIManager.GameType.RT1:
                    foreach (KeyValuePair<int, ISFSObject> pair in spinHistoryDict)
                    {
                        int bonus = pair.Value.GetInt("bonus");
                        ln = pair.Value.GetText("lucky_no");
                        string str = pair.Value.GetText("time");
                        UIManager.Instance.UpdateGamePlayHistory(pair.Key, ln, bonus, str);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Repeat: swaps the current stakes for last round's snapshot, locally. The current stakes
        /// are refunded to balance and their buttons zeroed, then each snapshot entry is drawn,
        /// stored and charged. Example: balance 50 with 6 on the table and a snapshot totalling 20
        /// ends with 36 in balance and 20 in play.
        /// </summary>
        public void SendRebetRequest(System.Action<System.Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    ValidateRebet();
                    int totalGainChip = 0;
                    int toalPrevGainChip = 0;
                    List<string> cordList = new List<string>();
                    List<string> groupCordList = new List<string>();
                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.TC1:
                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                            {
                                totalGainChip += bet.Value;
                                cordList.Add(bet.Key);
                            }
                            foreach (string cord in cordList)
                            {
                                // Each old seat is redrawn empty before seatBetDict is cleared, so
                                // no stale chips stay on screen.
                                seatBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            balance += totalGainChip;
                            inPlay -= totalGainChip;
                            seatBetDict.Clear();
                            // Snapshot stakes are written back as totals, not added to anything,
                            // since the map was just emptied.
                            foreach (KeyValuePair<string, int> prevBet in previousBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                seatBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            // Charges the whole snapshot after the refund above; ValidateRebet has
                            // already checked it against balance.
                            balance -= toalPrevGainChip;
                            inPlay += toalPrevGainChip;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        case UIManager.GameType.GameS2W:
                            ValidateRebet();
                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                            {
                                totalGainChip += bet.Value;
                                cordList.Add(bet.Key);
                            }
                            foreach (string cord in cordList)
                            {
                                seatBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            balance += totalGainChip;
                            inPlay -= totalGainChip;
                            seatBetDict.Clear();
                            foreach (KeyValuePair<string, int> prevBet in previousBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                seatBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            balance -= toalPrevGainChip;
                            inPlay += toalPrevGainChip;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        case UIManager.GameType.DOUBLE_CHANCE:
                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                            {
                                totalGainChip += bet.Value;
                                cordList.Add(bet.Key);
                            }
                            foreach (string cord in cordList)
                            {
                                seatBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            balance += totalGainChip;
                            inPlay -= totalGainChip;
                            seatBetDict.Clear();
                            foreach (KeyValuePair<string, int> prevBet in previousBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                seatBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            balance -= toalPrevGainChip;
                            inPlay += toalPrevGainChip;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        case UIManager.GameType.GameJJ1:
                            ValidateRebet();
                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                            {
                                totalGainChip += bet.Value;
                                cordList.Add(bet.Key);
                            }
                            foreach (string cord in cordList)
                            {
                                seatBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            groupCordList = new List<string>();
                            // The card tables also refund and redraw group stakes, then restore
                            // previousGroupBet alongside previousBet.
                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                            {
                                totalGainChip += bet.Value;
                                groupCordList.Add(bet.Key);
                            }
                            foreach (string cord in groupCordList)
                            {
                                groupBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            balance += totalGainChip;
                            inPlay -= totalGainChip;
                            seatBetDict.Clear();
                            foreach (KeyValuePair<string, int> prevBet in previousBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                seatBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            foreach (KeyValuePair<string, int> prevBet in previousGroupBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                groupBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            balance -= toalPrevGainChip;
                            inPlay += toalPrevGainChip;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        case UIManager.GameType.Game16C:
                        case UIManager.GameType.Game52C:
                            ValidateRebet();
                            foreach (KeyValuePair<string, int> bet in seatBetDict)
                            {
                                totalGainChip += bet.Value;
                                cordList.Add(bet.Key);
                            }
                            foreach (string cord in cordList)
                            {
                                seatBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            groupCordList = new List<string>();
                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                            {
                                totalGainChip += bet.Value;
                                groupCordList.Add(bet.Key);
                            }
                            foreach (string cord in groupCordList)
                            {
                                groupBetDict[cord] = 0;
                                UpdateChipsOnSeat(cord, 0);
                            }
                            balance += totalGainChip;
                            inPlay -= totalGainChip;
                            seatBetDict.Clear();
                            foreach (KeyValuePair<string, int> prevBet in previousBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                seatBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            foreach (KeyValuePair<string, int> prevBet in previousGroupBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                groupBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            balance -= toalPrevGainChip;
                            inPlay += toalPrevGainChip;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        case UIManager.GameType.RT1:
                            ValidateRebet();
                            // RT1 refunds and clears through SendClearRequest instead of the
                            // per-seat loops, which also resets every button and connector on the
                            // table.
                            SendClearRequest();
                            foreach (KeyValuePair<string, int> prevBet in previousBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                seatBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            foreach (KeyValuePair<string, int> prevBet in previousGroupBet)
                            {
                                int updatedChip = prevBet.Value;
                                string cord = prevBet.Key;
                                UpdateChipsOnSeat(cord, updatedChip);
                                groupBetDict[cord] = updatedChip;
                                toalPrevGainChip += updatedChip;
                            }
                            balance -= toalPrevGainChip;
                            inPlay += toalPrevGainChip;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        default:
                            break;
                    }
                    // Repeat is disabled after one use per round; each reset path enables it again
                    // when a snapshot exists.
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                }
                catch (System.Exception e)
                {
                    onError(e);
                }
            }
        }
        /// <summary>
        /// Stamped by SendSpawnRequest and compared in the "init" handler to take the round trip
        /// off sec.
        /// </summary>
        System.DateTime requesTime;
        System.DateTime responceTime;
        /// <summary>
        /// Records the request time just before sending, so the "init" handler can measure how long
        /// the server took to answer.
        /// </summary>
        public void SendSpawnRequest()
        {
            requesTime = System.DateTime.Now;
            Debug.Log(requesTime + " : reques time");
            SFSObject obj = new SFSObject();
            obj.PutUtfString("cmd", "spawnMe");
            SFSConnect.Instance.SendExtensionRequest("spawnMe", obj);
        }
        /// <summary>
        /// Signals failure by throwing, not by a return value. NotEnoughCoinsException is thrown
        /// when the new chip alone exceeds balance. MaxLimitReachedException is thrown when the
        /// seat's stake plus the chip passes the table's limit. Example: on RT1 a seat holding 4990
        /// with a 20 chip reaches 5010 and is refused.
        /// </summary>
        public void ValidateSingleBet(int bet, string seat, bool groupB = false)
        {
            int curBet = bet;
            if (curBet > balance)
            {
                throw new NotEnoughCoinsException();
            }

            // The limit applies to the seat's or the group's cumulative stake, not the single chip.
            if (seatBetDict.ContainsKey(seat))
            {
                curBet += seatBetDict[seat];
            }
            else if (groupB && groupBetDict.ContainsKey(seat))
            {
                curBet += groupBetDict[seat];
            }
            // Card tables and RT1 use fixed ceilings; the other games use the server limits chosen
            // by name length.
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                    if (curBet > 10000)
                        throw new MaxLimitReachedException();
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    if (curBet > 10000)
                        throw new MaxLimitReachedException();
                    break;
                case UIManager.GameType.RT1:
                    if (curBet > 5000)
                        throw new MaxLimitReachedException();
                    break;
                default:
                    // Names of other lengths match no case and pass without a limit check.
                    switch (seat.Length)
                    {
                        case 1:
                            if (curBet > singleBetLimit)
                                throw new MaxLimitReachedException();
                            break;
                        case 2:
                            if (curBet > doubleBetLimit)
                                throw new MaxLimitReachedException();
                            break;
                        case 3:
                            if (curBet > tripleBetLimit)
                                throw new MaxLimitReachedException();
                            break;
                    }
                    break;
            }

        }
        /// <summary>
        /// Checks an S2W odd or even bet. First five chips are tested against balance, then each
        /// seat "0" to "9" is tested with one chip against the per-seat limits. The first failure
        /// is logged and passed back to the caller.
        /// </summary>
        private void ValidateOEBet(int section, bool row, int tab, string name)
        {
            int totalBetChip = curChip * 5;
            if (totalBetChip > balance)
            {
                throw new NotEnoughCoinsException();
            }
            List<string> betListC = new List<string>();
            betListC.Clear();
            for (int i = 0; i < 10; i++)
            {
                string seat = null;
                if (name == "E")
                {
                    seat = i.ToString();
                    betListC.Add(seat);
                }
                else
                {
                    seat = i.ToString();
                    betListC.Add(seat);
                }
            }

            // Every one of the ten digits is checked, so a seat near its limit blocks both the odd
            // and the even bet.
            foreach (string seat in betListC)
            {
                int curBet = curChip;
                try
                {
                    ValidateSingleBet(curBet, seat);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());

                    throw e;
                }
            }
        }
        /// <summary>
        /// Checks a ten-seat row or column bet before SendBetArrayRequest commits it. The seat
        /// names are built exactly as SendBetArrayRequest builds them, so the two must change
        /// together. Row r of section 2 is "r0" to "r9", column c is "0c" to "9c", and section 3
        /// adds 100 times the tab: tab 4, row 7 gives "470" to "479".
        /// </summary>
        public void ValidateMultiBet(int section, bool row, int tab, string name)
        {
            int totalBetChip = curChip * 10;
            string seat = null;
            switch (UIManager.Instance.gameType)
            {
                // Listed first but applies only to types without their own case; the total needed
                // is ten chips.
                default:
                    if (totalBetChip > balance)
                    {
                        throw new NotEnoughCoinsException();
                    }
                    for (int i = 0; i < 10; i++)
                    {
                        int curBet = curChip;
                        seat = null;
                        if (row)
                        {
                            if (section == 2)
                            {
                                seat = (i + (System.Convert.ToInt32(name)) * 10).ToString("D2");
                            }
                            else if (section == 3)
                            {
                                // Tab 0 adds nothing, and tab t adds t*100, placing the seats in
                                // that tab's hundred-block.
                                int tabIndex = tab == 0 ? 0 : (tab) * 100;
                                seat = (tabIndex + (i + (System.Convert.ToInt32(name)) * 10)).ToString("D3");
                            }
                        }
                        else
                        {
                            if (section == 2)
                            {
                                seat = ((i * 10) + (System.Convert.ToInt32(name))).ToString("D2");
                            }
                            else if (section == 3)
                            {
                                int tabIndex = tab == 0 ? 0 : (tab) * 100;
                                seat = (tabIndex + ((i * 10) + (System.Convert.ToInt32(name)))).ToString("D3");
                            }
                        }
                        try
                        {
                            ValidateSingleBet(curBet, seat);
                        }
                        catch (System.Exception e)
                        {
                            Debug.Log(e.ToString());

                            throw e;
                        }
                    }
                    break;
                // JJ1 rows cover three seats named i followed by tab, and columns cover four seats
                // named tab followed by i. Tab 2 gives "02", "12", "22" for a row and "20" to "23"
                // for a column.
                case UIManager.GameType.GameJJ1:
                    if (row)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            totalBetChip = (curChip * 3);
                            if (totalBetChip > balance)
                            {
                                throw new NotEnoughCoinsException();
                            }
                            seat = i + string.Empty + tab;
                            try
                            {
                                ValidateSingleBet(curChip, seat);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());

                                throw e;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            totalBetChip = (curChip * 4);
                            if (totalBetChip > balance)
                            {
                                throw new NotEnoughCoinsException();
                            }
                            seat = tab + string.Empty + i;
                            try
                            {
                                ValidateSingleBet(curChip, seat);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());

                                throw e;
                            }
                        }
                    }
                    break;
                // 16C uses four seats in both directions, named the same way as JJ1.
                case UIManager.GameType.Game16C:
                    if (row)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            totalBetChip = (curChip * 4);
                            if (totalBetChip > balance)
                            {
                                throw new NotEnoughCoinsException();
                            }
                            seat = i + string.Empty + tab;
                            try
                            {
                                ValidateSingleBet(curChip, seat);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());

                                throw e;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            totalBetChip = (curChip * 4);
                            if (totalBetChip > balance)
                            {
                                throw new NotEnoughCoinsException();
                            }
                            seat = tab + string.Empty + i;
                            try
                            {
                                ValidateSingleBet(curChip, seat);
                            }
                            catch (System.Exception e)
                            {
                                Debug.Log(e.ToString());

                                throw e;
                            }
                        }
                    }
                    break;
            }

        }
        /// <summary>
        /// A trial run of the random draw. It picks its own random seats, which need not match the
        /// ones GenRandomBet picks next, and throws only if not even one chip fits within balance
        /// plus the section's existing stake. Since every chip costs curChip, this amounts to
        /// curChip exceeding that sum. A section outside 1 to 6 leaves betList null, and the loop
        /// below throws.
        /// </summary>
        public void ValidateRandBet(int section, int randBetChip)
        {
            List<string> betList = null;
            if (section == 1)
            {
                betList = new List<string>(section1Slots);
            }
            else if (section == 2)
            {
                betList = new List<string>(section2Slots);
            }
            else if (section == 3)
            {
                // Takes the current triple-number tab's hundred names, just as GenRandomBet does.
                int startIndex = (tripleBetTabIndex) * 100;
                int endIndex = (tripleBetTabIndex + 1) * 100;
                betList = new List<string>();
                for (int i = startIndex; i < endIndex; i++)
                {
                    betList.Add(section3Slots[i].ToString());
                }
            }
            else if (section == 4)
            {
                betList = new List<string>(section4Slots);
            }
            else if (section == 5)
            {
                betList = new List<string>(section5Slots);
            }
            else if (section == 6)
            {
                betList = new List<string>(section6Slots);
            }
            // The section's existing stake counts toward what is available, because a random bet
            // replaces it.
            int prevBet = 0;
            foreach (string betSeat in betList)
            {
                if (seatBetDict.ContainsKey(betSeat))
                {
                    prevBet += seatBetDict[betSeat];
                }
            }

            List<string> selectedSlots = new List<string>();
            for (int i = 0; i < randBetChip; i++)
            {
                int index = Random.Range(0, betList.Count);
                string betSeat = betList[index];
                selectedSlots.Add(betSeat);
                betList.Remove(betSeat);
            }
            int chipCount = 0;
            int validChipsToBet = 0;
            ISFSArray betArray = new SFSArray();
            foreach (string seat in selectedSlots)
            {
                chipCount += curChip;
                if (chipCount <= balance + prevBet)
                {
                    validChipsToBet += 1;
                }
            }
            // Fails only when no chip at all fits; a partial fit passes and becomes PARTIAL in
            // GenRandomBet.
            if (validChipsToBet <= 0)
            {
                throw new NotEnoughCoinsException();
            }
        }
        /// <summary>
        /// Throws when the balance cannot double even the first bet, or on a card table when a
        /// stake that would be doubled passes 10000.
        /// </summary>
        public void ValidateDoubleBet()
        {
            // The same selection as SendDoubleRequest: stakes are taken while the running sum
            // stays within balance.
            int chipsRequired = 0;
            List<string> sendSeatList = new List<string>();
            foreach (KeyValuePair<string, int> bet in seatBetDict)
            {
                chipsRequired += bet.Value;
                if (chipsRequired <= balance)
                {
                    sendSeatList.Add(bet.Key);
                }
            }
            foreach (KeyValuePair<string, int> bet in groupBetDict)
            {
                chipsRequired += bet.Value;
                if (chipsRequired <= balance)
                {
                    sendSeatList.Add(bet.Key);
                }
            }
            // Throws when even the first stake cannot be covered.
            if (sendSeatList.Count <= 0)
            {
                throw new NotEnoughCoinsException();
            }
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.GameJJ1:
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    foreach (string seat in sendSeatList)
                    {
                        // Only the stakes that would be doubled are checked against the card-table
                        // ceiling.
                        if ((seatBetDict.ContainsKey(seat) ? seatBetDict[seat] : groupBetDict[seat]) * 2 > 10000)
                            throw new MaxLimitReachedException();
                    }
                    break;
            }
        }
        /// <summary>
        /// Throws NotEnoughCoinsException when last round's seat and group stakes together exceed
        /// the current balance.
        /// </summary>
        public void ValidateRebet()
        {
            int prevBet = 0;
            foreach (KeyValuePair<string, int> bet in seatBetDict)
            {
                prevBet += bet.Value;
            }
            int totalBetChip = 0;
            foreach (KeyValuePair<string, int> bet in previousBet)
            {
                totalBetChip += bet.Value;
            }
            foreach (KeyValuePair<string, int> bet in groupBetDict)
            {
                prevBet += bet.Value;
            }
            foreach (KeyValuePair<string, int> bet in previousGroupBet)
            {
                totalBetChip += bet.Value;
            }
            if (totalBetChip > balance)
            {
                throw new NotEnoughCoinsException();
            }
        }
        /// <summary>
        /// Adds one curChip to a seat locally. The method validates, moves the chip from balance to
        /// inPlay, stores the new total and redraws: a seat holding 6 with curChip 2 becomes 8. The
        /// stake stays local until SendAllBetRequest submits it.
        /// </summary>
        public void SendBetRequest(string seat, System.Action<System.Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    int curBet = curChip;
                    ValidateSingleBet(curBet, seat);
                    // Balance changes only after validation succeeds, so a refused chip leaves
                    // every figure untouched.
                    inPlay += curBet;
                    balance -= curBet;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    int prevBet = 0;
                    if (seatBetDict.ContainsKey(seat))
                    {
                        prevBet = seatBetDict[seat];
                    }
                    prevBet += curBet;
                    seatBetDict[seat] = prevBet;
                    UpdateChipsOnSeat(seat, prevBet);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }
        /// <summary>
        /// Sets a seat to an absolute amount. Any old stake on the seat is refunded first, then
        /// currentBet is charged, so 6 on the seat and a currentBet of 10 costs 4 net. Validation
        /// runs against the seat as it stands before the refund.
        /// </summary>
        public void SendBetRequest(string seat, int currentBet, System.Action<System.Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    ValidateSingleBet(currentBet, seat);
                    if (seatBetDict.ContainsKey(seat))
                    {
                        inPlay -= seatBetDict[seat];
                        balance += seatBetDict[seat];
                    }
                    inPlay += currentBet;
                    balance -= currentBet;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    // The indexer stores currentBet as the seat's new total, adding the seat if it
                    // was absent.
                    seatBetDict[seat] = currentBet;
                    UpdateChipsOnSeat(seat, currentBet);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }
        /// <summary>
        /// Adds one curChip to a group key. The total is stored under seat in groupBetDict but
        /// drawn on the object named GroupName, so the two names may differ. The button sound plays
        /// even when betting is closed.
        /// </summary>
        public void SendGroupBetRequest(string seat, string GroupName, System.Action<System.Exception> onError)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_RT);
            if (playstatus)
            {
                try
                {
                    int curBet = curChip;
                    // Passing true makes the validation include the group's existing stake.
                    ValidateSingleBet(curChip, seat, true);
                    inPlay += curBet;
                    balance -= curBet;
                    UIManager.Instance.UpdateBalance(balance);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    int prevBet = 0;
                    if (groupBetDict.ContainsKey(seat))
                    {
                        prevBet = groupBetDict[seat];
                    }
                    prevBet += curBet;
                    groupBetDict[seat] = prevBet;
                    UpdateChipsOnSeat(GroupName, prevBet);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }
        /// <summary>
        /// Puts one curChip on every seat of a row, column, odd/even set or card group in one
        /// action. Every seat is validated first, and the total is charged at once at the end.
        /// </summary>
        public void SendBetArrayRequest(int section, bool row, int tab, string name, System.Action<System.Exception> onError)
        {
            if (playstatus)
            {
                try
                {
                    int betValue = 0;
                    ISFSArray betArray = new SFSArray();
                    int curBet = curChip;
                    string seat = null;
                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.TC1:
                            ValidateMultiBet(section, row, tab, name);
                            for (int i = 0; i < 10; i++)
                            {
                                seat = null;
                                if (row)
                                {
                                    if (section == 2)
                                    {
                                        // Row and column names are built the same way as in
                                        // ValidateMultiBet: row 7 of section 2 gives "70" to "79".
                                        seat = (i + (System.Convert.ToInt32(name)) * 10).ToString("D2");
                                    }
                                    else if (section == 3)
                                    {
                                        int tabIndex = tab == 0 ? 0 : (tab) * 100;
                                        seat = (tabIndex + (i + (System.Convert.ToInt32(name)) * 10)).ToString("D3");
                                    }
                                }
                                else
                                {
                                    if (section == 2)
                                    {
                                        seat = ((i * 10) + (System.Convert.ToInt32(name))).ToString("D2");
                                    }
                                    else if (section == 3)
                                    {
                                        int tabIndex = tab == 0 ? 0 : (tab) * 100;
                                        seat = (tabIndex + ((i * 10) + (System.Convert.ToInt32(name)))).ToString("D3");
                                    }
                                }

                                // Each seat's stored total grows by one chip, and betValue
                                // collects the cost: ten chips for a full row.
                                curBet = curChip;
                                if (seatBetDict.ContainsKey(seat))
                                {
                                    curBet += seatBetDict[seat];
                                }
                                UpdateChipsOnSeat(seat, curBet);
                                seatBetDict[seat] = curBet;
                                betValue += curChip;
                            }
                            // The whole row is charged in one step after every seat was updated.
                            balance -= betValue;
                            inPlay += betValue;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            // Refreshes the group info labels after the row bet.
                            GroupBtnScript.RefreshInfoUI();
                            break;
                        case UIManager.GameType.GameS2W:
                            ValidateOEBet(section, row, tab, name);
                            for (int i = 0; i < 10; i++)
                            {
                                seat = null;
                                if (name == "E")
                                {
                                    // Name "E" takes the digits 0, 2, 4, 6 and 8, and any other
                                    // name takes 1, 3, 5, 7 and 9. Either way that is five seats,
                                    // matching the five chips ValidateOEBet checks.
                                    if (i % 2 == 0)
                                    {
                                        seat = i.ToString();
                                        curBet = curChip;
                                        if (seatBetDict.ContainsKey(seat))
                                        {
                                            curBet += seatBetDict[seat];
                                        }
                                        UpdateChipsOnSeat(seat, curBet);
                                        seatBetDict[seat] = curBet;
                                        betValue += curChip;
                                    }
                                }
                                else
                                {
                                    if (i % 2 != 0)
                                    {
                                        seat = i.ToString();
                                        curBet = curChip;
                                        if (seatBetDict.ContainsKey(seat))
                                        {
                                            curBet += seatBetDict[seat];
                                        }
                                        UpdateChipsOnSeat(seat, curBet);
                                        seatBetDict[seat] = curBet;
                                        betValue += curChip;
                                    }
                                }
                            }
                            balance -= betValue;
                            inPlay += betValue;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            GroupBtnScript.RefreshInfoUI();
                            break;
                        case UIManager.GameType.DOUBLE_CHANCE:
                            ValidateMultiBet(section, row, tab, name);

                            for (int i = 0; i < 10; i++)
                            {
                                seat = null;
                                if (row)
                                {
                                    if (section == 2)
                                    {
                                        seat = (i + (System.Convert.ToInt32(name)) * 10).ToString("D2");
                                    }
                                    else if (section == 3)
                                    {
                                        int tabIndex = tab == 0 ? 0 : (tab) * 100;
                                        seat = (tabIndex + (i + (System.Convert.ToInt32(name)) * 10)).ToString("D3");
                                    }
                                }
                                else
                                {
                                    if (section == 2)
                                    {
                                        seat = ((i * 10) + (System.Convert.ToInt32(name))).ToString("D2");
                                    }
                                    else if (section == 3)
                                    {
                                        int tabIndex = tab == 0 ? 0 : (tab) * 100;
                                        seat = (tabIndex + ((i * 10) + (System.Convert.ToInt32(name)))).ToString("D3");
                                    }
                                }

                                curBet = curChip;
                                if (seatBetDict.ContainsKey(seat))
                                {
                                    curBet += seatBetDict[seat];
                                }
                                UpdateChipsOnSeat(seat, curBet);
                                seatBetDict[seat] = curBet;
                                betValue += curChip;
                            }
                            balance -= betValue;
                            inPlay += betValue;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            GroupBtnScript.RefreshInfoUI();
                            break;
                        case UIManager.GameType.GameJJ1:
                            ValidateMultiBet(section, row, tab, name);
                            seat = null;
                            // The group object named by name lists its member seats in
                            // ConnectButtons. Each member gets one chip as a single-seat stake,
                            // and the group object records the chip and counts the bet.
                            GroupButtonJJ grpBtn = GameObject.Find(name).GetComponent<GroupButtonJJ>();
                            grpBtn.GroupbetCount++;
                            grpBtn.chipValueHistory.Add(curChip);
                            foreach (string child in grpBtn.ConnectButtons)
                            {
                                ButtonJJ btn = GameObject.Find(child).GetComponent<ButtonJJ>();
                                btn.groupBetCount++;
                                btn.parentName.Add(name);
                                btn.lastbetGroup = row;
                                if (btn.lastbetGroup)
                                {
                                    // In a row bet the member's first name character indexes the
                                    // parent's childBetValue; in a column bet, the second. Member
                                    // "21" bumps index 2 in a row and index 1 in a column.
                                    GameObject.Find(btn.parentName[btn.parentName.Count - 1]).GetComponent<GroupButtonJJ>().childBetValue[int.Parse(btn.name.Substring(0, 1))] += 1;

                                }
                                else
                                {
                                    GameObject.Find(btn.parentName[btn.parentName.Count - 1]).GetComponent<GroupButtonJJ>().childBetValue[int.Parse(btn.name.Substring(1, 1))] += 1;
                                }
                                curBet = curChip;
                                if (seatBetDict.ContainsKey(child))
                                {
                                    curBet += seatBetDict[child];
                                }
                                UpdateChipsOnSeat(child, curBet);
                                seatBetDict[child] = curBet;
                                betValue += curChip;

                            }
                            // All members are charged together: curChip times the member count.
                            balance -= betValue;
                            inPlay += betValue;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            // The card table recomputes its group totals after the members change.
                            UIManager.Instance.game.GetComponent<GameJoker>().UpdateTotalBalanceGroup();
                            break;
                        case UIManager.GameType.Game16C:
                            ValidateMultiBet(section, row, tab, name);
                            seat = null;
                            grpBtn = GameObject.Find(name).GetComponent<GroupButtonJJ>();
                            grpBtn.GroupbetCount++;
                            grpBtn.chipValueHistory.Add(curChip);
                            foreach (string child in grpBtn.ConnectButtons)
                            {
                                ButtonJJ btn = GameObject.Find(child).GetComponent<ButtonJJ>();
                                btn.groupBetCount++;
                                btn.parentName.Add(name);
                                btn.lastbetGroup = row;
                                if (btn.lastbetGroup)
                                {
                                    GameObject.Find(btn.parentName[btn.parentName.Count - 1]).GetComponent<GroupButtonJJ>().childBetValue[int.Parse(btn.name.Substring(0, 1))] += 1;

                                }
                                else
                                {
                                    GameObject.Find(btn.parentName[btn.parentName.Count - 1]).GetComponent<GroupButtonJJ>().childBetValue[int.Parse(btn.name.Substring(1, 1))] += 1;
                                }
                                curBet = curChip;
                                if (seatBetDict.ContainsKey(child))
                                {
                                    curBet += seatBetDict[child];
                                }
                                UpdateChipsOnSeat(child, curBet);
                                seatBetDict[child] = curBet;

                                betValue += curChip;

                            }
                            balance -= betValue;
                            inPlay += betValue;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            UIManager.Instance.game.GetComponent<GameJoker16C>().UpdateTotalBalanceGroup();
                            break;
                        case UIManager.GameType.Game52C:
                            ValidateMultiBet(section, row, tab, name);
                            seat = null;

                            balance -= betValue;
                            inPlay += betValue;
                            UIManager.Instance.UpdateBalance(balance);
                            UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                            break;
                        default:
                            break;
                    }

                }
                catch (System.Exception e)
                {
                    Debug.Log(e.ToString());
                    onError(e);
                }
            }
        }
        /// <summary>
        /// Builds the round's single "bet" request from the local stake maps. Most games send plain
        /// seat and bet pairs. The card tables and RT1 wrap each stake as an object with a group_id
        /// and a seats list: a single seat becomes a one-seat group, and a group key is expanded to
        /// its connected buttons. The default case is listed first but handles only types without
        /// their own case.
        /// </summary>
        public void SendAllBetRequest()
        {
            ISFSArray betArray = new SFSArray();
            Debug.Log(groupBetDict.Count + " g s " + seatBetDict.Count);
            switch (UIManager.Instance.gameType)
            {
                default:
                    foreach (KeyValuePair<string, int> bet in seatBetDict)
                    {
                        ISFSObject betData = new SFSObject();
                        betData.PutText("seat", bet.Key);
                        betData.PutInt("bet", bet.Value);
                        betArray.AddSFSObject(betData);
                    }
                    ISFSObject betObj = new SFSObject();
                    betObj.PutSFSArray("bets", betArray);
                    betObj.PutUtfString("cmd", "bet");
                    SFSConnect.Instance.SendExtensionRequest("bet", betObj);

                    break;
                case UIManager.GameType.GameJJ1:
                    foreach (KeyValuePair<string, int> bet in seatBetDict)
                    {
                        ISFSObject one = new SFSObject();
                        ISFSObject two = new SFSObject();
                        ISFSArray three = new SFSArray();
                        // Single seats use group id GRP1. Groups carry their member count, so a
                        // four-seat group becomes GRP4.
                        two.PutText("group_id", "GRP1");
                        one.PutText("seat", bet.Key);
                        three.AddSFSObject(one);
                        two.PutSFSArray("seats", three);
                        two.PutInt("bet", bet.Value);
                        betArray.AddSFSObject(two);
                    }
                    if (groupBetDict.Count > 0)
                    {
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            // The group key must name a scene object with GroupButtonJJ; its
                            // ConnectButtons supply the member seats.
                            GroupButtonJJ grp = GameObject.Find(bet.Key).GetComponent<GroupButtonJJ>();
                            ISFSObject two = new SFSObject();
                            ISFSArray three = new SFSArray();

                            two.PutText("group_id", "GRP" + grp.ConnectButtons.Length);
                            foreach (string child in grp.ConnectButtons)
                            {
                                ISFSObject one = new SFSObject();
                                one.PutText("seat", child);
                                three.AddSFSObject(one);
                            }
                            two.PutSFSArray("seats", three);
                            two.PutInt("bet", bet.Value);
                            betArray.AddSFSObject(two);
                        }
                    }
                    betObj = new SFSObject();
                    betObj.PutSFSArray("bets", betArray);
                    betObj.PutUtfString("cmd", "bet");
                    SFSConnect.Instance.SendExtensionRequest("bet", betObj);
                    break;
                case UIManager.GameType.Game16C:
                    Debug.Log("Sending bets");
                    foreach (KeyValuePair<string, int> bet in seatBetDict)
                    {
                        ISFSObject one = new SFSObject();
                        ISFSObject two = new SFSObject();
                        ISFSArray three = new SFSArray();
                        // 16C prefixes its group ids with SC_, otherwise the same shape as JJ1.
                        two.PutText("group_id", "SC_GRP1");
                        one.PutText("seat", bet.Key);
                        three.AddSFSObject(one);
                        two.PutSFSArray("seats", three);
                        two.PutInt("bet", bet.Value);
                        betArray.AddSFSObject(two);
                    }
                    if (groupBetDict.Count > 0)
                    {
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            GroupButtonJJ grp = GameObject.Find(bet.Key).GetComponent<GroupButtonJJ>();
                            ISFSObject two = new SFSObject();
                            ISFSArray three = new SFSArray();

                            two.PutText("group_id", "SC_GRP" + grp.ConnectButtons.Length);
                            foreach (string child in grp.ConnectButtons)
                            {
                                ISFSObject one = new SFSObject();
                                one.PutText("seat", child);
                                three.AddSFSObject(one);
                            }
                            two.PutSFSArray("seats", three);
                            two.PutInt("bet", bet.Value);
                            betArray.AddSFSObject(two);
                        }
                    }
                    betObj = new SFSObject();
                    betObj.PutSFSArray("bets", betArray);
                    betObj.PutUtfString("cmd", "bet");
                    SFSConnect.Instance.SendExtensionRequest("bet", betObj);
                    break;
                case UIManager.GameType.Game52C:
                    foreach (KeyValuePair<string, int> bet in seatBetDict)
                    {
                        ISFSObject one = new SFSObject();
                        ISFSObject two = new SFSObject();
                        ISFSArray three = new SFSArray();
                        // 52C prefixes its group ids with FC_, otherwise the same shape as JJ1.
                        two.PutText("group_id", "FC_GRP1");
                        one.PutText("seat", bet.Key);
                        three.AddSFSObject(one);
                        two.PutSFSArray("seats", three);
                        two.PutInt("bet", bet.Value);
                        betArray.AddSFSObject(two);
                    }
                    if (groupBetDict.Count > 0)
                    {
                        foreach (KeyValuePair<string, int> bet in groupBetDict)
                        {
                            GroupButtonJJ grp = GameObject.Find(bet.Key).GetComponent<GroupButtonJJ>();
                            ISFSObject two = new SFSObject();
                            ISFSArray three = new SFSArray();

                            two.PutText("group_id", "FC_GRP" + grp.ConnectButtons.Length);
                            foreach (string child in grp.ConnectButtons)
                            {
                                ISFSObject one = new SFSObject();
                                one.PutText("seat", child);
                                three.AddSFSObject(one);
                            }
                            two.PutSFSArray("seats", three);
                            two.PutInt("bet", bet.Value);
                            betArray.AddSFSObject(two);
                        }

                    }
                    betObj = new SFSObject();
                    betObj.PutSFSArray("bets", betArray);
                    betObj.PutUtfString("cmd", "bet");
                    SFSConnect.Instance.SendExtensionRequest("bet", betObj);
                    break;
                case UIManager.GameType.RT1:
                    // RT1 sends nothing when both maps are empty; the other types send an empty
                    // bets array.
                    if (groupBetDict.Count > 0 || seatBetDict.Count > 0)
                    {
                        foreach (KeyValuePair<string, int> bet in seatBetDict)
                        {
                            ISFSObject one = new SFSObject();
                            ISFSObject two = new SFSObject();
                            ISFSArray three = new SFSArray();
                            two.PutText("group_id", "R_GRP1");
                            one.PutText("seat", bet.Key);
                            three.AddSFSObject(one);
                            two.PutSFSArray("seats", three);
                            two.PutInt("bet", bet.Value);
                            betArray.AddSFSObject(two);
                        }
                        if (groupBetDict.Count > 0)
                        {
                            foreach (KeyValuePair<string, int> bet in groupBetDict)
                            {
                                ButtonConnecter grp = GameObject.Find(bet.Key).GetComponent<ButtonConnecter>();
                                ISFSObject two = new SFSObject();
                                ISFSArray three = new SFSArray();
                                // RT1 names a 12-seat group by its type (columns C1-C3 or rows
                                // R1-R3) and an 18-seat group by halves, colour or parity. Any
                                // other size is named by its count, so a 4-seat group becomes
                                // R_GRP4.
                                if (grp.ConnectButtons.Length == 12)
                                {
                                    if (grp._groupBetTypes == ButtonConnecter.GroupBetType.C1 || grp._groupBetTypes == ButtonConnecter.GroupBetType.C2 || grp._groupBetTypes == ButtonConnecter.GroupBetType.C3)
                                        two.PutText("group_id", "R_GRPC12");
                                    else if (grp._groupBetTypes == ButtonConnecter.GroupBetType.R1 || grp._groupBetTypes == ButtonConnecter.GroupBetType.R2 || grp._groupBetTypes == ButtonConnecter.GroupBetType.R3)
                                        two.PutText("group_id", "R_GRPR12");
                                }
                                else if (grp.ConnectButtons.Length == 18)
                                {
                                    if (grp._groupBetTypes == ButtonConnecter.GroupBetType.FH)
                                        two.PutText("group_id", "R_GRP1-18");
                                    else if (grp._groupBetTypes == ButtonConnecter.GroupBetType.SH)
                                        two.PutText("group_id", "R_GRP19-36");
                                    else if (grp._groupBetTypes == ButtonConnecter.GroupBetType.RED)
                                        two.PutText("group_id", "R_GRPR");
                                    else if (grp._groupBetTypes == ButtonConnecter.GroupBetType.BLACK)
                                        two.PutText("group_id", "R_GRPB");
                                    else if (grp._groupBetTypes == ButtonConnecter.GroupBetType.ODD)
                                        two.PutText("group_id", "R_GRPO");
                                    else if (grp._groupBetTypes == ButtonConnecter.GroupBetType.EVEN)
                                        two.PutText("group_id", "R_GRPE");
                                }
                                else
                                    two.PutText("group_id", "R_GRP" + grp.ConnectButtons.Length);
                                // The member seats come from the connector's ConnectButtons, in
                                // that order.
                                foreach (string child in grp.ConnectButtons)
                                {
                                    ISFSObject one = new SFSObject();
                                    one.PutText("seat", child);
                                    three.AddSFSObject(one);
                                }
                                two.PutSFSArray("seats", three);
                                two.PutInt("bet", bet.Value);
                                betArray.AddSFSObject(two);
                            }
                        }
                        betObj = new SFSObject();
                        betObj.PutSFSArray("bets", betArray);
                        betObj.PutUtfString("cmd", "bet");
                        SFSConnect.Instance.SendExtensionRequest("bet", betObj);
                        Debug.Log("bet sent");
                    }
                    else
                    {
                        Debug.Log("No Bets Found");
                    }
                    break;
            }
        }
        /// <summary>
        /// Applies a random bet locally. When any seat was accepted, the section's previous stakes
        /// are removed and redrawn empty. prevRandBets goes back from inPlay to balance, each
        /// accepted seat is stored if its chip is within the limit for its name length, and only
        /// stored chips are charged.
        /// </summary>
        public void SendRandomBetRequest(int section, ISFSArray betArray, int tripleBetTabIndex, int prevRandBets, List<string> prevBetSeatList, int reqChips, int prevBet)
        {
            if (playstatus)
            {
                if (betArray.Count > 0)
                {
                    foreach (string betSeat in prevBetSeatList)
                    {
                        seatBetDict.Remove(betSeat);
                        UpdateChipsOnSeat(betSeat, 0);                        
                    }
                }
                ISFSObject obj = new SFSObject();
                obj.PutSFSArray("bets", betArray);

                obj.PutInt("section", section);
                obj.PutInt("tab_index", tripleBetTabIndex);


                obj.PutUtfString("cmd", "randomBet");
                // The old section stake returns to balance before the new chips are charged, so
                // the net cost is new minus old.
                balance += prevRandBets;
                inPlay -= prevRandBets;
                int chipCount = 0;
                bool maxLimitReached = false;
                if (betArray != null && betArray.Count > 0)
                {
                    foreach (SFSObject bet in betArray)
                    {
                        bool maxBetReached = false;
                        int chip = bet.GetInt("bet");
                        string seatNo = bet.GetText("seat");
                        // The limit is chosen by name length as in ValidateSingleBet and checked
                        // against the single chip, because the seat's old stake has just been
                        // removed.
                        switch (seatNo.Length)
                        {
                            case 1:
                                if (chip > singleBetLimit)
                                    maxBetReached = true;
                                break;
                            case 2:
                                if (chip > doubleBetLimit)
                                    maxBetReached = true;
                                break;
                            case 3:
                                if (chip > tripleBetLimit)
                                    maxBetReached = true;
                                break;
                        }
                        if (!maxBetReached)
                        {
                            // Assigns rather than adds, so a seat drawn here holds exactly one
                            // chip.
                            seatBetDict[seatNo] = chip;
                            UpdateChipsOnSeat(seatNo, chip);
                            chipCount += chip;
                        }
                        else
                        {
                            maxLimitReached = maxBetReached;
                        }
                    }
                }
                // Only the chips actually stored are charged; seats over their limit cost nothing.
                balance -= chipCount;
                inPlay += chipCount;

                UIManager.Instance.UpdateBalance(balance);
                UIManager.Instance.UpdateInPlayChips(inPlay.ToString());

                // A single message covers every seat that was held back.
                if (maxLimitReached)
                {
                    UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
                }
            }
        }
        /// <summary>
        /// Applies a server-confirmed single bet. seatno gets chip as its total in seatBetDict and
        /// on its button, and balance takes the server's figure. Three-character seats are found
        /// under the triple-number tab named by their first digit, and others by scene name.
        /// </summary>
        public void UIUpdate(ISFSObject dt)
        {
            int chip = dt.GetInt("bet");
            int section = dt.GetInt("section");
            string seat = dt.GetText("seatno");
            balance = dt.GetInt("balance");
            UIManager.Instance.UpdateBalance(balance);
            UIManager.Instance.UpdateInPlayChips(dt.GetInt("inplay").ToString());
            // Overwrites the local total with the server's, so the two agree after each
            // confirmation.
            seatBetDict[seat] = chip;
            int seatNoLen = seat.Length;
            if (seatNoLen == 3)
            {
                string decade = System.Convert.ToString(System.Math.Floor(System.Convert.ToInt32(seat) / 100.0) * 100);
                // The first digit selects the tab: seat "472" is on tab 4.
                int triple = System.Convert.ToInt32(seat.Substring(0, 1));
                tripleNumberPanelSwitch rightPanel = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();
                GameObject ternaryPanel = rightPanel.GetTabById(triple);
                UISetup undoButton = ternaryPanel.transform.Find("InnerFrame/" + seat).GetComponent<UISetup>();
                undoButton.valueUpdates(chip, false);
                return;
            }
            if (GameObject.Find(seat).GetComponent<UISetup>())// seatNo it is
            {
                UISetup undoButton = GameObject.Find(seat).GetComponent<UISetup>();
                undoButton.valueUpdates(chip, false);
            }
        }
        /// <summary>
        /// Clears every local stake while betting is open. The whole of inPlay returns to balance,
        /// inPlay becomes 0, and Clear empties the maps and resets the table. With betting closed
        /// nothing happens.
        /// </summary>
        public void SendClearRequest()
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        // Refunds the whole in-play amount at once, whatever mix of seats and
                        // groups it came from.
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        Clear();
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        Clear();
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        Clear();
                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        // Card tables also zero their group button values before Clear.
                        UIManager.Instance.game.GetComponent<GameJoker>().ClearGroupButtonValue();
                        Clear();
                    }
                    break;
                case UIManager.GameType.Game16C:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        UIManager.Instance.game.GetComponent<GameJoker16C>().ClearGroupButtonValue();
                        Clear();
                    }
                    break;
                case UIManager.GameType.Game52C:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        UIManager.Instance.game.GetComponent<Game52C>().ClearGroupButtonValue();
                        Clear();
                    }
                    break;
                case UIManager.GameType.RT1:
                    if (playstatus)
                    {
                        ISFSObject obj = new SFSObject();
                        obj.PutUtfString("cmd", "clear");
                        balance += inPlay;
                        inPlay = 0;
                        UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                        UIManager.Instance.UpdateBalance(balance);
                        Clear();
                    }
                    break;
                default:
                    break;
            }
        }
        private void OnUserLeaveRoom(BaseEvent evt)
        {
            Debug.Log("OnUserLeaveRoom");
        }
        /// <summary>
        /// Detaches response handling first, then closes the connection through SFSConnect's quit
        /// routine.
        /// </summary>
        public void Disconnect()
        {
            Debug.Log("player ------------ Disconnect");
            RemoveListener();
            SFSConnect.Instance.OnApplicationQuit();
        }
        /// <summary>
        /// Unity calls this on application exit; the connection is closed the same way as in
        /// Disconnect.
        /// </summary>
        void OnApplicationQuit()
        {
            SFSConnect.Instance.OnApplicationQuit();
        }


        #endregion
        #region GameMethods
        /// <summary>
        /// Turns a result string into wheel targets for the current game, starts the spin
        /// animations and sound, and queues the reveal. Highlight does the staged highlighting, and
        /// ShowResultTxt schedules the result text. The digits map to wheels as in "init", but here
        /// the wheels animate rather than jump.
        /// </summary>
        public void StartWheelRotation(string luckyNo, int totalWon, int single, int doubleW, int triple)
        {
            // Stops whatever is playing so the spin sound starts clean.
            AudioManager.Instance.StopSound();
            UIManager UIMan = UIManager.Instance;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    GameObject spinWheel = UIMan.game.GetComponent<Game>().spinWheelCtrl;
                    SpinWheelnew spinScript = UIMan.game.GetComponent<Game>().spinScriptCS;
                    GameObject spinWheel2 = UIMan.game.GetComponent<Game>().spinWheelCtrl2;
                    SpinWheelnew spinScript2 = UIMan.game.GetComponent<Game>().spinScriptCS2;
                    GameObject spinWheel3 = UIMan.game.GetComponent<Game>().spinWheelCtrl3;
                    SpinWheelnew spinScript3 = UIMan.game.GetComponent<Game>().spinScriptCS3;
                    // With nothing staked, the status shows the for-amusement message.
                    if (inPlay <= 0)
                    {
                        UIMan.UpdateStatusMsg(Constants.FOR_AMUSE_NO_CASH);
                    }
                    UIMan.wheel.GetComponent<Wheel>().CancelTweens();
                    // TC1 gives one digit to each of three wheels: "472" spins them to 4, 7 and 2.
                    string number = luckyNo.Substring(0, 1);

                    int spinToNumber = int.Parse((number).ToString());
                    number = luckyNo.Substring(1, 1);
                    int spinToNumber2 = int.Parse((number).ToString());
                    number = luckyNo.Substring(2, 1);
                    int spinToNumber3 = int.Parse((number).ToString());

                    AudioManager.Instance.wheelSpinSound.Play();

                    UIMan.GetResultTxt().text = string.Empty;

                    spinScript.temp = spinToNumber;
                    spinScript2.temp = spinToNumber2;
                    spinScript3.temp = spinToNumber3;
                    // Result text and the 8-second Res reveal are queued at the same moment the
                    // wheels start.
                    ShowResultTxt((luckyNo).ToString(), totalWon);
                    spinScript.startRotation(spinToNumber.ToString(), 1);
                    spinScript2.startRotation(spinToNumber2.ToString(), 2);
                    spinScript3.startRotation(spinToNumber3.ToString(), 3);
                    wheelAnimToggle =! wheelAnimToggle;
                    // The bonus flag from the result picks whether the centre wheel animates.
                    if (playerBonus)
                    {
                        UIMan.wheel.GetComponent<Wheel>().StartCenterWheelRotation("wheelinneranimationidle");
                    }
                    else
                    {
                        UIMan.wheel.GetComponent<Wheel>().StopCenterWheelRotation("wheelinneranimationidle");
                    }
                    // The three digits become Highlight's outer, mid and inner texts.
                    StartCoroutine(Highlight(spinToNumber.ToString(), spinToNumber2.ToString(), spinToNumber3.ToString(), totalWon, single, doubleW, triple));
                    break;
                case UIManager.GameType.GameS2W:
                    spinWheel3 = UIMan.game.GetComponent<GameSpin>().spinWheelCtrl3;
                    spinScript3 = UIMan.game.GetComponent<GameSpin>().spinScriptCS3;
                    UIMan.wheel.GetComponent<WheelSTW>().CancelTweens();
                    number = luckyNo;

                    // S2W sends the whole number to its one wheel.
                    spinToNumber = int.Parse((number).ToString());
                    spinToNumber2 = int.Parse((number).ToString());
                    spinToNumber3 = int.Parse((number).ToString());

                    AudioManager.Instance.wheelSpinSound.Play();

                    UIMan.GetResultTxt().text = " ";

                    spinScript3.temp = spinToNumber3;
                    ShowResultTxt((number).ToString(), totalWon);
                    spinScript3.startRotation(spinToNumber3.ToString(), 3);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (UIMan.game != null)
                    {
                        if (playerBonus)
                        {
                            UIMan.wheel.GetComponent<WheelSTW>().StartCenterWheelRotation("Idle");
                        }
                        else
                        {
                            UIMan.wheel.GetComponent<WheelSTW>().StartCenterWheelRotation("Idle");
                            
                        }
                    }
                    // S2W blanks the draw time while its wheel spins.
                    UIManager.Instance.UpdateDrawTime(string.Empty);
                    StartCoroutine(Highlight(spinToNumber.ToString(), spinToNumber2.ToString(), spinToNumber3.ToString(), totalWon, single, doubleW, triple));
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    spinWheel2 = UIMan.game.GetComponent<GameDC>().spinWheelCtrl2;
                    spinScript2 = UIMan.game.GetComponent<GameDC>().spinScriptCS2;
                    spinWheel3 = UIMan.game.GetComponent<GameDC>().spinWheelCtrl3;
                    spinScript3 = UIMan.game.GetComponent<GameDC>().spinScriptCS3;
                    // Chip highlighting is turned off for the spin; the double-chance reset paths
                    // turn it back on.
                    UIMan.game.GetComponent<GameDC>().EnableChipHighlight(false);
                    UIMan.wheel.GetComponent<WheelDC>().CancelTweens();
                    if (inPlay <= 0)
                    {
                        UIMan.UpdateStatusMsg(Constants.FOR_AMUSE_NO_CASH);
                    }
                    // Double chance gives its first digit to wheel 2 and its second to wheel 3.
                    // The first digit is also passed as Highlight's outer value.
                    number = luckyNo.Substring(0, 1);

                    spinToNumber = int.Parse((number).ToString());
                    number = luckyNo.Substring(0, 1);
                    spinToNumber2 = int.Parse((number).ToString());
                    number = luckyNo.Substring(1, 1);
                    spinToNumber3 = int.Parse((number).ToString());

                    AudioManager.Instance.wheelSpinSound.Play();
                    UIMan.GetResultTxt().text = " ";

                    spinScript2.temp = spinToNumber2;
                    spinScript3.temp = spinToNumber3;
                    ShowResultTxt((luckyNo).ToString(), totalWon);
                    spinScript2.startRotation(spinToNumber2.ToString(), 2);
                    spinScript3.startRotation(spinToNumber3.ToString(), 3);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (playerBonus)
                    {
                        UIMan.wheel.GetComponent<WheelDC>().StartCenterWheelRotation("centreWheelAnim");
                    }
                    else
                    {
                        UIMan.wheel.GetComponent<WheelDC>().StartCenterWheelRotation("centreWheelAnim");
                    }
                    StartCoroutine(Highlight(spinToNumber.ToString(), spinToNumber2.ToString(), spinToNumber3.ToString(), totalWon, single, doubleW, triple));
                    break;
                case UIManager.GameType.GameJJ1:
                    spinWheel = UIMan.game.GetComponent<GameJoker>().spinWheelCtrl0;
                    spinScript = UIMan.game.GetComponent<GameJoker>().spinScriptCS0;
                    spinWheel2 = UIMan.game.GetComponent<GameJoker>().spinWheelCtrl1;
                    spinScript2 = UIMan.game.GetComponent<GameJoker>().spinScriptCS1;

                    UIManager.Instance.CancelTweens();

                    Debug.Log(luckyNo + " : lucky number");
                    number = luckyNo.Substring(0, 1);
                    spinToNumber = int.Parse((number).ToString());
                    number = luckyNo.Substring(1, 1);
                    spinToNumber2 = int.Parse((number).ToString());
                    spinToNumber3 = int.Parse((number).ToString());
                    AudioManager.Instance.wheelSpinSound.Play();

                    UIManager.Instance.UpdateResult(string.Empty);

                    // JJ1 folds each digit onto a wheel position. The first digit is reduced by
                    // remainder after dividing by 3, so 7 gives 1. The second digit is reduced by
                    // remainder after dividing by 4, so 6 gives 2. temp keeps the raw digit.
                    switch (spinToNumber)
                    {
                        case 0:
                        case 3:
                        case 6:
                        case 9:
                            spinToNumber = 0;
                            break;
                        case 1:
                        case 4:
                        case 7:
                            spinToNumber = 1;
                            break;
                        case 2:
                        case 5:
                        case 8:
                            spinToNumber = 2;
                            break;
                    }
                    switch (spinToNumber2)
                    {
                        case 0:
                        case 4:
                        case 8:
                            spinToNumber2 = 0;
                            break;
                        case 1:
                        case 5:
                        case 9:
                            spinToNumber2 = 1;
                            break;
                        case 2:
                        case 6:
                            spinToNumber2 = 2;
                            break;
                        case 3:
                        case 7:
                            spinToNumber2 = 3;
                            break;
                    }
                    // temp holds the raw digits, while startRotation gets the folded positions.
                    spinScript.temp = int.Parse((luckyNo.Substring(0, 1)));
                    spinScript2.temp = int.Parse((luckyNo.Substring(1, 1)));
                    spinScript.startRotation(spinToNumber.ToString(), 1);
                    spinScript2.startRotation(spinToNumber2.ToString(), 2);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (UIMan.game != null)
                    {
                        if (playerBonus)
                        {
                            UIMan.wheel.GetComponent<WheelJJ>().StartCenterWheelRotation("2xAnim");
                        }
                        else
                        {
                            UIMan.wheel.GetComponent<WheelJJ>().StartCenterWheelRotation("idle");
                        }
                    }
                    // The whole lucky number goes to Highlight as outer; mid and inner are empty.
                    StartCoroutine(Highlight(luckyNo, string.Empty, string.Empty, totalWon, single, doubleW, triple));
                    break;
                case UIManager.GameType.Game16C:
                    spinWheel = UIMan.game.GetComponent<GameJoker16C>().spinWheelCtrl0;
                    spinScript = UIMan.game.GetComponent<GameJoker16C>().spinScriptCS0;
                    spinWheel2 = UIMan.game.GetComponent<GameJoker16C>().spinWheelCtrl1;
                    spinScript2 = UIMan.game.GetComponent<GameJoker16C>().spinScriptCS1;

                    UIManager.Instance.CancelTweens();

                    Debug.Log(luckyNo + " : lucky number");
                    number = luckyNo.Substring(0, 1);
                    Debug.Log("c1:" + number);
                    spinToNumber = int.Parse((number).ToString());
                    number = luckyNo.Substring(1, 1);
                    spinToNumber2 = int.Parse((number).ToString());
                    spinToNumber3 = int.Parse((number).ToString());
                    AudioManager.Instance.wheelSpinSound.Play();

                    UIManager.Instance.UpdateResult(string.Empty);

                    // 16C keeps its first digit when it is 0 to 3, and any other value passes
                    // through unchanged. The second digit is folded by remainder after dividing by
                    // 4, as in JJ1.
                    switch (spinToNumber)
                    {
                        case 0:
                            spinToNumber = 0;
                            break;
                        case 1:
                            spinToNumber = 1;
                            break;
                        case 2:
                            spinToNumber = 2;
                            break;
                        case 3:
                            spinToNumber = 3;
                            break;
                    }
                    switch (spinToNumber2)
                    {
                        case 0:
                        case 4:
                        case 8:
                            spinToNumber2 = 0;
                            break;
                        case 1:
                        case 5:
                        case 9:
                            spinToNumber2 = 1;
                            break;
                        case 2:
                        case 6:
                            spinToNumber2 = 2;
                            break;
                        case 3:
                        case 7:
                            spinToNumber2 = 3;
                            break;
                    }
                    spinScript.temp = int.Parse((luckyNo.Substring(0, 1)));
                    spinScript2.temp = int.Parse((luckyNo.Substring(1, 1)));
                    spinScript.startRotation(spinToNumber.ToString(), 1);
                    spinScript2.startRotation(spinToNumber2.ToString(), 2);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (UIMan.game != null)
                    {
                        if (playerBonus)
                        {
                            UIMan.wheel.GetComponent<WheelJJ>().StartCenterWheelRotation("2xAnim");
                        }
                        else
                        {
                            UIMan.wheel.GetComponent<WheelJJ>().StartCenterWheelRotation("idle");
                        }
                    }
                    StartCoroutine(Highlight(luckyNo, string.Empty, string.Empty, totalWon, single, doubleW, triple));
                    break;
                case UIManager.GameType.Game52C:
                    spinWheel = UIMan.game.GetComponent<Game52C>().spinWheelCtrl0;
                    spinScript = UIMan.game.GetComponent<Game52C>().spinScriptCS0;
                    spinWheel2 = UIMan.game.GetComponent<Game52C>().spinWheelCtrl1;
                    spinScript2 = UIMan.game.GetComponent<Game52C>().spinScriptCS1;

                    UIManager.Instance.CancelTweens();

                    Debug.Log(luckyNo + " : lucky number");
                    AudioManager.Instance.wheelSpinSound.Play();

                    UIManager.Instance.UpdateResult(string.Empty);
                    // 52C gives the characters after the first to wheel 1, two digits wide when
                    // the number has three characters ("312" gives 12). The first digit goes to
                    // wheel 2.
                    number = luckyNo.Substring(1, 1);

                    spinToNumber = int.Parse((number).ToString());
                    if (luckyNo.Length == 3)
                    {
                        number = luckyNo.Substring(1, 2);
                        spinToNumber = int.Parse((number).ToString());
                    }
                    number = luckyNo.Substring(0, 1);
                    spinToNumber2 = int.Parse((number).ToString());
                    spinScript.temp = spinToNumber;
                    spinScript2.temp = spinToNumber2;
                    spinScript.startRotation(spinToNumber.ToString(), 1);
                    spinScript2.startRotation(spinToNumber2.ToString(), 2);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (UIMan.game != null)
                    {
                        if (playerBonus)
                        {
                            UIMan.wheel.GetComponent<Wheel52C>().StartCenterWheelRotation("2xAnim");
                        }
                        else
                        {
                            UIMan.wheel.GetComponent<Wheel52C>().StartCenterWheelRotation("idle");
                        }
                    }
                    StartCoroutine(Highlight(luckyNo, string.Empty, string.Empty, totalWon, single, doubleW, triple));
                    break;
                case UIManager.GameType.RT1:
                    // RT1 treats "00" as 37 for the wheel and the result image; ShowResultTxt
                    // turns it back into "00" for display.
                    string luckyNo2 = luckyNo;
                    if (luckyNo2 == "00")
                        luckyNo2 = "37";
                    ((RectTransform)UIManager.Instance.game.GetComponent<GameR>().Result.transform.parent).gameObject.SetActive(false);
                    UIManager.Instance.game.GetComponent<GameR>().Result.text = string.Empty;
                    spinToNumber = int.Parse(luckyNo2);
                    SpinWheelRoulette spinScript1 = UIMan.game.GetComponent<GameR>().spinScriptCS;
                    // RT1 runs its own wheel sequence with the win and multiplier and jumps the
                    // roulette script straight to the number.
                    UIMan.wheel.GetComponent<WheelR1>().SpinWheelSeq1(luckyNo, totalWon, powerSpinValue);
                    AudioManager.Instance.wheelSpinSound.Play();
                    Debug.Log("wheelSpinning");
                    spinScript1.temp = spinToNumber;
                    spinScript1.startRotationImmediate(spinToNumber.ToString(), 1);
                    UIMan.GetResultTxt().text = " ";
                    ShowResultTxt(luckyNo2, totalWon);
                    wheelAnimToggle =! wheelAnimToggle;

                    // Only the number is passed on; the RT1 reveal needs no mid or inner parts.
                    StartCoroutine(Highlight(spinToNumber.ToString(), string.Empty, string.Empty, totalWon, single, doubleW, triple));
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// A timed reveal that runs while the wheels turn. It waits for the spin, lights the
        /// result, updates the win label and power-mode visuals, and then renders the history that
        /// UpdateSpinHistory stored. TC1 reveals outer, mid and inner at 5, 6 and 7.6 seconds. The
        /// card tables show their result text at 5 seconds, and RT1 highlights its number at 9.
        /// </summary>
        IEnumerator Highlight(string outer, string mid, string inner, int totalWon, int single, int doubleW, int triple)
        {
            GameObject game = UIManager.Instance.game;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    // Waits out the TC1 spin before the first ring lights.
                    yield return new WaitForSeconds(5);
                    UIManager.Instance.highlight.SetActive(true);
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL_STOP_TC);
                    UIManager.Instance.highlight.GetComponent<Highlight>().outerHighlight.SetActive(true);

                    UIManager.Instance.highlight.GetComponent<Highlight>().outerHighlight.transform.GetChild(0).GetComponent<Text>().text = outer;
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.highlight.GetComponent<Highlight>().midHighlight.SetActive(true);
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL_STOP_TC);

                    UIManager.Instance.highlight.GetComponent<Highlight>().midHighlight.transform.GetChild(0).GetComponent<Text>().text = mid;
                    // The power-mode visual for the spin changes as the second ring lights.
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(1.6f);
                    UIManager.Instance.highlight.GetComponent<Highlight>().innerHighlight.SetActive(true);
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL_STOP_TC);

                    UIManager.Instance.highlight.GetComponent<Highlight>().innerHighlight.transform.GetChild(0).GetComponent<Text>().text = inner;
                    UIManager.Instance.highlight.GetComponent<Highlight>().frame.SetActive(true);
                    // The three parts are joined back into the full number for the win
                    // highlighting, e.g. "4" + "7" + "2".
                    UIManager.Instance.HighlightWonNumber((outer + mid + inner), totalWon, single, doubleW, triple);
                    UIManager.Instance.highlight.GetComponent<Highlight>().PlayHighlightAnim();
                    if (game != null)
                    {
                        UIManager.Instance.wheel.GetComponent<Wheel>().StopCenterWheelRotation("wheelinneranimationidle");
                        // Coins are thrown only when something was won under a multiplier above 1.
                        if (totalWon > 0 && powerSpinValue > 1)
                        {
                            game.GetComponent<Game>().wheel.GetComponent<Wheel>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    UIManager.Instance.game.GetComponent<Game>().frameSparkle.Play("FrameWin");
                    UIManager.Instance.game.GetComponent<Game>().highSparkle.Play("HighSparkle");
                    // History is rendered only now, so the new number does not appear before the
                    // wheels reveal it.
                    ShowSpinHistory();

                    // Keeps the highlight animation playing for 8 seconds, then stops it.
                    yield return new WaitForSeconds(8);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    break;
                case UIManager.GameType.GameS2W:
                    yield return new WaitForSeconds(5);

                    yield return new WaitForSeconds(1);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(1.6f);

                    UIManager.Instance.HighlightWonNumber((outer + mid + inner), totalWon, single, doubleW, triple);
                    if (game != null)
                    {

                        if (totalWon > 0 && powerSpinValue > 1)
                        {
                            game.GetComponent<GameSpin>().wheel.GetComponent<WheelSTW>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();

                    yield return new WaitForSeconds(6);
                    UIManager.Instance.highlight.GetComponent<HighlightSTW>().HighLightBG.SetActive(false);
                    UIManager.Instance.highlight.GetComponent<HighlightSTW>().StopHighlightAnim();
                    
                    // S2W looks up the winning number's object by the inner string and stops its
                    // animation and outline. A number with no object of that name throws here and
                    // ends the coroutine.
                    GameObject.Find(inner).GetComponent<Animator>().enabled = false;
                    GameObject.Find(inner).GetComponent<Outline>().enabled = false;
                    yield return new WaitForSeconds(5);
                    UIManager.Instance.highlight.GetComponent<HighlightSTW>().StopHighlightAnim();
                    break;

                case UIManager.GameType.DOUBLE_CHANCE:
                    yield return new WaitForSeconds(5);
                    UIManager.Instance.highlight.SetActive(true);
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.highlight.GetComponent<Highlight>().midHighlight.SetActive(true);
                    if (game != null)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL_STOP_DC);
                    }
                    UIManager.Instance.highlight.GetComponent<Highlight>().midHighlight.transform.GetChild(0).GetComponent<Text>().text = mid;
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(1.6f);
                    UIManager.Instance.highlight.GetComponent<Highlight>().innerHighlight.SetActive(true);
                    if (game != null)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL_STOP_DC);
                    }

                    UIManager.Instance.highlight.GetComponent<Highlight>().innerHighlight.transform.GetChild(0).GetComponent<Text>().text = inner;
                    UIManager.Instance.highlight.GetComponent<Highlight>().PlayHighlightAnim();
                    UIManager.Instance.highlight.GetComponent<Highlight>().frame.SetActive(true);
                    UIManager.Instance.HighlightWonNumber((outer + mid + inner), totalWon, single, doubleW, triple);
                    if (game != null)
                    {
                        UIManager.Instance.wheel.GetComponent<WheelDC>().StopCenterWheelRotation("wheelinneranimationidle");
                        if (totalWon > 0 && powerSpinValue > 1)
                        {
                            game.GetComponent<GameDC>().wheel.GetComponent<WheelDC>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();

                    yield return new WaitForSeconds(8);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    break;

                case UIManager.GameType.GameJJ1:
                    yield return new WaitForSeconds(3);
                    UIManager.Instance.highlight.SetActive(true);
                    // The card tables show their first highlight stage 3 seconds in, then the
                    // result text two seconds later.
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().ShowHighlight(1, outer + mid);
                    yield return new WaitForSeconds(2);
                    ShowResultTxt(outer + mid, totalWon);
                    UIManager.Instance.wheel.GetComponent<WheelJJ>().StopCenterWheelRotation("idle");
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    if (totalWon > 0)
                    {
                        UIManager.Instance.SwitchSpritePlayWin(true);
                    }
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().ShowHighlight(0, outer + mid);
                    yield return new WaitForSeconds(1.6f);
                    ((RectTransform)UIManager.Instance.game.GetComponent<GameJoker>().Result).gameObject.SetActive(true);
                    // JJ1 plays the highlight animation only on power spins; 16C and 52C always
                    // play it.
                    if (powerSpinValue > 1)
                        UIManager.Instance.highlight.GetComponent<HighLightJJ>().PlayHighlightAnim();
                    UIManager.Instance.HighlightWonNumber((outer + mid + inner), totalWon, single, doubleW, triple);
                    if (game != null)
                    {
                        if (totalWon > 0 && powerSpinValue > 1)
                        {
                            game.GetComponent<GameJoker>().wheel.GetComponent<WheelJJ>().ThrowCoins();
                        }
                    }
                    if (totalWon > 0)
                        UIManager.Instance.game.GetComponent<GameJoker>().EnableScoreAnim();
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.Game16C:
                    yield return new WaitForSeconds(3);
                    // 16C and 52C hide the highlight object before showing their first stage.
                    UIManager.Instance.highlight.SetActive(false);
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().ShowHighlight(1, outer + mid);
                    yield return new WaitForSeconds(2);
                    ShowResultTxt(outer + mid, totalWon);
                    UIManager.Instance.wheel.GetComponent<WheelJJ>().StopCenterWheelRotation("idle");
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    if (totalWon > 0)
                    {
                        UIManager.Instance.SwitchSpritePlayWin(true);
                    }
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().ShowHighlight(0, outer + mid);
                    yield return new WaitForSeconds(1.6f);
                    ((RectTransform)UIManager.Instance.game.GetComponent<GameJoker16C>().Result).gameObject.SetActive(true);
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().frame.SetActive(true);
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().PlayHighlightAnim();
                    if (totalWon > 0)
                    {
                        UIManager.Instance.highlight.GetComponent<HighLightJJ>().HighLightBG.SetActive(true);
                    }
                    UIManager.Instance.HighlightWonNumber((outer + mid + inner), totalWon, single, doubleW, triple);
                    if (game != null)
                    {
                        if (totalWon > 0 && powerSpinValue > 1)
                        {
                            game.GetComponent<GameJoker16C>().wheel.GetComponent<WheelJJ>().ThrowCoins();
                        }
                    }
                    if (totalWon > 0)
                        UIManager.Instance.game.GetComponent<GameJoker16C>().EnableScoreAnim();
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.Game52C:
                    yield return new WaitForSeconds(3);
                    UIManager.Instance.highlight.SetActive(false);
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().ShowHighlight(1, outer + mid + inner);
                    yield return new WaitForSeconds(2);
                    ShowResultTxt(outer + mid, totalWon);
                    UIManager.Instance.wheel.GetComponent<Wheel52C>().StopCenterWheelRotation("idle");
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    if (totalWon > 0)
                    {
                        UIManager.Instance.SwitchSpritePlayWin(true);
                    }
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().ShowHighlight(0, outer + mid + inner);
                    yield return new WaitForSeconds(1.6f);
                    ((RectTransform)UIManager.Instance.game.GetComponent<Game52C>().Result).gameObject.SetActive(true);
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().PlayHighlightAnim();
                    if (totalWon > 0)
                    {
                        UIManager.Instance.highlight.GetComponent<HighLightJJ>().HighLightBG.SetActive(true);
                    }
                    UIManager.Instance.HighlightWonNumber((outer + mid + inner), totalWon, single, doubleW, triple);
                    if (game != null)
                    {
                        if (totalWon > 0 && powerSpinValue > 1)
                        {
                            game.GetComponent<Game52C>().wheel.GetComponent<Wheel52C>().ThrowCoins();
                        }
                    }
                    if (totalWon > 0)
                        UIManager.Instance.game.GetComponent<Game52C>().EnableScoreAnim();
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.RT1:
                    yield return new WaitForSeconds(3);

                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);

                    yield return new WaitForSeconds(6);
                    // RT1 highlights the winning number 9 seconds after the spin starts.
                    UIManager.Instance.HighlightWonNumber(outer, totalWon, single, doubleW, triple);

                    // RT1 shows a win amount only when something was won.
                    if (totalWon > 0)
                    {
                        UIManager.Instance.winTxt.text = totalWon.ToString();
                        UIManager.Instance.EnableWinLabel(true);
                    }
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);

                    ShowSpinHistory();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Prepares the result text hidden, then starts the coroutine that reveals it: Res for TC1,
        /// S2W, double chance and RT1, resJJ for the card tables.
        /// </summary>
        void ShowResultTxt(string number, int totalWin)
        {
            switch(UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    // The text is hidden and filled now; Res makes it visible again after its
                    // wait.
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number.ToString();
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(Res(number, totalWin));
                    break;

                case UIManager.GameType.GameS2W:
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    // S2W also hides its power-spin image until the result appears.
                    UIManager.Instance.wheel.GetComponent<WheelSTW>().powerSpinImg.gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    StartCoroutine(Res(number, totalWin));
                    break;

                case UIManager.GameType.DOUBLE_CHANCE:
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number.ToString();
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(Res(number, totalWin));
                    break;
                case UIManager.GameType.GameJJ1:
                    StartCoroutine(resJJ(number));
                    break;
                case UIManager.GameType.Game16C:
                case UIManager.GameType.Game52C:
                    StartCoroutine(resJJ(number));
                    break;
                case UIManager.GameType.RT1:
                    // The sprite is chosen before "37" is turned back into "00", so winImages is
                    // indexed 0 to 37, with 37 standing for "00".
                    UIManager.Instance.game.GetComponent<GameR>().winNumberI.sprite = UIManager.Instance.game.GetComponent<GameR>().winImages[int.Parse(number)];
                    if (number == "37")
                    {
                        Debug.Log("37");
                        number = "00";
                    }


                    // The text colour is set from the black and red ID lists, and 0 and 00 are
                    // then forced to green.
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().blackButtonID.Length; i++)
                    {
                        if (number == UIManager.Instance.game.GetComponent<GameR>().blackButtonID[i])
                            UIManager.Instance.GetResultTxt().GetComponent<Text>().color = Color.black;
                    }

                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().redButtonID.Length; i++)
                    {
                        if (number == UIManager.Instance.game.GetComponent<GameR>().redButtonID[i])
                            UIManager.Instance.GetResultTxt().GetComponent<Text>().color = Color.red;
                    }

                    if (number == "0" || number == "00" || number == "37")
                    {
                        UIManager.Instance.GetResultTxt().GetComponent<Text>().color = Color.green;
                    }
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(false);
                    UIManager.Instance.GetResultTxt().text = number;
                    UIManager.Instance.EnableWinLabel(false);
                    StartCoroutine(Res(number, totalWin));
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// After 3 seconds, zeroes the in-play display and shows the card result.
        /// </summary>
        IEnumerator resJJ(string number)
        {
            yield return new WaitForSeconds(3);
            UIManager.Instance.UpdateInPlayChips("0");
            UIManager.Instance.UpdateResult(number);
        }
        /// <summary>
        /// Runs 8 real seconds after the spin starts. It clears the table, then pops the result
        /// text in by setting its scale to 0 and tweening it to 1 over 0.3 s, and refreshes the
        /// balance. RT1 waits longer: it clears stakes when nothing was won, moves the win marker
        /// onto the winning button, plays the colour sound, and sets powerSpinValue back to 1 when
        /// power mode is off.
        /// </summary>
        IEnumerator Res(string number, int totalWin)
        {
            // A realtime wait, so the reveal keeps its timing even when timeScale is 0.
            yield return new WaitForSecondsRealtime(8);
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    // Pressing the game's clear handler empties the table once the reveal is done.
                    UIManager.Instance.game.GetComponent<Game>().ClearBtnPressed();
                    UIManager.Instance.UpdateInPlayChips("0");
                    break;
                case UIManager.GameType.GameS2W:
                    UIManager.Instance.game.GetComponent<GameSpin>().ClearBtnPressed();
                    // S2W switches off Repeat after clearing; the reset paths turn it back on when
                    // a snapshot exists.
                    UIManager.Instance.game.GetComponent<GameSpin>().EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    UIManager.Instance.UpdateInPlayChips(string.Empty);
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    UIManager.Instance.game.GetComponent<GameDC>().ClearBtnPressed();
                    UIManager.Instance.UpdateInPlayChips(string.Empty);
                    break;
                case UIManager.GameType.GameJJ1:
                    UIManager.Instance.game.GetComponent<GameJoker>().ClearBtnPressed();
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    // The card tables show the local inPlay, which the reset paths have already
                    // set to 0 if the next round has begun.
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    break;
                case UIManager.GameType.Game16C:
                    UIManager.Instance.game.GetComponent<GameJoker16C>().ClearBtnPressed();
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    break;
                case UIManager.GameType.Game52C:
                    UIManager.Instance.game.GetComponent<Game52C>().ClearBtnPressed();
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    break;
                case UIManager.GameType.RT1:
                    yield return new WaitForSeconds(1);

                    // With no win, the stakes are refunded and cleared, provided betting is open
                    // for the next round.
                    if (totalWin <= 0)
                    {
                        SendClearRequest();
                    }
                    // Back to "37" for the sound and button lookups: BetButtons is indexed by
                    // number, with 37 as "00".
                    if (number == "00")
                    {
                        number = "37";
                    }
                    AudioManager.Instance.PlayNumberSounds(int.Parse(number));
                    UIManager.Instance.game.GetComponent<GameR>().winMarker.SetActive(true);
                    ((RectTransform)UIManager.Instance.game.GetComponent<GameR>().Result.transform.parent).gameObject.SetActive(true);

                    if (number == "00")
                    {
                        number = "37";
                    }
                    // Parenting the marker to the winning button and zeroing its local position
                    // puts it on that button. Setting parent keeps world position by default, so
                    // moving it to the container's parent afterwards leaves it where it is.
                    UIManager.Instance.winMarker.transform.parent = UIManager.Instance.game.GetComponent<GameR>().BetButtons[int.Parse(number)].transform;
                    UIManager.Instance.winMarker.transform.localPosition = new Vector3(0, 0, 0);
                    UIManager.Instance.winMarker.transform.parent = UIManager.Instance.game.GetComponent<GameR>().buttonContainer.parent;

                    yield return new WaitForSeconds(1);
                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().blackButtonID.Length; i++)
                    {
                        if (number == UIManager.Instance.game.GetComponent<GameR>().blackButtonID[i])
                            AudioManager.Instance.PlayEffects(AudioManager.Effects.BLACK);
                    }

                    for (int i = 0; i < UIManager.Instance.game.GetComponent<GameR>().redButtonID.Length; i++)
                    {
                        if (number == UIManager.Instance.game.GetComponent<GameR>().redButtonID[i])
                            AudioManager.Instance.PlayEffects(AudioManager.Effects.RED);
                    }

                    // Zero and 37 play the green sound; the red and black lists cover the rest.
                    if (number == "0" || number == "37")
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.GREEN);
                    // Shows the local inPlay, already 0 if a reset has started the next round.
                    UIManager.Instance.UpdateInPlayChips(inPlay.ToString());
                    if (!gameController.powerSpinMode)
                        gameController.powerSpinValue = 1;
                    break;
                default:
                    break;
            }
            // Cancels any running tween on the text before resetting its scale, so an earlier
            // reveal cannot override this one.
            LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
            LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0, 0, 0), 0f).setOnComplete(() =>
            {
                UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
                LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(1, 1, 1), 0.3f);

            });
            // Shows the balance taken from the result in WaitForGameOver, or later local changes.
            UIManager.Instance.UpdateBalance(balance);

        }
        /// <summary>
        /// Blanks the history slots for the game type and forgets the stored entries: 15 slots for
        /// TC1, 12 for double chance and 10 for S2W and the card tables. For RT1 only the stored
        /// entries are dropped.
        /// </summary>
        public void ClearHistory()
        {
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    for (int i = 0; i < 15; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 0, string.Empty);
                    }
                    break;
                case UIManager.GameType.GameS2W:
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 0, string.Empty);
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    for (int i = 0; i < 12; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 0, string.Empty);
                    }
                    break;
                case UIManager.GameType.GameJJ1:
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 0, string.Empty);
                    }
                    break;
                case UIManager.GameType.Game16C:
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 0, string.Empty);
                    }
                    break;
                case UIManager.GameType.Game52C:
                    for (int i = 0; i < 10; i++)
                    {
                        UIManager.Instance.UpdateGamePlayHistory(i, string.Empty, 0, string.Empty);
                    }
                    break;
                default:
                    break;
            }
            spinHistoryDict.Clear();
        }
        /// <summary>
        /// Mutes audio and stops the countdown loop at its next check.
        /// </summary>
        public void StopGame()
        {
            AudioManager.Instance.Mute(true);

            gameStarted = false;
        }
        /// <summary>
        /// Reloads curChip from the first chip button. Without a chip selector, curChip keeps its
        /// current value.
        /// </summary>
        public void Reset()
        {
            if (UIManager.Instance.selectedChip != null)
                curChip = UIManager.Instance.selectedChip[0].GetComponent<HoverButton>().chips;
        }
        #endregion
    }
}
