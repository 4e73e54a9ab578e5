// Stand-in for the game's server (not the real one): the games, their rounds, draws, bets and wins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    // One game: its room name (also the HTTP game= code), prize table, draw format and history length.
    sealed class GameDef
    {
        public string Code;
        public int[] Prizes;            // Prizes[0] = section 1 (single), [1] = double, [2] = triple
        public int HistoryLength;       // lucky_no history entries the client's slots can hold
        public int CloseSeconds = 8;    // betting closes at this many seconds left
        public string Rules;
        public Func<Random, string> Draw;   // the result as the history shows it (RT1 double zero = "37")
        public bool Digits { get { return Code == "TC1" || Code == "DC1" || Code == "STW1"; } }

        public static readonly GameDef[] All =
        {
            new GameDef { Code = "TC1", Prizes = new[] { 9, 90, 900 }, HistoryLength = 5,
                Rules = "Pick 1, 2 or 3 digits of the 3-digit draw (000-999); seats match the last digits. Pays 9x / 90x / 900x.",
                Draw = r => r.Next(1000).ToString("D3") },
            // Double chance: a single seat wins when it equals the draw's last digit, a double seat when it equals both.
            new GameDef { Code = "DC1", Prizes = new[] { 9, 90 }, HistoryLength = 6,
                Rules = "Pick the last digit (pays 9x) or both digits (pays 90x) of the 2-digit draw (00-99).",
                Draw = r => r.Next(100).ToString("D2") },
            new GameDef { Code = "STW1", Prizes = new[] { 9 }, HistoryLength = 10,
                Rules = "Pick the digit the wheel stops on (0-9). Pays 9x.",
                Draw = r => r.Next(10).ToString() },
            new GameDef { Code = "JJ1", Prizes = new[] { 11 }, HistoryLength = 10,
                Rules = "Pick the card drawn from J, Q, K of four suits. Pays 11x; a group of N cards pays 11x/N.",
                Draw = r => r.Next(3).ToString() + r.Next(4) },
            new GameDef { Code = "SC1", Prizes = new[] { 15 }, HistoryLength = 10,
                Rules = "Pick the card drawn from A, J, Q, K of four suits. Pays 15x; a group of N cards pays 15x/N.",
                Draw = r => r.Next(4).ToString() + r.Next(4) },
            new GameDef { Code = "FC1", Prizes = new[] { 50 }, HistoryLength = 10,
                Rules = "Pick the card drawn from 52 cards. Pays 50x; a group of N cards pays 50x/N.",
                Draw = r => r.Next(4).ToString() + r.Next(13) },
            new GameDef { Code = "RT1", Prizes = new[] { 36 }, HistoryLength = 10, CloseSeconds = 10,
                Rules = "Roulette 0-36 and 00. A number pays 36x; a group of N numbers pays 36x/N.",
                Draw = r => r.Next(38).ToString() },
        };

        // The result as the client's tc expects it: RT1 double zero is "00" there.
        public string Tc(string result) { return Code == "RT1" && result == "37" ? "00" : result; }
    }

    sealed class Draw
    {
        public int SpinNo;
        public string Result;           // history form
        public DateTime Time;           // UTC
    }

    sealed class Room
    {
        public string Name;
        public int Id;
        public GameDef Game;            // null for the lobby
        public int SpinNo = 1000;
        public DateTime Start, End;     // UTC
        public int Phase;               // 0 betting open, 1 betting closed, 2 drawn (the result phase until the next reset)
        public readonly List<Draw> Draws = new List<Draw>();   // every draw, oldest first
    }

    // One stake of a ticket: a plain seat (Group null, one seat) or a group of seats.
    sealed class Stake
    {
        public string Group;
        public List<string> Seats = new List<string>();
        public int Chips;
        public int Prize;               // the win of this stake once drawn
    }

    sealed class Ticket
    {
        public int Id;
        public Account Account;
        public string Game;
        public int SpinNo;
        public DateTime Placed, DrawTime;   // UTC
        public List<Stake> Stakes = new List<Stake>();
        public int Played, Win, SingleWon, DoubleWon, TripleWon;
        public string LuckyNo;          // null until drawn
    }

    public sealed partial class Server
    {
        static readonly string[] Limits = { "single_bet_limit", "double_bet_limit", "triple_bet_limit" };
        static readonly int[] LimitValues = { 10000, 5000, 2000 };

        internal static string Label(DateTime utc) { return utc.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture); }

        void NewRound(Room r, DateTime start, bool announce)
        {
            r.SpinNo++;
            r.Start = start;
            r.End = start.AddSeconds(Settings.RoundSeconds);
            r.Phase = 0;
            if (!announce) return;
            foreach (var s in Spawned(r))
            {
                var p = new SFSObject();
                PutRoundInfo(p, r);
                p.PutInt("spin_no", r.SpinNo);
                p.PutInt("sec", Settings.RoundSeconds);
                p.PutText("next_spin", Label(r.End));
                if (r.Game.Code == "RT1") { p.PutBool("power_spin_mode", false); p.PutInt("power_spin_value", 1); }
                SendExtension(s, "reset", p);
            }
        }

        IEnumerable<Session> Spawned(Room r) { return sessions.Where(x => x.Room == r && x.Spawned && x.Account != null).ToList(); }

        // Runs every 100 ms under the lock: stop_betting, then lucky at 3 s left, then the result phase, then the
        // next round's reset.
        void Tick(Room r, DateTime now)
        {
            if (r.Phase == 0 && now >= r.End.AddSeconds(-r.Game.CloseSeconds))
            {
                r.Phase = 1;
                foreach (var s in Spawned(r)) SendExtension(s, "stop_betting", new SFSObject());
            }
            if (r.Phase == 1 && now >= r.End.AddSeconds(-3))
            {
                r.Phase = 2;
                DrawRound(r);
            }
            DateTime next = r.End.AddSeconds(Settings.ResultSeconds);
            if (r.Phase == 2 && now >= next)
                NewRound(r, now - next > TimeSpan.FromSeconds(1) ? now : next, true);
        }

        void PutRoundInfo(ISFSObject p, Room r)
        {
            var chips = new SFSArray();
            for (int i = 0; i < r.Game.Prizes.Length; i++)
            {
                var c = new SFSObject();
                c.PutInt("prize", r.Game.Prizes[i]);
                c.PutInt("section", i + 1);
                chips.AddSFSObject(c);
            }
            p.PutSFSArray("prize_chips", chips);
            p.PutText("rules", r.Game.Rules);
            for (int i = 0; i < 3; i++) p.PutInt(Limits[i], LimitValues[i]);
        }

        ISFSArray History(Room r)
        {
            var a = new SFSArray();
            for (int i = r.Draws.Count - 1; i >= 0 && a.Size() < r.Game.HistoryLength; i--)
            {
                var h = new SFSObject();
                h.PutText("lucky_no", r.Draws[i].Result);
                h.PutInt("bonus", 1);
                h.PutText("time", r.Draws[i].Time.ToLocalTime().ToString("HH:mm", CultureInfo.InvariantCulture));
                a.AddSFSObject(h);
            }
            return a;
        }

        Ticket CurrentTicket(Room r, Account acc)
        {
            return tickets.LastOrDefault(t => t.Account == acc && t.Game == r.Name && t.SpinNo == r.SpinNo);
        }

        ISFSObject InitData(Room r, Session s)
        {
            bool open = r.Phase == 0;
            var t = CurrentTicket(r, s.Account);
            var p = new SFSObject();
            p.PutInt("id", s.UserId);
            p.PutInt("balance", s.Account.Balance);
            p.PutInt("inPlay", t != null && t.LuckyNo == null ? t.Played : 0);
            p.PutInt("sec", open ? (int)Math.Ceiling((r.End - DateTime.UtcNow).TotalSeconds) : 0);
            p.PutText("next_spin", Label(r.End));
            p.PutInt("spin_no", r.SpinNo);
            p.PutSFSArray("result", History(r));
            PutRoundInfo(p, r);
            p.PutBool("power_spin_mode", false);
            p.PutInt("power_spin_value", 1);
            p.PutBool("started", open);
            return p;
        }

        // bet {bets: [{seat, bet}]} or [{group_id, seats: [{seat}], bet}]. Values are the round's total stakes, so a
        // repeated bet message in the same round replaces the earlier one (its stake is refunded first).
        void Bet(Session s, ISFSObject p)
        {
            Room r = s.Room;
            var ack = new SFSObject();
            if (r == null || r.Game == null || r.Phase == 2)
            {
                ack.PutInt("inplay", 0);
                ack.PutInt("balance", s.Account.Balance);
                SendExtension(s, "bet", ack);
                return;
            }
            var stakes = new List<Stake>();
            ISFSArray bets = p.GetSFSArray("bets");
            for (int i = 0; bets != null && i < bets.Size(); i++)
            {
                ISFSObject b = bets.GetSFSObject(i);
                var st = new Stake { Chips = b.GetInt("bet") };
                ISFSArray seats = b.GetSFSArray("seats");
                if (seats != null)
                {
                    st.Group = b.GetText("group_id") ?? "GRP" + seats.Size();
                    for (int k = 0; k < seats.Size(); k++) st.Seats.Add(seats.GetSFSObject(k).GetText("seat"));
                }
                else st.Seats.Add(b.GetText("seat"));
                if (st.Chips > 0 && st.Seats.Count > 0 && st.Seats.All(x => !string.IsNullOrEmpty(x))) stakes.Add(st);
            }
            int total = stakes.Sum(x => x.Chips);
            Ticket t = CurrentTicket(r, s.Account);
            int available = s.Account.Balance + (t != null ? t.Played : 0);
            int inplay;
            if (total == 0) inplay = t != null ? t.Played : 0;
            else if (total > available) inplay = 0;     // refused: not enough balance
            else
            {
                if (t == null)
                {
                    t = new Ticket { Id = ++nextTicketId, Account = s.Account, Game = r.Name, SpinNo = r.SpinNo, DrawTime = r.End };
                    tickets.Add(t);
                }
                t.Placed = DateTime.UtcNow;
                t.Stakes = stakes;
                t.Played = total;
                s.Account.Balance = available - total;
                accounts.Save();
                inplay = total;
            }
            ack.PutInt("inplay", inplay);
            ack.PutInt("balance", s.Account.Balance);
            SendExtension(s, "bet", ack);
        }

        // Draws the result, settles the round's tickets (credits the wins) and sends lucky to the players in the room.
        void DrawRound(Room r)
        {
            var d = new Draw { SpinNo = r.SpinNo, Result = r.Game.Draw(random), Time = r.End };
            r.Draws.Add(d);
            bool changed = false;
            foreach (var t in tickets.Where(x => x.Game == r.Name && x.SpinNo == r.SpinNo && x.LuckyNo == null))
            {
                t.LuckyNo = d.Result;
                foreach (var st in t.Stakes)
                {
                    st.Prize = Prize(r.Game, st, d.Result);
                    t.Win += st.Prize;
                    int section = Section(r.Game, st);
                    if (section == 3) t.TripleWon += st.Prize;
                    else if (section == 2) t.DoubleWon += st.Prize;
                    else t.SingleWon += st.Prize;
                }
                if (t.Win > 0) { t.Account.Balance += t.Win; changed = true; }
            }
            if (changed) accounts.Save();
            ISFSArray history = History(r);
            foreach (var s in Spawned(r))
            {
                var t = CurrentTicket(r, s.Account);
                var p = new SFSObject();
                p.PutInt("psv", 1);
                p.PutSFSArray("lucky_nos", history);
                p.PutText("tc", r.Game.Tc(d.Result));
                p.PutBool("psa", false);
                if (t != null && t.Win > 0)
                {
                    p.PutInt("win", t.Win);
                    p.PutInt("single_bet_won", t.SingleWon);
                    p.PutInt("double_bet_won", t.DoubleWon);
                    p.PutInt("triple_bet_won", t.TripleWon);
                }
                p.PutInt("balance", s.Account.Balance);
                p.PutInt("inplay", t != null ? t.Played : 0);
                SendExtension(s, "lucky", p);
            }
        }

        // Plain seats of TC1/DC1/STW1 win when they equal the last seat-length digits of the draw and pay at the
        // section of their length. A group wins when the draw is among its seats and pays chips * prize / N.
        static int Prize(GameDef g, Stake st, string result)
        {
            if (st.Group != null) return st.Seats.Contains(result) ? st.Chips * g.Prizes[0] / st.Seats.Count : 0;
            string seat = st.Seats[0];
            if (!g.Digits) return seat == result ? st.Chips * g.Prizes[0] : 0;
            if (seat.Length > g.Prizes.Length || seat.Length > result.Length || !result.EndsWith(seat, StringComparison.Ordinal)) return 0;
            return st.Chips * g.Prizes[seat.Length - 1];
        }

        // Prize section of a stake: 1/2/3 = single/double/triple by seat length in the digit games, else 1.
        static int Section(GameDef g, Stake st) { return g.Digits && st.Group == null ? Math.Min(Math.Max(st.Seats[0].Length, 1), g.Prizes.Length) : 1; }

        ISFSObject PaySlip(Room r, Session s)
        {
            var lists = new[] { new SFSArray(), new SFSArray(), new SFSArray() };
            var t = CurrentTicket(r, s.Account);
            if (t != null && t.LuckyNo == null)
                foreach (var st in t.Stakes)
                {
                    int section = Section(r.Game, st);
                    var o = new SFSObject();
                    o.PutText("seat", string.Join(",", st.Seats));
                    o.PutInt("bet", st.Chips);
                    o.PutInt("prize", st.Chips * r.Game.Prizes[section - 1] / st.Seats.Count);
                    lists[section - 1].AddSFSObject(o);
                }
            var p = new SFSObject();
            p.PutSFSArray("sb_pay_slip", lists[0]);
            p.PutSFSArray("db_pay_slip", lists[1]);
            p.PutSFSArray("tb_pay_slip", lists[2]);
            return p;
        }
    }
}
