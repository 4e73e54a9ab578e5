// Stand-in for the Sfs2X client's SmartFox class: TCP connection to the server stand-in, requests, queued events.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Managers;
using Sfs2X.Requests;

namespace Sfs2X
{
    // Wire: frame = 4-byte big-endian length + SFSObject {c: BYTE controller, a: SHORT action, p: SFSObject}.
    public class SmartFox
    {
        /// <summary>
        /// Connect starts a background reader thread that reads length-prefixed frames and turns
        /// server replies into queued events. User, room and lag state changes are left to apply
        /// actions that ProcessEvents runs on the caller's thread. Enqueue drops events from a
        /// Connection that was disconnected or replaced. Only the handshake, login, logout,
        /// join-room, extension and ping actions are handled, and any other message is ignored,
        /// unlike the real client.
        /// </summary>
        class Connection
        {
            public TcpClient Tcp;
            public NetworkStream Stream;
            public volatile bool Ready, Dead, Quiet;
            public readonly Queue<long> PingsSent = new Queue<long>();
        }

        readonly object sync = new object();
        readonly Queue<(BaseEvent evt, Action apply)> queue = new Queue<(BaseEvent, Action)>();
        readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        readonly List<int> lags = new List<int>();
        volatile Connection conn;
        Timer lagTimer;
        int lagQueueSize = 10;

        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get; private set; }
        public SFSUserManager UserManager { get; } = new SFSUserManager();
        public bool IsConnected { get { var c = conn; return c != null && c.Ready && !c.Dead; } }

