/*
 * Draws a one-line prompt in the lower part of the screen, built from three pieces: "Press", a
 * glyph from a second sprite font, and " to confirm selection". LoadContent must run before Draw,
 * because it creates the sprite batch, loads both fonts and precomputes the widths that Draw uses
 * to place each piece. The viewport is captured once at construction, so the layout does not
 * follow later changes to the screen size.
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
    public class HudSingle : Layer, IContentHost
    {
        private string _confirm1 = "Press";
        private string _confirm2 = " to confirm selection";
        private string _button = "'";
        private SpriteFont _controlls;
        private SpriteFont _font;
        private SpriteBatch _spriteBatch;
        private float _textWidth;
        private float _textWidth1;
        private float _buttonWidth;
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
                (_viewport.Width * 0.5f) - (_textWidth*0.4f),
                (_viewport.Height * 0.71f));

            // The text is drawn at 0.8 scale, so half of its scaled width is 0.4 of the unscaled
            // _textWidth; subtracting 0.4 of that width from the screen center keeps the whole
            // prompt roughly centered.
            _spriteBatch.DrawString(_font, _confirm1, textPosition, Color.LimeGreen, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);
            // Moves right by 0.85 of the unscaled "Press" width, a little more than its 0.8-scale
            // drawn width, which leaves a small gap before the glyph.
            textPosition.X += (_textWidth1 * 0.85f);
            // Raises the glyph by 1.6 scaled button widths to line it up with the text; the
            // matching shift down afterwards returns the last piece to the text's baseline.
            textPosition.Y -= (_buttonWidth * 1.6f);
            _spriteBatch.DrawString(_controlls, _button, textPosition, Color.White, 0f, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
            textPosition.Y += (_buttonWidth * 1.6f);
            // Skips past the glyph plus a gap (1.5 scaled button widths) before drawing the rest
            // of the prompt.
            textPosition.X += (_buttonWidth * 1.5f);
            _spriteBatch.DrawString(_font, _confirm2, textPosition, Color.LimeGreen, 0f, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

            _spriteBatch.End();
        }

        public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
        {
            _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);

            _font = manager.Load<SpriteFont>("Fonts/segoebold");
            _controlls = manager.Load<SpriteFont>("Fonts/xboxControllerSpriteFont");

            // The glyph's contribution is scaled by 0.3, the same factor as _buttonWidth, so the
            // centering in Draw counts the glyph at that size.
            _textWidth = _font.MeasureString(_confirm1 + _confirm2).X + _controlls.MeasureString(_button).X * 0.3f;
            _textWidth1 = _font.MeasureString(_confirm1).X;
            _buttonWidth = _controlls.MeasureString(_button).X * 0.3f;
        }

        public void UnloadContent(IContentCatalogue catalogue)
        {
        }
    }
}
