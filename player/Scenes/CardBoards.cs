// Shared pieces of the four game scenes (Jeeto Joker, 16 Cards, 52 Cards, roulette):
// the card-table board the three card games have in common, the chip row, and the prefabs.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>What differs between the three card tables.</summary>
    public class CardSpec
    {
        public string Canvas, Root;
        public string[] Ranks, Suits;            // labels by digit, e.g. J,Q,K and H,S,D,C
        public bool SuitFirst;                   // 52C seats are suit then rank ("312")
        public Type SeatType;                    // ButtonJJ or Button52C
        public bool Groups;                      // row (one suit) and column (one rank) group buttons
        public int[] RandomBets = new int[0];    // chip counts of the random buttons (Init binds them in order)
        public bool FlatHistory;                 // 16C/52C slot: time, value, suit, bonus; JJ: card(value, suit, time), bonus
        public bool ValueAsText;                 // 52C shows the value as text (result, history, highlight)
        public Type WheelType;                   // WheelJJ or Wheel52C
        public bool InnerJJ;                     // InnerJJ on the centre wheel (its parent has the WheelJJ)
    }

    /// <summary>The objects of a built card table, for the scene to put into its game component.</summary>
    public class CardBoard
    {
        public GameObject Canvas, Root, Prefabs, BetSlotInfoLayer, Wheel, Highlight, ScoreCardAnim, InfoPanel,
            StartAnimPanel, Windialog2X, ChipVPrefab, WinDialogPrefab;
        public Button Clear, Repeat, Double, Info;
        public Button[] Random;
        public Text InPlay, Win, WinName, Timer, Msg, RoomID, UserName, Balance, Date, Version;
        public Image Blocker, Blocker2, PlayWin;
        public Transform Result, ChipHighlight, RowPanel, ColumnPanel, SeatPanel;
        public Transform[] History;
        public Sprite[] Suits, Values, Power;
        public GameObject[] Chips;
        public InstructionPanel Instruction;
    }

    public static class CardBoards
    {
        /// <summary>Chip values of the chip row, ascending (seats pick the last chip not above their stake).</summary>
        public static readonly int[] ChipValues = { 1, 2, 5, 10, 20, 50, 100, 500 };

        /// <summary>Power-spin badges x1..x5 (sprite n-1 for power value n).</summary>
        public static Sprite[] PowerSprites()
        {
            return Enumerable.Range(1, 5).Select(i => Blank("Power" + i + "X")).ToArray();
        }

        /// <summary>Holder of the prefabs the game instantiates: active objects under an inactive parent.</summary>
        public static GameObject Prefabs(GameObject root)
        {
            return Node("[prefabs]", root, false);
        }

        /// <summary>Chip row "Chips": one "Chip&lt;value&gt;" per value with HoverButton.chips = value; children 0 and 1 are the ring and glow RT1 turns on.</summary>
        public static GameObject[] Chips(GameObject parent)
        {
            var row = Node("Chips", parent);
            return ChipValues.Select(v =>
            {
                var chip = Node("Chip" + v, row);
                chip.AddComponent<Image>().sprite = Blank("Chip" + v);
                chip.AddComponent<HoverButton>().chips = v;
                Picture("Ring", chip).gameObject.SetActive(false);
                Picture("Glow", chip).gameObject.SetActive(false);
                Label("Value", chip, v.ToString());
                return chip;
            }).ToArray();
        }

        static Button Btn(string name, GameObject parent)
        {
            return SceneKit.Button(name, parent);
        }

        /// <summary>
        /// A seat or group face: Image, children Frame, Card/Icon (1), Name, and with stake a Stake (3) with its Text.
        /// Without it, child 3 is the value chip that GameJoker.Init and GameJoker16C.PlaceValueChips add.
        /// </summary>
        static GameObject Face(string name, GameObject parent, string second, string label, bool stake = false)
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            Picture("Frame", go);
            Picture(second, go);
            Label("Name", go, label);
            if (stake)
            {
                var chip = Picture("Stake", go);
                chip.enabled = false;
                Label("Text", chip.gameObject);
            }
            return go;
        }

        public static string SeatName(CardSpec s, int rank, int suit)
        {
            return s.SuitFirst ? suit + "" + rank : rank + "" + suit;
        }

        /// <summary>
        /// The card table: seats named by their seat id, group buttons, chips, play buttons, random
        /// buttons, wheel, highlight, result, history, texts, blockers, dialogs and the info panel.
        /// </summary>
        public static CardBoard Build(CardSpec s)
        {
            var b = new CardBoard();
            var root = b.Root = GameRoot(s.Canvas, s.Root);
            b.Canvas = root.transform.parent.gameObject;
            b.Prefabs = Prefabs(root);

            b.Suits = s.Suits.Select(x => Blank("Suit" + x)).ToArray();
            b.Values = s.ValueAsText ? null : s.Ranks.Select(x => Blank("Card" + x)).ToArray();
            b.Power = PowerSprites();

            // Seats: every card, one per rank and suit.
            var seats = Node("BetButtonContainer", root);
            b.SeatPanel = seats.transform;
            for (int first = 0; first < (s.SuitFirst ? s.Suits.Length : s.Ranks.Length); first++)
                for (int second = 0; second < (s.SuitFirst ? s.Ranks.Length : s.Suits.Length); second++)
                {
                    int rank = s.SuitFirst ? second : first, suit = s.SuitFirst ? first : second;
                    var seat = Face(SeatName(s, rank, suit), seats, "Card", s.Ranks[rank] + s.Suits[suit], s.SeatType == typeof(Button52C));
                    seat.AddComponent<Button>();
                    seat.AddComponent(s.SeatType);
                    var card = seat.transform.GetChild(1).gameObject;
                    card.AddComponent<Animator>();
                    card.AddComponent<SpriteChangeJJ>();
                }

            // Group buttons: a row is one suit over every rank (tab = suit), a column one rank over every suit (tab = rank).
            b.RowPanel = Node("RowButtonPanel", root).transform;
            b.ColumnPanel = Node("ColumnButtonPanel", root).transform;
            if (s.Groups)
            {
                for (int suit = 0; suit < s.Suits.Length; suit++)
                    Group(b.RowPanel.gameObject, "A" + s.Suits[suit], true, suit,
                        Enumerable.Range(0, s.Ranks.Length).Select(r => SeatName(s, r, suit)).ToArray());
                for (int rank = 0; rank < s.Ranks.Length; rank++)
                    Group(b.ColumnPanel.gameObject, "A" + s.Ranks[rank], false, rank,
                        Enumerable.Range(0, s.Suits.Length).Select(x => SeatName(s, rank, x)).ToArray());
            }

            b.Chips = Chips(root);
            b.ChipHighlight = Picture("ChipHighlight", root).transform;

            var buttons = Node("PlayButtons", root);
            b.Clear = Btn("ClearBtn", buttons);
            b.Repeat = Btn("RepeatBtn", buttons);
            b.Double = Btn("DoubleBtn", buttons);
            b.Info = Btn("InfoBtn", buttons);
            b.Info.gameObject.AddComponent<Animator>();
            var random = Node("RandomButtons", root);
            b.Random = s.RandomBets.Select(n => Btn("Random" + n, random)).ToArray();

            b.Wheel = Wheel(s, root, b.Prefabs, b.Power);
            b.Highlight = Highlight(s, root);

            // Result: value (0) and suit (1); Wheel52C fades it through a CanvasGroup.
            var result = Node("Result", root);
            b.Result = result.transform;
            if (s.ValueAsText) { Label("Value", result); result.AddComponent<CanvasGroup>(); }
            else Picture("Value", result);
            Picture("Suit", result);

            b.History = History(s, root);
            b.ScoreCardAnim = Node("ScoreCardAnim", root);
            b.ScoreCardAnim.AddComponent<HistoryScoreCardJJ>().scoreCard1 = b.History[0].GetComponent<Animator>();

            var texts = Node("Texts", root);
            b.InPlay = Label("InPlayTxt", texts, "0");
            b.Win = Label("WinTxt", texts);
            b.WinName = Label("WinNameTxt", texts, "WIN");
            b.Timer = Label("TimerTxt", texts);
            b.Msg = Label("MsgTxt", texts);
            b.RoomID = Label("RoomIDTxt", texts);
            b.UserName = Label("UserNameTxt", texts);
            b.Balance = Label("BalanceTxt", texts);
            b.Date = Label("DateTxt", texts);
            b.Version = Label("VersionTxt", texts);
            b.PlayWin = Picture("PlayWin", root);

            b.Blocker = Blocker("ButtonBlocker", root);
            b.Blocker2 = Blocker("ButtonBlocker2", root);

            b.StartAnimPanel = Node("StartAnimPanel", root, false);
            b.StartAnimPanel.AddComponent<Animator>();
            b.Instruction = Instruction(root);
            b.BetSlotInfoLayer = Node("BetSlotInfoLayer", root);
            b.Windialog2X = Windialog2X(root);
            b.InfoPanel = InfoPanelPart.Build(root).gameObject;

            b.ChipVPrefab = ChipVPrefab(b.Prefabs);
            b.WinDialogPrefab = WinDialogPrefab(b.Prefabs);
            return b;
        }

        static void Group(GameObject panel, string name, bool row, int tab, string[] seats)
        {
            var face = Face(name, panel, "Icon", name);
            face.GetComponent<Image>().enabled = false;     // shown while pointed at
            var g = face.AddComponent<GroupButtonJJ>();
            g.isButtonGroup = true;
            g.row = row;
            g.tab = tab;
            g.ConnectButtons = seats;
        }

        /// <summary>The wheel: "outerWheel" (ranks) and "midWheel" (suits) rings with SpinWheelnew, the centre wheel, the power badge.</summary>
        static GameObject Wheel(CardSpec s, GameObject root, GameObject prefabs, Sprite[] power)
        {
            var wheel = Node("Wheel", root);
            var outer = Picture("outerWheel", wheel).gameObject.AddComponent<SpinWheelnew>();
            outer.segments = s.Ranks.Length;
            var mid = Picture("midWheel", wheel).gameObject.AddComponent<SpinWheelnew>();
            mid.segments = s.Suits.Length;
            var centre = Picture("CenterWheel", wheel).gameObject;
            centre.AddComponent<Animator>();
            if (s.InnerJJ) centre.AddComponent<InnerJJ>();
            var badge = Picture("PowerSpinImg", wheel);
            var coins = Node("CoinPS", prefabs);
            coins.AddComponent<ParticleSystem>();
            if (s.WheelType == typeof(WheelJJ))
            {
                var w = wheel.AddComponent<WheelJJ>();
                w.centerWheel = centre; w.powerSpinImg = badge; w.coinPSPrefab = coins; w.powerValSprite = power;
            }
            else
            {
                var w = wheel.AddComponent<Wheel52C>();
                w.centerWheel = centre; w.powerSpinImg = badge; w.coinPSPrefab = coins; w.powerValSprite = power;
            }
            return wheel;
        }

        static GameObject Highlight(CardSpec s, GameObject root)
        {
            var go = Node("Highlight", root);
            var h = go.AddComponent<HighLightJJ>();
            h.frame = Node("Frame", go);
            h.frame.AddComponent<Animator>();
            h.HighLightBG = Picture("HighLightBG", go).gameObject;
            h.diamondAnim = Picture("DiamondAnim", go).gameObject.AddComponent<Animator>();
            h.outerHighlight = Node("OuterHighlight", go);
            if (s.ValueAsText) Label("Value", h.outerHighlight); else Picture("Value", h.outerHighlight);
            h.innerHighlight = Node("InnerHighlight", go);
            Picture("Suit", h.innerHighlight);
            return go;
        }

        /// <summary>Ten history slots "His0".."His9" (the code clears and fills 10), each with an Image and Animator.</summary>
        static Transform[] History(CardSpec s, GameObject root)
        {
            var panel = Node("History", root);
            var slots = new Transform[10];
            for (int i = 0; i < slots.Length; i++)
            {
                var slot = Node("His" + i, panel);
                slot.AddComponent<Image>();
                slot.AddComponent<Animator>();
                if (s.FlatHistory)
                {
                    Label("Time", slot);
                    if (s.ValueAsText) Label("Value", slot); else Picture("Value", slot);
                    Picture("Suit", slot);
                    Picture("Bonus", slot).gameObject.SetActive(false);
                }
                else
                {
                    var card = Node("Card", slot);
                    Picture("Value", card);
                    Picture("Suit", card);
                    Label("Time", card);
                    Picture("Image", Node("Bonus", slot));
                }
                slots[i] = slot.transform;
            }
            return slots;
        }

        public static InstructionPanel Instruction(GameObject root)
        {
            var go = Node("InstructionPanel", root, false);
            var p = go.AddComponent<InstructionPanel>();
            p.BG = go.AddComponent<Image>();
            p.Txt = Label("Txt", go);
            return p;
        }

        static GameObject Windialog2X(GameObject root)
        {
            var go = Node("Windialog2X", root, false);
            go.AddComponent<Image>();
            var d = go.AddComponent<Windialog2X>();
            d.winAmout = Label("WinAmount", go);
            d.totalWinAmout = Label("TotalWinAmount", go);
            d.powerSpinImage = Picture("PowerSpinImage", go);
            d.powerSpinImages = Enumerable.Range(2, 4).Select(i => Blank("WinPower" + i + "X")).ToArray();
            SceneKit.Button("CloseBtn", go, d.DisableDia);
            return go;
        }

        /// <summary>The value chip put on every seat and group: Image, child 0 Text.</summary>
        static GameObject ChipVPrefab(GameObject prefabs)
        {
            var go = Node("ValueChip", prefabs);
            go.AddComponent<Image>();
            Label("Text", go);
            return go;
        }

        /// <summary>The win dialog prefab (16C/52C instantiate it under betSlotInfoLayer); its close button calls DisableDia.</summary>
        static GameObject WinDialogPrefab(GameObject prefabs)
        {
            var go = NumberBoards.WinDialog(prefabs);
            Persistent(SceneKit.Button("CloseBtn", go), go.GetComponent<WinDialog>(), "DisableDia");
            return go;
        }
    }
}
