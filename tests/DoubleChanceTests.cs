/*
 * Drives the DC1 game through the World harness by clicking named objects, then checks the
 * rendered screen text and the shared controller's seatBetDict and balance. Each test opens a
 * fresh World, opens betting, picks a chip and stakes it on singles, doubles, columns or random
 * doubles, or uses the play buttons. Amounts are compared against a starting balance of 100000. An
 * "rclick" takes stakes back. The last test waits out a whole round to check the draw, the win and
 * the repeat of the last bets.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>DC1 (GameDC): its own single and double boards, play buttons, messages and result strip.</summary>
    public class DoubleChanceTests
    {
        static World Dc1(string user = null)
        {
            var w = new World(user: user);
            w.Open("DC1");
            return w;
        }

        [Fact]
        public void OpeningTheGameShowsItsBoardsAndTheServersInit()
        {
            using var w = Dc1();
            string screen = w.Screen();
            // Screen lists a container's children after its trailing slash: the single board holds
            // 0 to 9 and the double board starts 00, 01, 02.
            Assert.Contains("Canvas/GameDC/SingleBetContainer/  buttons 0 1 2 3 4 5 6 7 8 9", screen);
            Assert.Contains("Canvas/GameDC/DoubleBetContainer/  buttons 00 01 02", screen);
            Assert.Contains("Canvas/GameDC/UsernameTxt  \"" + w.User + "\"", screen);
            Assert.Matches("GameDC/RoomIdTxt  \"\\d+DC\\d+\"", screen);
            Assert.Contains("Canvas/Header/GameTab  button \"DOUBLE CHANCE TIMER\"", screen);
            // Before anything is staked, only InfoBtn is enabled; "(off)" marks a disabled button.
            Assert.Contains("PlayButtons/  buttons ClearBtn(off) RepeatBtn(off) DoubleBtn(off) InfoBtn", screen);
        }

        [Fact]
        public void TheSelectedChipIsStakedOnASingleAndADoubleSeat()
        {
            using var w = Dc1();
            w.BettingOpen().Do("click Chip10", "click SingleBetContainer/5", "click DoubleBetContainer/55");
            // The chosen chip is marked by a 1.3 scale, compared to three decimals.
            Assert.Equal(1.3f, GameObject.Find("Canvas/GameDC/Chips/Chip10").transform.localScale.x, 3);
            Assert.Equal(10, World.GC.seatBetDict["5"]);
            Assert.Equal(10, World.GC.seatBetDict["55"]);
            // Two stakes of 10 leave 100000 - 20 = 99980, and InPlayTxt shows the same 20.
            Assert.Equal(100000 - 20, World.GC.balance);
            Assert.Contains("GameDC/InPlayTxt  \"20\"", w.Screen());
            // Clear and Double turn on once something is staked, while Repeat stays off because
            // there is no earlier round to repeat.
            Assert.Contains("ClearBtn RepeatBtn(off) DoubleBtn InfoBtn", w.Screen());
        }

        [Fact]
        public void ARefusedStakeShowsOnlyTheStatusMessage()
        {
            // The "poor" user is expected to be unable to cover a stake of 10, so the seat click
            // must place nothing.
            using var w = Dc1("poor");
            w.BettingOpen().Do("click Chip10", "click DoubleBetContainer/47");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Contains("GameDC/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", w.Screen());
            // The refusal appears only as MsgTxt and not as a separate insufficient-balance
            // notice.
            Assert.DoesNotContain("INSUFFICIENT BALANCE", w.Screen());
            // A refused random bet shows it too (the message is cleared first, to see it set again).
            GameObject.Find("Canvas/GameDC/MsgTxt").GetComponent<UnityEngine.UI.Text>().text = "";
            w.Do("click LeftRandom/Random5");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Contains("GameDC/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", w.Screen());
        }

        [Fact]
        public void RightClickUndoesDoubleDoublesAndClearReturnsEverything()
        {
            using var w = Dc1();
            // Seat 47 gets 10 and then 5, making 15; the right click takes back the last chip,
            // leaving 10.
            w.BettingOpen().Do("click Chip10", "click SingleBetContainer/3", "click DoubleBetContainer/47", "click Chip5", "click DoubleBetContainer/47",
                "rclick DoubleBetContainer/47");
            Assert.Equal(10, World.GC.seatBetDict["47"]);
            w.Do("click DoubleBtn");
            // Double turns 10 on seat 3 and 10 on seat 47 into 20 each, so 40 is out of the
            // 100000.
            Assert.Equal(new[] { 20, 20 }, World.GC.seatBetDict.Values.ToArray());
            Assert.Equal(100000 - 40, World.GC.balance);
            w.Do("click ClearBtn");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
            Assert.Contains("ClearBtn(off) RepeatBtn(off) DoubleBtn(off)", w.Screen());
        }

        [Fact]
        public void ARandomBetReplacesTheEarlierOneWithThatManyDoubles()
        {
            using var w = Dc1();
            // Chip2 with Random5 stakes 2 on five random two-digit seats.
            w.BettingOpen().Do("click Chip2", "click LeftRandom/Random5");
            Assert.Equal(5, World.GC.seatBetDict.Keys.Count(k => k.Length == 2));
            w.Do("click LeftRandom/Random10");
            // Ten seats rather than fifteen, and a charge of 10 × 2 = 20 rather than 30: the five
            // earlier random doubles were returned before the new ten were placed.
            Assert.Equal(10, World.GC.seatBetDict.Count);
            Assert.All(World.GC.seatBetDict, p => { Assert.Equal(2, p.Key.Length); Assert.Equal(2, p.Value); });
            Assert.Equal(100000 - 20, World.GC.balance);
        }

        [Fact]
        public void AColumnBetAndItsUndo()
        {
            using var w = Dc1();
            w.BettingOpen().Do("click Chip5", "click DoubleCols/7");
            // A column bet on 7 stakes every double ending in 7 (07, 17 up to 97), which makes ten
            // seats of 5 each.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => i + "7"), World.GC.seatBetDict.Keys.OrderBy(k => k));
            w.Do("rclick DoubleCols/7");
            // One right click on the column takes back all ten seats and returns their 50.
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
        }

        [Fact]
        public void ARoundAcceptsTheBetsShowsTheDrawInTwoRowsAndRepeatsThem()
        {
            using var w = Dc1();
            var singles = Enumerable.Range(0, 10).Select(i => i.ToString()).ToArray();
            // One point on each of the ten singles, so exactly one single matches the draw's last
            // digit whatever it is.
            w.BettingOpen(14).Do(new[] { "click Chip1" }.Concat(singles.Select(s => "click SingleBetContainer/" + s)).ToArray());
            w.UntilShown("GameDC/MsgTxt  \"" + Constants.YOUR_BET_ACCEPTED + "\"", World.RoundSeconds);
            w.UntilNextRound();
            string screen = w.Screen();
            // The first history row holds the two-digit draw, and His6 in the second row holds
            // only its last digit.
            string drawn = Regex.Match(screen, "History/His0  \"(\\d\\d)\"").Groups[1].Value;
            Assert.NotEmpty(drawn);
            Assert.Contains("History/His6  \"" + drawn[1] + "\"", screen);
            Assert.Contains("Wheel/ResultTxt  \"" + drawn + "\"", screen);
            Assert.Contains("GameDC/WinTxt  \"9\"", screen);
            // The header balance is shown with two decimals and must match the controller's
            // balance after the payout.
            Assert.Contains("Canvas/Header/GameHeader/Balance  \"" + World.GC.balance.ToString("F2") + "\"", screen);
            Assert.Empty(World.GC.seatBetDict);
            w.Do("click RepeatBtn");
            // Stakes are cleared after the round, and Repeat places the same ten singles again;
            // the strings "0" to "9" sort in the same order as the array.
            Assert.Equal(singles, World.GC.seatBetDict.Keys.OrderBy(k => k));
        }
    }
}
