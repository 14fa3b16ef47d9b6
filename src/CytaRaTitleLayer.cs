/*
 * Shows a single splash texture drawn unscaled from the top-left corner each frame; LoadContent
 * must run first to create the sprite batch and load that texture.
 */
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Paper_Rock_Scissors
{
    public class CytaRaTitleLayer : Layer, IContentHost
    {
        private SpriteBatch _spriteRenderer;

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteRenderer = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
            _backgroundTexture = manager.Load<Texture2D>("Textures/splash720");
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }

        /// <summary>
        /// Empty override: the base BeginDraw is not called and no per-frame state changes.
        /// </summary>
        public override void BeginDraw(GameTime gameTime)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            _spriteRenderer.Begin();
            _spriteRenderer.Draw(_backgroundTexture,
             Vector2.Zero, Color.White);
            _spriteRenderer.End();
        }

        private Texture2D _backgroundTexture;
    }
}
