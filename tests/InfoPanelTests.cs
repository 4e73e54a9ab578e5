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
            w.Open("TC1").BettingOpen(14).Do("click Chip10", "click 5", "click 55", "click tab000", "click 055");
            Played = 30;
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
            Assert.Contains("\"" + 10 * World.GC.betPriceMap[2] + "\"", screen);
        }

        [Fact]
        public void HistoryListsTodaysTicketsAndDetailsShowTheirBets()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/HistoryButton");
            w.UntilShown("HistoryTab/Rows/Viewport/Content/0H");
            Assert.Contains("PlayTotal  \"" + round.Played + "\"", w.Screen());
            Assert.Contains("PageNumber  \"1\"", w.Screen());
            Assert.Contains("PrevPageButton  button(off)", w.Screen());
            Assert.Contains("NextPageButton  button(off)", w.Screen());
            w.Do("click HistoryTab/Rows/Viewport/Content/0H", "click Canvas/Game90/InfoPanel/DetailsButton");
            Assert.Contains("Single : 5", w.Screen());
            Assert.Contains("Triple :055", w.Screen());
        }

        [Fact]
        public void ResultsListTheDraws()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/InfoButton", "click Canvas/Game90/InfoPanel/ResultButton");
            w.UntilShown("ResultTab/Rows/Viewport/Content/");
            Assert.DoesNotContain("ResultTab/LoadingPanel", w.Screen());
        }

        [Fact]
        public void ReportShowsTodaysTotalsAndADateRange()
        {
            using var w = Player();
            w.Do("click Canvas/Header/GameHeader/InfoButton", "click Canvas/Game90/InfoPanel/ReportButton");
            w.UntilShown("ReportObject/Bet  \"" + round.Played + ".00\"");
            Assert.Contains("ReportObject/UserName  \"player\"", w.Screen());
            w.Do("click FromCalendar/DateButton", "click FromCalendar/CalendarPanel/YearPrev", "click FromCalendar/CalendarPanel/Days/Item10",
                "click Canvas/Game90/InfoPanel/Report/ViewButton");
            w.UntilShown("/" + (DateTime.Now.Year - 1) + "\"");
            w.UntilShown("ReportObject/Bet  \"" + round.Played + ".00\"");
        }
    }
}
