// The "Game90" scene (TC1, Triple Chance: class Game): single 0-9, double 00-99 and triple 000-999 boards.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;
using static Player.NumberBoards;

namespace Player
{
    public static class Game90Scene
    {
        public static void Build()
        {
            // GameRoot returns the inactive child of a new canvas. Game is added while that child
            // is inactive, so it does not wake until the root is activated.
            var game = GameRoot("Game90Canvas", "Game90");
            var g = game.AddComponent<Game>();
            var prefabs = Prefabs(game);

            // Boards first: seats "0".."9" must come before the row/column buttons of the same names.
            g.singleBetContainer = Node("SingleBetContainer", game);
            g.singleBetContainer.AddComponent<GridLayoutGroup>();
            g.doubleBetContainer = Node("DoubleBetContainer", game);
            g.doubleBetContainer.AddComponent<GridLayoutGroup>();
            GroupButtons(Node("DoubleRows", game), true, 2, 0);
            GroupButtons(Node("DoubleCols", game), false, 2, 0);

            // "RightPanel": the triple board, ten "000Pan".."900Pan" panels with their tabs "Panel/tab000".."tab900".
            var right = Node("RightPanel", game);
            // The switcher holds ten panels and ten tabs, each indexed by the hundreds digit t.
            var tnps = right.AddComponent<tripleNumberPanelSwitch>();
            g.rightPanel = right;
            g.tripleBetContainer = right;
            tnps.tripleNumberPan = new GameObject[10];
            tnps.tripleBetTabHeader = new Button[10];
            var tabs = Node("Panel", right);
            for (int t = 0; t < 10; t++)
            {
                // For example, t = 0 gives "000", t = 3 gives "300" and t = 9 gives "900".
                string hundred = (t * 100).ToString("D3");
                // Only the 000 panel starts active.
                var pan = Node(hundred + "Pan", right, t == 0);
                Node("InnerFrame", pan).AddComponent<GridLayoutGroup>();
                GroupButtons(Node("Rows", pan), true, 3, t);
                GroupButtons(Node("Cols", pan), false, 3, t);
                tnps.tripleNumberPan[t] = pan;

                // n takes its own copy of t for each tab. If the lambda captured the shared loop
                // variable t instead, every tab would call panSwitcher(10) once the loop ended.
                int n = t;
                var tab = Button("tab" + hundred, tabs, () => tnps.panSwitcher(n), hundred);
                tab.gameObject.AddComponent<Tab>();
                tnps.tripleBetTabHeader[t] = tab;
            }

            // The left and right random rows have seven buttons each, with the same counts except
            // the last (75 on the left, 100 on the right).
            g.secLeftRandom = RandomButtons(Node("LeftRandom", game), new[] { 5, 10, 15, 20, 25, 50, 75 });
            g.secRightRandom = RandomButtons(Node("RightRandom", game), new[] { 5, 10, 15, 20, 25, 50, 100 });
            g.randSpritesDisabled = Sprites("randDisabled", 8);
            g.randSpritesEnabled = Sprites("randEnabled", 8);

            // These chip values are the same as the ones the card tables use.
            g.selectedChip = Chips(Node("Chips", game), new[] { 1, 2, 5, 10, 20, 50, 100, 500 });

            var buttons = Node("PlayButtons", game);
            g.clearBtn = PlayButton("ClearBtn", buttons, true);
            g.rebetBtn = PlayButton("RepeatBtn", buttons, true);
            g.doubleUpBtn = PlayButton("DoubleBtn", buttons, true);
            g.infoBtn = PlayButton("InfoBtn", buttons, true);
            g.infoBtn.gameObject.AddComponent<Animator>();

            // Status, timer, round, result and footer texts.
            g.txtMsg = Label("MsgTxt", game);
            // The message text carries both an Animator, kept as blinkAnimator, and a Blink
            // component.
            g.blinkAnimator = g.txtMsg.gameObject.AddComponent<Animator>();
            g.txtMsg.gameObject.AddComponent<Blink>();
            g.txtTimer = Label("TimerTxt", game);
            g.txtInPlay = Label("InPlayTxt", game);
            g.txtRoomID = Label("RoomIdTxt", game);
            g.winTxt = Label("WinTxt", game);
            g.balanceTxt = Label("BalanceTxt", game);
            g.usernameTxt = Label("UsernameTxt", game);
            g.currentDate = Label("DateTxt", game);
            g.currentTime = Label("TimeTxt", game);
            g.gameVersion = Label("VersionTxt", game);
            g.leftTxt = Picture("LeftTxt", game);

            // History: full numbers at 0-9, last two digits at 10-19, last digit at 20-29.
            var history = Node("History", game);
            g.gamePlayHis = Texts(history, "His", 30);
            // drawTimeHis and hisBonusImg each hold one entry per draw, for the ten draws whose
            // full numbers are at gamePlayHis 0-9.
            g.drawTimeHis = Texts(history, "HisTime", 10);
            g.hisBonusImg = Images(history, "HisBonus", 10);
            g.powerValSprite = Sprites("power", 10);

            // The wheel: three rings of ten digits, the centre and the power-spin image.
            var wheelGo = Node("Wheel", game);
            var wheel = wheelGo.AddComponent<Wheel>();
            g.wheel = wheelGo;
            // Each ring is an image split into ten digit segments and carries its own InnerWheel.
            foreach (var ring in new[] { "outerWheel", "midWheel", "innerWheel" })
                Ring(ring, wheelGo, 10).AddComponent<InnerWheel>();
            wheel.centerWheel = CenterWheel(wheelGo);
            wheel.powerSpinImg = Picture("PowerSpinImg", wheelGo);
            wheel.powerSpinImg.gameObject.SetActive(false);
            wheel.powerValSprite = Sprites("power", 10);
            wheel.coinPSPrefab = CoinPS(prefabs);
            g.Result = Label("ResultTxt", wheelGo);
            g.Result.gameObject.AddComponent<Result>();

            g.highlight = Highlight(game);
            g.frameSparkle = Animated("FrameSparkle", game);
            g.highSparkle = Animated("HighSparkle", game);
            // The start animation panel begins inactive, and only its GameObject is kept.
            g.starAnimPanel = Animated("StartAnimPanel", game, false).gameObject;

            g.ButtonBlocker = Blocker("ButtonBlocker", game);
            g.ButtonBlocker2 = Blocker("ButtonBlocker2", game);

            // Popups and dialogs.
            g.betSlotInfoLayer = Node("BetSlotInfoLayer", game);
            g.insuffBalanceBox = Box("InsuffBalanceBox", game);
            g.insuffBalanceBoxR = Box("InsuffBalanceBoxR", game);
            var x2 = Node("WinDialog2X", game);
            var d2 = x2.AddComponent<Windialog2X>();
            d2.winAmout = Label("WinAmount", x2);
            d2.totalWinAmout = Label("TotalWinAmount", x2);
            d2.powerSpinImage = Picture("PowerSpinImage", x2);
            d2.powerSpinImages = Sprites("power2x", 4);
            g.windialog2X = x2;
            g.infoPanel = InfoPanelPart.Build(game).gameObject;

            // These prefabs sit active under the inactive holder, so they never run themselves.
            // Copies made by Instantiate under an active parent are live.
            g.singleBetSlotPrefab = Seat("SingleSeat", prefabs);
            g.doubleBetSlotPrefab = Seat("DoubleSeat", prefabs);
            g.tripleBetSlotPrefab = Seat("TripleSeat", prefabs);
            g.betSlotInfoPrefab = SlotInfo("BetSlotInfo", prefabs);
            g.betSlotInfoRPrefab = SlotInfo("BetSlotInfoR", prefabs);
            g.totalPlayInfoPrefab = TotalInfo("TotalPlayInfo", prefabs);
            g.totalPlayInfoRPrefab = TotalInfo("TotalPlayInfoR", prefabs);
            g.winDialogPrefab = WinDialog(prefabs);

            // Fill runs last, on the whole canvas, so it gives blanks only to the inspector fields
            // still null after everything above. All references assigned in this method are kept.
            Fill(game.transform.parent.gameObject);
        }
    }
}
