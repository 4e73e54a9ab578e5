// Stand-in for the game's server (not the real one): the SmartFox side (framed SFSObjects on TCP, 127.0.0.1 only),
// the shared state (accounts, rooms, tickets, draws) and the start/stop API used by tests and by Program.Main.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public sealed class ServerSettings
    {
        public int SfsPort = 9933;              // 0 picks a free port
        public int HttpPort = 8080;             // 0 picks a free port
        public int RoundSeconds = 60;           // length of one round; betting closes at 8 s left (10 s for RT1)
        public int ResultSeconds = 15;          // the result phase between a round's end and the next round's reset
        public string Version = "1.0";          // getVersion.php "D"; must equal the client's Application.version
        public string AccountsFile = "accounts.csv";
        public string Bulletin = "Welcome";     // bulletin board message
        public int SignupBalance = 10000;       // balance of a new account
        public bool Verbose;                    // one line per message on stderr
    }

    // One connected SFS client.
    sealed class Session
    {
        public TcpClient Client;
        public Stream Stream;
        public readonly object WriteLock = new object();
        public Account Account;
        public int UserId;
        public Room Room;
        public bool Spawned;
        public string Name { get { return Account != null ? Account.Name : "-"; } }
    }

    public sealed partial class Server : IDisposable
    {
        public int SfsPort { get; private set; }
        public int HttpPort { get; private set; }
        public ServerSettings Settings { get; private set; }

        readonly object gate = new object();      // one lock around all shared state
        readonly List<Session> sessions = new List<Session>();
        readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        readonly List<Ticket> tickets = new List<Ticket>();
        readonly Random random = new Random();
        AccountStore accounts;
        TcpListener sfsListener, httpListener;
        Thread timerThread;
        volatile bool stopping;
        int nextUserId, nextTicketId;

        public static Server Start(ServerSettings s)
        {
            var server = new Server();
            server.Settings = s;
            server.accounts = AccountStore.Load(s.AccountsFile);
            server.rooms["Lobby"] = new Room { Name = "Lobby", Id = 1 };
            int id = 2;
            foreach (var g in GameDef.All)
                server.rooms[g.Code] = new Room { Name = g.Code, Id = id++, Game = g };
            server.sfsListener = new TcpListener(IPAddress.Loopback, s.SfsPort);
            server.sfsListener.Start();
            server.SfsPort = ((IPEndPoint)server.sfsListener.LocalEndpoint).Port;
            server.httpListener = new TcpListener(IPAddress.Loopback, s.HttpPort);
            server.httpListener.Start();
            server.HttpPort = ((IPEndPoint)server.httpListener.LocalEndpoint).Port;
            DateTime now = DateTime.UtcNow;
            lock (server.gate)
                foreach (var r in server.rooms.Values.Where(r => r.Game != null))
                    server.NewRound(r, now, false);
            StartThread(server.AcceptSfs);
            StartThread(server.AcceptHttp);
            server.timerThread = StartThread(server.TimerLoop);
            return server;
        }

        public void Dispose()
        {
            stopping = true;
            try { sfsListener.Stop(); } catch (Exception) { }
            try { httpListener.Stop(); } catch (Exception) { }
            lock (gate)
            {
                foreach (var s in sessions) try { s.Client.Close(); } catch (Exception) { }
                sessions.Clear();
            }
            if (timerThread != null) timerThread.Join(2000);
        }

        static Thread StartThread(ThreadStart body)
        {
            var t = new Thread(body) { IsBackground = true };
            t.Start();
            return t;
        }

        internal void Log(string line)
        {
            if (Settings.Verbose) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
        }

        void TimerLoop()
        {
            while (!stopping)
            {
                Thread.Sleep(100);
                try
                {
                    lock (gate)
                        foreach (var r in rooms.Values.Where(r => r.Game != null))
                            Tick(r, DateTime.UtcNow);
                }
                catch (Exception e) { Console.Error.WriteLine("game server stand-in: round error: " + e.Message); }
            }
        }

        // ---- SFS connections ----

        void AcceptSfs()
        {
            while (!stopping)
            {
                TcpClient c;
                try { c = sfsListener.AcceptTcpClient(); } catch (Exception) { return; }
                c.NoDelay = true;
                var s = new Session { Client = c, Stream = c.GetStream() };
                c.SendTimeout = 5000;
                lock (gate) sessions.Add(s);
                StartThread(() => ReadLoop(s));
            }
        }

        void ReadLoop(Session s)
        {
            try
            {
                var head = new byte[4];
                while (!stopping)
                {
                    if (!ReadFull(s.Stream, head)) break;
                    // Frames here are a bare 4-byte big-endian length followed by the body, unlike
                    // SmartFoxServer, whose frames start with a header byte of flags (compression,
                    // encryption, size) before a 2- or 4-byte length.
                    int len = BinaryPrimitives.ReadInt32BigEndian(head);
                    if (len <= 0 || len > 16 * 1024 * 1024) break;
                    var body = new byte[len];
                    if (!ReadFull(s.Stream, body)) break;
                    ISFSObject msg = SFSObject.NewFromBinaryData(body);
                    short a = msg.GetShort("a");
                    ISFSObject p = msg.GetSFSObject("p") ?? new SFSObject();
                    if (a == 29) { Send(s, 0, 29, new SFSObject()); continue; }   // ping: answered at once
                    lock (gate) Handle(s, a, p);
                }
            }
            catch (Exception e) { Log("connection error: " + e.Message); }
            lock (gate)
            {
                sessions.Remove(s);
                s.Room = null;
            }
            try { s.Client.Close(); } catch (Exception) { }
            Log("disconnected " + s.Name);
        }

        static bool ReadFull(Stream st, byte[] buf)
        {
            int off = 0;
            while (off < buf.Length)
            {
                int n = st.Read(buf, off, buf.Length - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }

        void Send(Session s, byte c, short a, ISFSObject p)
        {
            var msg = new SFSObject();
            msg.PutByte("c", c);
            msg.PutShort("a", a);
            msg.PutSFSObject("p", p);
            byte[] body = msg.ToBinary();
            var frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            Log("-> " + s.Name + " a=" + a + (c == 1 ? " " + p.GetUtfString("c") : ""));
            try { lock (s.WriteLock) s.Stream.Write(frame, 0, frame.Length); }
            catch (Exception) { try { s.Client.Close(); } catch (Exception) { } }
        }

        void SendExtension(Session s, string cmd, ISFSObject p)
        {
            var o = new SFSObject();
            o.PutUtfString("c", cmd);
            o.PutSFSObject("p", p);
            Send(s, 1, 13, o);
        }

        static ISFSObject Error(short code, string message)
        {
            var e = new SFSObject();
            e.PutShort("ec", code);
            e.PutUtfString("ep", message);
            return e;
        }

        static ISFSObject UserObj(int id, string name)
        {
            var u = new SFSObject();
            u.PutInt("id", id);
            u.PutUtfString("n", name);
            return u;
        }

        void Handle(Session s, short a, ISFSObject p)
        {
            Log("<- " + s.Name + " a=" + a + (a == 13 ? " " + p.GetUtfString("c") : ""));
            switch (a)
            {
                case 0: Send(s, 0, 0, new SFSObject()); break;          // handshake
                case 1: Login(s, p); break;
                case 2:                                                 // logout
                    s.Account = null; s.Room = null; s.Spawned = false;
                    Send(s, 0, 2, new SFSObject());
                    break;
                case 4: Join(s, p.GetUtfString("n")); break;
                case 13:
                    if (s.Account != null) Extension(s, p.GetUtfString("c"), p.GetSFSObject("p") ?? new SFSObject());
                    break;
            }
        }

        void Login(Session s, ISFSObject p)
        {
            string name = (p.GetUtfString("un") ?? "").Trim();
            string pass = p.GetUtfString("pw") ?? "";
            ISFSObject extra = p.GetSFSObject("p");
            Account acc;
            if (extra != null && extra.ContainsKey("signup") && extra.GetBool("signup"))
            {
                if (!AccountStore.ValidField(name) || !AccountStore.ValidField(pass))
                { Send(s, 0, 1, Error(5, "Enter a user name and a password (no commas or semicolons)")); return; }
                if (accounts.Find(name) != null)
                { Send(s, 0, 1, Error(4, "The user name " + name + " is already taken")); return; }
                acc = accounts.Add(name, pass, Settings.SignupBalance, GameDef.All.Select(g => g.Code).ToList());
            }
            else
            {
                acc = accounts.Find(name);
                if (acc == null) { Send(s, 0, 1, Error(2, "Unknown user name")); return; }
                if (acc.Password != pass) { Send(s, 0, 1, Error(3, "Wrong password")); return; }
            }
            // One session an account: an earlier one is stopped (the client's "stop"), then its connection is
            // closed, so the client ends at its login wherever it is.
            foreach (var old in sessions.Where(x => x != s && x.Account == acc).ToList())
            {
                SendExtension(old, "stop", new SFSObject());
                old.Account = null;
                old.Room = null;
                try { old.Client.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
            }
            s.Account = acc;
            s.UserId = ++nextUserId;
            s.Room = null;
            s.Spawned = false;
            var reply = new SFSObject();
            reply.PutInt("id", s.UserId);
            reply.PutUtfString("un", acc.Name);
            var rl = new SFSArray();
            foreach (var r in rooms.Values) rl.AddSFSObject(UserObj(r.Id, r.Name));
            reply.PutSFSArray("rl", rl);
            var data = new SFSObject();
            var games = new SFSArray();
            foreach (var g in acc.Games) games.AddUtfString(g);
            data.PutSFSArray("games", games);
            reply.PutSFSObject("p", data);
            Send(s, 0, 1, reply);
        }

        void Join(Session s, string roomName)
        {
            Room room;
            if (s.Account == null) { Send(s, 0, 4, Error(6, "Not logged in")); return; }
            if (roomName == null || !rooms.TryGetValue(roomName, out room)) { Send(s, 0, 4, Error(19, "No room named " + roomName)); return; }
            if (room.Game != null && !s.Account.Games.Contains(room.Name)) { Send(s, 0, 4, Error(20, "Game " + roomName + " is not assigned to " + s.Name)); return; }
            s.Room = room;                          // leaves the previous room
            s.Spawned = false;
            var reply = new SFSObject();
            reply.PutSFSObject("r", UserObj(room.Id, room.Name));
            var ul = new SFSArray();
            foreach (var m in Members(room)) ul.AddSFSObject(UserObj(m.UserId, m.Name));
            reply.PutSFSArray("ul", ul);
            Send(s, 0, 4, reply);
        }

        IEnumerable<Session> Members(Room r) { return sessions.Where(x => x.Room == r && x.Account != null).ToList(); }

        void Extension(Session s, string cmd, ISFSObject p)
        {
            Room room = s.Room;
            switch (cmd)
            {
                case "spawnMe":
                    if (room == null || room.Game == null) return;
                    s.Spawned = true;
                    SendExtension(s, "init", InitData(room, s));
                    break;
                case "bet":
                    Bet(s, p);
                    break;
                case "close_game":
                    Join(s, "Lobby");
                    break;
                case "password_change":
                    {
                        string oldPw = p.GetUtfString("old"), newPw = p.GetUtfString("new");
                        if (oldPw == s.Account.Password && AccountStore.ValidField(newPw))
                        {
                            s.Account.Password = newPw;
                            accounts.Save();
                            SendExtension(s, "password_change_success", new SFSObject());
                        }
                        else SendExtension(s, "password_change_invalid", new SFSObject());
                        break;
                    }
                case "paySlip":
                    if (room != null && room.Game != null) SendExtension(s, "paySlip", PaySlip(room, s));
                    break;
                default:
                    Log("unknown command " + cmd);
                    break;
            }
        }
    }
}
