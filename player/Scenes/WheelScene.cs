// The "wheel" scene: the main scene with login, lobby, header and dialogs. A game is loaded on top of
// it (AssetLoader) and its root moved under this scene's Canvas (UIManager.OnDownloadSuccess).
using Aptitude;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    /// <summary>
    /// Builds the main scene in code: each panel is created and wired to the manager components
    /// that drive it, and the objects are filled at the end; the helpers below each return the root
    /// they make.
    /// </summary>
    public static class WheelScene
    {
        /// <summary>The lobby's game buttons: room names, which are also the names assigned games carry.</summary>
        public static readonly string[] Rooms = { "TC1", "DC1", "STW1", "JJ1", "SC1", "FC1", "RT1" };

        public static void Build()
        {
            // Shell.Start sets Scenes.Current before any scene loads. The fallback keeps Build
            // usable without it, using the default host and port of PlayerSettings.
            var settings = Scenes.Current ?? new PlayerSettings();
            // first, so that EventSystem.current is there when the login panel selects its field
            Node("EventSystem").AddComponent<EventSystem>();

            var canvasGo = Node("Canvas");
            canvasGo.AddComponent<Canvas>();
            var gm = canvasGo.AddComponent<GameManager>();
            // GameManager and UIManager share the Canvas node, and most of Build below fills
            // UIManager's fields with the panels it works with.
            var ui = canvasGo.AddComponent<UIManager>();

            // "Main Camera" carries the network and game controllers (found by name in code). It comes
            // after the Canvas, so that on teardown the lobby still finds the connection when it unsubscribes.
            var camera = Node("Main Camera");
            var gc = camera.AddComponent<GameController>();
            var sfs = camera.AddComponent<SFSConnect>();
            // SFSConnect takes its host and port from the settings, while the zone is fixed here.
            sfs.host = settings.SfsHost;
            sfs.port = settings.SfsPort;
            sfs.zone = "Casino";
            var lc = camera.AddComponent<LoginController>();

            ui.frontPanel = Panel("FrontPanel", canvasGo);

            // login
            var loginGo = Panel("Login", canvasGo);
            var login = loginGo.AddComponent<Login>();
            ui.login = loginGo;
            Label("Title", loginGo, "LOGIN");
            // The username and password fields belong to LoginController, and Login gets the same
            // username field, so both components read one widget.
            lc.nameInput = Field("Username", loginGo);
            lc.passInput = Field("Password", loginGo);
            login.usernameField = lc.nameInput;
            login.loginButton = Button("LoginButton", loginGo, lc.OnLoginButtonClick, "LOGIN");
            // Down is called twice to chain the username field, then the password field, then the
            // login button, in that order.
            Down(lc.nameInput, lc.passInput);
            Down(lc.passInput, login.loginButton);
            // The toggle's new value is not passed on; the callback only calls ui.RemeberToggle.
            login.rememberMe = Toggle("RememberMe", loginGo, on => ui.RemeberToggle(), "Remember me");
            ui.rememberMeT = login.rememberMe;
            Button("SignUpButton", loginGo, login.OnSignUp, "SIGN UP");
            // The Loader node starts inactive, keeping its Animator and its text as one hidden
            // unit under the login panel.
            login.loader = Node("Loader", loginGo, false);
            login.loader.AddComponent<Animator>();
            Label("Text", login.loader, "Logging in...");
            login.clsBtnHolderBg = Picture("ClsBtnHolderBg", loginGo);

            ui.signupPanel = SignupPanel(canvasGo, gm);
            ui.lobby = Lobby(canvasGo, ui);
            ui.header = HeaderPanel(canvasGo, ui, gm);
            // Timer must follow HeaderPanel, because it takes child 1 of the header, the
            // GameHeader node, which only exists once HeaderPanel has run.
            Timer(ui.header);

            // dialogs
            var password = Panel("PasswordDialog", canvasGo, false);
            var pd = password.AddComponent<PasswordDialog>();
            ui.passwordDialog = password;
            Label("Title", password, "CHANGE PASSWORD");
            pd.currentInput = Field("CurrentPassword", password);
            pd.newInput = Field("NewPassword", password);
            pd.confirmInput = Field("ConfirmPassword", password);
            Button("SubmitButton", password, pd.Submit, "SUBMIT");
            // Each close button captures its own panel and hands it to gm.closeGO.
            Button("CloseButton", password, () => gm.closeGO(password), "X");

            ui.retryConPanel = Panel("RetryPanel", canvasGo, false);
            ui.retryConPanel.AddComponent<RetryConnection>();
            Label("Text", ui.retryConPanel, "Connection lost");
            Button("CloseButton", ui.retryConPanel, () => gm.closeGO(ui.retryConPanel), "X");
            ui.networkErrorPanel = Panel("NetworkErrorPanel", canvasGo, false);
            Label("Text", ui.networkErrorPanel, "Network error");

            // UpdatePanel has no active parameter, so the dialog is built active and switched off
            // straight after; UIManager keeps its GameObject, not the UpdateDialog component.
            ui.updateDialog = LoaderScene.UpdatePanel(canvasGo, "http://games.example/installer.exe").gameObject;
            ui.updateDialog.SetActive(false);

            ui.gameLoader = Panel("GameLoader", canvasGo, false);
            var generic = ui.gameLoader.AddComponent<GenericLoader>();
            generic.slider = Slider("Slider", ui.gameLoader);
            Label("Text", ui.gameLoader, "Loading...");

            ui.popUpMsg = Panel("PopUpMsg", canvasGo, false);
            Label("Text", ui.popUpMsg);

            gm.AlertBox = Panel("AlertBox", canvasGo, false);
            gm.AlertMsg = Label("Text", gm.AlertBox, "Do you want to exit?");
            Button("YesButton", gm.AlertBox, gm.Exit, "YES");
            Button("NoButton", gm.AlertBox, () => gm.closeGO(gm.AlertBox), "NO");

            // One alert dialog serves both managers: UIManager keeps the dialog object, and
            // GameController gets the same object together with its message text.
            ui.alertDialog = LoaderScene.Alert(canvasGo, false).gameObject;
            gc.alertBox = ui.alertDialog;
            gc.alertMsgTxt = ui.alertDialog.GetComponent<AlertDialog>().msgTxt;

            // A null parent makes WinParticle a root node of its own, inactive from the start.
            ui.winParticlePrefab = Node("WinParticle", null, false);
            ui.winParticlePrefab.AddComponent<ParticleSystem>();
            ui.cursor = new Texture2D("cursor");

            // legacy undo targets: "50", "100" ... "900"
            var notRes = Node("NotResButtons", canvasGo, false);
            // Ten nodes go under an inactive holder. Index 0 is named "50", and each index i from
            // 1 to 9 is named i*100, so index 3 is "300" and index 9 is "900".
            gc.notResBtns = new GameObject[10];
            for (int i = 0; i < 10; i++) gc.notResBtns[i] = Node(i == 0 ? "50" : (i * 100).ToString(), notRes);

            // Audio builds its own AudioManager root and fills it itself.
            Audio();

            // Fill runs only after all children and references exist, on the camera's root before
            // the canvas's.
            Fill(camera);
            Fill(canvasGo);
        }

        /// <summary>
        /// Builds the inactive sign-up panel and returns its root for UIManager.
        /// </summary>
        static GameObject SignupPanel(GameObject canvas, GameManager gm)
        {
            var go = Panel("Signup", canvas, false);
            var signup = go.AddComponent<Signup>();
            Label("Title", go, "SIGN UP");
            signup.nameInput = Field("Username", go);
            signup.passInput = Field("Password", go);
            signup.emailInput = Field("Email", go);
            var dob = Button("DobButton", go, signup.OnDobClick);
            // The date button is given no label, yet its text is read as child 0, so this relies
            // on Button making a Text child first.
            signup.dobTxt = dob.transform.GetChild(0).GetComponent<Text>();
            // The calendar starts inactive inside the panel.
            signup.calendar = InfoPanelPart.Calendar("Calendar", go, false);
            signup.statusTxt = Label("Status", go);
            Button("SubmitButton", go, signup.Submit, "SUBMIT");
            Button("CloseButton", go, () => gm.closeGO(go), "X");
            return go;
        }

        static GameObject Lobby(GameObject canvas, UIManager ui)
        {
            // stretched over the screen: it takes the clicks meant for a closed game's board beneath it
            var go = Blocker("Lobby", canvas).gameObject;
            // LobbyCS holds the tab, title and game-button arrays that are filled in below.
            var lobby = go.AddComponent<LobbyCS>();

            // child 0 holds the tabs (LobbyCS.Start moves its second child)
            var tabs = Node("Tabs", go);
            // There are two tabs, Tab1 and Tab2; only the first gets a title text, and the second
            // starts with an empty one.
            lobby.tabs = new GameObject[2];
            lobby.tabTitle = new Text[2];
            for (int i = 0; i < 2; i++)
            {
                lobby.tabs[i] = Panel("Tab" + (i + 1), tabs);
                lobby.tabTitle[i] = Label("Title", lobby.tabs[i], i == 0 ? "GAMES" : "");
            }

            var games = Node("Games", go);
            lobby.gameButtons = new GameObject[Rooms.Length];
            for (int i = 0; i < Rooms.Length; i++)
            {
                // The room name is copied to a local inside the loop so that each lambda captures
                // its own name. Capturing i would give every button the loop's final value.
                string room = Rooms[i];
                var b = Button(room, games, () => lobby.gamePlayBtnPressed(room), room);
                var hover = b.gameObject.AddComponent<ImageHover>();
                hover.gameName = room;
                // index is the button's position, the same as in Rooms and lobby.gameButtons.
                hover.index = i;
                lobby.gameButtons[i] = b.gameObject;
            }

            var board = Node("BulletinBoard", go);
            var bulletin = board.AddComponent<BulletinBoard>();
            // With alpha 0 the board counts as hidden for Shell.Screen, which skips it and its
            // children until the alpha is raised.
            board.AddComponent<CanvasGroup>().alpha = 0f;
            bulletin.url = "http://games.example/bulletin.json";
            bulletin.text = Label("Message", board);
            ui.bulletinBoard = board;

            var banner = Panel("BannerDialog", go);
            var bd = banner.AddComponent<BannerDialog>();
            Label("Text", banner, "NEW GAMES");
            Button("CloseButton", banner, bd.OnCloseDialog, "X");
            lobby.bannerDialog = banner;
            // The two banner buttons are children of the lobby root, not of the banner panel, and
            // they get no listener here.
            bd.bannerTCBtn = Button("BannerTCButton", go, null, "TRIPLE CHANCE").gameObject;
            bd.bannerTezBtn = Button("BannerTezButton", go, null, "DOUBLE CHANCE").gameObject;
            return go;
        }

        /// <summary>
        /// Builds the header inactive and returns its root; Timer relies on the order of the first
        /// two children.
        /// </summary>
        static GameObject HeaderPanel(GameObject canvas, UIManager ui, GameManager gm)
        {
            var go = Panel("Header", canvas, false);
            var header = go.AddComponent<Header>();

            // child 0: the lobby's header, child 1: a game's header
            header.lobbyHeader = Node("LobbyHeader", go);
            var lobbyUser = Label("Username", header.lobbyHeader);
            header.lobbyBalChipTxt = Label("Balance", header.lobbyHeader);
            Button("LogoutButton", header.lobbyHeader, header.CloseLobby, "LOGOUT");

            header.headerObj = Node("GameHeader", go, false);
            var gameUser = Label("Username", header.headerObj);
            header.balance = Node("Balance", header.headerObj);
            // Balance gets a Text added straight onto its own node instead of a Label child, and
            // its transform is kept as well.
            header.balChipTxt = header.balance.AddComponent<Text>();
            header.game1BalTrans = header.balance.transform;
            header.balTxt = Label("BalanceLabel", header.headerObj);
            header.amuseTxt = Label("Amuse", header.headerObj);
            header.gameID = Label("GameID", header.headerObj);
            // CLOSE GAME and EXIT both go to gm.closeGameRequest.
            header.closeGameBtn = Button("CloseGameButton", header.headerObj, gm.closeGameRequest, "CLOSE GAME");
            Button("RulesButton", header.headerObj, ui.OnRulesPressed, "RULES");
            Button("PayCheckButton", header.headerObj, ui.OnPayCheckPressed, "PAY CHECK");
            Button("HistoryButton", header.headerObj, ui.OnHistoryPressed, "HISTORY");
            Button("InfoButton", header.headerObj, ui.OnInfoPressed, "INFO");
            // Index 0 is the lobby header's name text and index 1 is the game header's.
            header.usernameTxt = new[] { lobbyUser, gameUser };

            header.lobbyTab = Button("LobbyTab", go, header.OnSelectLobby, "LOBBY");
            ui.lobbyTab = header.lobbyTab.gameObject;
            ui.lobbyText = Label("LobbyText", header.lobbyTab.gameObject);
            header.tcTab = Button("GameTab", go, header.OnSelectTC);
            ui.tripleChanceTab = header.tcTab.gameObject;
            // As with the date button, the game tab has no label, and its child 0 Text is taken as
            // the game-name text; the tab starts hidden.
            ui.GameNameTxt = header.tcTab.transform.GetChild(0).GetComponent<Text>();
            ui.tripleChanceTab.SetActive(false);

            header.keyBtn = Button("KeyButton", go, header.OnPasswordChange, "CHANGE PASSWORD");
            ui.keyBtn = header.keyBtn.gameObject;
            header.game1KeyTrans = header.keyBtn.transform;
            header.exitBtn = Button("ExitButton", go, gm.closeGameRequest, "EXIT");
            header.minBtn = Button("MinimizeButton", go, ui.OnMinimizeButtonClick, "_");
            header.muteButton = Button("MuteButton", go, null, "SOUND");
            header.logo = Picture("Logo", go).gameObject;
            header.coinAnim = Node("CoinAnim", go, false);
            // gameVersion is an array holding one text.
            ui.gameVersion = new[] { Label("Version", go) };
            return go;
        }

        static void Timer(GameObject header)
        {
            // Child 1 is GameHeader, because HeaderPanel makes LobbyHeader first. global::Timer
            // names the component type, which this method's own name would otherwise hide.
            var t = Picture("Timer", header.transform.GetChild(1).gameObject);
            t.gameObject.AddComponent<global::Timer>();
        }

        static void Audio()
        {
            var go = Node("AudioManager");
            var am = go.AddComponent<AudioManager>();
            am.wheelSpinSound = Node("WheelSpinSound", go).AddComponent<AudioSource>();
            am.effectsAudioSource = Node("Effects", go).AddComponent<AudioSource>();
            am.musicAudioSource = Node("Music", go).AddComponent<AudioSource>();
            // There are 38 clips, named number0 to number37.
            am.numberClips = new AudioClip[38];
            for (int i = 0; i < am.numberClips.Length; i++) am.numberClips[i] = new AudioClip("number" + i);
            // Fill runs once every AudioSource and clip is assigned.
            Fill(go);
        }
    }
}
