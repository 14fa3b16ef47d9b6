using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// Fills a rectangle with one colour, with a sprite batch of its own, so it can be drawn while
    /// a layer's batch is open.
    /// </summary>
    public class RectangleOverlay
    {
        private Rectangle _rectangle;
        private Color _color;
        private SpriteBatch _spriteBatch;
        private Texture2D _pixel;

        public RectangleOverlay(Rectangle rectangle, Color color, GraphicsDevice graphicsDevice)
        {
            _rectangle = rectangle;
            _color = color;
            _spriteBatch = new SpriteBatch(graphicsDevice);
            _pixel = new Texture2D(graphicsDevice, 1, 1);
            _pixel.SetData(new Color[] { Color.White });
        }

        public void Draw(GameTime gameTime)
        {
            _spriteBatch.Begin();
            _spriteBatch.Draw(_pixel, _rectangle, _color);
            _spriteBatch.End();
        }
    }
}
