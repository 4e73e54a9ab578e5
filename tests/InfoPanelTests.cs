/*
 * Tests the TC1 info panel and the report against a server that holds the user's tickets.
 * PlayedRound is an xUnit class fixture, built once and shared by every InfoPanelTests test. It
 * plays one round as "player" so that history, details and report have tickets and a draw, and
 * Played holds their stake total. Each test opens its own World as the same user, except the
 * paging test. That test uses a fresh user and writes 260 tickets straight into the server's
 * private list through reflection.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>One TC1 round played by "player", so that its tickets and draw are on record.</summary>
    public sealed class PlayedRound
    {
        public readonly int Played;

        public PlayedRound()
        {
            using var w = new World(user: "player");
            // Stakes 10 each on single 5, double 55 and, after switching to the 000 tab, triple
            // 055, which makes 3 × 10 = 30.
            w.Open("TC1").BettingOpen(14).Do("click Chip10", "click 5", "click 55", "click tab000", "click 055");
            Played = 30;
            // Waits until the bet is saved and the round has ended, so the draw is on record
            // before any test runs.
            w.UntilShown(Constants.BET_SAVED, World.RoundSeconds);
            w.UntilNextRound();
        }
    }

    /// <summary>The info panel (rules, pay check, history, details, results) and the report, from a game.</summary>
    public class InfoPanelTests : IClassFixture<PlayedRound>
    {
        readonly PlayedRound round;

        public InfoPanelTests(PlayedRound round) { this.round = round; }

        static World Player()
        {
            var w = new World(user: "player");
            w.Open("TC1").BettingOpen(); // closing the betting also closes the panel
            return w;
        }

        [Fact]
        public void RulesOpenTheRulesTabAndCloseHidesThePanel()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/RulesButton");
            Assert.Contains("InfoPanel/RulesTab/Text  \"RULES\"", w.Screen());
            w.Do("click Canvas/Game90/InfoPanel/CloseButton");
            Assert.DoesNotContain("InfoPanel", w.Screen());
        }

        [Fact]
        public void PayCheckListsTheStakesWithTheirPrizes()
        {
            using var w = Player();
            w.Do("click Chip10", "click 47", "click Canvas/Header/GameHeader/PayCheckButton");
            string screen = w.Screen();
            Assert.Contains("PayCheckTab/Double", screen);
            Assert.Contains("\"47\"", screen);
            // The prize column must show the stake of 10 times the controller's betPriceMap[2].
            Assert.Contains("\"" + 10 * World.GC.betPriceMap[2] + "\"", screen);
        }

        [Fact]
        public void HistoryListsTodaysTicketsAndDetailsShowTheirBets()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/HistoryButton");
            w.UntilShown("HistoryTab/Rows/Viewport/Content/0H");
            // PlayTotal must equal the fixture's 30, and with a single page both paging buttons
            // are off.
            Assert.Contains("PlayTotal  \"" + round.Played + "\"", w.Screen());
            Assert.Contains("PageNumber  \"1\"", w.Screen());
            Assert.Contains("PrevPageButton  button(off)", w.Screen());
            Assert.Contains("NextPageButton  button(off)", w.Screen());
            // Selecting the first row and opening its details must list the fixture's single and
            // triple seats.
            w.Do("click HistoryTab/Rows/Viewport/Content/0H", "click Canvas/Game90/InfoPanel/DetailsButton");
            Assert.Contains("Single : 5", w.Screen());
            Assert.Contains("Triple :055", w.Screen());
        }

        [Fact]
        public void NextPageShowsTheRestOfTheGamesHistory()
        {
            using var w = new World();
            // 250 TC1 tickets fill page one with rows 0H to 199H and leave 50 for page two; the 10
            // DC1 tickets must not appear in either page.
            Tickets(w.User, "TC1", 250);
            Tickets(w.User, "DC1", 10);
            w.Open("TC1").BettingOpen();
            w.Do("click Canvas/Header/GameHeader/HistoryButton");
            w.UntilShown("HistoryTab/Rows/Viewport/Content/199H");
            Assert.Contains("NextPageButton  button \">\"", w.Screen());
            w.Do("click NextPageButton");
            w.UntilShown("PageNumber  \"2\"");
            // Page two is read only once the first page's last row is gone, so the checks below
            // cannot see leftover rows.
            w.Until(() => !w.Screen().Contains("Content/199H"), 5, "the second page");
            // the 50 TC1 tickets after the first 200, and no other game's
            Assert.Contains("HistoryTab/Rows/Viewport/Content/49H", w.Screen());
            Assert.DoesNotContain("HistoryTab/Rows/Viewport/Content/50H", w.Screen());
            Assert.Contains("NextPageButton  button(off)", w.Screen());
        }

        /// <summary>Puts drawn tickets of today on record for the user, in the server stand-in.</summary>
        static void Tickets(string user, string game, int count)
        {
            // Reaches the server's private tickets list and its accounts through reflection, then
            // looks up the user's account with the accounts object's public Find method.
            var server = World.Server();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var type = typeof(GameServer.Server);
            var tickets = (System.Collections.IList)type.GetField("tickets", flags).GetValue(server);
            var accounts = type.GetField("accounts", flags).GetValue(server);
            object account = accounts.GetType().GetMethod("Find").Invoke(accounts, new object[] { user });
            var ticketType = type.Assembly.GetType("GameServer.Ticket");
            // Adds the tickets under the server's gate lock, so server code that takes the same
            // lock never reads the list while it is being changed.
            lock (type.GetField("gate", flags).GetValue(server))
                for (int i = 0; i < count; i++)
                {
                    // Ticket is created through its non-public constructor, and its public fields
                    // are then set by name.
                    var t = Activator.CreateInstance(ticketType, true);
                    // Each ticket's Id is 1000000 plus the list's count at that moment, so the
                    // tickets added here get distinct ids. Placed and DrawTime are set to now, in
                    // UTC, and each ticket has Played 10.
                    var values = new (string, object)[] { ("Id", 1000000 + tickets.Count), ("Account", account), ("Game", game), ("SpinNo", 1000 + i),
                        ("Placed", DateTime.UtcNow), ("DrawTime", DateTime.UtcNow), ("Played", 10), ("LuckyNo", "5") };
                    foreach (var (field, value) in values) ticketType.GetField(field).SetValue(t, value);
                    tickets.Add(t);
                }
        }

        [Fact]
        public void ResultsListTheDraws()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/InfoButton", "click Canvas/Game90/InfoPanel/ResultButton");
            w.UntilShown("ResultTab/Rows/Viewport/Content/");
            // Rows on screen with the loading panel gone mean the results have finished loading.
            Assert.DoesNotContain("ResultTab/LoadingPanel", w.Screen());
        }

        [Fact]
        public void ReportShowsTodaysTotalsAndADateRange()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/InfoButton", "click Canvas/Game90/InfoPanel/ReportButton");
            // Today's report must show the fixture's 30 with two decimals.
            w.UntilShown("ReportObject/Bet  \"" + round.Played + ".00\"");
            Assert.Contains("ReportObject/UserName  \"player\"", w.Screen());
            // Picks a day of the previous year as the start and views the range; the fixture's
            // round still falls inside it, so the bet stays 30.
            w.Do("click FromCalendar/DateButton", "click FromCalendar/CalendarPanel/YearPrev", "click FromCalendar/CalendarPanel/Days/Item10",
                "click Canvas/Game90/InfoPanel/Report/ViewButton");
            w.UntilShown("/" + (DateTime.Now.Year - 1) + "\"");
            w.UntilShown("ReportObject/Bet  \"" + round.Played + ".00\"");
            // opened again, the report is today's and the calendar starts from this month
            string today = DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;
            w.Do("click Canvas/Game90/InfoPanel/ReportButton");
            w.UntilShown("ReportObject/Bet  \"" + round.Played + ".00\"");
            Assert.Contains("ReportObject/FromDate  \"" + today + "\"", w.Screen());
            w.Do("click FromCalendar/DateButton", "click FromCalendar/CalendarPanel/YearPrev", "click FromCalendar/CalendarPanel/Days/Item10");
            // The picked date keeps this month but last year, which shows the calendar restarted
            // from today rather than from the earlier pick.
            Assert.Matches("FromCalendar/Date  \"\\d+/" + DateTime.Now.Month + "/" + (DateTime.Now.Year - 1) + "\"", w.Screen());
            // a report that cannot be fetched leaves both buttons usable
            System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:1");
            w.Do("click Canvas/Game90/InfoPanel/ReportButton");
            // No report row may appear for the failed fetch, and both buttons must come back with
            // their labels within 10 seconds.
            Assert.DoesNotContain("ReportObject/Bet", w.Screen());
            w.Until(() => w.Screen().Contains("InfoPanel/ReportButton  button \"REPORT\"") && w.Screen().Contains("Report/ViewButton  button \"VIEW\""), 10, "the report buttons");
        }
    }
}
