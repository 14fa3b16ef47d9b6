/*
 * Draws the title screen. Each frame it clears the device to black, draws the background texture
 * at the top-left corner and writes the two title lines in lime green, each centred horizontally.
 * The text widths are measured once in LoadContent, which must run before Draw because it also
 * creates the sprite batch and loads the font and texture.
 */
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Paper_Rock_Scissors
{
    public class TitleLayer : Layer, IContentHost
    {
        private const string TitleUpper = "Avatar's";
        private const string Title = "Rock Paper Scissors";

        private float _textWidth;
        private float _textHeight;
        private float _textWidth2;

        private SpriteFont _font;
        private SpriteBatch _spriteRenderer;
        private Texture2D _backgroundTexture;

        /// <summary>
        /// Overridden with an empty body, so the base BeginDraw is not called for this layer.
        /// </summary>
        public override void BeginDraw(GameTime gameTime)
        {
        }

        /// <summary>
        /// Executed each frame until suspended
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Viewport viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;

            //Clear the viewport
            Application.GraphicsDeviceManager.GraphicsDevice.Clear(Color.Black);

            //Compute the position of the message
            Vector2 position = new Vector2(viewport.Width * 0.5f - (_textWidth) * 0.5f, viewport.Height * 0.20f);
            // Centring subtracts half the measured text width from half the viewport width: a
            // width of 1280 with text 600 wide gives x = 340. The upper line sits at 12% of the
            // viewport height and the main title at 20%.
            Vector2 position2 = new Vector2(viewport.Width * 0.5f - (_textWidth2) * 0.5f, viewport.Height * 0.12f);

            _spriteRenderer.Begin();
            _spriteRenderer.Draw(_backgroundTexture, Vector2.Zero, Color.White);
            _spriteRenderer.DrawString(_font, TitleUpper, position2, Color.LimeGreen,
                                      0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            _spriteRenderer.DrawString(_font, Title, position, Color.LimeGreen,
                                      0, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
            _spriteRenderer.End();
        }

        #region IContentHost Members

        /// <summary>
        /// Load Content
        /// </summary>
        /// <param name="catalogue"></param>
        /// <param name="manager"></param>
        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteRenderer = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _backgroundTexture = manager.Load<Texture2D>("Textures/titleBackground");
            _font = manager.Load<SpriteFont>("Fonts/segoeTitle");
            // Widths are cached here because the title strings are constant, so Draw does not need
            // to measure them every frame.
            _textWidth = _font.MeasureString(Title).X;
            _textWidth2 = _font.MeasureString(TitleUpper).X;
            _textHeight = _font.MeasureString("A").Y;
        }

        /// <summary>
        /// Unload Content
        /// </summary>
        /// <param name="catalogue"></param>
        public void UnloadContent(IContentCatalogue catalogue)
        {
        }

        #endregion
    }
}
