/*
 * Draws a credits screen: a large title, a column of credit lines, and six spinning rock, paper
 * and scissors sprites in two columns. LoadContent must run before Draw, since it creates the
 * sprite batch, loads the font and textures, and caches the text widths Draw uses for placement.
 * BeginDraw advances one shared rotation angle that every sprite uses each frame.
 */
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    internal class CreditsLayer : Layer, IContentHost
    {
        /// <summary>
        /// Each entry is drawn as one line, in array order, 60 pixels below the previous one.
        /// </summary>
        private string[] HighScores = new string[]{
                                                  "Game   Jordan Example",
                                                  "Music   Casey Sample",
                                                  "Dojo  Synapse Gamming",
                                                  "Sounds          tonefox",
                                                  "Sounds  Riley Demo"
                                              };

        private const string Title = "Credits";
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private float _textWidth, _textWidth2;
        private Texture2D _loadingTexture1, _loadingTexture2, _loadingTexture3;
        /// <summary>
        /// Shared angle in radians, kept in the range 0 up to but not including 2π by BeginDraw.
        /// </summary>
        private float _rotation = 0;

        public override void BeginDraw(GameTime gameTime)
        {
            base.BeginDraw(gameTime);
            // Steps 0.1 radians per frame, so a full turn takes 63 frames before the wrap back to
            // 0.
            _rotation += .1f;
            if (_rotation >= MathHelper.TwoPi)
                _rotation = 0;

        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            _spriteBatch.Begin();

            Viewport viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;
            // Clearing after Begin still works because a default SpriteBatch defers its draws
            // until End.
            Application.GraphicsDeviceManager.GraphicsDevice.Clear(Color.Black);
            // The title is drawn at scale 2, so its drawn width is twice _textWidth, and
            // subtracting the full width centres it: at width 1280 and _textWidth 100 the title
            // spans 540 to 740.
            Vector2 textPosition = new Vector2(viewport.Width * 0.5f - _textWidth, viewport.Height * 0.12f);
            // Every credit line shares one left edge, set from half the width of a fixed sample
            // string rather than its own width.
            Vector2 textPosition2 = new Vector2(viewport.Width * 0.5f - _textWidth2 * 0.5f, viewport.Height * 0.28f);
            _spriteBatch.DrawString(_font, Title, textPosition, Color.LimeGreen, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
            for (int i = 0; i < HighScores.Length; i++)
            {
                _spriteBatch.DrawString(_font, HighScores[i], textPosition2, Color.Crimson);
                // At height 720 the five lines fall at y 201.6, 261.6 and so on up to 441.6.
                textPosition2.Y += 60;
            }


            // Columns sit at one quarter and three quarters of the width, rows at one quarter,
            // half and three quarters of the height, each sprite turned about its pixel (63, 63).
            // Heights use integer division, so 720 gives rows at 180, 360 and 540.
            _spriteBatch.Draw(_loadingTexture1, new Vector2(_spriteBatch.GraphicsDevice.Viewport.Width / 4f, _spriteBatch.GraphicsDevice.Viewport.Height / 4), null, Color.White, _rotation, new Vector2(63, 63), 1f, SpriteEffects.None, 0);
            _spriteBatch.Draw(_loadingTexture1, new Vector2((_spriteBatch.GraphicsDevice.Viewport.Width * 3f) / 4f, _spriteBatch.GraphicsDevice.Viewport.Height / 4), null, Color.White, _rotation, new Vector2(63, 63), 1f, SpriteEffects.None, 0);
            _spriteBatch.Draw(_loadingTexture2, new Vector2(_spriteBatch.GraphicsDevice.Viewport.Width / 4f, _spriteBatch.GraphicsDevice.Viewport.Height / 2), null, Color.White, _rotation, new Vector2(63, 63), 1f, SpriteEffects.None, 0);
            _spriteBatch.Draw(_loadingTexture2, new Vector2((_spriteBatch.GraphicsDevice.Viewport.Width * 3f) / 4f, _spriteBatch.GraphicsDevice.Viewport.Height / 2), null, Color.White, _rotation, new Vector2(63, 63), 1f, SpriteEffects.None, 0);
            _spriteBatch.Draw(_loadingTexture3, new Vector2(_spriteBatch.GraphicsDevice.Viewport.Width / 4f, (_spriteBatch.GraphicsDevice.Viewport.Height * 3) / 4), null, Color.White, _rotation, new Vector2(63, 63), 1f, SpriteEffects.None, 0);
            _spriteBatch.Draw(_loadingTexture3, new Vector2((_spriteBatch.GraphicsDevice.Viewport.Width * 3f) / 4f, (_spriteBatch.GraphicsDevice.Viewport.Height * 3) / 4), null, Color.White, _rotation, new Vector2(63, 63), 1f, SpriteEffects.None, 0);
            _spriteBatch.End();
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _loadingTexture1 = manager.Load<Texture2D>("Textures/rock");
            _loadingTexture2 = manager.Load<Texture2D>("Textures/paper");
            _loadingTexture3 = manager.Load<Texture2D>("Textures/scissors");
            _font = manager.Load<SpriteFont>("Fonts/segoebold");
            _textWidth = _font.MeasureString(Title).X;
            // This width fixes the shared left edge of all credit lines in Draw.
            _textWidth2 = _font.MeasureString("__Jordan_Example").X;

        }

        /// <summary>
        /// Releases nothing; the loaded textures and font stay with the content manager.
        /// </summary>
        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
