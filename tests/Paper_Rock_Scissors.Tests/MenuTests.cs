/*
 * Drives the menu screen through GameHost by pressing pad buttons and moving sticks, then checks
 * each step by reading private fields and layer visibility by name. Each test plugs in a pad,
 * keeps the menu object from State and asserts against that object after input, so later checks
 * see the same instance even as layers change. The tests cover the press-start screen, top-menu
 * navigation, music volume, credits, one- and two-player match setup and the trial path. Match
 * setup ends by waiting until the game's _gameState holds the dojo scene, then checks the values
 * the menu handed to it.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static Paper_Rock_Scissors.Tests.GameHost;

namespace Paper_Rock_Scissors.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartShowsPressStartAndBackExits()
        {
            using (var host = new GameHost())
            {
                // Plug returns the pad index that every later Press, Hold and Stick call targets.
                int pad = host.Plug();
                object menu = host.State;
                // A fresh menu has _firstTime set and shows only the press-start layer; the top
                // menu appears after Start.
                Assert.True(Get<bool>(menu, "_firstTime"));
                Assert.True(Visible(menu, "_pressStartLayer"));
                Assert.False(Visible(menu, "_topMenu"));

                // Holding Back on the press-start screen ends the game, and the test then waits
                // for that end.
                host.Hold(pad, Back, true);
                host.WaitEnded();
            }
        }

        [Fact]
        public void TopMenuMovesAndWrapsSkippingTwoPlayerInTrial()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object menu = host.State;
                host.Press(pad, Start);
                Assert.False(Visible(menu, "_pressStartLayer"));
                Assert.True(Visible(menu, "_topMenu"));

                // The index is read through a lambda so each assertion sees the value after the
                // latest press.
                Func<int> index = () => Get<int>(menu, "_menuIndex");
                // With one pad, Down goes from 0 straight to 2 and skips 1, which the two-pad test
                // does reach. Trace: Down 0→2, two Downs 2→3→0 wrapping, Up 0→3, two Ups 3→2→0.
                host.Press(pad, Down);
                Assert.Equal(2, index());
                host.Press(pad, Down, 2);
                Assert.Equal(0, index());
                host.Press(pad, Up);
                Assert.Equal(3, index());
                host.Press(pad, Up, 2);
                Assert.Equal(0, index());
                // The top menu's own _currentIndex stays 0 while _menuIndex moves.
                Assert.Equal(0, Get<int>(Get(menu, "_topMenu"), "_currentIndex"));

                // Full deflection moves like Down (0→2). The stick is centred before the opposite
                // deflection, which brings the index back to 0.
                host.Stick(pad, 1, short.MaxValue);
                Assert.Equal(2, index());
                host.Stick(pad, 1, 0);
                host.Stick(pad, 1, short.MinValue);
                Assert.Equal(0, index());
            }
        }

        [Fact]
        public void OptionsChangeTheMusicVolumeWithinBounds()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object menu = host.State;
                host.Press(pad, Start);
                // Down from 0 lands on 2, and A there opens the options layer.
                host.Press(pad, Down);
                host.Press(pad, A);
                Assert.True(Visible(menu, "_optionLayer"));
                Assert.False(Visible(menu, "_topMenu"));

                // The expected volumes fit steps of 0.1 from 0.5. One Right gives 0.6, four of the
                // next five reach 1 and the fifth checks the upper clamp. Ten Lefts then reach 0
                // and the eleventh checks the lower bound. Volumes are compared to three decimal
                // places.
                host.Press(pad, Right);
                Assert.Equal(0.6f, MediaPlayer.Volume, 3);
                host.Press(pad, Right, 5);
                Assert.Equal(1f, MediaPlayer.Volume, 3);
                host.Press(pad, Left, 11);
                Assert.Equal(0f, MediaPlayer.Volume, 3);

                // B leaves options and brings the top menu back.
                host.Press(pad, B);
                Assert.False(Visible(menu, "_optionLayer"));
                Assert.True(Visible(menu, "_topMenu"));
            }
        }

        [Fact]
        public void CreditsShowAndBReturns()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object menu = host.State;
                host.Press(pad, Start);
                // Up from 0 wraps to 3, which A opens as credits.
                host.Press(pad, Up);
                host.Press(pad, A);
                Assert.True(Visible(menu, "_credits"));
                Assert.False(Visible(menu, "_topMenu"));

                host.Press(pad, B);
                Assert.False(Visible(menu, "_credits"));
                Assert.True(Visible(menu, "_topMenu"));
            }
        }

        [Fact]
        public void OnePlayerSetupLoadsTheMatchBehindPleaseWait()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object menu = host.State;
                host.Press(pad, Start);
                // A on entry 0 opens difficulty selection, the one-player path.
                host.Press(pad, A);
                Assert.True(Visible(menu, "_difficultyLayer"));
                Func<int> difficulty = () => Get<int>(menu, "_difficulty");
                // Down raises the difficulty with wrapping over 0 to 2. Two Ups land on 2, Down
                // wraps 2→0, and the next two Downs go 0→1→2, the difficulty the AI player later
                // gets.
                host.Press(pad, Up, 2);
                Assert.Equal(2, difficulty());
                host.Press(pad, Down);
                Assert.Equal(0, difficulty());
                host.Press(pad, Down, 2);

                host.Press(pad, A);
                Assert.True(Visible(menu, "_roundSelectionLayer"));
                Assert.False(Visible(menu, "_difficultyLayer"));
                Func<int> rounds = () => Get<int>(menu, "_rounds");
                // Rounds stop at 1 going down, and 101 Rights end at 101. Then 98 Ups leave 101 −
                // 98 = 3, the rounds the match receives.
                host.Press(pad, Left, 5);
                Assert.Equal(1, rounds());
                host.Press(pad, Right, 101);
                Assert.Equal(101, rounds());
                host.Press(pad, Up, 98);

                host.Press(pad, A);
                // Confirming swaps in the please-wait state at once, and the dojo scene replaces
                // it later. The test therefore waits on the game's _gameState field before reading
                // the match.
                Assert.IsType<PleaseWaitGameState>(host.State);
                host.WaitFor(() => Get(host.Game, "_gameState") is DojoSceneGameState);
                object match = host.State;
                Assert.Equal(3, Get<int>(match, "_rounds"));
                Assert.True(Get<bool>(match, "_singleplayer"));
                Assert.Equal(2, Get<int>(Get(match, "_aiPlayer"), "_difficulty"));
            }
        }

        [Fact]
        public void TwoPlayerSetupTakesPlayerTwoFromAnotherPad()
        {
            TwoPlayers((host, first, second) =>
            {
                object menu = host.State;
                host.Press(first, Start);
                // With a second pad, Down from 0 reaches entry 1, and A opens it as round
                // selection with no difficulty step.
                host.Press(first, Down);
                Assert.Equal(1, Get<int>(menu, "_menuIndex"));
                host.Press(first, A);
                Assert.True(Visible(menu, "_roundSelectionLayer"));

                // A on the second pad shows the player-two layer. A further A there keeps the
                // layer up and does not start the match, which waits for the first pad.
                host.Press(second, A);
                Assert.True(Visible(menu, "_player2Layer"));
                host.Press(second, A);
                Assert.True(Visible(menu, "_player2Layer"));
                Assert.IsType<MenuMainGameState>(host.State);

                host.Press(first, A);
                host.WaitFor(() => Get(host.Game, "_gameState") is DojoSceneGameState);
                object match = host.State;
                Assert.True(Get<bool>(match, "_twoplayer"));
                // The pad that joined second becomes _player1Index, and the first pad becomes
                // _player2Index.
                Assert.Equal(second, Get<int>(match, "_player1Index"));
                Assert.Equal(first, Get<int>(match, "_player2Index"));
            });
        }

        [Fact]
        public void TrialMarketplaceSellsNothingWithNobodySignedIn()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object menu = host.State;
                host.Press(pad, Start);
                // After X then Y the guide reports trial mode, the same menu object is still
                // current and the top menu stays visible.
                host.Press(pad, X);
                host.Press(pad, Y);
                Assert.True(Guide.IsTrialMode);
                Assert.Same(menu, host.State);
                Assert.True(Visible(menu, "_topMenu"));
            }
        }
    }
}
