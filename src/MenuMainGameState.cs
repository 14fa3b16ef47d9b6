/*
 * Runs the main menu as a game state. Initialize loads the menu sounds and music and stacks the
 * title, press-start, top menu, difficulty, round selection, second player, options and credits
 * layers, and which layers are visible decides the active screen. Update polls all four gamepads
 * each frame and keeps the previous state, so buttons and thumbstick moves act only on the frame
 * they begin, then routes input by whichever layer is visible. Up and down move a cursor or change
 * difficulty, left and right change volume or the round count, A advances one screen and B returns
 * to the top menu. Confirming the final screen loads DojoSceneGameState together with a
 * PleaseWaitGameState.
 */
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace Paper_Rock_Scissors
{
    public class MenuMainGameState : GameState
    {
        private TitleLayer _titleLayer;
        private PressStartLayer _pressStartLayer;
        private TopMenuLayer _topMenu;
        private DifficultyLayer _difficultyLayer;
        private RoundSelectionLayer _roundSelectionLayer;
        private OptionLayer _optionLayer;
        private CreditsLayer _credits;
        private Player2Layer _player2Layer;
        private SoundEffect _menuSelect;
        private SoundEffect _menuScroll;
        private Song _menuMusic;

        /// <summary>
        /// When false, Initialize hides the press-start layer and shows the top menu at once, so
        /// the state opens straight on the menu.
        /// </summary>
        private bool _firstTime = false;

        /// <summary>
        /// Indexed by the PlayerIndex value cast to int, 0 to 3; Update copies current into last
        /// before polling, so each pair of entries compares consecutive frames.
        /// </summary>
        private GamePadState[] lastGamePadState = new GamePadState[4];
        private GamePadState[] currentGamePadState = new GamePadState[4];

        private bool _thumbStickDeadY = true;
        private bool _thumbStickUp = false;
        private bool _thumbStickDown = false;
        private int _thumbStickYNonDeadTime = 0;
        private int _elapsedThumbYTime = 0;

        private bool _thumbStickDeadX = true;
        private bool _thumbStickLeft = false;
        private bool _thumbStickRight = false;
        private int _thumbStickXNonDeadTime = 0;
        private int _elapsedThumbXTime = 0;

        /// <summary>
        /// Number of top menu entries; up and down wrap _menuIndex within 0 to _currentMenuLength -
        /// 1.
        /// </summary>
        private int _currentMenuLength = 4;
        /// <summary>
        /// Top menu cursor: in the A branch of Update, 0 leads to the difficulty and round screens,
        /// 1 to round selection and the second player screen, 2 to options and 3 to credits.
        /// </summary>
        private int _menuIndex = 0;
        /// <summary>
        /// Difficulty cursor in the range 0 to 2, wrapping at both ends; Initialize pushes its
        /// starting value of 1 to the difficulty layer.
        /// </summary>
        private int _difficulty = 1;
        private int _menuScrollRate = 300;
        /// <summary>
        /// Round count, kept between 1 and 101 by the round selection controls.
        /// </summary>
        private int _rounds = 5;
        /// <summary>
        /// Two-player flow flags: the first is set when a pad confirms round selection, the second
        /// when a different pad confirms on the second player screen; B clears both.
        /// </summary>
        private bool _player1selected = false;
        private bool _player2selected = false;
        /// <summary>
        /// Pad indexes for the two players, defaulting to pads 0 and 1 and overwritten by the pad
        /// that presses A.
        /// </summary>
        private int player1 = 0;
        private int player2 = 1;

        public MenuMainGameState(Application application, bool first):base("Start", application)
        {
            _firstTime = first;
        }

        /// <summary>
        /// Initialize the state, load content and instantiate layers
        /// </summary>
        public override void Initialize()
        {
            // Music starts at half volume; the options screen changes it in steps of 0.1.
            MediaPlayer.Volume = 0.5f;
            MediaPlayer.IsRepeating = true;
            _menuSelect = Application.Content.Load<SoundEffect>("Audio\\MenuSelect");
            _menuScroll = Application.Content.Load<SoundEffect>("Audio\\MenuScroll");
            _menuMusic = Application.Content.Load<Song>("Audio\\MenuMusic");

            _titleLayer = new TitleLayer();
            AddLayer(_titleLayer);


            _pressStartLayer = new PressStartLayer();
            AddLayer(_pressStartLayer);

            // On a return visit the press-start screen is skipped, and the top menu is shown below
            // instead.
            if (!_firstTime) _pressStartLayer.IsVisible = false;


            _topMenu = new TopMenuLayer();
            _topMenu.IsVisible = false;
            AddLayer(_topMenu);

            if (!_firstTime) _topMenu.IsVisible = true;

            _difficultyLayer = new DifficultyLayer();
            _difficultyLayer.IsVisible = false;
            AddLayer(_difficultyLayer);

            // Pushes the starting cursor values into the layers so they display the same selection
            // that Update starts from.
            _difficultyLayer.SetCurrentIndex = _difficulty;

            _roundSelectionLayer = new RoundSelectionLayer();
            _roundSelectionLayer.IsVisible = false;
            AddLayer(_roundSelectionLayer);

            _roundSelectionLayer.SetRounds = _rounds;

            _player2Layer = new Player2Layer();
            _player2Layer.IsVisible = false;
            AddLayer(_player2Layer);

            _optionLayer = new OptionLayer();
            _optionLayer.IsVisible = false;
            AddLayer(_optionLayer);

            _credits = new CreditsLayer();
            _credits.IsVisible = false;
            AddLayer(_credits);

            // Music starts only once the state has finished loading; with IsRepeating set above it
            // loops.
            this.LoadingCompleted +=
                (e, k) =>
                {
                    MediaPlayer.Play(_menuMusic);
                };
        }

        /// <summary>
        /// Maps 0 to 3 onto PlayerIndex One to Four; any other value falls back to PlayerIndex.One.
        /// Used to look up the signed-in gamer for a pad index.
        /// </summary>
        public PlayerIndex IntToPlayerIndex(int index)
        {
            if (index == 0)
            {
                return PlayerIndex.One;
            }
            else if (index == 1)
            {
                return PlayerIndex.Two;
            }
            else if (index == 2)
            {
                return PlayerIndex.Three;
            }
            else if (index == 3)
            {
                return PlayerIndex.Four;
            }

            return PlayerIndex.One;
        }

        /// <summary>
        /// Executed each frame until suspended
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // While the system guide is open, input is ignored and the pad states are not
            // refreshed, so the first frame after it closes compares against the states from
            // before it opened.
            if (Guide.IsVisible) return;

            for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++)
            {
                lastGamePadState[(int)p] = currentGamePadState[(int)p];
                currentGamePadState[(int)p] = GamePad.GetState(p);

                // Back on any pad exits the application, whatever screen is showing.
                if (currentGamePadState[(int)p].Buttons.Back == ButtonState.Pressed)
                {
                    Application.Exit();
                }
            }

            // A or Start is tested here without the previous frame, so a held button counts. The A
            // checks below need a released-to-pressed change, so the press that dismisses this
            // screen cannot also pick a menu entry on the next frame.
            if (_pressStartLayer.IsVisible)
            {
                for (int p = 0; p <= 3; p++)
                {
                    if (currentGamePadState[p].Buttons.A == ButtonState.Pressed ||
                        currentGamePadState[p].Buttons.Start == ButtonState.Pressed)
                    {
                        _pressStartLayer.IsVisible = false;
                        _topMenu.IsVisible = true;
                        _menuSelect.Play();
                    }
                }
            }
            else
            {
                for (int p = 0; p <= 3; p++)
                {
                    // Each direction fires on an edge: a D-pad button going from released to
                    // pressed, or the stick crossing 0.5. Holding either gives one step, not one
                    // step per frame.
                    if ((currentGamePadState[p].DPad.Up == ButtonState.Pressed &&
                        lastGamePadState[p].DPad.Up == ButtonState.Released ||
                        currentGamePadState[p].ThumbSticks.Left.Y > 0.5 &&
                        lastGamePadState[p].ThumbSticks.Left.Y < 0.5) &&
                        _topMenu.IsVisible)
                    {
                        _menuIndex--;

                        // Wraps from the first entry to the last: 0 minus 1 becomes 3 with four
                        // entries.
                        if (_menuIndex < 0) _menuIndex = _currentMenuLength - 1;

                        // Moving up from 2 lands on 1, which is forced to 0 in trial mode.
                        if (_menuIndex == 1 && Guide.IsTrialMode)
                            _menuIndex = 0; // skip selecting multiplayer in trial mode

                        _topMenu.SetCurrentIndex = _menuIndex;
                        _thumbStickYNonDeadTime = gameTime.TotalGameTime.Milliseconds;

                        _elapsedThumbYTime = _thumbStickYNonDeadTime;
                        _menuScroll.Play();
                    }

                    if ((currentGamePadState[p].DPad.Down == ButtonState.Pressed &&
                        lastGamePadState[p].DPad.Down == ButtonState.Released ||
                        currentGamePadState[p].ThumbSticks.Left.Y < -0.5 &&
                        lastGamePadState[p].ThumbSticks.Left.Y > -0.5) &&
                        _topMenu.IsVisible)
                    {
                        _menuIndex++;

                        // Wraps past the end: from 3, _menuIndex becomes 4, and since 4 + 1 > 4 it
                        // drops back to 0.
                        if (_menuIndex + 1 > _currentMenuLength) _menuIndex -= _currentMenuLength;

                        // Moving down from 0 lands on 1, which is pushed on to 2 in trial mode.
                        if (_menuIndex == 1 && Guide.IsTrialMode)
                            _menuIndex = 2; // skip selecting multiplayer in trial mode

                        _topMenu.SetCurrentIndex = _menuIndex;
                        _thumbStickYNonDeadTime = gameTime.TotalGameTime.Milliseconds;

                        _elapsedThumbXTime = _thumbStickXNonDeadTime;
                        _menuScroll.Play();
                    }
                }
                for (int p = 0; p <= 3; p++)
                {
                    if ((currentGamePadState[p].DPad.Up == ButtonState.Pressed &&
                        lastGamePadState[p].DPad.Up == ButtonState.Released ||
                        currentGamePadState[p].ThumbSticks.Left.Y > 0.5 &&
                        lastGamePadState[p].ThumbSticks.Left.Y < 0.5) &&
                        _difficultyLayer.IsVisible)
                    {
                        _difficulty--;

                        // Difficulty wraps: up from 0 goes to 2, and down from 2 goes back to 0.
                        if (_difficulty < 0) _difficulty = 2;

                        _difficultyLayer.SetCurrentIndex = _difficulty;
                        _thumbStickYNonDeadTime = gameTime.TotalGameTime.Milliseconds;

                        _elapsedThumbXTime = _thumbStickXNonDeadTime;
                        _menuScroll.Play();
                    }

                    if ((currentGamePadState[p].DPad.Down == ButtonState.Pressed &&
                        lastGamePadState[p].DPad.Down == ButtonState.Released ||
                        currentGamePadState[p].ThumbSticks.Left.Y < -0.5 &&
                        lastGamePadState[p].ThumbSticks.Left.Y > -0.5) &&
                        _difficultyLayer.IsVisible)
                    {
                        _difficulty++;

                        if (_difficulty > 2) _difficulty = 0;

                        _difficultyLayer.SetCurrentIndex = _difficulty;
                        _thumbStickYNonDeadTime = gameTime.TotalGameTime.Milliseconds;

                        _elapsedThumbYTime = _thumbStickYNonDeadTime;
                        _menuScroll.Play();
                    }
                }
                for (int p = 0; p <= 3; p++)
                {
                    // On the options screen, left and right change music volume by 0.1, clamped to
                    // 0 to 1. The scroll sound plays only when no clamping happened: 0.5 goes to
                    // 0.4 with a sound, while at 0 the result -0.1 is reset to 0 silently.
                    if ((currentGamePadState[p].DPad.Left == ButtonState.Pressed &&
                        lastGamePadState[p].DPad.Left == ButtonState.Released ||
                        currentGamePadState[p].ThumbSticks.Left.X < -0.5 &&
                        lastGamePadState[p].ThumbSticks.Left.X > -0.5) &&
                        _optionLayer.IsVisible)
                    {
                        float vol = MediaPlayer.Volume;
                        vol -= 0.1f;

                        if (vol < 0.0f) vol = 0.0f;
                        else _menuScroll.Play();

                        MediaPlayer.Volume = vol;
                    }

                    if ((currentGamePadState[p].DPad.Right == ButtonState.Pressed &&
                        lastGamePadState[p].DPad.Right == ButtonState.Released ||
                        currentGamePadState[p].ThumbSticks.Left.X > 0.5 &&
                        lastGamePadState[p].ThumbSticks.Left.X < 0.5) &&
                        _optionLayer.IsVisible)
                    {
                        float vol = MediaPlayer.Volume;
                        vol += 0.1f;

                        if (vol > 1.0f) vol = 1.0f;
                        else _menuScroll.Play();

                        MediaPlayer.Volume = vol;
                    }
                }
                for (int p = 0; p <= 3; p++)
                {
                    // On the round screen, left or up lowers the count and right or down raises
                    // it.
                    if (_roundSelectionLayer.IsVisible)
                    {
                        if ((currentGamePadState[p].DPad.Left == ButtonState.Pressed &&
                            lastGamePadState[p].DPad.Left == ButtonState.Released ||
                            currentGamePadState[p].ThumbSticks.Left.X < -0.5 &&
                            lastGamePadState[p].ThumbSticks.Left.X > -0.5) ||
                            (currentGamePadState[p].DPad.Up == ButtonState.Pressed &&
                            lastGamePadState[p].DPad.Up == ButtonState.Released ||
                            currentGamePadState[p].ThumbSticks.Left.Y > 0.5 &&
                            lastGamePadState[p].ThumbSticks.Left.Y < 0.5))
                        {
                            _rounds--;

                            // Clamped at 1 without a sound: from 1, a decrease gives 0, which is
                            // reset to 1.
                            if (_rounds < 1) _rounds = 1;
                            else _menuScroll.Play();

                            _roundSelectionLayer.SetRounds = _rounds;
                        }

                        if ((currentGamePadState[p].DPad.Right == ButtonState.Pressed &&
                            lastGamePadState[p].DPad.Right == ButtonState.Released ||
                            currentGamePadState[p].ThumbSticks.Left.X > 0.5 &&
                            lastGamePadState[p].ThumbSticks.Left.X < 0.5) ||
                            (currentGamePadState[p].DPad.Down == ButtonState.Pressed &&
                            lastGamePadState[p].DPad.Down == ButtonState.Released ||
                            currentGamePadState[p].ThumbSticks.Left.Y < -0.5 &&
                            lastGamePadState[p].ThumbSticks.Left.Y > -0.5))
                        {
                            _rounds++;

                            // Upper limit is 101: 101 + 1 gives 102, which is reset to 101 without
                            // a sound.
                            if (_rounds > 101) _rounds = 101;
                            else _menuScroll.Play();

                            _roundSelectionLayer.SetRounds = _rounds;
                        }
                    }
                }
                // Confirm and back are handled per pad inside this loop, so p identifies the pad
                // that pressed.
                for (int p = 0; p <= 3; p++)
                {
                    if (currentGamePadState[p].Buttons.A == ButtonState.Pressed &&
                        lastGamePadState[p].Buttons.A == ButtonState.Released)
                    {
                        // In the one-player flow, the pad that confirms the round count becomes
                        // player1 before the game is loaded below.
                        if (_roundSelectionLayer.IsVisible && _menuIndex == 0)
                        {
                            player1 = p;
                        }
                        // Two-player flow: the first A on round selection records that pad as
                        // player1, and later presses leave it unchanged until B clears the flag.
                        if (_roundSelectionLayer.IsVisible && (_menuIndex == 1))
                        {
                            if (!_player1selected)
                            {
                                _menuSelect.Play();

                                player1 = p;
                                _player1selected = true;
                            }
                        }
                        // The second player must use a different pad from player1; an A from
                        // player1's pad does not set player2.
                        if (_player2Layer.IsVisible && (p != player1))
                        {
                            player2 = p;
                            _player2selected = true;
                        }

                        if (_topMenu.IsVisible)
                        {
                            _menuSelect.Play();
                        }

                        // The checks run in order within one press. Round selection is tested
                        // before difficulty, so a press on the difficulty screen shows round
                        // selection without also starting the game. Trace: top menu, then
                        // difficulty, then round selection, then the game.
                        if (_menuIndex == 0)
                        {
                            if (_roundSelectionLayer.IsVisible)
                            {
                                _menuSelect.Play();

                                // Starts the one-player game with the chosen difficulty, round
                                // count and confirming pad, passing a PleaseWaitGameState
                                // alongside it.
                                Application.LoadGameState(new DojoSceneGameState(Application, _difficulty, false, false, _rounds, player1, 10),
                                    new PleaseWaitGameState("Please Wait", Application));
                            }

                            if (_difficultyLayer.IsVisible)
                            {
                                _menuSelect.Play();

                                _roundSelectionLayer.IsVisible = true;
                                _difficultyLayer.IsVisible = false;
                            }

                            _topMenu.IsVisible = false;

                            // Reached from the top menu: round selection is still hidden here, so
                            // the difficulty screen opens.
                            if (!_roundSelectionLayer.IsVisible)
                                _difficultyLayer.IsVisible = true;
                        }

                        // Trace for entry 1: the first A shows round selection. The second A sets
                        // player1 and _player1selected and switches to the second player screen. A
                        // third A from another pad sets player2 and starts the game. This flow
                        // skips the difficulty screen and passes the current _difficulty.
                        if (_menuIndex == 1)
                        {
                            if (_player2selected)
                            {
                                _menuSelect.Play();

                                Application.LoadGameState(new DojoSceneGameState(Application, _difficulty, true, false, _rounds, player1, player2),
                                    new PleaseWaitGameState("Please Wait", Application));
                            }

                            if (_player1selected)
                            {
                                _roundSelectionLayer.IsVisible = false;
                                _player2Layer.IsVisible = true;
                            }
                            else _roundSelectionLayer.IsVisible = true;

                            _topMenu.IsVisible = false;
                        }

                        if (_menuIndex == 2)
                        {
                            _topMenu.IsVisible = false;

                            _optionLayer.IsVisible = true;
                        }

                        if (_menuIndex == 3)
                        {
                            _topMenu.IsVisible = false;

                            _credits.IsVisible = true;
                        }
                    }

                    // B on any pad closes every sub-screen, shows the top menu and clears both
                    // player selections while keeping _menuIndex. The select sound plays only if
                    // the top menu was not already showing.
                    if (currentGamePadState[p].Buttons.B == ButtonState.Pressed &&
                        lastGamePadState[p].Buttons.B == ButtonState.Released)
                    {
                        if (!_topMenu.IsVisible) _menuSelect.Play();

                        _optionLayer.IsVisible = false;
                        _credits.IsVisible = false;
                        _difficultyLayer.IsVisible = false;
                        _roundSelectionLayer.IsVisible = false;
                        _player2Layer.IsVisible = false;
                        _topMenu.IsVisible = true;
                        _player1selected = false;
                        _player2selected = false;
                    }
                    // In trial mode, X or Y on the top menu opens the marketplace for the gamer
                    // signed in on that pad, if one is signed in and may purchase content.
                    if (Guide.IsTrialMode && _topMenu.IsVisible)
                    {
                        if ((currentGamePadState[p].Buttons.X == ButtonState.Pressed &&
                            lastGamePadState[p].Buttons.X == ButtonState.Released) ||
                            (currentGamePadState[p].Buttons.Y == ButtonState.Pressed &&
                            lastGamePadState[p].Buttons.Y == ButtonState.Released))
                        {
                            SignedInGamer gamer = SignedInGamer.SignedInGamers[IntToPlayerIndex(p)];
                            if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                                Guide.ShowMarketplace(gamer.PlayerIndex);
                        }
                    }
                }
            }
        }
    }
}
