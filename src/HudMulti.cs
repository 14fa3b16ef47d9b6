/*
 * Draws a horizontally centered time readout, "Time: " followed by a number, near the top of the
 * screen. Other code pushes the number in through SetTime, and Draw shows whatever value was set
 * last. LoadContent must run before Draw, because it creates the sprite batch, loads the font and
 * measures the text width that Draw uses for centering.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Avatar;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna;

namespace Paper_Rock_Scissors
{
    public class HudMulti : Layer, IContentHost
    {
        private string _timeSting = "Time: ";
        private int _timeInt = 10;
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private float _textWidth;
        /// <summary>
        /// The viewport is read once, when the layer is constructed, so positions use the screen
        /// size from that moment rather than from each frame.
        /// </summary>
        private Viewport _viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;

        public override void BeginDraw(GameTime gameTime)
        {
            base.BeginDraw(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            _spriteBatch.Begin();

            // we can programmatically compute dynamic positions based on screen dimensions
            Vector2 textPosition = new Vector2(
                (_viewport.Width * 0.5f) - (_textWidth * 0.5f),
                (_viewport.Height * 0.08f));

            // Caps the stored value at 20, so a larger value passed to SetTime is overwritten
            // here; smaller values, including negatives, pass through unchanged.
            if (_timeInt > 20) _timeInt = 20;
            _spriteBatch.DrawString(_font, _timeSting + _timeInt.ToString(), textPosition, Color.LimeGreen, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0);

            _spriteBatch.End();
        }

        public int SetTime
        {
            set { this._timeInt = value; }
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _font = manager.Load<SpriteFont>("Fonts/segoebold");
            // The width is measured with a two-digit value, so centering fits numbers such as 10
            // to 20; shorter text like "Time: 5" starts at the same x and ends up slightly left of
            // center.
            _textWidth = _font.MeasureString(_timeSting + "10").X;
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {            
        }
    }
}
