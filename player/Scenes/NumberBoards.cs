// Pieces shared by the three number-board game scenes (Game90, GameDC, GameS2W): what their scene
// files and prefabs would hold, made in code.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class NumberBoards
    {
        /// <summary>Prefabs live under an inactive holder in the game, so they never wake or get found.</summary>
        public static GameObject Prefabs(GameObject game)
        {
            return Node("Prefabs", game, false);
        }

        public static Sprite[] Sprites(string prefix, int count)
        {
            var sprites = new Sprite[count];
            for (int i = 0; i < count; i++) sprites[i] = Blank(prefix + i);
            return sprites;
        }

        public static Text[] Texts(GameObject parent, string prefix, int count)
        {
            var texts = new Text[count];
            for (int i = 0; i < count; i++) texts[i] = Label(prefix + i, parent);
            return texts;
        }

        public static Image[] Images(GameObject parent, string prefix, int count)
        {
            var images = new Image[count];
            for (int i = 0; i < count; i++) images[i] = Picture(prefix + i, parent);
            return images;
        }

        public static Animator Animated(string name, GameObject parent, bool active = true)
        {
            var go = Node(name, parent, active);
            go.AddComponent<Image>();
            return go.AddComponent<Animator>();
        }

        /// <summary>
        /// A seat of the TC1/DC boards: child 0 the number (with Outline), child 1 the stake, child 2
        /// the animator; a click calls UISetup.numberSelection.
        /// </summary>
        public static GameObject Seat(string name, GameObject parent)
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            var seat = go.AddComponent<UISetup>();
            Label("Number", go, name).gameObject.AddComponent<Outline>();
            Label("Bet", go);
            Animated("Anim", go, false);
            Persistent(button, seat, "numberSelection");
            return go;
        }

        /// <summary>The number / play-for / win popup.</summary>
        public static GameObject SlotInfo(string name, GameObject parent)
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            Label("NumberTxt", go);
            Label("PlayForTxt", go);
            Label("WinTxt", go);
            return go;
        }

        /// <summary>The row/column total popup.</summary>
        public static GameObject TotalInfo(string name, GameObject parent)
        {
            var go = Node(name, parent);
            go.AddComponent<Image>();
            Label("WinTxt", go);
            return go;
        }

        /// <summary>The red "insufficient balance" box: child 0 its text.</summary>
        public static GameObject Box(string name, GameObject parent)
        {
            var go = Node(name, parent, false);
            go.AddComponent<Image>();
            Label("Text", go);
            return go;
        }

        /// <summary>Ten row or column buttons named "0".."9"; a click calls GroupBtnScript.btnClick.</summary>
        public static void GroupButtons(GameObject parent, bool row, int section, int tab)
        {
            for (int i = 0; i < 10; i++)
            {
                var b = Button(i.ToString(), parent);
                var g = b.gameObject.AddComponent<GroupBtnScript>();
                g.row = row;
                g.section = section;
                g.tab = tab;
                b.onClick.AddListener(g.btnClick);
            }
        }

        /// <summary>Random-bet buttons; the game's Init adds their listeners.</summary>
        public static Button[] RandomButtons(GameObject parent, int[] picks)
        {
            var buttons = new Button[picks.Length];
            for (int i = 0; i < picks.Length; i++) buttons[i] = Button("Random" + picks[i], parent, null, picks[i].ToString());
            return buttons;
        }

        /// <summary>Chips named "Chip"+value, each a HoverButton holding its value; the parent holds only chips.</summary>
        public static GameObject[] Chips(GameObject parent, int[] values)
        {
            var chips = new GameObject[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                chips[i] = Node("Chip" + values[i], parent);
                chips[i].AddComponent<Image>().sprite = Blank("chip" + values[i]);
                chips[i].AddComponent<HoverButton>().chips = values[i];
            }
            return chips;
        }

        /// <summary>Clear / repeat / double / info: the game's Init adds their listeners.</summary>
        public static Button PlayButton(string name, GameObject parent, bool handCursor)
        {
            var b = Button(name, parent);
            if (handCursor) b.gameObject.AddComponent<HandCursorButton>();
            return b;
        }

        public static GameObject CoinPS(GameObject prefabs)
        {
            var go = Node("CoinPS", prefabs);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<TCParticleSystem>();
            return go;
        }

        /// <summary>A wheel ring (direct child of the wheel root) turned by SpinWheelnew.</summary>
        public static GameObject Ring(string name, GameObject wheel, int segments)
        {
            var go = Node(name, wheel);
            go.AddComponent<Image>();
            go.AddComponent<SpinWheelnew>().segments = segments;
            return go;
        }

        /// <summary>The centre of a wheel: an Animator, child 0 an image (with an Animator, as the S2W centre needs).</summary>
        public static GameObject CenterWheel(GameObject wheel)
        {
            var go = Animated("centerWheel", wheel).gameObject;
            Animated("Disc", go);
            return go;
        }

        /// <summary>The TC1/DC result highlight: three rings with a child text each, and a frame with a child.</summary>
        public static GameObject Highlight(GameObject parent)
        {
            var go = Node("Highlight", parent);
            var h = go.AddComponent<Highlight>();
            h.outerHighlight = HighlightRing(go, "OuterHighlight");
            h.midHighlight = HighlightRing(go, "MidHighlight");
            h.innerHighlight = HighlightRing(go, "InnerHighlight");
            h.frame = Animated("Frame", go, false).gameObject;
            Picture("Sparkle", h.frame).gameObject.SetActive(false);
            return go;
        }

        /// <summary>The win dialog prefab (total, single, double and triple win texts).</summary>
        public static GameObject WinDialog(GameObject prefabs)
        {
            var go = Node("WinDialog", prefabs);
            go.AddComponent<Image>();
            var d = go.AddComponent<WinDialog>();
            d.winTxt = Label("WinTxt", go);
            d.winSingleTxt = Label("WinSingleTxt", go);
            d.winDoubleTxt = Label("WinDoubleTxt", go);
            d.winTripleTxt = Label("WinTripleTxt", go);
            return go;
        }

        static GameObject HighlightRing(GameObject parent, string name)
        {
            var go = Node(name, parent, false);
            go.AddComponent<Image>();
            Label("Text", go);
            return go;
        }
    }
}
