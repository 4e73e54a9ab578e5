/*
 * Runs the SC1 sixteen-card game through the World harness. Card keys are a rank digit for A, J,
 * Q, K then a suit digit for H, S, D, C, so 00 is AH and 33 is KC. Short balances and limit
 * breaches open an AlertDialog in addition to the status text. The tests cover refused doubles,
 * four-card rows and columns, partly fitting random bets, and the win dialog after a round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>SC1 (Game16C): sixteen cards "00".."33" (rank A,J,Q,K then suit H,S,D,C), its alerts and win dialog.</summary>
    public class SixteenCardsTests
    {
        /// <summary>
        /// The alert line exactly as the screen dump shows it.
        /// </summary>
        const string Alert = "Canvas/AlertDialog/Text  \"NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT OR CONTACT ADMINISTATOR\"";

        static World Sc1(string user = null)
        {
            var w = new World(user: user);
            w.Open("SC1");
            return w;
        }

        [Fact]
        public void OpeningTheGameShowsTheSixteenCards()
        {
            using var w = Sc1();
            string screen = w.Screen();
            // Allows the disabled "(off)" form of the button. The label may end at the card name
            // or continue after a space.
            Assert.Matches("Canvas/Game16C/BetButtonContainer/00  button(\\(off\\))? \"AH[ \"]", screen);
            Assert.Matches("Canvas/Game16C/BetButtonContainer/33  button(\\(off\\))? \"KC[ \"]", screen);
            Assert.Matches("Canvas/Game16C/Texts/RoomIDTxt  \"\\d+SC\\d+\"", screen);
        }

        [Fact]
        public void NotEnoughPointsPopsTheAlertWithTheStatusMessage()
        {
            using var w = Sc1("poor");
            // Four cards at 10 need 40 against the poor account's 5, so nothing is staked. Both
            // the alert and the status message appear.
            w.BettingOpen().Do("click Chip10", "click Random4");
            Assert.Empty(World.GC.seatBetDict);
            Assert.Contains(Alert, w.Screen());
            Assert.Contains("Canvas/Game16C/Texts/MsgTxt  \"" + Constants.NOT_ENOUGH_POINTS + "\"", w.Screen());
            // Staking 5 on 00 empties the balance, so the double is refused with the alert.
            w.Do("click OkButton", "click Chip5", "click 00", "click DoubleBtn");
            Assert.Equal(5, World.GC.seatBetDict["00"]);
            Assert.Contains(Alert, w.Screen());
        }

        [Fact]
        public void DoublingACardPastTheLimitAlertsAndDoublesNothing()
        {
            using var w = Sc1();
            w.BettingOpen().Do("click Chip500");
            // Twelve chips of 500 put 6000 on 00. Doubling would push 00 past the limit, so 33's
            // 500 is not doubled either.
            for (int i = 0; i < 6000 / 500; i++) w.Do("click 00");
            w.Do("click 33", "click DoubleBtn");
            Assert.Equal(6000, World.GC.seatBetDict["00"]);
            Assert.Equal(500, World.GC.seatBetDict["33"]);
            Assert.Contains("Canvas/AlertDialog/Text  \"" + Constants.MAX_LIMIT_REACHED + "\"", w.Screen());
            // nor when the card past the limit was staked after another
            w.Do("click OkButton", "click ClearBtn", "click 33");
            for (int i = 0; i < 6000 / 500; i++) w.Do("click 00");
            w.Do("click DoubleBtn");
            Assert.Equal(500, World.GC.seatBetDict["33"]);
            Assert.Equal(6000, World.GC.seatBetDict["00"]);
            Assert.Equal(100000 - 6500, World.GC.balance);
        }

        [Fact]
        public void ARowStakesItsFourCardsAndAColumnItsFour()
        {
            using var w = Sc1();
            // AC stakes the clubs of all four ranks, 03 to 33, and AK stakes the four kings, 30 to
            // 33. 33 gets both stakes, and eight stakes of 5 cost 40.
            w.BettingOpen().Do("click Chip5", "click AC", "click AK");
            Assert.Equal(new[] { "03", "13", "23", "30", "31", "32", "33" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
            Assert.Equal(10, World.GC.seatBetDict["33"]);
            Assert.Equal(100000 - 40, World.GC.balance);
        }

        [Fact]
        public void ARowIsRefusedWhenItsFourCardsDoNotFit()
        {
            using var w = Sc1("poor");
            // Two cards at 1 leave 3 of the poor account's 5, and the AH row needs 4, so no card
            // of the row is staked.
            w.BettingOpen().Do("click Chip1", "click 01", "click 02", "click AH");
            Assert.Equal(new[] { "01", "02" }, World.GC.seatBetDict.Keys.OrderBy(k => k));
            Assert.Equal(3, World.GC.balance);
            Assert.Contains(Constants.NOT_ENOUGH_POINTS, w.Screen());
        }

        [Fact]
        public void ARandomBetThatOnlyPartlyFitsStakesWhatItCanAndAlerts()
        {
            using (var w = Sc1())
            {
                w.BettingOpen().Do("click Chip2", "click Random6");
                Assert.Equal(6, World.GC.seatBetDict.Count);
                Assert.DoesNotContain("== AlertDialog", w.Screen());
            }
            using var poor = Sc1("poor");
            // Random4 at 2 needs 8 against 5. Two cards are staked for 4, leaving 1, and the alert
            // still appears.
            poor.BettingOpen().Do("click Chip2", "click Random4");
            Assert.Equal(2, World.GC.seatBetDict.Count);
            Assert.Equal(1, World.GC.balance);
            Assert.Contains(Alert, poor.Screen());
        }

        [Fact]
        public void AWonRoundShowsTheWinDialogWhichCloses()
        {
            using var w = Sc1();
            // Four columns of four cards cover all sixteen, each staked with 1.
            w.BettingOpen(14).Do("click Chip1", "click AH", "click AS", "click AD", "click AC");
            Assert.Equal(16, World.GC.seatBetDict.Count);
            w.UntilShown(Constants.BET_SAVED, World.RoundSeconds);
            // The win dialog and the game's WinTxt must both show 15. Closing the dialog removes
            // it from the screen.
            w.UntilShown("WinDialog(Clone)/WinTxt  \"15\"", World.RoundSeconds);
            Assert.Contains("Canvas/Game16C/Texts/WinTxt  \"15\"", w.Screen());
            w.Do("click WinDialog(Clone)/CloseBtn");
            Assert.DoesNotContain("WinDialog(Clone)", w.Screen());
        }
    }
}
