// Scene "GameR": the roulette table (GameR). Numbers "0".."36" and "37" (= 00) are BetButtons inside cells
// " (n)"; the group bets are ButtonConnecters named after what they cover; the wheel has WheelR1, a ball
// (BallR + Ball) and the number ring (SpinWheelRoulette) with one pocket per number.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class GameRScene
    {
        /// <summary>
        /// The build runs in a fixed order: table cells and number buttons, group bets, chips, play
        /// buttons, wheel, texts, history, top buttons and dialogs. Fill is called on the canvas
        /// last.
        /// </summary>
        public static void Build()
        {
            var root = GameRoot("GameRCanvas", "GameR");
            var canvas = root.transform.parent.gameObject;
            // The templates node comes from CardBoards, not NumberBoards; only the bet-chip
            // template is built under it.
            var prefabs = CardBoards.Prefabs(root);
            var g = root.AddComponent<GameR>();

            // The table: 0 and 00 in buttonContainer, 1-12 / 13-24 / 25-36 in the left / mid / right containers
            // (BetButton puts its chip into the cell " (n)" found there).
            var table = Node("Table", root);
            var zero = Node("ButtonContainer", table);
            var left = Node("LeftButtonContainer", table);
            var mid = Node("MidButtonContainer", table);
            var right = Node("RightButtonContainer", table);
            g.buttonContainer = zero.transform;
            g.leftButtonContainer = left.transform;
            g.midButtonContainer = mid.transform;
            g.rightButtonContainer = right.transform;
            // There are 38 slots: indices 0 to 36 are the numbers and 37 stands for 00, so
            // BetButtons[n] is the button of seat n.
            g.BetButtons = new Button[38];
            for (int n = 0; n < 38; n++)
            {
                // Traced: n=0 or 37 goes to zero, n=5 to left (5 <= 12), n=20 to mid, and n=30 to
                // right. The cell name for n=7 is " (7)", with a leading space.
                var cell = Node(" (" + n + ")", n == 0 || n == 37 ? zero : n <= 12 ? left : n <= 24 ? mid : right);
                cell.AddComponent<Image>();
                // The button object is named by its index, so 37 stays "37", while its shown text
                // is "00".
                var number = SceneKit.Button(n.ToString(), cell, null, n == 37 ? "00" : n.ToString());
                number.gameObject.AddComponent<BetButton>();
                Picture("Highlight", cell);
                g.BetButtons[n] = number;
            }
            var groups = Node("Connecters", table);
            // One node is created per dictionary entry, named by its key. isButtonGroup is true
            // for every type except Connecter, that is, for columns, dozens, halves, colours and
            // parity.
            foreach (var c in Connecters())
            {
                var spot = Node(c.Key, groups);
                spot.AddComponent<Image>();
                var bc = spot.AddComponent<ButtonConnecter>();
                // ConnectButtons holds the covered indices as strings, such as "37" and not "00",
                // which match the button names set above.
                bc.ConnectButtons = c.Value.Item2;
                bc._groupBetTypes = c.Value.Item1;
                bc.isButtonGroup = c.Value.Item1 != ButtonConnecter.GroupBetType.Connecter;
            }
            g.winMarker = Picture("WinMarker", table).gameObject;
            g.winMarker.SetActive(false);

            var chips = CardBoards.Chips(root);
            g.selectedChip = chips;
            // The sprites are read in chip order, so every chip returned by CardBoards.Chips needs
            // an Image for this lookup.
            g.selectChipsSprites = chips.Select(c => c.GetComponent<Image>().sprite).ToArray();
            // The highlight is created under root beside the chips and kept as a Transform.
            g.chipHightLight = Picture("ChipHighlight", root).transform;

            var buttons = Node("PlayButtons", root);
            g.clearBtn = PlayButton("ClearBtn", buttons);
            g.repeatBtn = PlayButton("RepeatBtn", buttons);
            g.doubleBtn = PlayButton("DoubleBtn", buttons);
            g.infoBtn = PlayButton("InfoBtn", buttons);
            g.refreshBtn = PlayButton("RefreshBtn", buttons);
            g.exitBtn = PlayButton("ExitBtn", buttons);
            g.takeBtn = PlayButton("TakeBtn", buttons);
            g.betButton = PlayButton("BetBtn", buttons);

            // The wheel: the number ring turns (WheelR1.rotor) and is snapped to a number (SpinWheelRoulette);
            // its pockets are where the ball rests.
            var wheel = Node("Wheel", root);
            // The Rotor image gets SpinWheelRoulette and becomes WheelR1.rotor. The pockets are
            // built as its children, so they turn with it.
            var ring = Picture("Rotor", wheel).gameObject;
            ring.AddComponent<SpinWheelRoulette>();
            var r1 = wheel.AddComponent<WheelR1>();
            r1.rotor = ring.transform;
            // The pockets are created in index order, Pocket0 to Pocket36 then Pocket00, so
            // pockets[n] belongs to seat n.
            r1.pockets = Enumerable.Range(0, 38).Select(n => Node("Pocket" + (n == 37 ? "00" : n.ToString()), ring).transform).ToArray();
            var ball = Picture("Ball", wheel).gameObject;
            ball.AddComponent<Ball>();
            // The ball carries both Ball and BallR; only BallR is kept on WheelR1.
            r1.ball = ball.AddComponent<BallR>();
            g.wheel = wheel;
            // g.wheel is the whole wheel node, while spinWheelCtrl is the ring node inside it.
            g.spinWheelCtrl = ring;

            var texts = Node("Texts", root);
            g.version = Label("VersionTxt", texts);
            g.txtRoomID = Label("RoomIDTxt", texts);
            g.TimerTxt = Label("TimerTxt", texts);
            g.txtMsg = Label("MsgTxt", texts);
            g.txtInPlay = Label("InPlayTxt", texts);
            g.splitIndicator = Label("SplitIndicatorTxt", texts);
            g.winNameText = Label("WinNameTxt", texts, "WIN");
            g.winText = Label("WinTxt", texts);
            g.userNameTxt = Label("UserNameTxt", texts);
            g.balanceTxt = Label("BalanceTxt", texts);
            g.Result = Label("ResultTxt", Node("ResultPanel", root));
            g.winNumberI = Picture("WinNumber", Node("WinImageTray", root));
            // These are 38 blanks in the same index order as BetButtons and the pockets, so
            // winImages[37] is WinNumber00.
            g.winImages = Enumerable.Range(0, 38).Select(n => Blank("WinNumber" + (n == 37 ? "00" : n.ToString()))).ToArray();
            g.powerspinImage = Picture("PowerSpinImg", root);
            g.powerSpinImages = CardBoards.PowerSprites();
            g.TimerImage = Picture("TimerImage", root);
            g.TimerAnimImage = Picture("TimerAnimImage", root);
            // The timer animation image starts inactive.
            g.TimerAnimImage.gameObject.SetActive(false);

            // Ten history slots: number (0), bonus badge (1), draw time (2).
            var history = Node("History", root);
            g.gamePlayHis = Enumerable.Range(0, 10).Select(i =>
            {
                var slot = Node("His" + i, history);
                // The three children are created in the order that gives the indices named above,
                // so reordering these calls would shift them.
                Label("Number", slot);
                Picture("Bonus", slot).gameObject.SetActive(false);
                Label("Time", slot);
                return slot.transform;
            }).ToArray();

            g.ButtonBlocker = Blocker("ButtonBlocker", root);
            // sound and website stay clickable over the blocker
            var top = Node("TopButtons", root);
            // No listener is added to muteBtn here; its text starts as "Sound On". The website
            // button calls g.OpenUrl.
            g.muteBtn = SceneKit.Button("MuteBtn", top, null, "Sound On");
            SceneKit.Button("WebsiteBtn", top, g.OpenUrl);
            g.instructionPanel = CardBoards.Instruction(root).gameObject;
            g.starAnimPanel = Node("StartAnimPanel", root, false);
            g.starAnimPanel.AddComponent<Animator>();
            // The win dialog node starts inactive, and its close button calls DisableDia on the
            // same WindialogR.
            var dialog = Node("WindialogR", root, false);
            dialog.AddComponent<Image>();
            g.winDialog = dialog.AddComponent<WindialogR>();
            SceneKit.Button("CloseBtn", dialog, g.winDialog.DisableDia);
            g.infoPanel = InfoPanelPart.Build(root).gameObject;
            g.betChipPrefab = BetChipPrefab(prefabs);
            // Fill runs once, on the canvas above root, after every node exists.
            Fill(canvas);
        }

        /// <summary>Play buttons GameR enables through HandCursorButton.btnEnabled.</summary>
        static Button PlayButton(string name, GameObject parent)
        {
            // This local helper takes no third argument, unlike SceneKit's PlayButton used by the
            // other scenes, and it adds a HandCursorButton.
            var b = SceneKit.Button(name, parent);
            b.gameObject.AddComponent<HandCursorButton>();
            return b;
        }

        /// <summary>The stake chip on a number or group: child 0 the stake text, child 1 the value pop-up with its text.</summary>
        static GameObject BetChipPrefab(GameObject prefabs)
        {
            var go = Node("BetChip", prefabs);
            go.AddComponent<Image>();
            var chip = go.AddComponent<BetChip>();
            Label("Text", go);
            // Both labels are named "Text"; chipHighLightTxt is the one inside ValuePopup, which
            // gives the popup child index 1.
            chip.chipHighLightTxt = Label("Text", Picture("ValuePopup", go).gameObject);
            return go;
        }

        /// <summary>
        /// This converts to strings only for names: Seat(5) is "5" and Seat(37) is "00".
        /// </summary>
        static string Seat(int n) { return n == 37 ? "00" : n.ToString(); }

        /// <summary>
        /// Every group bet of the table by name: type and covered numbers (37 = 00). Numbers run in streets
        /// of three (1-2-3, 4-5-6, ...); columns are 1,4..34 / 2,5..35 / 3,6..36.
        /// </summary>
        static Dictionary<string, (ButtonConnecter.GroupBetType, string[])> Connecters()
        {
            // c is the plain Connecter type used for splits, trios, streets, corners and lines.
            var c = ButtonConnecter.GroupBetType.Connecter;
            var d = new Dictionary<string, (ButtonConnecter.GroupBetType, string[])>();
            // Add stores each seat as its decimal index, while Name writes 37 as "00".
            // Dictionary.Add throws on a repeated key, so each generated name must be unique.
            void Add(string name, ButtonConnecter.GroupBetType t, IEnumerable<int> seats)
            {
                d.Add(name, (t, seats.Select(n => n.ToString()).ToArray()));
            }
            // For example, Name("Split", {37, 2}) gives "Split00-2".
            string Name(string kind, IEnumerable<int> seats) { return kind + string.Join("-", seats.Select(Seat)); }

            foreach (var s in new[] { new[] { 0, 37 }, new[] { 0, 1 }, new[] { 0, 2 }, new[] { 37, 2 }, new[] { 37, 3 } })
                Add(Name("Split", s), c, s);
            for (int n = 1; n <= 36; n++)
            {
                // Sideways splits skip multiples of 3 because n and n+1 then lie in different
                // streets: n=3 is skipped, and n=4 gives Split4-5. Vertical splits stop at 33,
                // giving Split33-36, since n=34 would reach 37, the 00 index.
                if (n % 3 != 0) Add(Name("Split", new[] { n, n + 1 }), c, new[] { n, n + 1 });
                if (n <= 33) Add(Name("Split", new[] { n, n + 3 }), c, new[] { n, n + 3 });
            }
            foreach (var s in new[] { new[] { 0, 1, 2 }, new[] { 0, 37, 2 }, new[] { 37, 2, 3 } })
                Add(Name("Trio", s), c, s);
            // Each street is named by its first and last number: k=0 gives Street1-3 covering 1, 2
            // and 3, and k=11 gives Street34-36.
            for (int k = 0; k < 12; k++) Add(Name("Street", new[] { 3 * k + 1, 3 * k + 3 }), c, Enumerable.Range(3 * k + 1, 3));
            // Corners skip multiples of 3, which have no number to their right in the street. n=1
            // gives Corner1-5 covering 1, 2, 4 and 5, and n=32 gives Corner32-36.
            for (int n = 1; n <= 32; n++)
                if (n % 3 != 0) Add(Name("Corner", new[] { n, n + 4 }), c, new[] { n, n + 1, n + 3, n + 4 });
            // TopLine covers 0, 00, 1, 2 and 3.
            Add("TopLine", c, new[] { 0, 37, 1, 2, 3 });
            // Each line covers two streets: k=0 gives Line1-6, and k=10 gives Line31-36.
            for (int k = 0; k < 11; k++) Add(Name("Line", new[] { 3 * k + 1, 3 * k + 6 }), c, Enumerable.Range(3 * k + 1, 6));
            var columns = new[] { ButtonConnecter.GroupBetType.C1, ButtonConnecter.GroupBetType.C2, ButtonConnecter.GroupBetType.C3 };
            var dozens = new[] { ButtonConnecter.GroupBetType.R1, ButtonConnecter.GroupBetType.R2, ButtonConnecter.GroupBetType.R3 };
            for (int i = 0; i < 3; i++)
            {
                int col = i;
                // Traced: i=0 keeps n%3==1 (1, 4 ... 34), i=1 keeps n%3==2, and i=2 keeps n%3==0
                // (3 ... 36). Dozen2 covers 13 to 24.
                Add("Column" + (i + 1), columns[i], Enumerable.Range(1, 36).Where(n => n % 3 == (col + 1) % 3));
                Add("Dozen" + (i + 1), dozens[i], Enumerable.Range(12 * i + 1, 12));
            }
            // The set holds 18 numbers, and Black is the other 18 of 1 to 36. Neither 0 nor 00
            // appears in the halves, colours or parity bets.
            var red = new HashSet<int> { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
            Add("1to18", ButtonConnecter.GroupBetType.FH, Enumerable.Range(1, 18));
            Add("19to36", ButtonConnecter.GroupBetType.SH, Enumerable.Range(19, 18));
            Add("Red", ButtonConnecter.GroupBetType.RED, Enumerable.Range(1, 36).Where(red.Contains));
            Add("Black", ButtonConnecter.GroupBetType.BLACK, Enumerable.Range(1, 36).Where(n => !red.Contains(n)));
            Add("Odd", ButtonConnecter.GroupBetType.ODD, Enumerable.Range(1, 36).Where(n => n % 2 == 1));
            Add("Even", ButtonConnecter.GroupBetType.EVEN, Enumerable.Range(1, 36).Where(n => n % 2 == 0));
            return d;
        }
    }
}
