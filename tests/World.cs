using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The start and the server stand-in, as a user runs them: typed lines in, the screen out.</summary>
    public sealed class World : IDisposable
    {
        public const int RoundSeconds = 40, ResultSeconds = 15;
        static readonly string dir = Directory.CreateTempSubdirectory("casino-tests").FullName;
        static Server server, otherVersion;
        static int users;

        /// <summary>A second server whose published version differs from the client's.</summary>
        public static Server OtherVersion()
        {
            return otherVersion = otherVersion ?? GameServer.Server.Start(new ServerSettings { SfsPort = 0, HttpPort = 0, Version = "9.9", AccountsFile = Path.Combine(dir, "accounts.csv") });
        }

        public static Server Server()
        {
            if (server == null)
            {
                var accounts = new StringBuilder("name,password,balance,games\n");
                for (int i = 1; i <= 200; i++) accounts.Append("u" + i + ",pw" + i + ",100000,TC1;DC1;STW1;JJ1;SC1;FC1;RT1\n");
                accounts.Append("poor,pw,5,TC1;DC1;STW1;JJ1;SC1;FC1;RT1\nlimited,pw,1000,TC1;DC1;STW1\nplayer,pw,100000,TC1\n");
                File.WriteAllText(Path.Combine(dir, "accounts.csv"), accounts.ToString());
                server = GameServer.Server.Start(new ServerSettings { SfsPort = 0, HttpPort = 0, RoundSeconds = RoundSeconds, ResultSeconds = ResultSeconds, AccountsFile = Path.Combine(dir, "accounts.csv") });
            }
            return server;
        }

        public readonly Shell Shell;
        public readonly string User, Password;

        /// <summary>A fresh world on the Loader scene; each one logs in as a user of its own unless told.</summary>
        public World(string prefs = null, Server on = null, string user = null)
        {
            on = on ?? Server();
            int n = Interlocked.Increment(ref users);
            User = user ?? "u" + n;
            Password = user == null ? "pw" + n : "pw";
            Shell = new Shell(new PlayerSettings
            {
                SfsPort = on.SfsPort,
                HttpProxy = "http://127.0.0.1:" + on.HttpPort,
                PrefsPath = prefs ?? Path.Combine(dir, "prefs" + n + ".json"),
                LogPath = Path.Combine(dir, "log" + n + ".txt"),
            });
            Shell.Start();
        }

        public static string PrefsFile(string name) { return Path.Combine(dir, name); }

        public string Do(params string[] lines)
        {
            return string.Join("\n", lines.Select(l => Shell.Execute(l)).Where(o => o.Length > 0));
        }

        public string Screen() { return Shell.Screen(); }

        /// <summary>Runs frames until the condition holds; fails the test after the timeout.</summary>
        public void Until(Func<bool> condition, float seconds = 15, string what = null)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    throw new Xunit.Sdk.XunitException("timed out waiting for " + (what ?? "a condition") + "\n" + Screen() + "\n" + Errors());
                Shell.Run(0.1f);
            }
        }

        /// <summary>The exceptions the game logged (Unity keeps going after them).</summary>
        public string Errors()
        {
            UnityEngine.Debug.Sink.Flush();
            var log = File.ReadAllLines(Shell.Settings.LogPath);
            return string.Join("\n", log.Select((l, i) => l.Contains("Exception:") ? string.Join("\n", log.Skip(i).Take(3)) : null).Where(l => l != null).Take(5));
        }

        public void UntilShown(string text, float seconds = 15) { Until(() => Screen().Contains(text), seconds, text); }

        public World Boot()
        {
            UntilShown("Canvas/Login/LoginButton", 30);
            return this;
        }

        public World Login()
        {
            Boot();
            Do("type Username " + User, "type Password " + Password, "click LoginButton");
            UntilShown("Canvas/Lobby/Games/", 15);
            return this;
        }

        /// <summary>Opens a game from the lobby and waits for the server's init.</summary>
        public World Open(string room)
        {
            Login();
            Do("click Canvas/Lobby/Games/" + room);
            Until(() => Screen().Contains("Canvas/Header/GameHeader/GameID  \""), 20, "game " + room);
            return this;
        }

        public static Aptitude.GameController GC { get { return Aptitude.GameController.Instance; } }

        /// <summary>A private field of the game controller.</summary>
        public static T Private<T>(string field)
        {
            return (T)typeof(Aptitude.GameController).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GC);
        }

        /// <summary>Seconds left on the game's countdown.</summary>
        public static int TimeLeft { get { return Private<int>("gameTime"); } }

        /// <summary>
        /// Waits until betting is open with at least that many seconds to go. The next round's reset comes after
        /// the result phase, once the result has been shown and the board cleared.
        /// </summary>
        public World BettingOpen(int seconds = 12)
        {
            Until(() => Private<bool>("playstatus") && TimeLeft >= seconds, RoundSeconds + ResultSeconds + 10, "betting to open");
            return this;
        }

        /// <summary>The round's id as the header shows it.</summary>
        public static string GameId { get { return GameObject.Find("Canvas/Header/GameHeader/GameID").GetComponent<UnityEngine.UI.Text>().text; } }

        /// <summary>Waits for the round's draw and its result phase, until the next round opens betting.</summary>
        public World UntilNextRound()
        {
            string round = GameId;
            Until(() => GameId != round, RoundSeconds + ResultSeconds + 5, "the next round");
            Until(() => Private<bool>("playstatus"), 5, "betting to open");
            return this;
        }

        public void Dispose() { Shell.Dispose(); }
    }
}
