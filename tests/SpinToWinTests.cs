/*
 * Drives the STW1 game through World as a player would, by clicking chips, digit seats and
 * buttons. It then checks the controller's seat stakes and balance against the screen text. Each
 * test starts on a fresh 100000-point user unless it names the poor account, which holds 5 points.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>STW1 (GameS2W, Spin2Win): ten digit seats, odd/even, its random picks and its delayed win.</summary>
    public class SpinToWinTests
    {
        static World Stw1(string user = null)
        {
            var w = new World(user: user);
            w.Open("STW1");
            return w;
        }

        [Fact]
        public void OddAndEvenStakeFiveDigitsEachIfAllFiveFit()
        {
            using (var poor = Stw1("poor"))
            {
                // Chip2 on the five odd digits asks for 10 of the 5 points, so the whole bet is
                // refused rather than part of it.
                poor.BettingOpen().Do("click Chip2", "click OddsBtn");
                Assert.Empty(World.GC.seatBetDict);
                Assert.Contains("GameS2W/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", poor.Screen());
                // Chip1 on the five even digits costs exactly 5, which fits and leaves the balance
                // at 0.
                poor.Do("click Chip1", "click EvensBtn");
                Assert.Equal(new[] { "0", "2", "4", "6", "8" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
                Assert.Equal(0, World.GC.balance);
            }
            using var w = Stw1();
            // Five odd digits at 10 each take 50 from 100000.
            w.BettingOpen().Do("click Chip10", "click OddsBtn");
            Assert.Equal(new[] { "1", "3", "5", "7", "9" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
            Assert.Contains("GameS2W/BetContainer/7  button \"10\"", w.Screen());
            Assert.Equal(100000 - 50, World.GC.balance);
        }

        [Fact]
        public void ASeatShowsItsStakeAndUndoDoubleAndClearWorkOnIt()
        {
            using var w = Stw1();
            // Seat 5 gets 20 and seat 8 gets 10, then the right click takes one chip back from
            // seat 5, leaving 10 there and 30 staked.
            w.BettingOpen().Do("click Chip10", "click BetContainer/5", "click BetContainer/5", "click BetContainer/8", "rclick BetContainer/5");
            Assert.Contains("GameS2W/BetContainer/5  button \"10\"", w.Screen());
            w.Do("click DoubleBtn");
            Assert.Contains("GameS2W/BetContainer/8  button \"20\"", w.Screen());
            // Double brings both seats to 20, so 40 is staked in all.
            Assert.Equal(100000 - 40, World.GC.balance);
            w.Do("click ClearBtn");
            Assert.Empty(World.GC.seatBetDict);
            Assert.DoesNotContain("GameS2W/BetContainer/5  button", w.Screen());
            Assert.Equal(100000, World.GC.balance);
        }

        [Fact]
        public void ARandomBetReplacesTheEarlierOneWithThatManyDigits()
        {
            using var w = Stw1();
            w.BettingOpen().Do("click Chip5", "click LeftRandom/Random2");
            Assert.Equal(2, World.GC.seatBetDict.Count);
            // The 10 from Random2 comes back before eight new seats are staked, so only 8 × 5 = 40
            // leaves the balance.
            w.Do("click LeftRandom/Random8");
            Assert.Equal(8, World.GC.seatBetDict.Count);
            Assert.All(World.GC.seatBetDict.Values, v => Assert.Equal(5, v));
            Assert.Equal(100000 - 40, World.GC.balance);
        }

        [Fact]
        public void ARoundShowsTheWinLaterAndARepeatReachesTheNextDraw()
        {
            using var w = Stw1();
            // Odds and evens together stake all ten digits at 10, which is 100 in all.
            w.BettingOpen(14).Do("click Chip10", "click OddsBtn", "click EvensBtn");
            w.UntilShown("GameS2W/MsgTxt  \"" + Constants.BET_SAVED + "\"", World.RoundSeconds);
            w.Until(() => World.TimeLeft == 0, 10, "the draw");
            var sinceDraw = Stopwatch.StartNew();
            // The win is timed from the moment the countdown reaches zero, and it must appear
            // between 8 and 20 seconds later.
            w.Until(() => UIManager.Instance.winTxt.text == "90", 20, "the win");
            Assert.InRange(sinceDraw.Elapsed.TotalSeconds, 8, 20);
            w.UntilShown("GameS2W/Wheel/ResultTxt", 20);
            Assert.Contains("GameS2W/WinTxt  \"90\"", w.Screen());
            w.UntilNextRound();
            Assert.Empty(World.GC.seatBetDict);
            Assert.DoesNotContain("RepeatBtn(off)", w.Screen());
            // Repeat places last round's ten stakes again and takes another 100, giving 100000 -
            // 100 + 90 - 100.
            w.Do("click RepeatBtn");
            Assert.Equal(10, World.GC.seatBetDict.Count);
            Assert.Equal(100000 - 100 + 90 - 100, World.GC.balance);
            // The repeated stakes must still be there once this round's bets are saved.
            w.UntilShown("GameS2W/MsgTxt  \"" + Constants.BET_SAVED + "\"", World.RoundSeconds);
            Assert.Equal(10, World.GC.seatBetDict.Count);
        }
    }
}
