/*
 * Runs one match of the rock–paper–scissors dojo scene: it builds the scene, HUD, pause and
 * game-over layers, then drives each round from Update. Every frame Update reads all four
 * gamepads, advances a round timer or a celebration timer, and either takes each player's choice
 * or picks one at random when time runs out. Once both sides have confirmed, the round is scored
 * through the AI player's Winner method and the scene celebrates for three seconds before
 * nextRound re-arms the next round. The match ends when either score reaches the round count
 * chosen in the menu; the game-over layer then offers a rematch or a return to the main menu. A
 * paused state freezes the timers, hides the HUD and lets the music volume be changed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Indiefreaks.Xna;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Camera;
using Indiefreaks.Xna.Core;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Game state for the match itself; Initialize must run before Update because Update uses the
    /// layers, sounds and camera that Initialize creates.
    /// </summary>
    public class DojoSceneGameState : GameState
    {
        // Screen layer reference.
        DojoSceneLayer _dogo;

        // Screen layer reference.
        PauseLayer _pause;

        // Screen layer reference.
        GameOverLayer _gameOver;

        // Screen layer reference.
        Hud _hud;

        // Screen layer reference.
        HudSingle _hudSingle;

        // Screen layer reference.
        HudMulti _hudMulti;

        // Pause time.
        GameTime _pauseTime;

        // Target camera with target 
        TargetCamera3D _camera;

        // Menu effects
        SoundEffect _menuSelect;
        SoundEffect _menuScroll;
        SoundEffect _choose;

        // Confirm effects
        SoundEffect _confirm;
        SoundEffect _success;
        SoundEffect _fail;

        // Game over effects.
        SoundEffect _lose;
        SoundEffectInstance _loseInstance;
        SoundEffect _win;
        SoundEffectInstance _winInstance;

        // Timer effects.
        SoundEffect _tie;
        SoundEffect _timer;

        // Pause index.
        int _pauseIndex = 0;

        // GameOver index.
        int _gameOverIndex = 0;

        // Music volume.
        float volume = 0.5f;

        // Flag for controlling menu effect for thumbstick.
        bool _thumbStickDeadY = true;

        // Flag for controlling menu effect for thumbstick.
        bool _thumbStickUp = false;

        // Flag for controlling menu effect for thumbstick.
        bool _thumbStickDown = false;

        // Timer for controlling menu effect for thumbstick.
        int _thumbStickYNonDeadTime = 0;

        // Timer for controlling menu effect for thumbstick.
        int _elapsedThumbYTime = 0;

        // Flag for controlling menu effect for thumbstick.
        bool _thumbStickDeadX = true;

        // Flag for controlling menu effect for thumbstick.
        bool _thumbStickLeft = false;

        // Flag for controlling menu effect for thumbstick.
        bool _thumbStickRight = false;

        // Timer for controlling menu effect for thumbstick.
        int _thumbStickXNonDeadTime = 0;

        // Timer for controlling menu effect for thumbstick.
        int _elapsedThumbXTime = 0;

        // Scrolling rate.
        int _menuScrollRate = 300;

        /// <summary>
        /// One entry per PlayerIndex (One to Four), refreshed at the top of each Update; a button
        /// counts as pressed only when it is down in current and up in last, so holding a button
        /// fires once.
        /// </summary>
        GamePadState[] lastGamePadState = new GamePadState[4];
        GamePadState[] currentGamePadState = new GamePadState[4];

        // Controller selections.
        int _player1Selection = 1; // Default 2.
        int _player2Selection = 2; // Default 3.

        // Score Tracker.
        int _player1Score = 0;
        int _player2Score = 0;

        // Choices made flag.
        bool _player1ChoiceMade = false;
        bool _player2ChoiceMade = false;

        // Flag for actual game play.
        bool _playTime = true;

        // Confirm flags.
        bool _confirm1Flag = false;
        bool _confirm2Flag = false;

        // Game Types.
        bool _singleplayer = false;
        bool _twoplayer = false;
        bool _online = false;

        // Flag for match over.
        bool _matchOver = false;

        // Constans for timers.
        private const int CELERBRATETIMER = 3;
        /// <summary>
        /// Both timer constants are in seconds; Update multiplies them by 1000 to compare against
        /// the millisecond counters _roundTimer and _celerbrationTimer.
        /// </summary>
        private const int ROUNDTIME = 21;

        // Provides random instance.
        private static Random _randomClass = new Random();

        // Round tracker.
        int _rounds = 5;

        // Round timer.
        int _roundTimer = 0;

        // Celebration timer.
        int _celerbrationTimer = 0;

        // Timer flags.
        bool _timer1Time = false;
        bool _timer2Time = false;
        bool _timer3Time = false;

        // Stand character index.
        int _player1Index = 0;
        /// <summary>
        /// These indices are passed to the scene, HUD and game-over layers and also index the
        /// four-entry gamepad arrays, so they must stay within 0–3.
        /// </summary>
        int _player2Index = 1;

        // Ai player.
        AiPlayer _aiPlayer;

        /// <summary>
        /// Sets the match type from the two menu flags and keeps the AI difficulty, round count and
        /// stand indices for Initialize. Exactly one of _singleplayer, _twoplayer and _online ends
        /// up true; asking for both two-player and online falls back to single player.
        /// </summary>
        public DojoSceneGameState(Application application, int difficulty, bool twoplayer, bool online, int rounds, int player1Index, int player2Index)
            : base("Dojo", application, 1280, 720, DetailPreference.High, DetailPreference.High)
        {
            // Create a new instance of the Ai player and pass selected difficulty.
            _aiPlayer = new AiPlayer(difficulty);

            // Set the round from menu.
            _rounds = rounds;

            // Single player game
            if (!twoplayer && !online)
            {
                _singleplayer = true;
                _twoplayer = false;
                _online = false;
            }

            // Multi player game
            if (twoplayer && !online)
            {
                _singleplayer = false;
                _twoplayer = true;
                _online = false;
            }

            // Online game
            if (!twoplayer && online)
            {
                _singleplayer = false;
                _twoplayer = false;
                _online = true;
            }

            // Both selected: fall back to single player game.
            if (twoplayer && online)
            {
                _singleplayer = true;
                _twoplayer = false;
                _online = false;
            }

            // Set the character stand this state will use.
            _player1Index = player1Index;
            _player2Index = player2Index;
        }

        public override void Initialize()
        {
            // Starts from the media player's current volume so the pause menu's volume control
            // adjusts the level already in use.
            volume = MediaPlayer.Volume;

            // Fade into the scene
            Application.FadeIn(Color.Black, 1);

            #region Load sound effects
            _menuSelect = Application.Content.Load<SoundEffect>("Audio\\MenuSelect");
            _menuScroll = Application.Content.Load<SoundEffect>("Audio\\MenuScroll");
            _choose = Application.Content.Load<SoundEffect>("Audio\\choose");
            _confirm = Application.Content.Load<SoundEffect>("Audio\\confirm");
            _timer = Application.Content.Load<SoundEffect>("Audio\\timer");
            _success = Application.Content.Load<SoundEffect>("Audio\\success");
            _fail = Application.Content.Load<SoundEffect>("Audio\\fail");
            _win = Application.Content.Load<SoundEffect>("Audio\\win");
            _lose = Application.Content.Load<SoundEffect>("Audio\\lose");
            _tie = Application.Content.Load<SoundEffect>("Audio\\tie");
            #endregion

            // There is no need for me to create a new camera but I have because I do not want to change the camera of another state.
            var camera = new TargetCamera3D(Application.GraphicsDevice.Viewport.AspectRatio, MathHelper.ToRadians(65.0f), 0.1f, 5000.0f);
            // Camera sits 15 units along X from its target and a little higher, looking back along
            // the negative X axis at roughly head height.
            camera.Position = new Vector3(415.0f, 92.0f, 715.0f);
            camera.TargetPosition = new Vector3(400.0f, 88.0f, 715.0f);
            this._camera = camera;
            // Submitting the camera to the SunBurn camera manager makes it the one the scene is
            // rendered through, without touching the camera another state owns.
            SunBurn.GetManager<CameraManager>(true).Submit(_camera);

            // The layers receive both original stand indices. Only afterwards does single player
            // copy player 1's index into _player2Index, so from then on every "player 2" gamepad
            // read polls player 1's controller.
            _dogo = new DojoSceneLayer(_player1Index, _player2Index);
            _hud = new Hud(_player1Index, _player2Index);
            _hudSingle = new HudSingle();
            _hudMulti = new HudMulti();
            _pause = new PauseLayer();
            _pause.IsVisible = false;
            _gameOver = new GameOverLayer(_player1Index, _player2Index);
            _gameOver.IsVisible = false;

            // No need to create a new character for PvE game state.
            if (_singleplayer) { _player2Index = _player1Index; }

            AddLayer(_dogo);
            AddLayer(_hud);
            AddLayer(_hudSingle);
            AddLayer(_hudMulti);
            AddLayer(_pause);
            AddLayer(_gameOver);
        }

        protected override void OnLoadingCompleted()
        {
            base.OnLoadingCompleted();
        }

        /// <summary>
        /// Restarts the match after a game over: it zeroes both scores and pushes them to the HUD,
        /// then clears _matchOver so a later game over can play its sound again. It resets both
        /// timers, stops any win or lose sound still playing, and resumes music that Update paused
        /// while the game-over layer was shown.
        /// </summary>
        public void rematch()
        {
            // Reset scores.
            _player1Score = 0;
            _player2Score = 0;
            _hud.p1Score = _player1Score;
            _hud.p2Score = _player2Score;

            // Reset game.
            _dogo.Unpause();
            _hud.IsVisible = true;
            _hudSingle.IsVisible = true;
            _hudMulti.IsVisible = true;
            _matchOver = false;
            _roundTimer = 0;
            _celerbrationTimer = 0;
            if (_winInstance != null) { _winInstance.Stop(); }
            if (_loseInstance != null) { _loseInstance.Stop(); }
            MediaPlayer.Resume();
        }

        /// <summary>
        /// Prepares the next round once the celebration has finished. Clearing the confirm flags
        /// lets input be taken again, and timeAlarms(false) re-arms the three countdown beeps.
        /// </summary>
        public void nextRound()
        {
            // Reset timers.
            _roundTimer = 0;
            _celerbrationTimer = 0;

            // Reset avatar choices.
            _dogo.Player1Choice(3); // Three is the last index of animations which is the NONE selection.
            _dogo.Player2Choice(3);

            // Reset choices and controller set flags.
            _player1ChoiceMade = false;
            _player2ChoiceMade = false;
            timeAlarms(false);
            _confirm1Flag = false;
            _confirm2Flag = false;
        }

        /// <summary>
        /// Sets all three countdown-alarm flags at once; true marks them as already fired so no
        /// beep plays, false re-arms them for a new round.
        /// </summary>
        public void timeAlarms(bool value)
        {
            _timer1Time = value;
            _timer2Time = value;
            _timer3Time = value;
        }

        /// <summary>
        /// Drives one frame. It shows the HUD, reads the gamepads and advances whichever timer the
        /// phase calls for. Then it handles the celebration end and the round timeout, checks
        /// whether the match is over, and pauses on controller loss. Input for play, volume, pause
        /// and game over is handled only while the needed controllers are connected.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Show the HUD
            _hud.IsVisible = true;
            _hudSingle.IsVisible = true;
            _hudMulti.IsVisible = true;
            _dogo.HideIndicators(true);

            #region Message box logic

            // While the game-over box is up, indicators are shown again and music stays paused
            // until rematch resumes it.
            if (_gameOver.IsVisible)
            {
                _dogo.HideIndicators(false);
                MediaPlayer.Pause();
            }

            #endregion

            #region Save current state of input for beginning of loop

            // Shifts last frame's state into lastGamePadState before polling, which is what makes
            // the pressed-now/released-before edge checks below work.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; ++i)
            {
                lastGamePadState[(int)i] = currentGamePadState[(int)i];
                currentGamePadState[(int)i] = GamePad.GetState(i);
            }

            #endregion

            // Set when the pause menu is closed this frame, so the same Start press is not read
            // again further down as a request to reopen it.
            bool flag = false;

            // This is needed to allow for pause being off and penalty timer going back up.
            if (_pause.IsVisible)
            {
                // Replaces the frame time with the snapshot taken when pausing, so base.Update
                // receives the pause moment instead of fresh time.
                gameTime = _pauseTime;
                _dogo.Hide();
            }

            // Only one counter advances at a time: the round timer during play, the celebration
            // timer after a round is scored. Neither advances while paused or during game over.
            if (!_pause.IsVisible && !_gameOver.IsVisible)
            {
                if (_playTime)
                    _roundTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (!_playTime)
                    _celerbrationTimer += gameTime.ElapsedGameTime.Milliseconds;
            }

            if (!_pause.IsVisible) { _dogo.Animate(gameTime); }

            // Celerbration portion.
            int currentCelerbrationTimer = (int)(CELERBRATETIMER * 1000) - _celerbrationTimer;
            // Three seconds after a round is scored (3000 − elapsed drops below 0), play resumes.
            // The avatars are reset, nextRound clears the round state and a beep marks the new
            // round; _playTime guards this so it runs once.
            if (currentCelerbrationTimer < 0 )
            {
                if (!_playTime) { _playTime = true; _dogo.RestestAvatars(); nextRound(); _timer.Play(0.3f, -0.6f, 0.0f);}
                
            }

            // Play time round timer.
            int currentRoundTimer = (int)(ROUNDTIME * 1000) - _roundTimer;
            // The HUD shows whole seconds left by integer division: 20999 ms left shows 20, 999 ms
            // shows 0.
            if (currentRoundTimer > -1) { _hudMulti.SetTime = currentRoundTimer / 1000; }
            else 
            { 
                _hudMulti.SetTime = 0;
                // On timeout each side not yet confirmed is confirmed automatically, and a side
                // that never pressed a choice gets a random 0, 1 or 2. A choice already pressed is
                // kept.
                if (!_confirm1Flag && _playTime)
                {
                    if (!_player1ChoiceMade)
                        _player1Selection = _randomClass.Next(0, 3);
                    _confirm1Flag = true;
                }

                if (!_confirm2Flag && _playTime)
                {
                    if (!_player2ChoiceMade)
                        _player2Selection = _randomClass.Next(0, 3);
                    _confirm2Flag = true;
                }
                
            }

            // Timer alarms.
            if (!_timer1Time && currentRoundTimer < 3200) { _timer1Time = true; _timer.Play(0.3f, -0.6f, 0.0f); }
            // Each countdown beep fires once per round as remaining time falls below 3200, 2200
            // and 1200 ms, about three, two and one seconds before the timeout.
            if (!_timer2Time && currentRoundTimer < 2200) { _timer2Time = true; _timer.Play(0.3f, -0.6f, 0.0f); }
            if (!_timer3Time && currentRoundTimer < 1200) { _timer3Time = true; _timer.Play(0.3f, -0.6f, 0.0f); }
            
            // Update camera.
            base.Update(gameTime);

            #region Game end checker
            // The match ends when either score equals _rounds. Because the scores stay there, this
            // block runs every frame until rematch resets them.
            if (_player1Score == _rounds || _player2Score == _rounds)
            {

                #region What the winner message box should say
                // _matchOver makes the result sound play only once instead of on every frame of
                // the game-over phase. In single player, index 1 marks a win for the human and 0 a
                // loss.
                if (_singleplayer && !_matchOver)
                {
                    if (_player1Score > _player2Score)
                    {
                        _gameOver.SetWinIndex = 1;
                        _winInstance = _win.CreateInstance();
                        _winInstance.Volume = 0.5f * MediaPlayer.Volume;
                        _winInstance.Play();
                        _matchOver = true;
                    }

                    else
                    {
                        _gameOver.SetWinIndex = 0;
                        _loseInstance = _lose.CreateInstance();
                        _loseInstance.Volume = 0.7f * MediaPlayer.Volume;
                        _loseInstance.Play();
                        _matchOver = true;
                    }
                }
                
                // In two-player, index 2 marks player 1 as winner and 3 player 2, and the win
                // sound plays either way.
                if (_twoplayer && !_matchOver) 
                {
                    if (_player1Score > _player2Score)
                        _gameOver.SetWinIndex = 2;
                    else
                        _gameOver.SetWinIndex = 3;

                    _winInstance = _win.CreateInstance();
                    _winInstance.Volume = 0.5f * MediaPlayer.Volume;
                    _winInstance.Play();
                    _matchOver = true;
                }
                #endregion

                // Display message box.
                _gameOver.IsVisible = true;
            }
            #endregion

            #region Keeps game paused until controller one is plugged back in.
            // Single player pauses only on player 1's controller. The check is skipped while the
            // system guide is open. _pauseTime is captured only on the first frame of the pause so
            // the frozen time stays fixed.
            if (!currentGamePadState[_player1Index].IsConnected && _singleplayer && !Guide.IsVisible)
            {
                _hud.IsVisible = false;
                _hudSingle.IsVisible = false;
                _hudMulti.IsVisible = false;
                _dogo.Pause();
                if (!_pause.IsVisible)
                    _pauseTime = gameTime;
                _pause.IsVisible = true;
            }
            #endregion

            #region Keeps game paused until both controllers are plugged back in.
            else if (_twoplayer && (!currentGamePadState[_player1Index].IsConnected || !currentGamePadState[_player2Index].IsConnected) && !Guide.IsVisible)
            {
                _hud.IsVisible = false;
                _hudSingle.IsVisible = false;
                _hudMulti.IsVisible = false;
                _dogo.Pause();
                if (!_pause.IsVisible)
                    _pauseTime = gameTime;
                _pause.IsVisible = true;
            }
            #endregion

            else
            {

                #region If the game is not paused or in gameover mode run this.
                // Round input is read only during play. After a round is scored, _playTime is
                // false until the celebration ends, so presses in that window are ignored.
                if (!_gameOver.IsVisible && !_pause.IsVisible && _playTime)
                {
                    #region Two player game mode.
                    // Both players choose with X, Y or B (0, 1, 2) and confirm with A. Sound pan
                    // −1 puts player 1's sounds on the left and +1 puts player 2's on the right.
                    if (_twoplayer)
                    {
                        #region Player choices and confirmations.
                        // A choice can be changed any number of times before confirming; the last
                        // press before A wins.
                        if (currentGamePadState[_player1Index].Buttons.X == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.X == ButtonState.Released)
                        { _player1Selection = 0; _choose.Play(0.5f, 0.0f, -1.0f); _player1ChoiceMade = true; }

                        if (currentGamePadState[_player1Index].Buttons.Y == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.Y == ButtonState.Released)
                        { _player1Selection = 1; _choose.Play(0.5f, 0.0f, -1.0f); _player1ChoiceMade = true; }

                        if (currentGamePadState[_player1Index].Buttons.B == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.B == ButtonState.Released)
                        { _player1Selection = 2; _choose.Play(0.5f, 0.0f, -1.0f); _player1ChoiceMade = true; }

                        if (currentGamePadState[_player1Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.A == ButtonState.Released)
                        { _confirm.Play(1.0f, 0.0f, -1.0f); _confirm1Flag = true; }

                        if (currentGamePadState[_player2Index].Buttons.X == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.X == ButtonState.Released)
                        { _player2Selection = 0; _choose.Play(0.5f, 0.0f, 1.0f); _player2ChoiceMade = true; }

                        if (currentGamePadState[_player2Index].Buttons.Y == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.Y == ButtonState.Released)
                        { _player2Selection = 1; _choose.Play(0.5f, 0.0f, 1.0f); _player2ChoiceMade = true; }

                        if (currentGamePadState[_player2Index].Buttons.B == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.B == ButtonState.Released)
                        { _player2Selection = 2; _choose.Play(0.5f, 0.0f, 1.0f); _player2ChoiceMade = true; }

                        if (currentGamePadState[_player2Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.A == ButtonState.Released)
                        { _confirm2Flag = true; _confirm.Play(1.0f, 0.0f, 1.0f); }
                        #endregion

                        // The round resolves only once both sides are confirmed, whether by
                        // pressing A or by the timeout above.
                        if (_confirm1Flag && _confirm2Flag)
                        {
                            timeAlarms(true);
                            // This sets _roundTimer to 21000 whatever it held. For example 8000 −
                            // (8000 − 21000) = 21000, so remaining time reads 0 and the HUD shows
                            // 0 during the celebration.
                            _roundTimer -= _roundTimer - (int)(ROUNDTIME * 1000);
                            // Winner returns 1 when player 1 wins, 2 when player 2 wins and 0 for
                            // a tie; only the matching branch below updates the score and plays
                            // its sound.
                            int temp = _aiPlayer.Winner(_player1Selection, _player2Selection);

                            if (temp == 1)
                            { _player1Score += 1; _hud.p1Score = _player1Score; _dogo.Celebrate(1); _success.Play(0.3f, 0.0f, -1.0f); }

                            if (temp == 2)
                            { _player2Score += 1; _hud.p2Score = _player2Score; _dogo.Celebrate(2); _success.Play(0.3f, 0.0f, 1.0f); }

                            if (temp == 0)
                            { _dogo.Tie(); _tie.Play(0.5f, -1.0f, 0.0f); }

                            // Showing both choices only after scoring keeps each player's pick
                            // hidden from the other until the round resolves.
                            _dogo.Player2Choice(_player2Selection);
                            _dogo.Player1Choice(_player1Selection);

                            _playTime = false;
                        }
                    }
                    #endregion

                    #region Single player game mode.
                    // In single player the human's choice is shown on the avatar as it is made.
                    // The AI's reply is picked only at confirmation, from the human's final
                    // selection.
                    if (_singleplayer)
                    {
                        if (currentGamePadState[_player1Index].Buttons.X == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.X == ButtonState.Released)
                        { _player1Selection = 0; _choose.Play(0.5f, 0.0f, 0.0f); _player1ChoiceMade = true; }

                        if (currentGamePadState[_player1Index].Buttons.Y == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.Y == ButtonState.Released)
                        { _player1Selection = 1; _choose.Play(0.5f, 0.0f, 0.0f); _player1ChoiceMade = true; }

                        if (currentGamePadState[_player1Index].Buttons.B == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.B == ButtonState.Released)
                        { _player1Selection = 2; _choose.Play(0.5f, 0.0f, 0.0f); _player1ChoiceMade = true; }

                        if (_player1ChoiceMade)
                            _dogo.Player1Choice(_player1Selection);

                        // Resolves on an A press or when the timeout already set _confirm1Flag.
                        // Scoring sets _playTime to false, which keeps this block from running
                        // again that round.
                        if ((currentGamePadState[_player1Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.A == ButtonState.Released) ||
                            _confirm1Flag)
                        {
                            _confirm.Play();
                            timeAlarms(true);
                            _roundTimer -= _roundTimer - (int)(ROUNDTIME * 1000);
                            // The AI chooses with the human's selection as input, at the
                            // difficulty given to the constructor; Winner then scores the pair the
                            // same way as in two-player.
                            _player2Selection = _aiPlayer.AiChoice(_player1Selection);
                            int temp = _aiPlayer.Winner(_player1Selection, _player2Selection);

                            if (temp == 1)
                            { _player1Score += 1; _hud.p1Score = _player1Score; _dogo.Celebrate(1); _success.Play(0.3f, 0.0f, -1.0f); }

                            if (temp == 2)
                            { _player2Score += 1; _hud.p2Score = _player2Score; _dogo.Celebrate(2); _fail.Play(1.0f, 1.0f, 1.0f); }

                            if (temp == 0)
                            { _tie.Play(0.5f, -1.0f, 0.0f); _dogo.Tie(); }

                            _dogo.Player2Choice(_player2Selection);
                            _dogo.Player1Choice(_player1Selection);

                            _playTime = false;
                        }
                    }
                    #endregion
                }
                #endregion

                #region Left/right volume controls.

                // Volume changes only in the paused state with the first pause item highlighted. A
                // D-pad press or a thumbstick crossing 0.5 from either controller steps the music
                // volume by 0.1.
                if(((currentGamePadState[_player1Index].DPad.Left == ButtonState.Pressed
                            && lastGamePadState[_player1Index].DPad.Left == ButtonState.Released)
                            ||
                            (currentGamePadState[_player1Index].ThumbSticks.Left.X < -0.5f
                            && lastGamePadState[_player1Index].ThumbSticks.Left.X > -0.5f)
                            ||
                            (currentGamePadState[_player2Index].DPad.Left == ButtonState.Pressed
                            && lastGamePadState[_player2Index].DPad.Left == ButtonState.Released)
                            ||
                            (currentGamePadState[_player2Index].ThumbSticks.Left.X  < -0.5f
                            && lastGamePadState[_player2Index].ThumbSticks.Left.X > -0.5f))
                            && _pause.IsVisible && _pauseIndex == 0)
                {
                        // Clamped at 0; the scroll sound plays only when the volume really
                        // changed, so 0.05 − 0.1 gives 0 and plays nothing.
                        float tempVolume = MediaPlayer.Volume;
                        tempVolume -= 0.1f;
                        if (tempVolume < 0.0f)
                            tempVolume = 0.0f;
                        else
                            _menuScroll.Play();
                        MediaPlayer.Volume = tempVolume;
                }
                if (((currentGamePadState[_player1Index].DPad.Right == ButtonState.Pressed
                            && lastGamePadState[_player1Index].DPad.Right == ButtonState.Released)
                            ||
                            (currentGamePadState[_player1Index].ThumbSticks.Left.X > 0.5f
                            && lastGamePadState[_player1Index].ThumbSticks.Left.X < 0.5f)
                            ||
                            (currentGamePadState[_player2Index].DPad.Right == ButtonState.Pressed
                            && lastGamePadState[_player2Index].DPad.Right == ButtonState.Released)
                            ||
                            (currentGamePadState[_player2Index].ThumbSticks.Left.X > 0.5f
                            && lastGamePadState[_player2Index].ThumbSticks.Left.X < 0.5f))
                            && _pause.IsVisible && _pauseIndex == 0)
                {
                        // Clamped at 1 the same way, so 0.95 + 0.1 gives 1.0 with no sound.
                        float tempVolume = MediaPlayer.Volume;
                        tempVolume += 0.1f;
                        if (tempVolume > 1.0f)
                            tempVolume = 1.0f;
                        else
                            _menuScroll.Play();
                        MediaPlayer.Volume = tempVolume;
                }
                #endregion

                #region Pause controls.
                // The pause menu has two items, 0 and 1, and both controllers can drive it. The
                // HUD is hidden again here because the top of Update shows it every frame.
                if (_pause.IsVisible)
                {
                    #region Keep hud hidden.
                    _hud.IsVisible = false;
                    _hudSingle.IsVisible = false;
                    _hudMulti.IsVisible = false;
                    _dogo.Pause();
                    #endregion

                    #region Down key presses.
                    // Down moves to the next item and wraps from 1 back to 0; the thumbstick
                    // counts only on the frame it crosses −0.5.
                    if ((currentGamePadState[_player1Index].DPad.Down == ButtonState.Pressed
                        && lastGamePadState[_player1Index].DPad.Down == ButtonState.Released)
                        ||
                        (currentGamePadState[_player1Index].ThumbSticks.Left.Y < -0.5f
                        && lastGamePadState[_player1Index].ThumbSticks.Left.Y > -0.5f)
                        ||
                        (currentGamePadState[_player2Index].DPad.Down == ButtonState.Pressed
                        && lastGamePadState[_player2Index].DPad.Down == ButtonState.Released)
                        ||
                        (currentGamePadState[_player2Index].ThumbSticks.Left.Y < -0.5f
                        && lastGamePadState[_player2Index].ThumbSticks.Left.Y > -0.5f))
                    {
                        _pauseIndex += 1;
                        if (_pauseIndex > 1)
                            _pauseIndex = 0;

                        _pause.SetCurrentIndex = _pauseIndex;
                        _menuScroll.Play();
                    }
                    #endregion

                    #region up key presses.
                    // Up moves to the previous item and wraps from 0 to 1.
                    if ((currentGamePadState[_player1Index].DPad.Up == ButtonState.Pressed
                        && lastGamePadState[_player1Index].DPad.Up == ButtonState.Released)
                        ||
                        (currentGamePadState[_player1Index].ThumbSticks.Left.Y > 0.5f
                        && lastGamePadState[_player1Index].ThumbSticks.Left.Y < 0.5f)
                        ||
                        (currentGamePadState[_player2Index].DPad.Up == ButtonState.Pressed
                        && lastGamePadState[_player2Index].DPad.Up == ButtonState.Released)
                        ||
                        (currentGamePadState[_player2Index].ThumbSticks.Left.Y > 0.5f
                        && lastGamePadState[_player2Index].ThumbSticks.Left.Y < 0.5f))
                    {
                        _pauseIndex -= 1;
                        if (_pauseIndex < 0)
                            _pauseIndex = 1;

                        _pause.SetCurrentIndex = _pauseIndex;
                        _menuScroll.Play();
                    }
                    #endregion

                    #region Close menu key presses.
                    // Start or B on either controller closes the pause menu and resets the
                    // highlight to item 0. B does not also pick scissors, because round input is
                    // skipped while paused.
                    if ((currentGamePadState[_player1Index].Buttons.Start == ButtonState.Pressed
                        && lastGamePadState[_player1Index].Buttons.Start == ButtonState.Released)
                        ||
                        (currentGamePadState[_player1Index].Buttons.B == ButtonState.Pressed
                        && lastGamePadState[_player1Index].Buttons.B == ButtonState.Released)
                        ||
                        (currentGamePadState[_player2Index].Buttons.Start == ButtonState.Pressed
                        && lastGamePadState[_player2Index].Buttons.Start == ButtonState.Released)
                        ||
                        (currentGamePadState[_player2Index].Buttons.B == ButtonState.Pressed
                        && lastGamePadState[_player2Index].Buttons.B == ButtonState.Released))
                    {
                        _pause.IsVisible = false;
                        _dogo.Unpause();
                        _pauseIndex = 0;
                        _pause.SetCurrentIndex = _pauseIndex;
                        flag = true;
                    }
                    #endregion

                    #region Select menu options.
                    // Item 1 leaves the match: the scene's content is unloaded and the main menu
                    // is loaded behind a please-wait screen.
                    if (_pauseIndex == 1 && currentGamePadState[_player1Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.A == ButtonState.Released ||
                        _pauseIndex == 1 && currentGamePadState[_player2Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.A == ButtonState.Released)
                    {
                        _dogo.UnloadContent();
                        Application.LoadGameState(new MenuMainGameState(Application, false), new PleaseWaitGameState("Please Wait", Application));
                    }
                    #endregion
                }
                #endregion

                #region Activate pause menu.
                // Start from either controller opens the pause menu, except during game over or on
                // the frame the menu was just closed. The frame time is stored for the frozen-time
                // substitution above.
                if (!_pause.IsVisible && ((currentGamePadState[_player2Index].Buttons.Start == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.Start == ButtonState.Released)
                    || (currentGamePadState[_player1Index].Buttons.Start == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.Start == ButtonState.Released)) && !flag && !_gameOver.IsVisible)
                {
                    _pause.IsVisible = true;
                    _pauseTime = gameTime;
                }
                #endregion

                #region Game Over controls.
                // The game-over menu has two items, rematch (0) and main menu (1), navigated the
                // same way as the pause menu. Both avatars are set to choice 3, the no-selection
                // pose, every frame.
                if (_gameOver.IsVisible)
                {
                    #region Keep hud hidden.
                    _hud.IsVisible = false;
                    _hudSingle.IsVisible = false;
                    _hudMulti.IsVisible = false;
                    _dogo.Player1Choice(3);
                    _dogo.Player2Choice(3);
                    #endregion

                    #region Down key presses.
                    if ((currentGamePadState[_player1Index].DPad.Down == ButtonState.Pressed
                                && lastGamePadState[_player1Index].DPad.Down == ButtonState.Released)
                                ||
                                (currentGamePadState[_player1Index].ThumbSticks.Left.Y < -0.5f
                                && lastGamePadState[_player1Index].ThumbSticks.Left.Y > -0.5f)
                                ||
                                (currentGamePadState[_player2Index].DPad.Down == ButtonState.Pressed
                                && lastGamePadState[_player2Index].DPad.Down == ButtonState.Released)
                                ||
                                (currentGamePadState[_player2Index].ThumbSticks.Left.Y < -0.5f
                                && lastGamePadState[_player2Index].ThumbSticks.Left.Y > -0.5f))
                    {
                        _gameOverIndex += 1;
                        if (_gameOverIndex > 1)
                            _gameOverIndex = 0;

                        _gameOver.SetCurrentIndex = _gameOverIndex;
                        _menuScroll.Play();
                    }
                    #endregion

                    #region Up key presses.
                    if ((currentGamePadState[_player1Index].DPad.Up == ButtonState.Pressed
                                && lastGamePadState[_player1Index].DPad.Up == ButtonState.Released)
                                ||
                                (currentGamePadState[_player1Index].ThumbSticks.Left.Y > 0.5f
                                && lastGamePadState[_player1Index].ThumbSticks.Left.Y < 0.5f)
                                ||
                                (currentGamePadState[_player2Index].DPad.Up == ButtonState.Pressed
                                && lastGamePadState[_player2Index].DPad.Up == ButtonState.Released)
                                ||
                                (currentGamePadState[_player2Index].ThumbSticks.Left.Y > 0.5f
                                && lastGamePadState[_player2Index].ThumbSticks.Left.Y < 0.5f))
                    {
                        _gameOverIndex -= 1;
                        if (_gameOverIndex < 0)
                            _gameOverIndex = 1;

                        _gameOver.SetCurrentIndex = _gameOverIndex;
                        _menuScroll.Play();
                    }
                    #endregion

                    #region Game Over menu options.
                    // Rematch hides the game-over box and resets the avatars, then calls rematch
                    // for scores, timers and music. The next frame's end check then no longer
                    // matches.
                    if (_gameOverIndex == 0 && currentGamePadState[_player1Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.A == ButtonState.Released ||
                        _gameOverIndex == 0 && currentGamePadState[_player2Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.A == ButtonState.Released)
                    {
                        _dogo.Unpause();
                        _gameOver.IsVisible = false;
                        _dogo.RestestAvatars();
                        rematch();
                    }
                    // Returning to the menu stops any win or lose sound still playing, since those
                    // instances would otherwise keep playing across the state change.
                    if (_gameOverIndex == 1 && currentGamePadState[_player1Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player1Index].Buttons.A == ButtonState.Released ||
                        _gameOverIndex == 1 && currentGamePadState[_player2Index].Buttons.A == ButtonState.Pressed && lastGamePadState[_player2Index].Buttons.A == ButtonState.Released)
                    {
                        _dogo.UnloadContent();
                        if (_winInstance != null) { _winInstance.Stop(); }
                        if (_loseInstance != null) { _loseInstance.Stop(); }
                        Application.LoadGameState(new MenuMainGameState(Application, false), new PleaseWaitGameState("Please Wait", Application));
                    }
                    #endregion
                }
                #endregion
            }
        }
    }
}
