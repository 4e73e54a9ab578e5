/*
 * Tests start-up, login, sign-up, the lobby and its header against local GameServer instances.
 * Some tests point the World at a server that reports another version, and check the installer
 * download and update dialog. For those, TEMP is redirected and HttpClient.DefaultProxy is swapped
 * to make the installer host fail. Others start and dispose their own server, or log the same
 * account in from a second SmartFox client, to drive the lost-connection paths. Remember-me is
 * checked across two Worlds that share one prefs file.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>Start-up, login, sign-up, lobby and header, through the start against the server stand-in.</summary>
    public class LobbyTests
    {
        [Fact]
        public void StartPreloadsTheSevenBundlesAndOpensTheLogin()
        {
            using var w = new World();
            w.Boot();
            // Reads AssetLoader's private "bundles" field by reflection, so renaming that field
            // breaks this test.
            var bundles = (System.Collections.IDictionary)typeof(AssetLoader).GetField("bundles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AssetLoader.Instance);
            // The list comparison is order-sensitive, so the keys must enumerate in exactly this
            // order.
            Assert.Equal(new[] { "stw1", "tc1", "dc1", "jj1", "jj2", "fc1", "rt1" }, new System.Collections.Generic.List<string>((System.Collections.Generic.IEnumerable<string>)bundles.Keys));
            Assert.True(SceneManager.GetSceneByName("wheel").isLoaded);
        }

        [Fact]
        public void AnotherVersionDownloadsAndSavesTheInstaller()
        {
            // TEMP points at a per-test path, so the downloaded installer lands where the
            // assertion looks for it.
            string temp = World.PrefsFile("update");
            Environment.SetEnvironmentVariable("TEMP", temp);
            using var w = new World(on: World.OtherVersion());
            w.UntilShown("Saved in disk", 20);
            // The expected file is the product name plus ".exe", directly inside TEMP.
            Assert.True(File.Exists(temp + "\\" + Application.productName + ".exe"));
            Assert.DoesNotContain("== Login", w.Screen());
        }

        [Fact]
        public void AFailedInstallerDownloadIsNeitherSavedNorStarted()
        {
            string temp = World.PrefsFile("update-failed");
            Environment.SetEnvironmentVariable("TEMP", temp);
            using var w = new World(on: World.OtherVersion());
            // DefaultProxy is static and process-wide. It is swapped after the World starts, and
            // the previous proxy is wrapped so all other requests still work.
            System.Net.Http.HttpClient.DefaultProxy = new InstallerUnreachable(System.Net.Http.HttpClient.DefaultProxy);
            w.UntilShown("Download failed", 20);
            Assert.False(File.Exists(temp + "\\" + Application.productName + ".exe"));
            Assert.Contains("UpdateDialog/CancelButton", w.Screen());
        }

        /// <summary>The web API's proxy for every address but the installer's, whose host cannot be reached.</summary>
        sealed class InstallerUnreachable : System.Net.IWebProxy
        {
            /// <summary>
            /// Proxy that every destination other than the installer is passed to.
            /// </summary>
            readonly System.Net.IWebProxy api;
            public InstallerUnreachable(System.Net.IWebProxy api) { this.api = api; }
            public System.Net.ICredentials Credentials { get; set; }
            /// <summary>
            /// Matches on the path alone, so "/installer.exe" on any host is sent to port 1 on
            /// loopback.
            /// </summary>
            public Uri GetProxy(Uri destination) { return destination.AbsolutePath == "/installer.exe" ? new Uri("http://127.0.0.1:1") : api.GetProxy(destination); }
            /// <summary>
            /// Never bypassing means every request goes through GetProxy.
            /// </summary>
            public bool IsBypassed(Uri host) { return false; }
        }

        [Fact]
        public void AnUnreachableVersionServerShowsTheAlert()
        {
            World.Server();
            // Port 0 lets the OS choose free ports. Disposing the server at once leaves the World
            // pointed at a server that no longer answers.
            var down = GameServer.Server.Start(new GameServer.ServerSettings { SfsPort = 0, HttpPort = 0, AccountsFile = World.PrefsFile("accounts.csv") });
            down.Dispose();
            using var w = new World(on: down);
            w.UntilShown("Error Connecting to server", 20);
            // The alert must appear without any logged errors.
            Assert.Equal("", w.Errors());
        }

        [Fact]
        public void CancelHidesTheUpdateDialog()
        {
            using var w = new World(on: World.OtherVersion());
            w.UntilShown("UpdateDialog/CancelButton", 20);
            w.Do("click CancelButton");
            Assert.DoesNotContain("UpdateDialog", w.Screen());
        }

        [Fact]
        public void LoginButtonReachesTheLobbyWithTheAssignedGames()
        {
            // The "limited" account is assigned only three games, and the lobby must not list RT1.
            using var w = new World(user: "limited");
            w.Login();
            Assert.Contains("Canvas/Lobby/Games/  buttons TC1 DC1 STW1", w.Screen());
            Assert.DoesNotContain("RT1", w.Screen());
            Assert.Equal("limited", World.GC.userName);
        }

        [Fact]
        public void EnterLogsIn()
        {
            using var w = new World();
            // Return in the password field submits the login just as the button does.
            w.Boot().Do("type Username " + w.User, "type Password " + w.Password, "key Return");
            w.UntilShown("== Lobby");
            // without remember-me the password is not kept
            Assert.DoesNotContain(w.Password, File.ReadAllText(w.Shell.Settings.PrefsPath));
        }

        [Fact]
        public void WrongPasswordAndEmptyFieldsAreRefusedWithAMessage()
        {
            using var w = new World();
            // Validation runs in field order. An empty username is caught first, then an empty
            // password, and only then does a wrong password reach the server. Each message is
            // dismissed with OkButton before the next attempt.
            w.Boot().Do("click LoginButton");
            Assert.Contains(Constants.SIGNUP_EMPTY_USERNAME, w.Screen());
            w.Do("click OkButton", "type Username " + w.User, "click LoginButton");
            Assert.Contains(Constants.PASSWORD_CHANGED_EMPTY, w.Screen());
            w.Do("click OkButton", "type Password wrong", "click LoginButton");
            w.UntilShown("Wrong password");
            Assert.Contains("== Login", w.Screen());
            Assert.DoesNotContain("== Lobby", w.Screen());
        }

        [Fact]
        public void TabMovesFromTheNameToThePasswordAndTheButton()
        {
            using var w = new World();
            w.Boot().Do("type Username x", "key Tab");
            // Tab moves focus from the username to the still-empty password field.
            Assert.Contains("Canvas/Login/Password  input \"\" (focused)", w.Screen());
            w.Do("key Tab");
            Assert.Contains("LoginButton  button \"LOGIN\" (focused)", w.Screen());
        }

        [Fact]
        public void RememberMeFillsTheFieldsAtTheNextStart()
        {
            // Both Worlds share one prefs file. The user name is kept from the first World so the
            // second can check it.
            string prefs = World.PrefsFile("remember.json");
            string user;
            using (var w = new World(prefs))
            {
                user = w.User;
                // Remember-me is ticked before logging in, so the login writes the fields to the
                // prefs file.
                w.Boot().Do("click RememberMe");
                w.Login();
            }
            using (var again = new World(prefs))
            {
                again.Boot();
                Assert.Contains("Canvas/Login/Username  input \"" + user + "\"", again.Screen());
                Assert.Contains("RememberMe  toggle on", again.Screen());
            }
        }

        [Fact]
        public void SignUpChecksTheFormThenLogsIn()
        {
            using var w = new World();
            string name = "new" + w.User;
            w.Boot().Do("click SignUpButton");
            // Runs the shell for 0.2 seconds so the sign-up panel can come up before its contents
            // are checked.
            w.Shell.Run(0.2f);
            // The calendar's date button stays hidden until the date-of-birth picker is opened.
            Assert.DoesNotContain("Canvas/Signup/Calendar/DateButton", w.Screen());
            w.Do("click Canvas/Signup/SubmitButton");
            Assert.Contains(Constants.SIGNUP_EMPTY_USERNAME, w.Screen());
            w.Do("type Canvas/Signup/Username " + name, "type Canvas/Signup/Password secret", "click Canvas/Signup/SubmitButton");
            Assert.Contains(Constants.SIGNUP_INVALID_DOB, w.Screen());
            // Opens the date-of-birth picker, steps back one year and picks day item 10, which
            // passes the date check.
            w.Do("click DobButton", "click Canvas/Signup/Calendar/CalendarPanel/YearPrev", "click Canvas/Signup/Calendar/CalendarPanel/Days/Item10", "click Canvas/Signup/SubmitButton");
            Assert.Contains(Constants.SIGNUP_EMPTY_EMAIL, w.Screen());
            w.Do("type Canvas/Signup/Email nobody", "click Canvas/Signup/SubmitButton");
            Assert.Contains(Constants.SIGNUP_INVALID_EMAIL, w.Screen());
            // Only a well-formed email gets past validation and starts the login.
            w.Do("type Canvas/Signup/Email a@b.example", "click Canvas/Signup/SubmitButton");
            Assert.Contains(Constants.SIGNUP_LOGGING_IN, w.Screen());
            w.UntilShown("== Lobby");
            Assert.Equal(name, World.GC.userName);
        }

        [Fact]
        public void HoldingCAndLDeletesTheClearKey()
        {
            using var w = new World();
            w.Boot();
            // The clear key's name depends on the application version.
            PlayerPrefs.SetString("PJ" + Application.version, "x");
            w.Do("key C+L");
            Assert.False(PlayerPrefs.HasKey("PJ" + Application.version));
        }

        [Fact]
        public void LobbyShowsTheBulletinAndTheBannerCloses()
        {
            using var w = new World();
            w.Login().UntilShown("BulletinBoard/Message  \"Welcome\"");
            w.Do("hover Canvas/Lobby/Games/TC1");
            // Hovering a lobby game button scales it to 1.1, compared to three decimal places.
            Assert.Equal(1.1f, GameObject.Find("Canvas/Lobby/Games/TC1").transform.localScale.x, 3);
            w.Do("click Canvas/Lobby/BannerDialog/CloseButton");
            Assert.DoesNotContain("BannerDialog", w.Screen());
        }

        [Fact]
        public void PasswordChangeChecksTheFormAndTheCurrentPassword()
        {
            using var w = new World();
            // KeyButton opens the password dialog. The checks run in this order: empty fields, new
            // and confirm not matching, wrong current password, then success.
            w.Login().Do("click KeyButton", "click Canvas/PasswordDialog/SubmitButton");
            Assert.Contains(Constants.PASSWORD_CHANGED_EMPTY, w.Screen());
            w.Do("click OkButton", "type CurrentPassword " + w.Password, "type NewPassword abc", "type ConfirmPassword abd", "click Canvas/PasswordDialog/SubmitButton");
            Assert.Contains(Constants.PASSWORD_CHANGED_CONF_INVALID, w.Screen());
            // NewPassword still holds "abc" from the last attempt. Retyping ConfirmPassword as
            // "abc" makes the pair match, so the wrong current password is the only fault left.
            // The test relies on type replacing a field's text.
            w.Do("click OkButton", "type CurrentPassword nope", "type ConfirmPassword abc", "click Canvas/PasswordDialog/SubmitButton");
            w.UntilShown(Constants.PASSWORD_CHANGED_INVALID);
            // Fixing only the current password now passes, and the dialog closes.
            w.Do("click OkButton", "type CurrentPassword " + w.Password, "click Canvas/PasswordDialog/SubmitButton");
            w.UntilShown(Constants.PASSWORD_CHANGED_MSG);
            Assert.DoesNotContain("== PasswordDialog", w.Screen());
        }

        [Fact]
        public void ExitFromTheLobbyLogsOutAndQuits()
        {
            using var w = new World();
            w.Login().Do("click ExitButton");
            // Exit logs out and then sets isQuitting.
            Assert.True(Application.isQuitting);
        }

        /// <summary>The same account logging in elsewhere: the server stops this session.</summary>
        static void LogInElsewhere(World w)
        {
            // Once connected, the second client logs in to the "Casino" zone with the same name
            // and password as the World's session.
            var other = new Sfs2X.SmartFox();
            other.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION, e => other.Send(new Sfs2X.Requests.LoginRequest(w.User, w.Password, "Casino")));
            other.Connect("127.0.0.1", World.Server().SfsPort);
            // Every check in the wait pumps the second client's events, so its connect and login
            // go through while the first session waits for the stop alert for up to 15 seconds.
            w.Until(() => { other.ProcessEvents(); return w.Screen().Contains("Unable to connect server..."); }, 15, "the stop");
            // The second client is dropped once the stop is seen, so a later login of the first
            // session is not stopped again.
            other.Disconnect();
            Assert.Contains("== Login", w.Screen());
            Assert.Contains("== RetryPanel", w.Screen());
            Assert.DoesNotContain("== Lobby", w.Screen());
        }

        [Fact]
        public void TheServersStopInTheLobbyOrInAGameBringsBackTheLoginWithTheAlert()
        {
            using var w = new World();
            w.Login();
            LogInElsewhere(w);
            // After the alert is dismissed, the filled-in fields log straight back in.
            w.Do("click OkButton", "click LoginButton");
            w.UntilShown("== Lobby");
            w.Do("click Canvas/Lobby/Games/TC1");
            // Waits for the game header's id, so the second stop hits while a game is open rather
            // than the lobby.
            w.UntilShown("Canvas/Header/GameHeader/GameID  \"", 20);
            LogInElsewhere(w);
            Assert.Equal("", w.Errors());
        }

        [Fact]
        public void LogoutGoesBackToTheLoginAndTheNextAccountSeesItsOwnGames()
        {
            using var w = new World(user: "limited");
            // Logout must remove the header and lobby, leaving only the login.
            w.Login().Do("click LogoutButton");
            w.UntilShown("== Login");
            Assert.DoesNotContain("== Header", w.Screen());
            Assert.DoesNotContain("== Lobby", w.Screen());
            w.Do("type Username poor", "type Password pw", "click LoginButton");
            w.UntilShown("== Lobby");
            // The poor account sees all seven games, unlike the "limited" account it follows in
            // the same World.
            Assert.Contains("Canvas/Lobby/Games/  buttons TC1 DC1 STW1 JJ1 SC1 FC1 RT1", w.Screen());
        }

        [Fact]
        public void LostConnectionBringsBackTheLoginWithTheAlert()
        {
            World.Server();
            // A private server is used so it can be disposed mid-session without affecting other
            // tests.
            using var own = GameServer.Server.Start(new GameServer.ServerSettings { SfsPort = 0, HttpPort = 0, AccountsFile = World.PrefsFile("accounts.csv") });
            using var w = new World(on: own);
            w.Login();
            // Stopping the server under a logged-in session triggers the alert and the retry
            // panel.
            own.Dispose();
            w.UntilShown("Unable to connect server...");
            Assert.Contains("== Login", w.Screen());
            Assert.Contains("== RetryPanel", w.Screen());
            w.Do("click OkButton");
            Assert.DoesNotContain("Unable to connect server...", w.Screen());
        }
    }
}
