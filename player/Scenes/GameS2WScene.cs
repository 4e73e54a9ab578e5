// The "GameS2W" scene (GameS2W, Spin2Win: class GameSpin): ten digit seats "0".."9" under "BetContainer".
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;
using static Player.NumberBoards;

namespace Player
{
    public static class GameS2WScene
    {
        /// <summary>
        /// Build runs in this order: the ten seats, random buttons, chips, play buttons, texts,
        /// history, wheel, highlight, panels and the win dialog template. Fill comes last.
        /// </summary>
        public static void Build()
        {
            var game = GameRoot("GameS2WCanvas", "GameS2W");
            var g = game.AddComponent<GameSpin>();
            var prefabs = Prefabs(game);
            // One ChipImage template under prefabs is shared by the UISetup of all ten seats.
            var chipImage = Picture("ChipImage", prefabs).gameObject;

            // The seats are in the scene: child 0 the hover overlay, child 1 holds the stake text,
            // child 2 the chip stack; the Animator and Outline are switched off after a result.
            var container = Node("BetContainer", game);
            g.singleBetContainer = container;
            // betButton[i] is the seat named i, so the index and the node name always agree.
            g.betButton = new UISetup[10];
            for (int i = 0; i < 10; i++)
            {
                var seat = Node(i.ToString(), container);
                seat.AddComponent<Image>();
                var button = seat.AddComponent<Button>();
                var s = seat.AddComponent<UISetup>();
                seat.AddComponent<Animator>();
                seat.AddComponent<Outline>();
                Picture("Hover", seat);
                // The stake text sits one level down, inside Bet.
                Label("BetTxt", Node("Bet", seat));
                s.ChipContainer = Node("ChipContainer", seat);
                s.chipImage = chipImage;
                // A click calls numberSelection on that seat's own UISetup.
                button.onClick.AddListener(s.numberSelection);
                g.betButton[i] = s;
            }

            // Four random-pick amounts: 2, 4, 6 and 8.
            g.secLeftRandom = RandomButtons(Node("LeftRandom", game), new[] { 2, 4, 6, 8 });

            var chips = Node("Chips", game);
            g.selectedChip = Chips(chips, new[] { 1, 2, 5, 10, 20, 50, 100, 500 });
            // The highlight is created under game, not under the Chips node.
            g.chipHighLight = Picture("ChipHighLight", game).gameObject;

            var buttons = Node("PlayButtons", game);
            g.clearBtn = PlayButton("ClearBtn", buttons, false);
            g.rebetBtn = PlayButton("RepeatBtn", buttons, false);
            g.doubleUpBtn = PlayButton("DoubleBtn", buttons, false);
            g.infoBtn = PlayButton("InfoBtn", buttons, false);
            g.oddsBtn = PlayButton("OddsBtn", buttons, false);
            g.evensBtn = PlayButton("EvensBtn", buttons, false);

            // Status, timer, round, result and footer texts.
            g.txtMsg = Label("MsgTxt", game);
            g.txtTimer = Label("TimerTxt", game);
            g.loadingBar = Picture("TimerBar", game);
            // The Timer component goes on the same object as the loadingBar image.
            g.loadingBar.gameObject.AddComponent<Timer>();
            g.txtInPlay = Label("InPlayTxt", game);
            g.txtRoomID = Label("RoomIdTxt", game);
            g.drawTimeTxt = Label("DrawTimeTxt", game);
            g.winTxt = Label("WinTxt", game);
            g.balance = Label("BalanceTxt", game);
            g.usernameTxt = Label("UsernameTxt", game);
            g.currentDateT = Label("DateTxt", game);
            g.gameVersion = Label("VersionTxt", game);

            // History: ten cards, each child 0 the bonus badge, child 1 the number, child 2 the time.
            var history = Node("History", game);
            g.gamePlayHis = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                var card = Node("His" + i, history);
                card.AddComponent<Image>();
                Picture("Bonus", card).gameObject.SetActive(false);
                Label("Number", card);
                Label("Time", card);
                g.gamePlayHis[i] = card;
            }
            g.hisSprites = Sprites("his", 10);
            g.scoreCardColors = new Color[10];
            // There are ten history sprites and ten score-card colours, all set to white here.
            for (int i = 0; i < 10; i++) g.scoreCardColors[i] = Color.white;
            g.powerValSprite = Sprites("power", 10);

            // The wheel: one ring of ten digits, the centre (its disc carries the animation-event
            // receiver, two levels under WheelSTW) and the power-spin image.
            var wheelGo = Node("Wheel", game);
            var wheel = wheelGo.AddComponent<WheelSTW>();
            g.wheel = wheelGo;
            // The ring is not stored and gets no component here.
            Ring("innerWheel", wheelGo, 10);
            wheel.centerWheel = CenterWheel(wheelGo);
            // GetChild(0) throws if CenterWheel returns an object with no child.
            wheel.centerWheel.transform.GetChild(0).gameObject.AddComponent<InnerWheelSTW>();
            wheel.powerSpinImg = Picture("PowerSpinImg", wheelGo);
            wheel.powerSpinImg.gameObject.SetActive(false);
            wheel.powerValSprite = Sprites("power", 10);
            wheel.coinPSPrefab = CoinPS(prefabs);
            g.Result = Label("ResultTxt", wheelGo);
            g.Result.gameObject.AddComponent<Result>();

            var highlightGo = Node("Highlight", game);
            var h = highlightGo.AddComponent<HighlightSTW>();
            h.frame = Animated("Frame", highlightGo).gameObject;
            h.HighLightBG = Picture("HighLightBG", highlightGo).gameObject;
            // The highlight background starts inactive, while the animated frame is left as
            // Animated builds it.
            h.HighLightBG.SetActive(false);
            g.highlight = highlightGo;

            g.startAnimPanel = Animated("StartAnimPanel", game, false).gameObject;
            var instruction = Node("InstructionPanel", game, false);
            g.instructionPanel = instruction.AddComponent<InstructionPanel>();
            // The panel node starts inactive. BG is the Image on the panel itself, and Txt is a
            // child label.
            g.instructionPanel.BG = instruction.AddComponent<Image>();
            g.instructionPanel.Txt = Label("Txt", instruction);

            g.ButtonBlocker = Blocker("ButtonBlocker", game);
            g.ButtonBlocker2 = Blocker("ButtonBlocker2", game);

            g.betSlotInfoLayer = Node("BetSlotInfoLayer", game);
            g.infoPanel = InfoPanelPart.Build(game).gameObject;

            // The win dialog prefab: a normal and a power-spin face.
            var dialog = Node("WinDialog", prefabs);
            var d = dialog.AddComponent<WindialogSTW>();
            d.winDialog1 = Node("Normal", dialog);
            d.winTxt = Label("WinTxt", d.winDialog1);
            // The PowerSpin face starts inactive while Normal stays active.
            d.winDialog2 = Node("PowerSpin", dialog, false);
            d.winAmout = Label("WinAmount", d.winDialog2);
            d.totalWinAmout = Label("TotalWinAmount", d.winDialog2);
            d.powerSpinImage = Picture("PowerSpinImage", d.winDialog2);
            // Four power2x sprites are loaded for the power-spin face.
            d.powerSpinImages = Sprites("power2x", 4);
            g.winDialogPrefab = dialog;

            Fill(game.transform.parent.gameObject);
        }
    }
}