        public SmartFox() { }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!listeners.TryGetValue(eventType, out var l)) listeners[eventType] = l = new List<EventListenerDelegate>();
            l.Add(listener);
        }

        public void RemoveAllEventListeners() { listeners.Clear(); }

        public void Connect(string host, int port)
        {
            if (conn != null && !conn.Dead) return;
            var c = new Connection();
            conn = c;
            new Thread(() => Run(c, host, port)) { IsBackground = true, Name = "Sfs2X reader" }.Start();
        }

        /// <summary>
        /// Clears the queued events and fires none, whereas the real client reports CONNECTION_LOST
        /// with the reason "manual" after a manual disconnect.
        /// </summary>
        public void Disconnect()
        {
            var c = conn;
            conn = null;
            EnableLagMonitor(false);
            lock (sync) queue.Clear();
            ResetState();
            if (c == null) return;
            c.Quiet = true;
            c.Dead = true;
            try { c.Tcp?.Close(); } catch (Exception) { }
        }

        public void Send(IRequest request)
        {
            var r = (BaseRequest)request;
            Write(conn, r.Controller, r.Action, r.Params);
        }

        public void EnableLagMonitor(bool enabled, int interval = 4, int queueSize = 10)
        {
            lagTimer?.Dispose();
            lagTimer = null;
            lock (sync) lags.Clear();
            if (!enabled) return;
            lagQueueSize = Math.Max(1, queueSize);
            var period = TimeSpan.FromSeconds(Math.Max(1, interval));
            lagTimer = new Timer(_ => SendPing(), null, period, period);
        }

        // Dispatches the events queued by the reader thread, on the caller's thread.
        public void ProcessEvents()
        {
            while (true)
            {
                (BaseEvent evt, Action apply) item;
                lock (sync)
                {
                    if (queue.Count == 0) return;
                    item = queue.Dequeue();
                }
                item.apply?.Invoke();
                if (listeners.TryGetValue(item.evt.Type, out var l))
                    foreach (var d in l.ToArray()) d(item.evt);
            }
        }

        void SendPing()
        {
            var c = conn;
            if (c == null || !c.Ready || c.Dead) return;
            lock (c.PingsSent) c.PingsSent.Enqueue(Stopwatch.GetTimestamp());
            Write(c, 0, 29, new SFSObject());
        }

        void ResetState()
        {
            MySelf = null;
            LastJoinedRoom = null;
            UserManager.Clear();
        }

        void Enqueue(Connection c, string type, Dictionary<string, object> args = null, Action apply = null)
        {
            lock (sync)
            {
                if (c.Quiet || c != conn) return;
                queue.Enqueue((new SFSEvent(type, args), apply));
            }
        }

        void Write(Connection c, byte controller, short action, ISFSObject p)
        {
            if (c == null || c.Dead || c.Stream == null) return;
            var msg = new SFSObject();
            msg.PutByte("c", controller);
            msg.PutShort("a", action);
            msg.PutSFSObject("p", p);
            var body = msg.ToBinary();
            var frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
            body.CopyTo(frame, 4);
            try { lock (c) c.Stream.Write(frame, 0, frame.Length); }
            catch (Exception) { c.Dead = true; try { c.Tcp.Close(); } catch (Exception) { } }
        }

        void Run(Connection c, string host, int port)
        {
            try
            {
                c.Tcp = new TcpClient { NoDelay = true };
                c.Tcp.Connect(host, port);
                c.Stream = c.Tcp.GetStream();
            }
            catch (Exception)
            {
                c.Dead = true;
                try { c.Tcp?.Close(); } catch (Exception) { }
                Enqueue(c, SFSEvent.CONNECTION, new Dictionary<string, object> { { "success", false } });
                return;
            }
            if (c.Quiet) { c.Tcp.Close(); return; }
            Write(c, 0, 0, new SFSObject());
            try
            {
                var len = new byte[4];
                while (true)
                {
                    ReadExactly(c.Stream, len);
                    var body = new byte[BinaryPrimitives.ReadInt32BigEndian(len)];
                    ReadExactly(c.Stream, body);
                    var msg = SFSObject.NewFromBinaryData(body);
                    try { Handle(c, msg.GetByte("c"), msg.GetShort("a"), msg.GetSFSObject("p") ?? new SFSObject()); }
                    catch (InvalidCastException e) { Console.Error.WriteLine("Sfs2X: message skipped, wrong value type: " + e.Message); }
                    catch (NullReferenceException e) { Console.Error.WriteLine("Sfs2X: message skipped, missing value: " + e.Message); }
                }
            }
            catch (Exception) { }
            bool wasReady = c.Ready;
            c.Dead = true;
            try { c.Tcp.Close(); } catch (Exception) { }
            // The reason is always "unknown" here; the real client also reports idle, kick and ban
            // disconnections.
            if (wasReady)
                Enqueue(c, SFSEvent.CONNECTION_LOST, new Dictionary<string, object> { { "reason", "unknown" } }, ResetState);
            else
                Enqueue(c, SFSEvent.CONNECTION, new Dictionary<string, object> { { "success", false } });
        }

        static void ReadExactly(NetworkStream s, byte[] buf)
        {
            int n = 0;
            while (n < buf.Length)
            {
                int r = s.Read(buf, n, buf.Length - n);
                if (r <= 0) throw new EndOfStreamException();
                n += r;
            }
        }

        // Runs on the reader thread; state changes happen in the queued apply actions (caller's thread).
        void Handle(Connection c, byte controller, short action, ISFSObject p)
        {
            if (controller == 1)
            {
                if (action == 13)
                    Enqueue(c, SFSEvent.EXTENSION_RESPONSE, new Dictionary<string, object> { { "cmd", p.GetUtfString("c") }, { "params", p.GetSFSObject("p") ?? new SFSObject() } });
                return;
            }
            switch (action)
            {
                case 0:
                    c.Ready = true;
                    Enqueue(c, SFSEvent.CONNECTION, new Dictionary<string, object> { { "success", true } });
                    break;
                case 1:
                    if (p.ContainsKey("ec")) { EnqueueError(c, SFSEvent.LOGIN_ERROR, p); break; }
                    var me = new SFSUser(p.GetInt("id"), p.GetUtfString("un"), true);
                    Enqueue(c, SFSEvent.LOGIN, new Dictionary<string, object> { { "user", me }, { "data", p.GetSFSObject("p") ?? new SFSObject() } },
                        () => { ResetState(); MySelf = me; UserManager.Add(me); });
                    break;
                case 2:
                    Enqueue(c, SFSEvent.LOGOUT, null, ResetState);
                    break;
                case 4:
                    if (p.ContainsKey("ec")) { EnqueueError(c, SFSEvent.ROOM_JOIN_ERROR, p); break; }
                    var r = p.GetSFSObject("r");
                    var room = new SFSRoom(r.GetInt("id"), r.GetUtfString("n"));
                    var users = new List<User>();
                    var ul = p.GetSFSArray("ul");
                    if (ul != null)
                        foreach (SFSObject u in ul) users.Add(new SFSUser(u.GetInt("id"), u.GetUtfString("n")));
                    Enqueue(c, SFSEvent.ROOM_JOIN, new Dictionary<string, object> { { "room", room } }, () =>
                    {
                        LastJoinedRoom = room;
                        UserManager.Clear();
                        if (MySelf != null) UserManager.Add(MySelf);
                        foreach (var u in users) if (MySelf == null || u.Id != MySelf.Id) UserManager.Add(u);
                    });
                    break;
                case 29:
                    long sent;
                    lock (c.PingsSent) { if (c.PingsSent.Count == 0) break; sent = c.PingsSent.Dequeue(); }
                    int ms = (int)Stopwatch.GetElapsedTime(sent).TotalMilliseconds, avg;
                    lock (sync)
                    {
                        lags.Add(ms);
                        while (lags.Count > lagQueueSize) lags.RemoveAt(0);
                        long sum = 0; foreach (var v in lags) sum += v;
                        avg = (int)(sum / lags.Count);
                    }
                    Enqueue(c, SFSEvent.PING_PONG, new Dictionary<string, object> { { "lagValue", avg } });
                    break;
            }
        }

        void EnqueueError(Connection c, string type, ISFSObject p)
        {
            Enqueue(c, type, new Dictionary<string, object> { { "errorMessage", p.GetUtfString("ep") }, { "errorCode", p.GetShort("ec") } });
        }
    }
}
