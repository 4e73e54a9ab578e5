/*
 * Drives the FC1 card game through the World harness. Its 52 seats are named by a suit index
 * followed by a value index, so "00" is AH and "312" is KC. Each seat's button shows the card and,
 * once staked, " | " and the stake. Tests stake chips and take them back with right clicks, check
 * refusals for the balance and for the per-card limit of 10000, double and clear the stakes, and
 * play a round to compare the drawn value's text with the history.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>FC1 (Game52C): 52 Button52C seats named suit then value ("00".."312"), values shown as text.</summary>
    public class FiftyTwoCardsTests
    {
        static World Fc1(string user = null)
        {
            var w = new World(user: user);
            w.Open("FC1");
            return w;
        }

        static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

        [Fact]
        public void OpeningTheGameShowsTheFiftyTwoCards()
        {
            using var w = Fc1();
            string screen = w.Screen();
            // The label either ends the quoted text or is followed by a space, and the button may
            // show as off.
            Assert.Matches("Canvas/Game52C/BetButtonContainer/00  button(\\(off\\))? \"AH[ \"]", screen);
            Assert.Matches("Canvas/Game52C/BetButtonContainer/312  button(\\(off\\))? \"KC[ \"]", screen);
            Assert.Equal(52, GameObject.Find("Canvas/Game52C/BetButtonContainer").transform.childCount);
            Assert.Matches("Canvas/Game52C/Texts/RoomIDTxt  \"\\d+FC\\d+\"", screen);
        }

        [Fact]
        public void ACardTakesTheChipAndRightClickTakesBackTheLast()
        {
            using var w = Fc1();
            w.BettingOpen().Do("click Chip10", "click 312", "click Chip5", "click 312");
            // 10 and then 5 on the KC seat make 15; each right click takes back one chip, the last
            // one first.
            Assert.Equal(15, World.GC.seatBetDict["312"]);
            Assert.Contains("BetButtonContainer/312  button \"KC | 15\"", w.Screen());
            w.Do("rclick 312");
            Assert.Equal(10, World.GC.seatBetDict["312"]);
            w.Do("rclick 312");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
        }

        [Fact]
        public void AStakeBeyondTheBalanceOrTheCardLimitIsRefused()
        {
            using (var poor = Fc1("poor"))
            {
                poor.BettingOpen().Do("click Chip10", "click 05");
                Assert.Empty(World.GC.seatBetDict);
                Assert.Contains(Constants.NOT_ENOUGH_POINTS, poor.Screen());
            }
            using var w = Fc1();
            w.BettingOpen().Do("click Chip500");
            // Twenty chips of 500 reach the card's 10000 limit exactly; the twenty-first click is
            // refused and the stake stays at 10000.
            for (int i = 0; i < 10000 / 500; i++) w.Do("click 05");
            w.Do("click 05");
            Assert.Equal(10000, World.GC.seatBetDict["05"]);
            Assert.Contains(Constants.MAX_LIMIT_REACHED, w.Screen());
        }

        [Fact]
        public void DoubleDoublesEveryCardAndClearReturnsThem()
        {
            using var w = Fc1();
            // 1500 doubles to 3000: a card's limit is 10000, whatever the length of its name
            w.BettingOpen().Do("click Chip500", "click 05", "click 112", "click 112", "click 112", "click DoubleBtn");
            Assert.Equal(1000, World.GC.seatBetDict["05"]);
            Assert.Equal(3000, World.GC.seatBetDict["112"]);
            // Stakes of 500 and 1500, once doubled, cost 1000 + 3000 = 4000 in all.
            Assert.Equal(100000 - 4000, World.GC.balance);
            w.Do("click ClearBtn");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
            // Seat 112 is suit 1, value 12, so after clearing it shows only KS with no stake part.
            Assert.Contains("BetButtonContainer/112  button \"KS\"", w.Screen());
        }

        [Fact]
        public void ARoundShowsTheDrawnValueAsTextAndRepeatsTheBets()
        {
            using var w = Fc1();
            w.BettingOpen(14).Do("click Chip10", "click 00", "click 312");
            w.UntilShown(Constants.BET_SAVED, World.RoundSeconds);
            w.UntilNextRound();
            string value = Text("Canvas/Game52C/Result/Value");
            // The drawn value must be one of the thirteen card values, and history row His0 must
            // show the same text.
            Assert.Contains(value, new[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" });
            Assert.Equal(value, Text("Canvas/Game52C/History/His0/Value"));
            Assert.Contains("Canvas/Header/GameHeader/Balance  \"" + World.GC.balance.ToString("F2") + "\"", w.Screen());
            Assert.Empty(World.GC.seatBetDict);
            w.Do("click RepeatBtn");
            Assert.Equal(new[] { "00", "312" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
        }
    }
}
