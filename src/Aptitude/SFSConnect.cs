using UnityEngine;
using System;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Aptitude
{
    /// <summary>
    /// Owns the SmartFox client: connects and logs in, joins the lobby and game rooms, and hands
    /// server events on as C# events. Events are dispatched from Update, on the main thread.
    /// </summary>
    public class SFSConnect : MonoBehaviour
    {
        private static SFSConnect sfsConnect;

        public string host = "127.0.0.1";
        public int port = 9933;
        public string zone = "Casino";

        public event Action<string, ISFSObject> onExtensionResponse;
        public event Action<int> onPingPong;

        private SmartFox sfs;

        // The login waiting for the connection, and who hears how it ended.
        private string loginName;
        private string loginPassword;
        private ISFSObject loginParams;
        private Action<bool> loginResult;

        /// <summary>
        /// Game room name -> game type. Any other room is the lobby.
        /// </summary>
        private static readonly Dictionary<string, UIManager.GameType> gameRooms = new Dictionary<string, UIManager.GameType>
        {
            { "TC1", UIManager.GameType.TC1 },
            { "DC1", UIManager.GameType.DOUBLE_CHANCE },
            { "STW1", UIManager.GameType.GameS2W },
            { "JJ1", UIManager.GameType.GameJJ1 },
            { "SC1", UIManager.GameType.Game16C },
            { "FC1", UIManager.GameType.Game52C },
            { "RT1", UIManager.GameType.RT1 },
        };

        public static SFSConnect Instance
        {
            get
            {
                if (sfsConnect == null)
                {
                    sfsConnect = FindObjectOfType<SFSConnect>();
                }
                return sfsConnect;
            }
        }

        void Awake()
        {
            sfs = new SmartFox();
            sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
            sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
            sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
            sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnRoomJoinError);
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
            sfs.AddEventListener(SFSEvent.PING_PONG, OnPingPong);
        }

        void Update()
        {
            sfs.ProcessEvents();
        }

        /// <summary>
        /// Connects first when needed, then logs in. data carries the sign-up fields, or null.
        /// result gets true once logged in, false on any failure (already shown in the alert dialog).
        /// </summary>
        public void Login(string userName, string password, Action<bool> result, ISFSObject data = null)
        {
            loginName = userName;
            loginPassword = password;
            loginParams = data;
            loginResult = result;

            if (sfs.IsConnected)
            {
                // A "stop" from the server returns to the login panel without logging out.
                if (sfs.MySelf != null)
                {
                    sfs.Send(new LogoutRequest());
                }
                sfs.Send(new LoginRequest(loginName, loginPassword, zone, loginParams));
            }
            else
            {
                sfs.Connect(host, port);
            }
        }

        void EndLogin(bool success)
        {
            Action<bool> result = loginResult;
            loginResult = null;
            if (result != null)
            {
                result(success);
            }
        }

        void OnConnection(BaseEvent evt)
        {
            if ((bool)evt.Params["success"])
            {
                sfs.Send(new LoginRequest(loginName, loginPassword, zone, loginParams));
            }
            else
            {
                UIManager.Instance.ShowAlertDialog("Unable to connect server...");
                EndLogin(false);
            }
        }

        /// <summary>
        /// Ends the session the same way GameController ends a dead one: back to the login panel
        /// with the retry panel and the alert.
        /// </summary>
        void OnConnectionLost(BaseEvent evt)
        {
            Debug.Log("Connection lost: " + evt.Params["reason"]);
            EndLogin(false);
            GameController.Instance.ConnectionLost();
        }

        void OnLogin(BaseEvent evt)
        {
            User user = (User)evt.Params["user"];
            ISFSObject data = (ISFSObject)evt.Params["data"];

            // LobbyCS.Start shows only the lobby buttons named in assginedGames.
            GameController.Instance.userName = user.Name;
            GameController.Instance.assginedGames.Clear();
            ISFSArray games = data.GetSFSArray("games");
            for (int i = 0; i < games.Size(); i++)
            {
                GameController.Instance.assginedGames.Add(games.GetUtfString(i));
            }

            sfs.EnableLagMonitor(true);
            EndLogin(true);
            JoinRoom("Lobby");
        }

        void OnLoginError(BaseEvent evt)
        {
            UIManager.Instance.ShowAlertDialog((string)evt.Params["errorMessage"]);
            EndLogin(false);
        }

        /// <summary>
        /// A logout ends at the login panel with the header hidden, as a lost connection does, but
        /// without its alert.
        /// </summary>
        void OnLogout(BaseEvent evt)
        {
            UIManager.Instance.EnableHeader(false);
            UIManager.Instance.RestLoginAndLobby(true, false);
        }

        void OnRoomJoin(BaseEvent evt)
        {
            Room room = (Room)evt.Params["room"];
            UIManager.GameType gameType;

            if (gameRooms.TryGetValue(room.Name, out gameType))
            {
                UIManager.Instance.SwitchGame(gameType);
            }
            else
            {
                // Coming back from a game (close_game): the game stops listening and the lobby
                // tab is brought up as the header's lobby tab does.
                if (UIManager.Instance.game != null)
                {
                    GameController.Instance.RemoveListener();
                    UIManager.Instance.header.GetComponent<Header>().OnSelectLobby();
                }
                UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
            }
        }

        void OnRoomJoinError(BaseEvent evt)
        {
            Debug.Log("Room join failed: " + evt.Params["errorMessage"]);
        }

        void OnExtensionResponse(BaseEvent evt)
        {
            if (onExtensionResponse != null)
            {
                onExtensionResponse((string)evt.Params["cmd"], (ISFSObject)evt.Params["params"]);
            }
        }

        void OnPingPong(BaseEvent evt)
        {
            if (onPingPong != null)
            {
                onPingPong((int)evt.Params["lagValue"]);
            }
        }

        /// <summary>
        /// Sent to the last joined room: the lobby or the open game.
        /// </summary>
        public void SendExtensionRequest(string cmd, ISFSObject param)
        {
            sfs.Send(new ExtensionRequest(cmd, param, sfs.LastJoinedRoom));
        }

        public void JoinRoom(string roomName)
        {
            sfs.Send(new JoinRoomRequest(roomName));
        }

        public User GetUserById(int id)
        {
            return sfs.UserManager.GetUserById(id);
        }

        public User MySelf()
        {
            return sfs.MySelf;
        }

        public void SendLogoutRequest()
        {
            sfs.Send(new LogoutRequest());
        }

        public void OnApplicationQuit()
        {
            sfs.Disconnect();
        }
    }
}
