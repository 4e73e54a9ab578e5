// The start's engine side: loads the first scene, runs frames in real time and carries out typed commands.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>What the player is started with.</summary>
    public sealed class PlayerSettings
    {
        /// <summary>
        /// These are the defaults WheelScene hands to SFSConnect when no other host or port is
        /// given.
        /// </summary>
        public string SfsHost = "127.0.0.1";
        public int SfsPort = 9933;
        /// <summary>The PlayerPrefs file (the saved login lives there).</summary>
        public string PrefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        public string ProjectSettingsPath = Path.Combine(AppContext.BaseDirectory, "ProjectSettings.json");
        /// <summary>Debug.Log goes here: null = standard error, "" = nowhere, else this file.</summary>
        public string LogPath;
        /// <summary>
        /// Run turns this into its frame interval: 30 gives 1/30 s, about 0.033 s, and zero or a
        /// negative value is treated as 1.
        /// </summary>
        public int FrameRate = 30;
        /// <summary>Proxy for the game's HTTP requests (e.g. the server stand-in); null keeps the default (http_proxy).</summary>
        public string HttpProxy;
    }

    /// <summary>
    /// One run of the player. Start() loads the Loader scene; Execute() carries out one command line;
    /// Run() runs frames for a while; Screen() tells what the screen holds.
    /// </summary>
    public sealed class Shell : IDisposable
    {
        /// <summary>
        /// This is never null, because the constructor puts defaults in its place.
        /// </summary>
        readonly PlayerSettings settings;
        readonly Stopwatch clock = new Stopwatch();
        /// <summary>
        /// Holds the clock time in seconds of the previous Step. Start sets it to 0 while
        /// restarting the clock, so the first frame's dt is the time since Start.
        /// </summary>
        double lastFrame;
        /// <summary>
        /// This is only set when LogPath names a file, and Dispose closes it.
        /// </summary>
        TextWriter logFile;
        /// <summary>
        /// Set by the quit command and cleared by Start.
        /// </summary>
        bool quit;

        public Shell(PlayerSettings settings)
        {
            this.settings = settings ?? new PlayerSettings();
        }

        public PlayerSettings Settings { get { return settings; } }

        /// <summary>True after the quit command or once the game called Application.Quit.</summary>
        public bool Quitting { get { return quit || Application.isQuitting; } }

        public void Start()
        {
            // Order matters here. The engine is emptied first, and the prefs path, proxy, log sink
            // and Scenes.Current are all set before the Loader scene loads, because
            // WheelScene.Build reads Scenes.Current.
            Engine.Reset();
            ReadProjectSettings();
            PlayerPrefs.FilePath = settings.PrefsPath;
            // The default proxy is replaced only when HttpProxy is set; null leaves it alone.
            if (settings.HttpProxy != null) System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy(settings.HttpProxy);
            if (settings.LogPath == null)
                Debug.Sink = Console.Error;
            else if (settings.LogPath == "")
                Debug.Sink = TextWriter.Null;
            else
            {
                // The log file is opened for appending and flushes each write, and the
                // synchronized wrapper lets several threads log through one writer.
                logFile = new StreamWriter(settings.LogPath, true) { AutoFlush = true };
                Debug.Sink = TextWriter.Synchronized(logFile);
            }
            Scenes.Current = settings;
            Scenes.Register();
            quit = false;
            clock.Restart();
            lastFrame = 0;
            Engine.LoadScene("Loader");
        }

        void ReadProjectSettings()
        {
            // These defaults stand whenever the file, or one of its three properties, is missing.
            // A property that is present but is neither a JSON string nor null makes GetString
            // throw.
            string product = "Player", identifier = "player", version = "0";
            if (File.Exists(settings.ProjectSettingsPath))
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(settings.ProjectSettingsPath)))
                {
                    JsonElement e;
                    if (doc.RootElement.TryGetProperty("productName", out e)) product = e.GetString();
                    if (doc.RootElement.TryGetProperty("applicationIdentifier", out e)) identifier = e.GetString();
                    if (doc.RootElement.TryGetProperty("bundleVersion", out e)) version = e.GetString();
                }
            }
            // Trailing slashes or backslashes are trimmed from the base directory before it is
            // passed on.
            Application.Configure(product, identifier, version, AppContext.BaseDirectory.TrimEnd('/', '\\'));
        }

        /// <summary>One frame with dt = the real time since the previous one.</summary>
        public void Step()
        {
            // dt is real elapsed time, not a fixed step: a Step at 1.25 s that follows one at 1.20
            // s runs a frame of 0.05 s.
            double now = clock.Elapsed.TotalSeconds;
            float dt = (float)(now - lastFrame);
            lastFrame = now;
            Engine.Frame(dt);
        }

        /// <summary>Runs frames at the frame rate for the given real seconds (stops early on quit).</summary>
        public void Run(float seconds)
        {
            // This is a do-while, so even "wait 0" runs exactly one frame. With FrameRate 30 and
            // 0.1 s, each pass steps and then sleeps until start + 0.033 s, so three frames run.
            double interval = 1.0 / Math.Max(1, settings.FrameRate);
            double end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                double start = clock.Elapsed.TotalSeconds;
                Step();
                // The check comes right after the frame, so a quit stops the loop without sleeping
                // any further.
                if (Quitting) return;
                double next = start + interval;
                double now = clock.Elapsed.TotalSeconds;
                // The clamp makes the last sleep end at the deadline rather than a full interval
                // later.
                if (next > end) next = end;
                if (next > now) Thread.Sleep(TimeSpan.FromSeconds(next - now));
            } while (clock.Elapsed.TotalSeconds < end);
        }

        /// <summary>Runs one command line and returns its output ("" when it has none).</summary>
        public string Execute(string line)
        {
            // A null, empty or all-blank line gives no words and no output.
            var words = Split(line ?? "");
            if (words.Count == 0) return "";
            // Only the command name is case-insensitive; paths and text keep their case.
            string cmd = words[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "click":
                    case "rclick":
                    {
                        if (words.Count < 2) return "error: usage: " + cmd + " <path>";
                        // Find goes through GameObject.Find with the path as typed, for example
                        // Canvas/Login/LoginButton; the not-found message speaks of active
                        // objects.
                        var go = Find(words[1]);
                        if (go == null) return NotFound(words[1]);
                        Engine.Click(go, cmd == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right);
                        Step(); // a user's next input comes at a later frame
                        return "";
                    }
                    case "hover":
                    {
                        if (words.Count < 2) return "error: usage: hover <path>";
                        var go = Find(words[1]);
                        if (go == null) return NotFound(words[1]);
                        Engine.Hover(go);
                        Step();
                        return "";
                    }
                    case "type":
                    {
                        if (words.Count < 2) return "error: usage: type <path> <text>";
                        var go = Find(words[1]);
                        if (go == null) return NotFound(words[1]);
                        var field = go.GetComponent<InputField>();
                        if (field == null) return "error: " + words[1] + " is not an input field";
                        field.Select();
                        // The text is the raw rest of the line with inner spaces kept, so "type
                        // Canvas/Login/Username john smith" sets "john smith". Unlike click, hover
                        // and key, no Step follows.
                        field.text = Rest(line, 2);
                        return "";
                    }
                    case "key":
                    {
                        if (words.Count < 2) return "error: usage: key <KeyCode>[+<KeyCode>...]";
                        var keys = new List<KeyCode>();
                        // All names are parsed before any key is pressed, so one unknown name in
                        // LeftShift+Tab presses neither key. Names are matched without regard to
                        // case.
                        foreach (var name in words[1].Split('+'))
                        {
                            KeyCode k;
                            if (!Enum.TryParse(name, true, out k)) return "error: unknown key " + name;
                            keys.Add(k);
                        }
                        foreach (var k in keys) Input.PressKey(k);
                        Step();
                        return "";
                    }
                    case "wait":
                    {
                        float s;
                        // The number is read in the invariant culture, so 0.5 works whatever the
                        // system locale is; a negative value is refused.
                        if (words.Count < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0)
                            return "error: usage: wait <seconds>";
                        Run(s);
                        return "";
                    }
                    case "show":
                        return Screen();
                    case "quit":
                        // The flag only ends the run through Quitting; Execute itself keeps
                        // answering commands.
                        quit = true;
                        return "";
                    default:
                        return "error: unknown command " + words[0] + " (click, rclick, hover, type, key, wait, show, quit)";
                }
            }
            catch (Exception e)
            {
                // Any exception comes back as an error line instead of ending the run, including
                // one thrown by game code and wrapped in a TargetInvocationException. That wrapper
                // is unwrapped to show the real type and message.
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                return "error: " + e.GetType().Name + ": " + e.Message;
            }
        }

        static string NotFound(string path)
        {
            return "error: no active object " + path;
        }

        static GameObject Find(string path)
        {
            return GameObject.Find(path);
        }

        /// <summary>Words of a command line; a word may be quoted ("Main Camera").</summary>
        static List<string> Split(string line)
        {
            // Words are split at whitespace. A word that starts with a quote runs to the next
            // quote, or to the end if there is none, so click "Main Camera" gives click and Main
            // Camera. A quote inside a word, as in a"b, is kept as an ordinary character.
            var words = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i >= line.Length) break;
                if (line[i] == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    words.Add(line.Substring(i + 1, end - i - 1));
                    // After a closing quote the scan goes on at the next character, so "a"b gives
                    // the two words a and b.
                    i = end + 1;
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
                    words.Add(line.Substring(start, i - start));
                }
            }
            return words;
        }

        /// <summary>The raw text after the first n words (the text of "type").</summary>
        static string Rest(string line, int n)
        {
            // Skips n words by the same rules as Split, then exactly one whitespace character:
            // "type X  hi", with two spaces, returns " hi".
            int i = 0;
            for (int w = 0; w < n; w++)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i < line.Length && line[i] == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    i = end < 0 ? line.Length : end + 1;
                }
                else
                    while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
            }
            if (i < line.Length && char.IsWhiteSpace(line[i])) i++;
            return i < line.Length ? line.Substring(i) : "";
        }

        /// <summary>
        /// What the screen holds, in hierarchy order: "== Panel" for each active child of a canvas, then one
        /// line per thing shown: texts, input fields, buttons (with their labels), toggles and sliders.
        /// </summary>
        public string Screen()
        {
            // Roots come in engine order. Null roots, inactive roots and the root named [blank]
            // are left out, and the final newline is trimmed.
            var sb = new StringBuilder();
            foreach (var root in Engine.Roots())
            {
                if (root == null || !root.activeInHierarchy || root.name == "[blank]") continue;
                Walk(root, root.name, sb);
            }
            return sb.ToString().TrimEnd('\n');
        }

        static bool Hidden(GameObject go)
        {
            // Only this object's own CanvasGroup counts. A fully transparent one hides the object
            // and everything under it, both from Screen and from button labels.
            var group = go.GetComponent<CanvasGroup>();
            return group != null && group.alpha <= 0f;
        }

        void Walk(GameObject go, string path, StringBuilder sb)
        {
            if (Hidden(go)) return;
            Describe(go, path, sb);
            if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null) return; // labels already shown
            var bare = new List<string>();
            // Children of a canvas are never folded into a button list; each one gets a == header
            // line instead.
            bool isCanvas = go.GetComponent<Canvas>() != null;
            foreach (Transform child in go.transform)
            {
                var c = child.gameObject;
                // activeSelf is enough here, because the walk only reaches parents that are
                // active.
                if (!c.activeSelf || Hidden(c)) continue;
                var button = c.GetComponent<Button>();
                if (button != null && !isCanvas && Plain(c.name, Label(c)))
                {
                    // Plain buttons are gathered in order and printed as one line when a different
                    // child comes or the children end. Group buttons 0 to 9 labelled with their
                    // own names give "path/  buttons 0 1 2 3 4 5 6 7 8 9".
                    bare.Add(button.interactable ? c.name : c.name + "(off)");
                    continue;
                }
                Flush(bare, path, sb);
                if (isCanvas) sb.Append("== ").Append(c.name).Append('\n');
                Walk(c, path + "/" + c.name, sb);
            }
            Flush(bare, path, sb);
        }

        /// <summary>A button that shows nothing but its own name (a board seat): listed by name with its siblings.</summary>
        static bool Plain(string name, string label)
        {
            // A button is plain when it has no label, a label equal to its name, or a name and
            // label that read as the same unsigned integer. So name 07 with label 7 counts, since
            // 7 == 7; NumberStyles.None refuses signs and spaces.
            if (label == "" || label == name) return true;
            int a, b;
            return int.TryParse(label, NumberStyles.None, CultureInfo.InvariantCulture, out a)
                && int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out b) && a == b;
        }

        /// <summary>
        /// Does nothing when nothing is pending, and clearing afterwards lets the caller reuse the
        /// list.
        /// </summary>
        static void Flush(List<string> bare, string path, StringBuilder sb)
        {
            if (bare.Count == 0) return;
            sb.Append(path).Append("/  buttons ").Append(string.Join(" ", bare)).Append('\n');
            bare.Clear();
        }

        static void Describe(GameObject go, string path, StringBuilder sb)
        {
            var system = EventSystem.current;
            // The focus mark is only added to buttons and input fields.
            string focus = system != null && system.currentSelectedGameObject == go ? " (focused)" : "";
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                sb.Append(path).Append("  button");
                if (!button.interactable) sb.Append("(off)");
                var label = Label(go);
                if (label != "") sb.Append(" \"").Append(label).Append('"');
                sb.Append(focus).Append('\n');
                return;
            }
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                sb.Append(path).Append("  toggle ").Append(toggle.isOn ? "on" : "off");
                if (!toggle.interactable) sb.Append("(off)");
                var label = Label(go);
                if (label != "") sb.Append(" \"").Append(label).Append('"');
                sb.Append('\n');
                return;
            }
            var field = go.GetComponent<InputField>();
            // An input field, a slider and a text on the same object can each add their own line,
            // since these checks do not return early.
            if (field != null)
                sb.Append(path).Append("  input \"").Append(field.text).Append('"').Append(focus).Append('\n');
            var slider = go.GetComponent<Slider>();
            if (slider != null)
                sb.Append(path).Append("  slider ").Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
            var text = go.GetComponent<Text>();
            // The field's own Text is skipped, because the input line already shows its text.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text) && field == null)
                sb.Append(path).Append("  \"").Append(OneLine(text.text)).Append("\"\n");
        }

        /// <summary>The texts shown inside a button or toggle, joined.</summary>
        static string Label(GameObject go)
        {
            var parts = new List<string>();
            Collect(go, parts);
            // Texts are joined with " | ", and an object with no visible text gives "", which
            // Describe then omits.
            return string.Join(" | ", parts);
        }

        static void Collect(GameObject go, List<string> parts)
        {
            if (Hidden(go)) return;
            var text = go.GetComponent<Text>();
            // The walk is depth-first, with the object's own Text before its children's; inactive
            // or hidden children and their subtrees add nothing.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add(OneLine(text.text));
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Collect(child.gameObject, parts);
        }

        static string OneLine(string s)
        {
            // Carriage returns are dropped and line feeds become a literal backslash-n, so each
            // entry stays on one output line.
            return s.Replace("\r", "").Replace("\n", "\\n");
        }

        /// <summary>Ends the run: the game hears OnApplicationQuit (it disconnects), then every object goes.</summary>
        public void Dispose()
        {
            // Quit is only requested if the game has not already quit. The frame with dt 0 lets
            // the quit be handled before Reset clears the engine.
            if (!Application.isQuitting) Application.Quit();
            Engine.Frame(0f);
            Engine.Reset();
            // The log sink is moved off the file before the file is closed, so no later Debug.Log
            // writes into a closed writer.
            Debug.Sink = TextWriter.Null;
            if (logFile != null)
            {
                logFile.Dispose();
                logFile = null;
            }
        }
    }
}
