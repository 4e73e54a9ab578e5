// Stand-in for Unity's API: Debug, Application, Time, Screen, Input, PlayerPrefs, JsonUtility, attributes, enums and value-keeping components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Messages are discarded until Sink is set, and Log, LogWarning, LogError and LogException
        /// all write one plain line with no severity or stack trace, unlike Unity, which sends them
        /// to its console and log file by level.
        /// </summary>
        static TextWriter sink = TextWriter.Null;
        public static TextWriter Sink { get => sink; set => sink = value == null ? TextWriter.Null : TextWriter.Synchronized(value); }
        static void Write(string s) { try { sink.WriteLine(s); } catch (ObjectDisposedException) { } }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write(message?.ToString() ?? "Null");
        public static void LogException(Exception exception) => Write(exception?.ToString() ?? "Null");
    }

    public static class Application
    {
        public static string productName { get; private set; } = "";
        public static string identifier { get; private set; } = "";
        public static string version { get; private set; } = "";
        public static string dataPath { get; private set; } = "";
        public static bool isQuitting { get; private set; }
        public static string lastOpenedURL { get; private set; }

        public static void Configure(string productName, string identifier, string version, string dataPath)
        {
            Application.productName = productName; Application.identifier = identifier;
            Application.version = version; Application.dataPath = dataPath;
        }

        /// <summary>
        /// Only sets isQuitting here, whereas Unity closes the running player.
        /// </summary>
        public static void Quit() => isQuitting = true;

        /// <summary>
        /// Only records and logs the address here, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL: " + url);
        }

        internal static void ResetState() { isQuitting = false; lastOpenedURL = null; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float time => (float)Engine.clock;
        public static float realtimeSinceStartup => (float)Engine.clock;
        public static int frameCount => Engine.frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key) { lock (held) down.Add(key); }
        public static void SetKeyHeld(KeyCode key, bool isHeld) { lock (held) { if (isHeld) held.Add(key); else held.Remove(key); } }

        public static bool GetKey(KeyCode key) { lock (held) return held.Contains(key) || down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { lock (held) return down.Contains(key); }
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));

        static KeyCode Parse(string name)
        {
            switch ((name ?? "").ToLowerInvariant())
            {
                case "enter": return KeyCode.KeypadEnter;
                case "return": return KeyCode.Return;
                case "tab": return KeyCode.Tab;
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
            }
            if (name.Length == 1 && char.IsLetter(name[0])) return KeyCode.A + (char.ToLowerInvariant(name[0]) - 'a');
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        internal static void EndFrame() { lock (held) down.Clear(); }
        internal static void ResetAll() { lock (held) { down.Clear(); held.Clear(); } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept as strings in a JSON file in the temp folder and written on every
        /// change, whereas Unity keeps them in platform storage and writes them on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-playerprefs.json");
        static Dictionary<string, string> data;
        static string loadedFrom;
        static readonly object gate = new object();

        public static void Reload() { lock (gate) data = null; }

        static Dictionary<string, string> Data()
        {
            if (data != null && loadedFrom == FilePath) return data;
            loadedFrom = FilePath;
            data = new Dictionary<string, string>();
            try
            {
                if (File.Exists(loadedFrom))
                    data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) ?? data;
            }
            catch (Exception e) { Debug.LogException(e); }
            return data;
        }

        static void Save()
        {
            try { File.WriteAllText(loadedFrom, JsonSerializer.Serialize(data)); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static void SetString(string key, string value) { lock (gate) { Data()[key] = value ?? ""; Save(); } }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (gate) return Data().TryGetValue(key, out var v) ? v : defaultValue; }
        public static bool HasKey(string key) { lock (gate) return Data().ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (Data().Remove(key)) Save(); } }
        public static void DeleteAll() { lock (gate) { Data().Clear(); Save(); } }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum Space { World, Self }

    public sealed class Sprite : Object { public Sprite(string name) { this.name = name; Engine.TrackAsset(this); } }
    public sealed class AudioClip : Object { public AudioClip(string name) { this.name = name; Engine.TrackAsset(this); } }
    public sealed class Texture2D : Object { public Texture2D(string name) { this.name = name; Engine.TrackAsset(this); } }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public string playingState { get; private set; }
        public bool isPlaying { get; private set; }
        public void Play(string stateName) { playingState = stateName; isPlaying = true; }
        /// <summary>
        /// The transition duration is ignored and the state starts at once, whereas Unity blends
        /// into it over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
        public void StopPlayback() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        /// <summary>
        /// No sound plays and isPlaying stays true until Stop, whereas Unity clears it when the
        /// clip ends; PlayOneShot only records the clip.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
