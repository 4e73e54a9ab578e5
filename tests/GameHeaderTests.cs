/*
 * Checks the header buttons and the game's info button from inside TC1, whose board is Game90. The
 * lobby tab is off there, the game tab shows the first hundred, close and exit lead back to the
 * lobby, the info button opens the history, and the sound button mutes the effects. The close test
 * also reopens the game. Through reflection on SFSConnect's private response delegate, it checks
 * that the controller is subscribed to that delegate only once.
 */
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    /// <summary>The header's tabs, close, exit and sound buttons and the game's info button, from inside TC1.</summary>
    public class GameHeaderTests
    {
        static World Tc1()
        {
            var w = new World();
            w.Open("TC1");
            return w;
        }

        [Fact]
        public void TheLobbyTabIsOffInsideAGame()
        {
            using var w = Tc1();
            Assert.Contains("Canvas/Header/LobbyTab  button(off)", w.Screen());
            w.Do("click LobbyTab");
            Assert.DoesNotContain("== Lobby", w.Screen());
            // Clicking the disabled lobby tab leaves the Game90 screen in place.
            Assert.Contains("== Game90", w.Screen());
        }

        [Fact]
        public void TheGameTabNamesTheGameAndShowsTheFirstHundred()
        {
            using var w = Tc1();
            // After switching to the 300 tab, GameTab brings the 000 panel back and hides the 300
            // panel.
            w.Do("click tab300", "click GameTab");
            Assert.Contains("Canvas/Header/GameTab  button \"TRIPLE CHANCE TIMER\"", w.Screen());
            Assert.Contains("RightPanel/000Pan/", w.Screen());
            Assert.DoesNotContain("RightPanel/300Pan/", w.Screen());
        }

        [Fact]
        public void CloseGameAndExitInsideAGameGoBackToTheLobby()
        {
            using var w = Tc1();
            w.BettingOpen(15);
            // The seconds left in the betting window are read before closing, and they size the
            // sleep further down.
            int left = World.TimeLeft;
            w.Do("click CloseGameButton");
            w.UntilShown("== Lobby");
            Assert.False(World.GC.gameActive);
            Assert.DoesNotContain("Canvas/Header/GameTab", w.Screen());
            // the closed game's board stays beneath the lobby, which takes its clicks
            w.Do("click Canvas/Game90/SingleBetContainer/5");
            Assert.Empty(World.GC.seatBetDict);
            // the server's answer to the reopened game is read only after more seconds than the round had left
            var before = World.Private<System.DateTime>("requesTime");
            // The lobby tile is clicked through Engine directly. The shell is then stepped until
            // the private request time changes, giving up after 20 seconds.
            Engine.Click(GameObject.Find("Canvas/Lobby/Games/TC1"), PointerEventData.InputButton.Left);
            for (var clock = Stopwatch.StartNew(); World.Private<System.DateTime>("requesTime") == before && clock.Elapsed.TotalSeconds < 20; Thread.Sleep(10))
                w.Shell.Step();
            // For example, 12 seconds left gives a sleep of 15 seconds.
            Thread.Sleep((left + 3) * 1000);
            w.Until(() => World.GC.gameActive && !w.Screen().Contains("== Lobby"), 20, "the game again");
            // the game listens once, so the next bet is sent once
            var responses = (System.MulticastDelegate)typeof(Aptitude.SFSConnect).GetField("onExtensionResponse",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Aptitude.SFSConnect.Instance);
            // Only delegates whose target is the controller are counted, so other listeners on the
            // same event do not affect the check.
            Assert.Single(responses.GetInvocationList(), d => d.Target == World.GC);
            w.UntilNextRound();
            w.Do("click ExitButton");
            w.UntilShown("== Lobby");
            // Exit inside a game returns to the lobby without quitting the application.
            Assert.False(Application.isQuitting);
        }

        [Fact]
        public void TheGamesInfoButtonOpensTodaysHistory()
        {
            using var w = Tc1();
            w.BettingOpen().Do("click Canvas/Game90/PlayButtons/InfoBtn");
            // A fresh user has no tickets, so the history shows its empty message.
            w.UntilShown("No data found");
            Assert.Contains("InfoPanel/HistoryTab", w.Screen());
        }

        [Fact]
        public void TheSoundButtonMutesTheEffectsAndTurnsThemBackOn()
        {
            using var w = Tc1();
            var effects = AudioManager.Instance.effectsAudioSource;
            w.Do("click MuteButton");
            // Muting both sets mute and disables the effects source, and the second click undoes
            // both.
            Assert.True(effects.mute);
            Assert.False(effects.enabled);
            w.Do("click MuteButton");
            Assert.False(effects.mute);
            Assert.True(effects.enabled);
        }
    }
}
