// Stand-in for the game's server (not the real one): its web API. A tiny HTTP/1.1 server on a TcpListener that
// accepts proxy-style requests (GET http://games.example/api/x.php?... HTTP/1.1) and origin-form ones with a Host
// header, so the client reaches it through http_proxy with its own URLs. Every answer is built from the recorded
// tickets and draws. Endpoints are matched by path, whatever the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    public sealed partial class Server
    {
        static readonly string[] Bundles = { "stw1", "tc1", "dc1", "jj1", "jj2", "fc1", "rt1" };
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        void AcceptHttp()
        {
            while (!stopping)
            {
                TcpClient c;
                try { c = httpListener.AcceptTcpClient(); } catch (Exception) { return; }
                StartThread(() => ServeHttp(c));
            }
        }

        void ServeHttp(TcpClient c)
        {
            try
            {
                c.ReceiveTimeout = 10000;
                c.SendTimeout = 10000;
                NetworkStream st = c.GetStream();
                string head = ReadHead(st);
                if (head == null) return;
                string[] lines = head.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                // Tolerant request line: the target may hold raw spaces (listTodayGames sends time=yyyy-MM-dd HH:mm:ss.fff).
                string line = lines[0];
                int first = line.IndexOf(' '), last = line.LastIndexOf(" HTTP/", StringComparison.Ordinal);
                string target = first < 0 ? "/" : last > first ? line.Substring(first + 1, last - first - 1) : line.Substring(first + 1);
                string host = lines.Skip(1).Where(l => l.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                    .Select(l => l.Substring(5).Trim()).FirstOrDefault() ?? "";
                if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    int slash = target.IndexOf('/', 7);
                    host = slash < 0 ? target.Substring(7) : target.Substring(7, slash - 7);
                    target = slash < 0 ? "/" : target.Substring(slash);
                }
                int q = target.IndexOf('?');
                string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
                var query = ParseQuery(q < 0 ? "" : target.Substring(q + 1));
                Log("http " + host + " " + path);
                int status = 200;
                string type = "application/json";
                byte[] body;
                lock (gate) body = Route(path.ToLowerInvariant(), query, ref status, ref type);
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") +
                    "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                st.Write(header, 0, header.Length);
                st.Write(body, 0, body.Length);
                st.Flush();
            }
            catch (Exception e) { Log("http error: " + e.Message); }
            finally { c.Close(); }
        }

        static string ReadHead(Stream st)
        {
            var buf = new List<byte>();
            while (buf.Count < 65536)
            {
                int b = st.ReadByte();
                if (b < 0) return null;
                buf.Add((byte)b);
                int n = buf.Count;
                if (n >= 4 && buf[n - 4] == '\r' && buf[n - 3] == '\n' && buf[n - 2] == '\r' && buf[n - 1] == '\n') break;
                if (n >= 2 && buf[n - 2] == '\n' && buf[n - 1] == '\n') break;
            }
            return Encoding.UTF8.GetString(buf.ToArray()).TrimEnd();
        }

        static Dictionary<string, string> ParseQuery(string qs)
        {
            var d = new Dictionary<string, string>();
            foreach (string part in qs.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq), v = eq < 0 ? "" : part.Substring(eq + 1);
                try { v = Uri.UnescapeDataString(v); } catch (Exception) { }
                d[k] = v;
            }
            return d;
        }

        byte[] Route(string path, Dictionary<string, string> q, ref int status, ref string type)
        {
            string user, game;
            q.TryGetValue("username", out user);
            q.TryGetValue("game", out game);
            switch (path)
            {
                case "/api/getversion.php":
                    return Utf8("{\"P\":\"casino\",\"D\":" + Str(Settings.Version) + ",\"M\":\"Please install the new version.\"}");
                case "/api/playergames.php":
                    return Utf8(PlayerGames(user, q));
                case "/api/playergamesnew.php":
                    return Utf8(PlayerGamesNew(user, game, q));
                case "/api/listtodaygames.php":
                    return Utf8(ListTodayGames(game, q));
                case "/bulletin.json":
                    return Utf8("{\"message\":" + Str(Settings.Bulletin) + ",\"active\":true}");
                // In this stub the installer download is always 64 zero bytes with no real program
                // in it, so a client that runs or checks the download gets nothing usable, unlike
                // a real installer endpoint.
                case "/installer.exe":
                    type = "application/octet-stream";
                    return new byte[64];
            }
            // Only the seven names in Bundles are served, and each one is 64 zero bytes rather
            // than a real asset bundle that Unity could load.
            if (path.StartsWith("/bundles/", StringComparison.Ordinal) && Bundles.Contains(Path.GetFileNameWithoutExtension(path.Substring(9))))
            {
                type = "application/octet-stream";
                return new byte[64];
            }
            status = 404;
            type = "text/plain";
            return Utf8("not found");
        }

        // fromDate/toDate: ms from 1970-01-01 to a local midnight, with no time-zone adjustment (the client's way).
        static DateTime LocalDay(Dictionary<string, string> q, string key, DateTime fallback)
        {
            string v;
            double ms;
            if (q.TryGetValue(key, out v) && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out ms))
                return Epoch.AddMilliseconds(ms).Date;
            return fallback;
        }

        // Tickets of the user, newest first, optionally of one game and placed within [fromDate, toDate + 1 day).
        List<Ticket> UserTickets(string user, string game, Dictionary<string, string> q, bool datesByDefault)
        {
            DateTime? from = null, to = null;
            if (q.ContainsKey("fromDate") || datesByDefault) from = LocalDay(q, "fromDate", DateTime.Today);
            if (q.ContainsKey("toDate") || datesByDefault) to = LocalDay(q, "toDate", from ?? DateTime.Today).AddDays(1);
            return tickets.Where(t => string.Equals(t.Account.Name, user, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(game) || t.Game == game)
                    && (from == null || t.Placed.ToLocalTime() >= from) && (to == null || t.Placed.ToLocalTime() < to))
                .OrderByDescending(t => t.Id).ToList();
        }

        // Totals of the user's tickets in the range. Wins are credited at once, so all of them count as claimed;
        // ntp (net) = played - won; no points are kept.
        string PlayerGames(string user, Dictionary<string, string> q)
        {
            var list = UserTickets(user, null, q, true);
            int played = list.Sum(t => t.Played), won = list.Sum(t => t.Win);
            return "{\"playedChips\":" + played + ",\"winChips\":" + won + ",\"claimedChips\":" + won +
                   ",\"unClaimedChips\":0,\"stokezPoints\":0,\"ntp\":" + (played - won) + "}";
        }

        // The user's drawn tickets in pages of 200 from offset; all are listed as "printer" tickets.
        string PlayerGamesNew(string user, string game, Dictionary<string, string> q)
        {
            string v;
            int offset = 0;
            if (q.TryGetValue("offset", out v)) int.TryParse(v, out offset);
            var list = UserTickets(user, game, q, false).Where(t => t.LuckyNo != null).ToList();
            var sb = new StringBuilder("{\"totalCount\":" + list.Count + ",\"data\":{\"printer\":[");
            bool firstTicket = true;
            foreach (var t in list.Skip(Math.Max(offset, 0)).Take(200))
            {
                if (!firstTicket) sb.Append(',');
                firstTicket = false;
                sb.Append("{\"ticketId\":" + t.Id + ",\"playedChips\":" + t.Played + ",\"winChips\":" + t.Win +
                          ",\"claimed\":true,\"gameId\":" + t.SpinNo + ",\"stokezPoints\":0.0,\"luckyNo\":" + Str(t.LuckyNo) +
                          ",\"bonusSpinVal\":1,\"spinTime\":" + Str(Stamp(t.DrawTime)) + ",\"ticketTime\":" + Str(Stamp(t.Placed)) +
                          ",\"cancelled\":false,\"bets\":[");
                sb.Append(string.Join(",", t.Stakes.Where(s => s.Seats.Count == 1).Select(s =>
                    "{\"seatNo\":" + Str(s.Seats[0]) + ",\"chips\":" + s.Chips + ",\"prize\":" + s.Prize + "}")));
                sb.Append("],\"groupBets\":[");
                sb.Append(string.Join(",", t.Stakes.Where(s => s.Seats.Count > 1).Select(s =>
                    "{\"group\":" + Str(s.Group) + ",\"seatNo\":" + Str(string.Join(",", s.Seats)) + ",\"chips\":" + s.Chips + ",\"prize\":" + s.Prize + "}")));
                sb.Append("]}");
            }
            sb.Append("],\"normal\":[]}}");
            return sb.ToString();
        }

        // The draws of the game on the day of fromDate (default today), newest first.
        string ListTodayGames(string game, Dictionary<string, string> q)
        {
            DateTime day = LocalDay(q, "fromDate", DateTime.Today);
            Room r;
            var draws = game != null && rooms.TryGetValue(game, out r) && r.Game != null
                ? r.Draws.Where(d => d.Time.ToLocalTime().Date == day).Reverse().ToList() : new List<Draw>();
            return "{\"data\":[" + string.Join(",", draws.Select(d => "{\"spinTime\":" +
                Str(d.Time.ToLocalTime().ToString("HH:mm:ss", CultureInfo.InvariantCulture)) +
                ",\"luckyNo\":" + Str(d.Result) + ",\"bonusSpinVal\":\"1\"}")) + "]}";
        }

        static string Stamp(DateTime utc) { return utc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s); }

        static string Str(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char ch in s ?? "")
            {
                if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4"));
                else sb.Append(ch);
            }
            return sb.Append('"').ToString();
        }
    }
}
