/*
 * Runs the RT1 roulette table through the World harness. Single numbers are keyed "0" to "36" plus
 * "37" and are held in GC.seatBetDict. Named group bets such as Red or Dozen1 go into
 * GC.groupBetDict. The tests check the per-number and per-group limits of 5000, refusals on a
 * short balance, hover indicators, whole-stake removal by right click, the sound and website
 * buttons, reopening mid-round, and a full round ending in a repeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>RT1 (GameR): numbers "0".."36" and "37" (= 00), the group bets around them, and the table's own buttons.</summary>
    public class RouletteTests
    {
        /// <summary>
        /// Builds a World for the given account, with null meaning the default, and opens RT1.
        /// </summary>
        static World Rt1(string user = null)
        {
            var w = new World(user: user);
            w.Open("RT1");
            return w;
        }

        /// <summary>
        /// Returns the first screen line for the split indicator, or "" so that a missing line
        /// fails Assert.Contains instead of throwing.
        /// </summary>
        static string Indicator(World w)
        {
            return w.Screen().Split('\n').FirstOrDefault(l => l.StartsWith("Canvas/GameR/Texts/SplitIndicatorTxt")) ?? "";
        }

        [Fact]
        public void ANumberTakesChipsUpToItsLimit()
        {
            using var w = Rt1();
            // Ten chips of 500 fill 17 to 5000. The eleventh is refused, and only the accepted
            // 5000 is taken from the balance.
            w.BettingOpen().Do("click Chip500");
            for (int i = 0; i < 5000 / 500; i++) w.Do("click 17");
            Assert.Equal(5000, World.GC.seatBetDict["17"]);
            w.Do("click 17");
            Assert.Equal(5000, World.GC.seatBetDict["17"]);
            Assert.Contains("Canvas/GameR/Texts/MsgTxt  \"" + Constants.MAX_LIMIT_REACHED + "\"", w.Screen());
            Assert.Equal(100000 - 5000, World.GC.balance);
        }

        [Fact]
        public void GroupsTakeTheChipUnderTheirOwnName()
        {
            using (var poor = Rt1("poor"))
            {
                // Ten for Red against the poor account's 5 points is refused, and no group key is
                // created.
                poor.BettingOpen().Do("click Chip10", "click Red");
                Assert.Empty(World.GC.groupBetDict);
                Assert.Contains("Canvas/GameR/Texts/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", poor.Screen());
                // Doubling a stake that takes the whole balance is refused with the message too (cleared first).
                poor.Do("click Chip5", "click Red");
                GameObject.Find("Canvas/GameR/Texts/MsgTxt").GetComponent<UnityEngine.UI.Text>().text = "";
                poor.Do("click DoubleBtn");
                Assert.Equal(5, World.GC.groupBetDict["Red"]);
                Assert.Contains("Canvas/GameR/Texts/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", poor.Screen());
            }
            using var w = Rt1();
            // Group bets land only in groupBetDict. Three groups of 10 cost 30, and no single
            // number is staked.
            w.BettingOpen().Do("click Chip10", "click Red", "click Dozen1", "click Split0-00");
            Assert.Equal(new[] { "Dozen1", "Red", "Split0-00" }, World.GC.groupBetDict.Keys.OrderBy(k => k));
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(100000 - 30, World.GC.balance);
            // a group's whole stake keeps within the limit of 5000
            w.Do("click Chip500");
            // Red starts at 10. Nine chips of 500 bring it to 4510, and the tenth would make 5010
            // and is refused.
            for (int i = 0; i < 10; i++) w.Do("click Red");
            Assert.Equal(4510, World.GC.groupBetDict["Red"]);
            Assert.Contains("Canvas/GameR/Texts/MsgTxt  \"" + Constants.MAX_LIMIT_REACHED + "\"", w.Screen());
        }

        [Fact]
        public void HoveringShowsTheBetTypeAndItsOdds()
        {
            using var w = Rt1();
            w.BettingOpen().Do("hover 17");
            Assert.Contains(ButtonSplits.Single1, Indicator(w));
            w.Do("hover Split0-00");
            Assert.Contains(ButtonSplits.Split2, Indicator(w));
            w.Do("hover Street1-3");
            Assert.Contains(ButtonSplits.Street3, Indicator(w));
            w.Do("hover Corner1-5");
            Assert.Contains(ButtonSplits.Corner4, Indicator(w));
            // Hovering a corner also lights the highlight of a number it covers, here the button "
            // (5)".
            Assert.True(GameObject.Find("Canvas/GameR/Table/LeftButtonContainer/ (5)/Highlight").activeSelf);
            w.Do("hover TopLine");
            Assert.Contains(ButtonSplits.TopLine5, Indicator(w));
            w.Do("hover Line1-6");
            Assert.Contains(ButtonSplits.Line6, Indicator(w));
            w.Do("hover Dozen2");
            Assert.Contains(ButtonSplits.Split12, Indicator(w));
            w.Do("hover Black");
            Assert.Contains(ButtonSplits.Split18, Indicator(w));
        }

        [Fact]
        public void RightClickRemovesTheWholeStake()
        {
            using var w = Rt1();
            // 17 collects 10 + 5 and Odd collects 5 + 5. A right click removes 17's whole 15 at
            // once, not just the last chip.
            w.BettingOpen().Do("click Chip10", "click 17", "click Chip5", "click 17", "click Odd", "click Odd", "rclick 17");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Equal(10, World.GC.groupBetDict["Odd"]);
            w.Do("rclick Odd");
            Assert.Empty(World.GC.groupBetDict);
            Assert.Equal(100000, World.GC.balance);
            // Removing the stakes must also remove their chip labels from the table.
            Assert.DoesNotContain("BetChip(Clone)/Text", w.Screen());
            Assert.DoesNotContain("OddCV/Text", w.Screen());
        }

        [Fact]
        public void TheSoundButtonTurnsTheSoundOffAndOn()
        {
            using var w = Rt1();
            // The button label shows the new state, and the effects audio source's mute flag
            // follows it.
            w.Do("click MuteBtn");
            Assert.Contains("Canvas/GameR/TopButtons/MuteBtn  button \"Sound Off\"", w.Screen());
            Assert.True(AudioManager.Instance.effectsAudioSource.mute);
            w.Do("click MuteBtn");
            Assert.Contains("Canvas/GameR/TopButtons/MuteBtn  button \"Sound On\"", w.Screen());
            Assert.False(AudioManager.Instance.effectsAudioSource.mute);
        }

        [Fact]
        public void EscapeClosesTheGameAndTheGameReopenedInTheRoundCountsDownOnce()
        {
            using var w = Rt1();
            // Escape leaves the game while its round is still running, and the test reopens it
            // from the lobby.
            w.BettingOpen(25).Do("key Escape");
            w.UntilShown("Canvas/Header/LobbyHeader/");
            Assert.Contains("Canvas/Lobby/Games/", w.Screen());
            Assert.DoesNotContain("Canvas/Header/GameHeader/", w.Screen());
            w.Do("click Canvas/Lobby/Games/RT1");
            w.Until(() => w.Screen().Contains("== GameR") && !w.Screen().Contains("== Lobby"), 20, "the game again");
            // Runs one second for the server's init before taking the first reading.
            w.Shell.Run(1); // the server's init
            int left = World.TimeLeft;
            w.Shell.Run(5);
            // Five seconds of run time must take 4 to 6 off the countdown. A second running
            // countdown would take about twice that.
            Assert.InRange(left - World.TimeLeft, 4, 6);
        }

        [Fact]
        public void TheWebsiteButtonOpensTheGamesAddress()
        {
            using var w = Rt1();
            // Nothing may be opened before the click.
            Assert.Null(Application.lastOpenedURL);
            w.Do("click WebsiteBtn");
            Assert.Equal("", Application.lastOpenedURL);
        }

        [Fact]
        public void ARoundClosesBettingAtTenSecondsShowsTheNumberAndARepeatReachesTheNextDraw()
        {
            using var w = Rt1();
            w.BettingOpen(14).Do("click Chip10", "click Red");
            // Once ten seconds or fewer remain, betting is closed, so the Black click below adds
            // no key.
            w.Until(() => World.TimeLeft <= 10, World.RoundSeconds, "ten seconds left");
            w.Do("click Black");
            Assert.False(World.GC.groupBetDict.ContainsKey("Black"));
            w.UntilShown(Constants.BET_SAVED, 10);
            w.UntilShown("Canvas/GameR/ResultPanel/ResultTxt", World.RoundSeconds);
            // Takes the text between the first pair of quotes on the result line.
            string number = w.Screen().Split('\n').First(l => l.StartsWith("Canvas/GameR/ResultPanel/ResultTxt")).Split('"')[1];
            Assert.Equal(number, w.Screen().Split('\n').First(l => l.StartsWith("Canvas/GameR/History/His0/Number")).Split('"')[1]);
            // The header balance is shown with two decimals.
            Assert.Contains("Canvas/Header/GameHeader/Balance  \"" + World.GC.balance.ToString("F2") + "\"", w.Screen());
            // Repeat in the next round restores Red at 10, and the stake is unchanged after it is
            // saved.
            w.UntilNextRound().Do("click RepeatBtn");
            Assert.Equal(10, World.GC.groupBetDict["Red"]);
            w.UntilShown(Constants.BET_SAVED, World.RoundSeconds);
            Assert.Equal(10, World.GC.groupBetDict["Red"]);
        }
    }
}
