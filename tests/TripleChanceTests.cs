/*
 * Drives the TC1 board through World with typed clicks, from the server's init shown on opening to
 * a full round with its win popup and repeat. It checks the controller's seat stakes, balance and
 * limit along with the screen text. Three-digit seats are reached by first choosing a hundred tab.
 * Every test starts on a fresh 100000-point user unless it names the poor account, which holds 5
 * points.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>TC1 (Game90): the jobs common to every game, and the triple-number board.</summary>
    public class TripleChanceTests
    {
        static World Tc1(string user = null)
        {
            var w = new World(user: user);
            w.Open("TC1");
            return w;
        }

        [Fact]
        public void OpeningTheGameShowsTheServersInit()
        {
            using var w = Tc1();
            string screen = w.Screen();
            Assert.Contains("Canvas/Game90/UsernameTxt  \"" + w.User + "\"", screen);
            Assert.Contains("Canvas/Header/GameHeader/Balance  \"100000.00\"", screen);
            Assert.Matches("RoomIdTxt  \"\\d+TC\\d+\"", screen);
            Assert.Contains("DateTxt  \"" + DateTime.Now.ToString("dd-MM-yyyy") + "\"", screen);
        }

        [Fact]
        public void TheSelectedChipIsStakedOnTheClickedSeat()
        {
            using var w = Tc1();
            // Both seat clicks use Chip10, so 20 is in play and taken from the balance.
            w.BettingOpen().Do("click Chip10", "click 47", "click 7");
            Assert.Equal(10, World.GC.curChip);
            Assert.Equal(10, World.GC.seatBetDict["47"]);
            Assert.Equal(10, World.GC.seatBetDict["7"]);
            Assert.Equal(100000 - 20, World.GC.balance);
            Assert.Contains("InPlayTxt  \"20\"", w.Screen());
        }

        [Fact]
        public void AStakeBeyondTheBalanceOrTheLimitIsRefused()
        {
            using (var poor = Tc1("poor"))
            {
                // Chip10 exceeds the poor account's 5 points, so nothing is staked.
                poor.BettingOpen().Do("click Chip10", "click 47");
                Assert.Empty(World.GC.seatBetDict);
                Assert.Contains("INSUFFICIENT BALANCE", poor.Screen());
                Assert.Contains(Constants.NOT_ENOUGH_POINTS, poor.Screen());
                // A refused random bet shows the message too (cleared first, to see it set again).
                GameObject.Find("Canvas/Game90/MsgTxt").GetComponent<UnityEngine.UI.Text>().text = "";
                // Chip10 is still selected, so five random seats would need 50 of the 5 points.
                poor.Do("click LeftRandom/Random5");
                Assert.Empty(World.GC.seatBetDict);
                Assert.Contains("Canvas/Game90/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", poor.Screen());
            }
            using var w = Tc1();
            int limit = World.GC.tripleBetLimit;
            w.BettingOpen().Do("click Chip500", "click tab000");
            // Clicking limit/500 times reaches the limit exactly only if the limit is a multiple
            // of 500; with a limit of 5000, ten clicks would reach it.
            for (int i = 0; i < limit / 500; i++) w.Do("click 012");
            Assert.Equal(limit, World.GC.seatBetDict["012"]);
            // One more chip would pass the limit, so the stake stays where it is and LIMIT
            // EXCEEDED is shown.
            w.Do("click 012");
            Assert.Equal(limit, World.GC.seatBetDict["012"]);
            Assert.Contains("LIMIT EXCEEDED", w.Screen());
        }

        [Fact]
        public void RightClickTakesBackTheLastChip()
        {
            using var w = Tc1();
            // Seat 47 holds 5 + 20 = 25, and the right click takes back the 20, which was the chip
            // added last.
            w.BettingOpen().Do("click Chip5", "click 47", "click Chip20", "click 47", "rclick 47");
            Assert.Equal(5, World.GC.seatBetDict["47"]);
            // Taking back the last 5 removes the seat key itself, not just its stake, and all 25
            // points return.
            w.Do("rclick 47");
            Assert.False(World.GC.seatBetDict.ContainsKey("47"));
            Assert.Equal(100000, World.GC.balance);
        }

        [Fact]
        public void ClosedBettingBlocksTheBoardUndoIncluded()
        {
            using var w = Tc1();
            w.BettingOpen().Do("click Chip10", "click 47");
            // Once NO_MORE_BETS shows, neither the right click on 47 nor a click on 48 may change
            // the stakes.
            w.UntilShown(Constants.NO_MORE_BETS, World.RoundSeconds);
            w.Do("rclick 47", "click 48");
            Assert.Equal(new[] { "47" }, World.GC.seatBetDict.Keys);
        }

        [Fact]
        public void ClearReturnsEveryStakeAndDoubleDoublesThem()
        {
            using var w = Tc1();
            // Seats 3, 47 and 012 get 10 each, and Double brings each to 20, which is 60 in all.
            w.BettingOpen().Do("click Chip10", "click 3", "click 47", "click tab000", "click 012", "click DoubleBtn");
            Assert.Equal(new[] { 20, 20, 20 }, World.GC.seatBetDict.Values.ToArray());
            Assert.Equal(100000 - 60, World.GC.balance);
            w.Do("click ClearBtn");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
        }

        [Fact]
        public void RandomBetsStakeThatManySeatsOfTheirSection()
        {
            using var w = Tc1();
            // Left random picks two-digit seats, and right random picks three-digit seats inside
            // the chosen hundred; fifteen seats at 2 points cost 30.
            w.BettingOpen().Do("click Chip2", "click LeftRandom/Random5", "click tab300", "click RightRandom/Random10");
            Assert.Equal(5, World.GC.seatBetDict.Keys.Count(k => k.Length == 2));
            var triples = World.GC.seatBetDict.Keys.Where(k => k.Length == 3).ToList();
            Assert.Equal(10, triples.Count);
            Assert.All(triples, k => Assert.StartsWith("3", k));
            Assert.Equal(100000 - 30, World.GC.balance);
        }

        [Fact]
        public void ARowBetAndItsUndo()
        {
            using var w = Tc1();
            // A row button stakes the ten two-digit seats that share its first digit, here 40 to
            // 49.
            w.BettingOpen().Do("click Chip5", "click DoubleRows/4");
            Assert.Equal(Enumerable.Range(40, 10).Select(i => i.ToString()), World.GC.seatBetDict.Keys.OrderBy(k => k));
            // Column 4 covers 04 to 94, so seat 44, which is in both the row and the column, holds
            // 5 + 5 = 10.
            w.Do("click DoubleCols/4");
            Assert.Equal(10, World.GC.seatBetDict["44"]);
            // Undoing the row takes back only the row's chips, leaving the column's ten seats with
            // 5 on 44.
            w.Do("rclick DoubleRows/4");
            Assert.Equal(new[] { "04", "14", "24", "34", "44", "54", "64", "74", "84", "94" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
            Assert.Equal(5, World.GC.seatBetDict["44"]);
        }

        [Fact]
        public void HoveringAStakedSeatShowsWhatItWouldWin()
        {
            using var w = Tc1();
            w.BettingOpen().Do("click Chip10", "click 47", "hover 47");
            Assert.Contains("\"" + (10 * World.GC.betPriceMap[2]) + "\"", w.Screen());
        }

        [Fact]
        public void ATabShowsItsHundredAndTakesBetsOnIt()
        {
            using var w = Tc1();
            // tab300 selects the hundred at index 3, so the board shows the 300 panel and seat 350
            // can take a bet.
            w.BettingOpen().Do("click tab300", "click Chip1", "click 350");
            Assert.Equal(3, World.GC.tripleBetTabIndex);
            Assert.Contains("RightPanel/300Pan/InnerFrame/", w.Screen());
            Assert.Equal(1, World.GC.seatBetDict["350"]);
        }

        [Fact]
        public void ARoundShowsTheWonSeatsPopupAndTheStakesAfterTheResultStayForTheNextDraw()
        {
            using var w = Tc1();
            var singles = Enumerable.Range(0, 10).Select(i => "click SingleBetContainer/" + i);
            // Stakes all ten singles plus 55 and 055, which is twelve seats at 10 each, with at
            // least 14 seconds left to place them.
            w.BettingOpen(14).Do(new[] { "click Chip10" }.Concat(singles).Concat(new[] { "click 55", "click tab000", "click 055" }).ToArray());
            w.UntilShown(Constants.BET_SAVED, World.RoundSeconds);
            bool amused = false;
            // Each poll also records whether the for-amusement message ever appeared, because it
            // could show and vanish before the popup does.
            w.Until(() => { amused |= w.Screen().Contains(Constants.FOR_AMUSE_NO_CASH); return w.Screen().Contains("BetSlotInfo(Clone)/WinTxt  \"90\""); },
                World.RoundSeconds, "the won seat's popup");
            Assert.False(amused);
            Assert.Contains("BetSlotInfo(Clone)/PlayForTxt  \"10\"", w.Screen());
            Assert.Contains("Canvas/Game90/WinTxt  \"", w.Screen());
            w.UntilNextRound();
            // After the round a history entry appears, and the header balance matches the
            // controller's to two decimals.
            Assert.Contains(w.Screen().Split('\n'), l => l.Contains("/History/"));
            Assert.Contains("Canvas/Header/GameHeader/Balance  \"" + World.GC.balance.ToString("F2") + "\"", w.Screen());
            Assert.Empty(World.GC.seatBetDict);
            // Repeat places all twelve of last round's stakes again, and they must survive until
            // this round's bets are saved.
            w.Do("click RepeatBtn");
            Assert.Equal(12, World.GC.seatBetDict.Count);
            w.UntilShown(Constants.BET_SAVED, World.RoundSeconds);
            Assert.Equal(12, World.GC.seatBetDict.Count);
        }
    }
}
