/*
 * Draws the fixed prompt "PRESS START" each frame, centered horizontally at the middle height of
 * the screen. LoadContent must run before Draw, because it builds the sprite batch and measures
 * the text width once. The viewport, by contrast, is read on every Draw, so the position follows
 * the current screen size.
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
#region Press Start
    public class PressStartLayer : Layer, IContentHost
    {
        private const string PressStartText = "PRESS START";

        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private float _textWidth;

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            // SpriteBatch queue 2D sprites and images for faster drawing
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
                        
            _font = manager.Load<SpriteFont>("Fonts/segoebold");
            _textWidth = _font.MeasureString(PressStartText).X;
        }
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            _spriteBatch.Begin();

            // we can programmatically compute dynamic positions based on screen dimensions
            Viewport viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;
            // Subtracting half the measured width puts the text's midpoint on the screen's center
            // line; y sets the text's top edge at half the height, so the text sits just below the
            // exact middle.
            Vector2 textPosition = new Vector2(
                (viewport.Width * 0.5f) - (_textWidth * 0.5f),
                (viewport.Height * 0.5f));

            _spriteBatch.DrawString(_font, PressStartText, textPosition, Color.LimeGreen);
            _spriteBatch.End();
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
#endregion
}
