// Stand-in for the Sfs2X client's events: BaseEvent, SFSEvent (type names) and EventListenerDelegate.
using System.Collections.Generic;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public string Type { get; }
        public IDictionary<string, object> Params { get; }

        public BaseEvent(string type, IDictionary<string, object> args = null)
        {
            Type = type;
            Params = args ?? new Dictionary<string, object>();
        }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";                  // success: bool
        public const string CONNECTION_LOST = "connectionLost";         // reason: string
        public const string LOGIN = "login";                            // user: User, data: ISFSObject
        public const string LOGIN_ERROR = "loginError";                 // errorMessage: string, errorCode: short
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";                     // room: Room
        public const string ROOM_JOIN_ERROR = "roomJoinError";          // errorMessage: string, errorCode: short
        public const string EXTENSION_RESPONSE = "extensionResponse";   // cmd: string, params: ISFSObject
        public const string PING_PONG = "pingPong";                     // lagValue: int (ms)

        public SFSEvent(string type, IDictionary<string, object> args = null) : base(type, args) { }
    }
}
