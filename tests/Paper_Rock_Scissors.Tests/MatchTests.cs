/*
 * Plays the real game through GameHost's virtual pads and checks the match rules by reading
 * private fields by name: the AI's win rule and difficulty, one- and two-player rounds, the round
 * timer, the game-over menu, pausing and unplugging. StartMatch walks the menus to the Dojo scene
 * and returns that state. The tests then press buttons and read the scene through Shown, Poses and
 * PanelShown. A failed Assert or a timed-out wait ends the test, and disposing the host exits the
 * game.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static Paper_Rock_Scissors.Tests.GameHost;

namespace Paper_Rock_Scissors.Tests
{
    public class MatchTests
    {
        /// <summary>
        /// Picks are 0 rock, 1 paper, 2 scissors, and the result is 0 for a tie, 1 if player one
        /// wins and 2 if player two does; for example (0, 2, 1) is rock against scissors, won by
        /// player one.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0)]
        [InlineData(1, 1, 0)]
        [InlineData(2, 2, 0)]
        [InlineData(1, 0, 1)]
        [InlineData(2, 1, 1)]
        [InlineData(0, 2, 1)]
        [InlineData(0, 1, 2)]
        [InlineData(1, 2, 2)]
        [InlineData(2, 0, 2)]
        public void WinnerFollowsRockPaperScissors(int player1, int player2, int winner)
        {
            Assert.Equal(winner, new AiPlayer(1).Winner(player1, player2));
        }

        [Fact]
        public void HarderComputerBeatsThePlayerMoreOften()
        {
            // Counts how often, over 3000 rounds where the player cycles rock, paper, scissors,
            // the computer at the given difficulty answers with the pick that beats the player's.
            Func<int, int> wins = difficulty =>
            {
                var ai = new AiPlayer(difficulty);
                int count = 0;
                for (int i = 0; i < 3000; i++)
                {
                    int pick = ai.AiChoice(i % 3);
                    Assert.InRange(pick, 0, 2);
                    // (i + 1) % 3 beats i % 3: paper 1 beats rock 0, scissors 2 beats paper 1, and
                    // rock 0 beats scissors 2 when i % 3 is 2.
                    if (pick == (i + 1) % 3) count++;
                }
                return count;
            };
            int easy = wins(0), medium = wins(1), hard = wins(2);
            // Medium must win about a third of the rounds, 1000 of 3000 give or take 150, while
            // easy and hard must lie more than 200 below and above it.
            Assert.InRange(medium, 850, 1150);
            Assert.True(easy < medium - 200 && hard > medium + 200, $"{easy} {medium} {hard}");
        }

        [Fact]
        public void OnePlayerMatchScoresEachRoundUntilGameOver()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                // StartMatch lowers the round setting to 2, and the loop plays one round per pass
                // until the game-over layer shows.
                object match = StartMatch(host, 2, pad);
                object hud = Get(match, "_hud");
                while (!Visible(match, "_gameOver"))
                {
                    // These are the scores before the round, so the checks below can tell which
                    // side the round gave a point to.
                    int score1 = Get<int>(hud, "p1Score"), score2 = Get<int>(hud, "p2Score");
                    // X picks rock, and in a one-player match player one's indicator shows rock at
                    // once, unlike in PlayRound.
                    host.Press(pad, X);
                    Assert.Equal(0, Shown(match, 0));
                    int computer = -1;
                    host.Hold(pad, A, true);
                    // A stays held while updates run until the round resolves; computer is set on
                    // each read, so it ends with the pick shown when the condition first holds.
                    host.WaitFor(() => !Get<bool>(match, "_playTime") && (computer = Get<int>(match, "_player2Selection")) == Shown(match, 1));
                    host.Hold(pad, A, false);
                    // Rock beats scissors (2), giving player one a point, and loses to paper (1),
                    // giving the computer one; a rock tie adds to neither.
                    Assert.Equal(score1 + (computer == 2 ? 1 : 0), Get<int>(hud, "p1Score"));
                    Assert.Equal(score2 + (computer == 1 ? 1 : 0), Get<int>(hud, "p2Score"));

                    // Rock against rock ties; against scissors player one celebrates and the computer loses.
                    int[] result = computer == 0 ? new[] { 6, 6 } : computer == 2 ? new[] { 4, 5 } : new[] { 5, 4 };
                    var celebration = Stopwatch.StartNew();
                    // Waits while both avatars keep the result poses; when the poses change, or
                    // the next round or game over begins, the stopwatch shows how long the
                    // celebration lasted.
                    host.WaitFor(() => Visible(match, "_gameOver") || Get<bool>(match, "_playTime") || !result.SequenceEqual(Poses(match)));
                    // The deciding round leads to game over, so its celebration is not checked.
                    if (Visible(match, "_gameOver")) break;
                    // More than 2.5 seconds must pass before both avatars stand again and both
                    // indicators clear to none.
                    Assert.True(celebration.Elapsed.TotalSeconds > 2.5);
                    Assert.Equal(new[] { 3, 3 }, Poses(match));
                    Assert.Equal(3, Shown(match, 0));
                    Assert.Equal(3, Shown(match, 1));
                }
                // With two to win, player one has won exactly when the final HUD score is 2.
                Assert.Equal(Get<int>(hud, "p1Score") == 2 ? "You Win" : "You Lose", Get(Get(match, "_gameOver"), "Title"));
            }
        }

        [Fact]
        public void RoundTimeOutPicksForThePlayerAndResolves()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object match = StartMatch(host, 5, pad);
                var round = Stopwatch.StartNew();
                // No input is given, so the round ends only by its timer, which must take more
                // than 20 seconds; the wait allows 30.
                host.WaitFor(() => !Get<bool>(match, "_playTime"), 30);
                Assert.True(round.Elapsed.TotalSeconds > 20);
                // The game picked a valid choice for player one, and the multiplayer HUD timer
                // shows 0.
                Assert.InRange(Get<int>(match, "_player1Selection"), 0, 2);
                Assert.Equal(0, Get<int>(Get(match, "_hudMulti"), "_timeInt"));
            }
        }

        [Fact]
        public void TwoPlayerMatchShowsPicksOnlyWhenResolvedAndNamesTheWinner()
        {
            TwoPlayers((host, first, second) =>
            {
                // With one round to win, a single round of rock against scissors ends the match in
                // player one's favour.
                object match = StartMatch(host, 1, first, second);
                PlayRound(host, match, first, second);
                host.WaitFor(() => Visible(match, "_gameOver"));
                Assert.Equal("Player 1 Wins", Get(Get(match, "_gameOver"), "Title"));
            });
        }

        [Fact]
        public void GameOverRematchResetsScoresAndMainMenuLeaves()
        {
            TwoPlayers((host, first, second) =>
            {
                object match = StartMatch(host, 1, first, second);
                PlayRound(host, match, first, second);
                host.WaitFor(() => Visible(match, "_gameOver"));
                // Either player moves the game-over menu: player one moves down to entry 1 and
                // player two moves back up, where A starts a rematch with both scores at zero.
                host.Press(first, Down);
                Assert.Equal(1, Get<int>(match, "_gameOverIndex"));
                host.Press(second, Up);
                host.Press(second, A);
                Assert.False(Visible(match, "_gameOver"));
                Assert.Equal(0, Get<int>(match, "_player1Score"));
                Assert.Equal(0, Get<int>(Get(match, "_hud"), "p1Score"));

                // The rematch plays a fresh round once play time is back.
                host.WaitFor(() => Get<bool>(match, "_playTime"));
                PlayRound(host, match, first, second);
                host.WaitFor(() => Visible(match, "_gameOver"));
                // Here Up then A leaves for the main menu, which must show its top menu.
                host.Press(first, Up);
                host.Press(first, A);
                host.WaitFor(() => Get(host.Game, "_gameState") is MenuMainGameState);
                Assert.True(Visible(host.State, "_topMenu"));
            });
        }

        [Fact]
        public void PauseChangesTheVolumeResumesAndReturnsToTheMenu()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object match = StartMatch(host, 5, pad);
                host.Press(pad, Start);
                // Start pauses the match: the pause layer and the scene's pause panel show and the
                // HUD hides, and the round timer is noted to check that it stands still.
                Assert.True(Visible(match, "_pause"));
                Assert.True(PanelShown(match));
                Assert.False(Visible(match, "_hud"));
                int roundTime = Get<int>(match, "_roundTimer");

                host.Press(pad, Down);
                Assert.Equal(1, Get<int>(match, "_pauseIndex"));
                // Down from entry 1 wraps to entry 0, where Right sets MediaPlayer.Volume to 0.6,
                // checked to three decimals.
                host.Press(pad, Down);
                Assert.Equal(0, Get<int>(match, "_pauseIndex"));
                host.Press(pad, Right);
                Assert.Equal(0.6f, MediaPlayer.Volume, 3);
                Assert.Equal(roundTime, Get<int>(match, "_roundTimer"));

                // B closes the pause (here pressed on entry 1), and play time resumes.
                host.Press(pad, Down);
                host.Press(pad, B);
                Assert.False(Visible(match, "_pause"));
                Assert.False(PanelShown(match));
                Assert.True(Get<bool>(match, "_playTime"));

                host.Press(pad, Start);
                // Reopening starts again at entry 0, though the menu was left on 1; Up then A
                // returns to the main menu with its top menu shown rather than the press-start
                // layer.
                Assert.Equal(0, Get<int>(Get(match, "_pause"), "_currentIndex"));
                host.Press(pad, Up);
                host.Press(pad, A);
                host.WaitFor(() => Get(host.Game, "_gameState") is MenuMainGameState);
                object menu = host.State;
                Assert.True(Visible(menu, "_topMenu"));
                Assert.False(Visible(menu, "_pressStartLayer"));
            }
        }

        [Fact]
        public void PullingOutThePadPausesTheMatch()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object match = StartMatch(host, 5, pad);
                // Unplugging the only pad mid-round opens the pause layer and panel without any
                // button press.
                host.Unplug(pad);
                Assert.True(Visible(match, "_pause"));
                Assert.True(PanelShown(match));
            }
        }

        /// <summary>From the press-start screen to a match: one pad plays the computer, two play each other.</summary>
        static object StartMatch(GameHost host, int rounds, params int[] pads)
        {
            // Start leaves the press-start screen; the two-player path moves down one menu entry
            // where the one-player path presses A, and both then press A.
            host.Press(pads[0], Start);
            if (pads.Length == 2) host.Press(pads[0], Down);
            else host.Press(pads[0], A);
            host.Press(pads[0], A);
            // The round count starts at 5 and each Left lowers it by one: 2 rounds take 3 presses,
            // and 5 rounds take none.
            host.Press(pads[0], Left, 5 - rounds);
            host.Press(pads[0], A);
            // The second pad presses A to join before the Dojo scene state is awaited and
            // returned.
            if (pads.Length == 2) host.Press(pads[1], A);
            host.WaitFor(() => Get(host.Game, "_gameState") is DojoSceneGameState);
            return host.State;
        }

        /// <summary>Player one picks rock and player two scissors; neither pick shows until both confirm.</summary>
        static void PlayRound(GameHost host, object match, int first, int second)
        {
            // X picks rock and B picks scissors; after player one confirms with A, both indicators
            // still show 3, none.
            host.Press(first, X);
            host.Press(second, B);
            host.Press(first, A);
            Assert.Equal(3, Shown(match, 0));
            Assert.Equal(3, Shown(match, 1));
            // Player two's A stays held until the round resolves with rock (0) and scissors (2)
            // shown.
            host.Hold(second, A, true);
            host.WaitFor(() => !Get<bool>(match, "_playTime") && Shown(match, 0) == 0 && Shown(match, 1) == 2);
            host.Hold(second, A, false);
        }

        /// <summary>The texture index a player's indicator shows: 0 rock, 1 paper, 2 scissors, 3 none.</summary>
        static int Shown(object match, int player)
        {
            // Looks up the player's indicator in the scene, then finds which of its textures its
            // shader draws; Array.IndexOf gives -1 if it draws none of them.
            object indicator = ((Array)Get(Get(match, "_dogo"), "_indicators")).GetValue(player);
            return Array.IndexOf((Array)Get(indicator, "_texture"), Get(Get(indicator, "_shader"), "Texture"));
        }

        /// <summary>The animation each avatar plays: 0..2 a pick, 3 standing, 4 celebrating, 5 losing, 6 a tie.</summary>
        static int[] Poses(object match) => (int[])Get(Get(match, "_dogo"), "_current");

        /// <summary>
        /// This is the pause panel in the Dojo scene, separate from the pause layer checked through
        /// Visible.
        /// </summary>
        static bool PanelShown(object match) => Get<bool>(Get(Get(match, "_dogo"), "_pausePanel"), "Visible");
    }
}
