/*
 * Draws a darkened full-screen overlay with a large "Options" heading and the current music volume
 * as a percentage, both centred horizontally. LoadContent must run before Draw, since it creates
 * the sprite batch, font, text widths and overlay that Draw uses.
 */
#region Using_Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Logic;
using Indiefreaks.Xna.Rendering;
#endregion



namespace Paper_Rock_Scissors
{
  public class OptionLayer:Layer,IContentHost
  {
    private const string Pause = "Options";
    private SpriteFont _font;
    private SpriteBatch _spriteBatch;
    /// <summary>
    /// Both widths are measured once, in LoadContent, at scale 1.
    /// </summary>
    private float _textWidth;
    private float _textWidth2;
    private string Music = "Music Volume: ";
    private RectangleOverlay _overlay;
    /// <summary>
    /// The viewport is read once, when the layer is constructed, and that size is used for all
    /// later layout.
    /// </summary>
    private Viewport _viewport=Application.GraphicsDeviceManager.GraphicsDevice.Viewport;

    public override void BeginDraw(GameTime gameTime)
    {
      base.BeginDraw(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      base.Draw(gameTime);
      _overlay.Draw(gameTime);
      _spriteBatch.Begin();
      // The heading is drawn at scale 2, so its width is 2 × _textWidth. Subtracting _textWidth
      // from the centre centres it: with width 800 and a measured width 60, x = 340.
      Vector2 pausePos = new Vector2(_viewport.Width * .5f - _textWidth, _viewport.Height * .35f);
      // The width was measured with "111" as the widest value, so the line keeps one fixed
      // position whatever the volume.
      Vector2 musicPos = new Vector2(_viewport.Width * .5f - (_textWidth2 * 0.5f), _viewport.Height * .5f);
      // MediaPlayer.Volume runs 0–1. For example, 0.756 becomes 76.
      int vol = (int) System.Math.Round(100f*MediaPlayer.Volume);
     
      _spriteBatch.DrawString(_font, Pause, pausePos, Color.LimeGreen, 0, Vector2.Zero, 2, SpriteEffects.None, 0);
      _spriteBatch.DrawString(_font,Music+vol.ToString(),musicPos,Color.Crimson,0,Vector2.Zero,1,SpriteEffects.None, 0);
      _spriteBatch.End();
    }

    public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
    {
      _spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
      _font = manager.Load<SpriteFont>("Fonts/segoebold");
      _textWidth = _font.MeasureString(Pause).X;
      _textWidth2 = _font.MeasureString("Music Volume: 111").X;
      // The alpha of 100 out of 255 makes the black overlay translucent, so the screen behind it
      // stays visible.
      _overlay = new RectangleOverlay(new Rectangle(0, 0, _viewport.Width, _viewport.Height), new Color(0,0,0,100), Application.GraphicsDeviceManager.GraphicsDevice);
    }

    public void UnloadContent(IContentCatalogue catalogue)
    {
      
    }
  }
}
