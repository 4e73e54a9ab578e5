/*
 * Runs the JJ1 card game through the World test harness. Each test opens the game and feeds
 * scripted input strings such as "click 12" or "rclick AS" to Do. It then checks the stakes and
 * balance in World.GC and the path-and-label text dump that Screen returns. Card keys are rank
 * digit then suit digit: 00 is JH, 12 is QD and 23 is KC. A row such as AH stakes the three ranks
 * of one suit, and a column such as AJ stakes the four suits of one rank. The assertions take the
 * default account to start at 100000.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>JJ1 (Jeeto Joker): twelve cards "00".."23" (rank J,Q,K then suit H,S,D,C), their row and column groups.</summary>
    public class JeetoJokerTests
    {
        /// <summary>
        /// Builds a World for the given account, with null meaning the default one, and opens JJ1
        /// in it. Callers dispose the World through using.
        /// </summary>
        static World Jj1(string user = null)
        {
            var w = new World(user: user);
            w.Open("JJ1");
            return w;
        }

        /// <summary>
        /// GameObject.Find only finds active objects, so this throws if the path is missing or
        /// hidden rather than returning a name.
        /// </summary>
        static string Sprite(string path) { return GameObject.Find(path).GetComponent<Image>().sprite.name; }

        [Fact]
        public void OpeningTheGameShowsTheTwelveCards()
        {
            using var w = Jj1();
            string screen = w.Screen();
            // An unstaked card's label is its name followed by " | Play". The two ends of the key
            // range check the rank-then-suit mapping.
            Assert.Contains("Canvas/GameJJ/BetButtonContainer/00  button \"JH | Play\"", screen);
            Assert.Contains("Canvas/GameJJ/BetButtonContainer/23  button \"KC | Play\"", screen);
            // The room id must be digits, then "JJ", then digits.
            Assert.Matches("Canvas/GameJJ/Texts/RoomIDTxt  \"\\d+JJ\\d+\"", screen);
            Assert.Contains("Canvas/GameJJ/Texts/UserNameTxt  \"" + w.User + "\"", screen);
            // a group's image shows only while it is pointed at
            Assert.False(GameObject.Find("Canvas/GameJJ/RowButtonPanel/AH").GetComponent<Image>().enabled);
            w.Do("hover AH");
            Assert.True(GameObject.Find("Canvas/GameJJ/RowButtonPanel/AH").GetComponent<Image>().enabled);
        }

        [Fact]
        public void ACardTakesTheChipAndRightClickTakesBackTheLast()
        {
            using var w = Jj1();
            // Chip10 then Chip5 on card 12 gives 10 + 5 = 15 on QD, which the button label
            // repeats.
            w.BettingOpen().Do("click Chip10", "click 12", "click Chip5", "click 12");
            Assert.Equal(15, World.GC.seatBetDict["12"]);
            Assert.Contains("BetButtonContainer/12  button \"QD | 15\"", w.Screen());
            // the pay check's slip is TC1's: here it only opens its tab
            w.Do("click Canvas/Header/GameHeader/PayCheckButton");
            Assert.True(GameObject.Find("Canvas/GameJJ/InfoPanel/PayCheckTab").activeInHierarchy);
            // Opening the tab must log no errors.
            Assert.Equal("", w.Errors());
            // Each right click takes back only the last chip. 15 drops to 10 here, and the next
            // one removes the key and refunds the rest.
            w.Do("click Canvas/GameJJ/InfoPanel/CloseButton", "rclick 12");
            Assert.Equal(10, World.GC.seatBetDict["12"]);
            w.Do("rclick 12");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
            Assert.Contains("BetButtonContainer/12  button \"QD\"", w.Screen());
        }

        [Fact]
        public void ARowStakesItsThreeCardsAndAColumnItsFour()
        {
            using var w = Jj1();
            // AH puts 5 on 00, 10 and 20, and AJ puts 5 on 00, 01, 02 and 03. 00 ends at 10, and
            // seven stakes of 5 cost 35.
            w.BettingOpen().Do("click Chip5", "click AH", "click AJ");
            Assert.Equal(new[] { "00", "01", "02", "03", "10", "20" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
            Assert.Equal(10, World.GC.seatBetDict["00"]);
            Assert.Equal(5, World.GC.seatBetDict["20"]);
            Assert.Equal(100000 - 35, World.GC.balance);
        }

        [Fact]
        public void AGroupNeedsTheChipOnEachCardAndStaysWithinTheCardLimit()
        {
            // The poor account has 5 points. AJ spends 4 of them, so AH needs 3 against a balance
            // of 1. The whole row is refused and none of its cards is staked.
            using (var poor = Jj1("poor"))
            {
                poor.BettingOpen().Do("click Chip1", "click AJ", "click AH");
                Assert.Equal(new[] { "00", "01", "02", "03" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
                Assert.Equal(1, World.GC.balance);
                Assert.Contains(Constants.NOT_ENOUGH_POINTS, poor.Screen());
                // A refused random bet shows the message too (cleared first, to see it set again).
                GameObject.Find("Canvas/GameJJ/Texts/MsgTxt").GetComponent<Text>().text = "";
                // Ten on each of four cards needs 40 against the remaining 1, so the count stays
                // at 4.
                poor.Do("click Chip10", "click Random4");
                Assert.Equal(4, World.GC.seatBetDict.Count);
                Assert.Contains("Canvas/GameJJ/Texts/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", poor.Screen());
            }
            using var w = Jj1();
            w.BettingOpen().Do("click Chip500");
            // Twenty chips of 500 bring 00 to 10000. The twenty-first is refused with
            // MAX_LIMIT_REACHED.
            for (int i = 0; i < 10000 / 500; i++) w.Do("click 00");
            w.Do("click 00");
            Assert.Equal(10000, World.GC.seatBetDict["00"]);
            Assert.Contains(Constants.MAX_LIMIT_REACHED, w.Screen());
            // the refused chip leaves no entry for a right click to take back
            Assert.Equal(20, GameObject.Find("Canvas/GameJJ/BetButtonContainer/00").GetComponent<ButtonJJ>().parentName.Count);
            // With 00 at its limit, the AH row is refused as a whole, so 10 and 20 get no stake
            // either.
            w.Do("click Chip1", "click AH");
            Assert.Equal(new[] { "00" }, World.GC.seatBetDict.Keys);
        }

        [Fact]
        public void RightClickOnAGroupTakesBackItsLastChipFromEachCard()
        {
            using var w = Jj1();
            // Two AS clicks put 5 then 10 on each of 01, 11 and 21, making 15 each. The group
            // right click takes 10 back from each.
            w.BettingOpen().Do("click Chip5", "click AS", "click Chip10", "click AS", "rclick AS");
            Assert.Equal(new[] { 5, 5, 5 }, new[] { "01", "11", "21" }.Select(s => World.GC.seatBetDict[s]));
            w.Do("rclick AS");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
            // a card's own undos between the group's chips leave the group taking back only what it staked
            w.Do("click Chip5", "click 01", "click 01", "rclick 01", "click Chip10", "click AS", "rclick 01", "click Chip2", "click AS", "rclick AS", "rclick AS");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000, World.GC.balance);
        }

        [Fact]
        public void ARandomBetReplacesTheStakesWithThatManyCards()
        {
            using var w = Jj1();
            // Random10 replaces the four earlier stakes instead of adding to them. Ten cards at 2
            // leave the balance 20 lower, not 28.
            w.BettingOpen().Do("click Chip2", "click Random4");
            Assert.Equal(4, World.GC.seatBetDict.Count);
            w.Do("click Random10");
            Assert.Equal(10, World.GC.seatBetDict.Count);
            Assert.All(World.GC.seatBetDict.Values, v => Assert.Equal(2, v));
            Assert.Equal(100000 - 20, World.GC.balance);
        }

        [Fact]
        public void ARoundAcceptsTheBetsUnderTheRoomIdAndShowsTheDrawnCard()
        {
            using var w = Jj1();
            // Chip10 on 00 and on the AS row stakes 00, 01, 11 and 21.
            w.BettingOpen(14).Do("click Chip10", "click 00", "click AS");
            string room = World.GameId;
            // The save message carries the room id read before the wait, and the wait lasts up to
            // one round.
            w.UntilShown(Constants.BET_SAVED_ID + room, World.RoundSeconds);
            w.UntilNextRound();
            Assert.True(GameObject.Find("Canvas/GameJJ/Result/Value").GetComponent<Image>().enabled);
            // The shown result must match the newest history entry His0, both rank sprite and suit
            // sprite.
            Assert.Equal(Sprite("Canvas/GameJJ/History/His0/Card/Value"), Sprite("Canvas/GameJJ/Result/Value"));
            Assert.Equal(Sprite("Canvas/GameJJ/History/His0/Card/Suit"), Sprite("Canvas/GameJJ/Result/Suit"));
            Assert.Contains("Canvas/Header/GameHeader/Balance  \"" + World.GC.balance.ToString("F2") + "\"", w.Screen());
            Assert.Empty(World.GC.seatBetDict);
            // Repeat restores the previous round's four card keys after the round cleared them.
            w.Do("click RepeatBtn");
            Assert.Equal(new[] { "00", "01", "11", "21" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
        }
    }
}
