/*
 * Dims the screen and shows the current first-to-win round count near the middle. The count
 * defaults to 5 and can only be changed through the write-only SetRounds; Draw reads it every
 * frame, so a new value shows on the next draw.
 */
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    public class RoundSelectionLayer : Layer, IContentHost
    {
        public int SetRounds { set { rounds = value; } }
        private int rounds = 5;
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private float _textWidth;
        private string _firstToWin = "First to win: ";
        private RectangleOverlay _fade;

        public override void BeginDraw(GameTime gameTime)
        {
            base.BeginDraw(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            _spriteBatch.Begin();

            Viewport viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;
            _fade.Draw(gameTime);
            // Places the text at 55% of the height, for example y 396 on a 720-high screen.
            Vector2 textPosition = new Vector2(viewport.Width * 0.5f - _textWidth * 0.5f, viewport.Height * 0.55f);

            _spriteBatch.DrawString(_font, _firstToWin + rounds, textPosition, Color.Crimson);
            _spriteBatch.End();
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _font = manager.Load<SpriteFont>("Fonts/segoebold");
            // Width is measured for a three-digit count, so the label is centred as if it read
            // 100; shorter counts sit a little left of centre.
            _textWidth = _font.MeasureString(_firstToWin + "100").X;
            _fade = new RectangleOverlay(new Rectangle(0, 0, 2000, 2000), new Color(0, 0, 0, 100), Application.GraphicsDeviceManager.GraphicsDevice);
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
