/*
 * Dims the screen with a translucent black overlay and shows a centred prompt for the second
 * player. LoadContent builds the batch, font, overlay and measured prompt width that Draw relies
 * on.
 */
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    public class Player2Layer : Layer, IContentHost
    {
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private float _textWidth;
        private string _firstToWin = "Player 2 press A or Start to begin";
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
            // Centres the prompt horizontally, then lowers it 60 pixels below mid-height; on a
            // 720-high screen it sits at y 420.
            Vector2 textPosition = new Vector2(viewport.Width * 0.5f - _textWidth * 0.5f, viewport.Height * 0.5f);
            textPosition.Y += 60;
            _spriteBatch.DrawString(_font, _firstToWin, textPosition, Color.LimeGreen);
            _spriteBatch.End();
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _font = manager.Load<SpriteFont>("Fonts/segoebold");
            _textWidth = _font.MeasureString(_firstToWin).X;
            // A fixed 2000 by 2000 rectangle covers any viewport up to that size; alpha 100 of 255
            // darkens what lies beneath while leaving it visible.
            _fade = new RectangleOverlay(new Rectangle(0, 0, 2000, 2000), new Color(0, 0, 0, 100), Application.GraphicsDeviceManager.GraphicsDevice);
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
