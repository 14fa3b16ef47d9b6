using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Both scores at the top corners, player one on the left. A second player index of 10 is the
    /// computer.
    /// </summary>
    public class Hud : Layer, IContentHost
    {
        public int p1Score = 0;
        public int p2Score = 0;
        private string _player1 = "Player 1: ";
        private string _player2 = "Player 2: ";
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private Viewport _viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;

        public Hud(int p1Index, int p2Index)
        {
            if (p2Index == 10) _player2 = "Computer: ";
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            _spriteBatch.Begin();

            // Same height as the timer; the second score is right-aligned to the same margin.
            string score2 = _player2 + p2Score;
            Vector2 score1Pos = new Vector2(_viewport.Width * 0.05f, _viewport.Height * 0.08f);
            Vector2 score2Pos = new Vector2(_viewport.Width * 0.95f - _font.MeasureString(score2).X, _viewport.Height * 0.08f);
            _spriteBatch.DrawString(_font, _player1 + p1Score, score1Pos, Color.LimeGreen);
            _spriteBatch.DrawString(_font, score2, score2Pos, Color.Crimson);
            _spriteBatch.End();
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _font = manager.Load<SpriteFont>("Fonts/segoebold");
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
