using System;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Avatar;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using SynapseGaming.LightingSystem.Core;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// The match scene: an avatar for each player with a choice indicator above it, and the pause
    /// panel. The quads are submitted to the scene, which the state renders through its camera. The
    /// dojo itself is an engine scene that is not part of the game, so the background stays blank.
    /// </summary>
    public class DojoSceneLayer : Layer, IContentHost
    {
        /// <summary>
        /// Animations of each avatar: the choices 0 rock, 1 paper, 2 scissors and 3 none (standing),
        /// then celebrating, losing and the tie.
        /// </summary>
        private static readonly AvatarAnimationPreset[] Presets = new AvatarAnimationPreset[] {
            AvatarAnimationPreset.MaleAngry, AvatarAnimationPreset.Wave, AvatarAnimationPreset.Clap, AvatarAnimationPreset.Stand0,
            AvatarAnimationPreset.Celebrate, AvatarAnimationPreset.MaleCry, AvatarAnimationPreset.MaleConfused };
        private const int None = 3;
        private const int Celebrating = 4;
        private const int Losing = 5;
        private const int Tied = 6;

        /// <summary>
        /// The match camera looks down -X and 4 units down over 15, so the quads turn by this much
        /// about Z to face it.
        /// </summary>
        private static readonly float Tilt = (float)Math.Atan2(4, 15);

        private int[] _playerIndex;
        private AvatarRenderer[] _avatars = new AvatarRenderer[2];
        private AvatarAnimation[][] _animations = new AvatarAnimation[2][];
        private int[] _current = new int[] { None, None };
        private playerChoiceQuad[] _indicators = new playerChoiceQuad[2];
        private TransparentQuad _pausePanel;

        /// <summary>
        /// Pad indices 0..3; 10 is the computer.
        /// </summary>
        public DojoSceneLayer(int player1Index, int player2Index)
        {
            _playerIndex = new int[] { player1Index, player2Index };
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            ObjectManager objects = SunBurn.GetManager<ObjectManager>(true);
            for (int i = 0; i < 2; i++)
            {
                // The signed-in gamer's avatar on that pad, else a random one.
                SignedInGamer gamer = _playerIndex[i] < 4 ? SignedInGamer.SignedInGamers[(PlayerIndex)_playerIndex[i]] : null;
                _avatars[i] = new AvatarRenderer(gamer != null ? gamer.Avatar : AvatarDescription.CreateRandom());
                _animations[i] = Array.ConvertAll(Presets, preset => new AvatarAnimation(preset));

                // The camera looks down -X, so player one on the left of the screen is at the higher Z.
                _indicators[i] = new playerChoiceQuad();
                _indicators[i].LoadContent(catalogue, manager);
                _indicators[i].World = Facing(new Vector3(3), new Vector3(400, 93, i == 0 ? 722 : 708));
                objects.Submit(_indicators[i]);
            }
            _pausePanel = new TransparentQuad { Visible = false };
            _pausePanel.LoadContent(catalogue, manager);
            _pausePanel.World = Facing(new Vector3(16, 9, 1), new Vector3(405, 89, 715));
            objects.Submit(_pausePanel);
        }

        /// <summary>
        /// Places the unit quad, which faces +Z, at the given size facing the camera.
        /// </summary>
        private static Matrix Facing(Vector3 scale, Vector3 position)
        {
            return Matrix.CreateScale(scale) * Matrix.CreateRotationY(MathHelper.PiOver2) * Matrix.CreateRotationZ(Tilt) * Matrix.CreateTranslation(position);
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }

        /// <summary>
        /// Takes the quads out of the scene before the state is left.
        /// </summary>
        public void UnloadContent()
        {
            ObjectManager objects = SunBurn.GetManager<ObjectManager>(true);
            objects.Remove(_indicators[0]);
            objects.Remove(_indicators[1]);
            objects.Remove(_pausePanel);
        }

        /// <summary>
        /// 0..2 a pick, 3 none; the indicator shows the same index. A result animation holds until
        /// none puts the avatar back to standing.
        /// </summary>
        public void Player1Choice(int choice)
        {
            if (choice == None || _current[0] < Celebrating) _current[0] = choice;
            _indicators[0].setTexture(choice);
        }

        public void Player2Choice(int choice)
        {
            if (choice == None || _current[1] < Celebrating) _current[1] = choice;
            _indicators[1].setTexture(choice);
        }

        /// <summary>
        /// Player 1 or 2 celebrates and the other loses.
        /// </summary>
        public void Celebrate(int player)
        {
            _current[player - 1] = Celebrating;
            _current[2 - player] = Losing;
        }

        public void Tie()
        {
            _current[0] = Tied;
            _current[1] = Tied;
        }

        /// <summary>
        /// Both avatars back to standing.
        /// </summary>
        public void RestestAvatars()
        {
            _current[0] = None;
            _current[1] = None;
        }

        public void Animate(GameTime gameTime)
        {
            for (int i = 0; i < 2; i++)
                _animations[i][_current[i]].Update(gameTime.ElapsedGameTime);
        }

        public void Pause()
        {
            _pausePanel.Visible = true;
        }

        public void Unpause()
        {
            _pausePanel.Visible = false;
        }

        /// <summary>
        /// Hides the indicators behind the pause menu until HideIndicators shows them again.
        /// </summary>
        public void Hide()
        {
            HideIndicators(false);
        }

        /// <summary>
        /// True shows the indicators, false hides them.
        /// </summary>
        public void HideIndicators(bool visible)
        {
            _indicators[0].Visible = visible;
            _indicators[1].Visible = visible;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            for (int i = 0; i < 2; i++)
                _avatars[i].Draw(_animations[i][_current[i]]);
        }
    }
}
