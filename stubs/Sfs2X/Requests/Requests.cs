// Stand-in for the Sfs2X client's requests: IRequest, LoginRequest, LogoutRequest, JoinRoomRequest, ExtensionRequest.
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    /// <summary>
    /// Each request here only fills the controller, action and parameters that SmartFox sends;
    /// JoinRoomRequest takes just a room name and ExtensionRequest has no UDP option.
    /// </summary>
    public interface IRequest { }

    // Each request knows its wire message: controller c, action a, params p (see the SmartFox class).
    public abstract class BaseRequest : IRequest
    {
        internal byte Controller;
        internal short Action;
        internal ISFSObject Params = new SFSObject();
        internal BaseRequest(byte controller, short action) { Controller = controller; Action = action; }
    }

    public class LoginRequest : BaseRequest
    {
        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters = null) : base(0, 1)
        {
            Params.PutUtfString("zn", zoneName);
            Params.PutUtfString("un", userName);
            Params.PutUtfString("pw", password);
            if (parameters != null) Params.PutSFSObject("p", parameters);
        }
    }

    public class LogoutRequest : BaseRequest
    {
        public LogoutRequest() : base(0, 2) { }
    }

    public class JoinRoomRequest : BaseRequest
    {
        public JoinRoomRequest(string roomName) : base(0, 4) { Params.PutUtfString("n", roomName); }
    }

    public class ExtensionRequest : BaseRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room = null) : base(1, 13)
        {
            Params.PutUtfString("c", extCmd);
            Params.PutSFSObject("p", parameters ?? new SFSObject());
            Params.PutInt("r", room != null ? room.Id : -1);
        }
    }
}
