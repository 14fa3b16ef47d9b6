using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    /// <summary>
    /// A menu: an optional title at scale 2, then one entry per line, each centred, with the current
    /// entry drawn in green.
    /// </summary>
    public abstract class MenuLayer : Layer, IContentHost
    {
        private string[] _entries;
        private int _currentIndex = 0;
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;

        /// <summary>
        /// Drawn above the entries; nothing is drawn while it is null.
        /// </summary>
        protected string Title;

        protected MenuLayer(string title, params string[] entries)
        {
            Title = title;
            _entries = entries;
        }

        /// <summary>
        /// Write-only, like RoundSelectionLayer's SetRounds.
        /// </summary>
        public int SetCurrentIndex { set { _currentIndex = value; } }

        protected virtual string EntryText(int index)
        {
            return _entries[index];
        }

        protected virtual Color EntryColor(int index)
        {
            return index == _currentIndex ? Color.LimeGreen : Color.White;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            _spriteBatch.Begin();

            Viewport viewport = Application.GraphicsDeviceManager.GraphicsDevice.Viewport;
            if (Title != null)
            {
                // Drawn at scale 2, so subtracting its full unscaled width centres it.
                Vector2 titlePos = new Vector2(viewport.Width * .5f - _font.MeasureString(Title).X, viewport.Height * .35f);
                _spriteBatch.DrawString(_font, Title, titlePos, Color.LimeGreen, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
            }
            // Entries start just below the middle of the screen, 60 pixels apart.
            for (int i = 0; i < _entries.Length; i++)
            {
                string text = EntryText(i);
                Vector2 textPosition = new Vector2(viewport.Width * .5f - _font.MeasureString(text).X * .5f, viewport.Height * .5f + 60 * i);
                _spriteBatch.DrawString(_font, text, textPosition, EntryColor(i));
            }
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
