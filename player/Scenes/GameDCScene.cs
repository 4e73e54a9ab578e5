// The "GameDC" scene (DOUBLE_CHANCE: class GameDC): single 0-9 and double 00-99 boards.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;
using static Player.NumberBoards;

namespace Player
{
    public static class GameDCScene
    {
        /// <summary>
        /// Build wires one GameDC component. Each node or component it creates is stored in a field
        /// of g, or is left under game or its prefabs node. Fill is called once, last, on the
        /// canvas above game.
        /// </summary>
        public static void Build()
        {
            // Fill at the end is given game.transform.parent rather than game. Every node built
            // below therefore has to hang under game for it to sit under that canvas.
            var game = GameRoot("GameDCCanvas", "GameDC");
            var g = game.AddComponent<GameDC>();
            // prefabs is passed to the template builders at the end (seats, slot info, totals, win
            // dialog) and to CoinPS for the wheel.
            var prefabs = Prefabs(game);

            // Boards first: seats "0".."9" must come before the row/column buttons of the same names.
            g.singleBetContainer = Node("SingleBetContainer", game);
            // Both board containers get a GridLayoutGroup but no seats here; the seat templates
            // are built under prefabs further down.
            g.singleBetContainer.AddComponent<GridLayoutGroup>();
            g.doubleBetContainer = Node("DoubleBetContainer", game);
            g.doubleBetContainer.AddComponent<GridLayoutGroup>();
            // The row and column groups are built with true and false respectively and the same 2
            // and 0. Neither node is stored in a field of g.
            GroupButtons(Node("DoubleRows", game), true, 2, 0);
            GroupButtons(Node("DoubleCols", game), false, 2, 0);

            // Seven random-pick amounts, from 5 up to 75, are passed to RandomButtons in this
            // order.
            g.secLeftRandom = RandomButtons(Node("LeftRandom", game), new[] { 5, 10, 15, 20, 25, 50, 75 });

            // The chip highlight is a sibling of the chips: HoverButton copies the chip's local position to it.
            var chips = Node("Chips", game);
            // Eight chip values from 1 to 500. The highlight is created after them under the same
            // Chips node, so it is the last child there.
            g.selectedChip = Chips(chips, new[] { 1, 2, 5, 10, 20, 50, 100, 500 });
            g.chipHighLight = Picture("ChipHighLight", chips).gameObject;

            var buttons = Node("PlayButtons", game);
            g.clearBtn = PlayButton("ClearBtn", buttons, false);
            g.rebetBtn = PlayButton("RepeatBtn", buttons, false);
            g.doubleUpBtn = PlayButton("DoubleBtn", buttons, false);
            // All four play buttons are built with false as the third argument, and only the info
            // button gets an Animator.
            g.infoBtn = PlayButton("InfoBtn", buttons, false);
            g.infoBtn.gameObject.AddComponent<Animator>();

            // Status, timer, round, result and footer texts.
            g.txtMsg = Label("MsgTxt", game);
            // The message label carries both an Animator, kept in blinkAnimator, and a Blink
            // component on the same GameObject.
            g.blinkAnimator = g.txtMsg.gameObject.AddComponent<Animator>();
            g.txtMsg.gameObject.AddComponent<Blink>();
            g.txtTimer = Label("TimerTxt", game);
            g.timerBg = Picture("TimerBar", game);
            // timerBg keeps the Image; the Timer component on the same object is reached through
            // timerBg.gameObject.
            g.timerBg.gameObject.AddComponent<Timer>();
            g.txtInPlay = Label("InPlayTxt", game);
            g.txtRoomID = Label("RoomIdTxt", game);
            g.nextSpin = Label("NextSpinTxt", game);
            g.drawTimeTxt = Label("DrawTimeTxt", game);
            g.winTxt = Label("WinTxt", game);
            g.balanceTxt = Label("BalanceTxt", game);
            g.usernameTxt = Label("UsernameTxt", game);
            g.currentDate = Label("DateTxt", game);
            g.currentTime = Label("TimeTxt", game);
            g.gameVersion = Label("VersionTxt", game);
            g.leftTxt = Picture("LeftTxt", game);

            // History: both digits at 0-5, last digit at 6-11.
            var history = Node("History", game);
            // For example, round 2 uses texts 2 and 8, time 2 and bonus image 2: twelve texts
            // against six times and six badges.
            g.gamePlayHis = Texts(history, "His", 12);
            g.spinTime = Texts(history, "HisTime", 6);
            g.hisBonusImg = Images(history, "HisBonus", 6);
            // This sprite set and wheel.powerValSprite come from two separate Sprites("power", 10)
            // calls.
            g.powerValSprite = Sprites("power", 10);

            // The wheel: two rings of ten digits, the centre and the power-spin image.
            var wheelGo = Node("Wheel", game);
            var wheel = wheelGo.AddComponent<WheelDC>();
            g.wheel = wheelGo;
            // Each ring holds ten digits and gets an InnerDC. The ring objects are not kept in any
            // field, only parented under the wheel.
            foreach (var ring in new[] { "midWheel", "innerWheel" })
                Ring(ring, wheelGo, 10).AddComponent<InnerDC>();
            wheel.centerWheel = CenterWheel(wheelGo);
            wheel.powerSpinImg = Picture("PowerSpinImg", wheelGo);
            // The power-spin image starts inactive.
            wheel.powerSpinImg.gameObject.SetActive(false);
            wheel.powerValSprite = Sprites("power", 10);
            wheel.coinPSPrefab = CoinPS(prefabs);
            // The result label is a child of the wheel node, so deactivating the wheel also hides
            // it.
            g.Result = Label("ResultTxt", wheelGo);
            g.Result.gameObject.AddComponent<Result>();

            g.highlight = Highlight(game);
            g.starAnimPanel = Animated("StartAnimPanel", game, false).gameObject;

            // Two separate blockers are created; which one is raised at a given time is up to
            // GameDC.
            g.ButtonBlocker = Blocker("ButtonBlocker", game);
            g.ButtonBlocker2 = Blocker("ButtonBlocker2", game);

            // Popups and dialogs.
            g.betSlotInfoLayer = Node("BetSlotInfoLayer", game);
            g.insuffBalanceBox = Box("InsuffBalanceBox", game);
            // The R variant of the balance box pairs with the R variants of the slot-info and
            // total templates below.
            g.insuffBalanceBoxR = Box("InsuffBalanceBoxR", game);
            g.winDialogTint = Picture("WinDialogTint", game).gameObject;
            // The win tint starts inactive; the win dialog exists only as a template under
            // prefabs.
            g.winDialogTint.SetActive(false);
            // Build returns the InfoPanel component, so .gameObject is taken to store the node
            // itself.
            g.infoPanel = InfoPanelPart.Build(game).gameObject;

            // The two seat templates match the single and double boards whose containers were left
            // empty above.
            g.singleBetSlotPrefab = Seat("SingleSeat", prefabs);
            g.doubleBetSlotPrefab = Seat("DoubleSeat", prefabs);
            g.betSlotInfoPrefab = SlotInfo("BetSlotInfo", prefabs);
            g.betSlotInfoRPrefab = SlotInfo("BetSlotInfoR", prefabs);
            g.totalPlayInfoPrefab = TotalInfo("TotalPlayInfo", prefabs);
            g.totalPlayInfoRPrefab = TotalInfo("TotalPlayInfoR", prefabs);
            g.winDialogPrefab = WinDialog(prefabs);

            Fill(game.transform.parent.gameObject);
        }
    }
}
