#region Using_Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;
#endregion

namespace Paper_Rock_Scissors
{
  /// <summary>
  /// Loading screen that draws a background with a loading image spinning above the centre.
  /// </summary>
  public class PleaseWaitLayer : Layer, IContentHost
  {
    private SpriteBatch _spriteRenderer;
    private Texture2D _backgroundTexture;
    private Texture2D _loadingTexture;
    private float _rotation;

    /// <summary>
    /// Called by application when resources of this Layer must be loaded
    /// </summary>
    /// <param name="catalogue">The catalogue.</param>
    /// <param name="manager">The manager.</param>
    public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
    {
      _spriteRenderer = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
      _backgroundTexture = manager.Load<Texture2D>(@"Textures/loadbackground");
      _loadingTexture = manager.Load<Texture2D>(@"Textures/Loading");
    }

    /// <summary>
    /// Called by the application when resources of this Layer must be unloaded
    /// </summary>
    /// <param name="catalogue">The catalogue.</param>
    public void UnloadContent(IContentCatalogue catalogue)
    {
    }

    /// <summary>
    /// Called before this particular layer is asked to draw
    /// 
    /// Allows you to update values in the frame steps
    /// </summary>
    /// <param name="gameTime">The game time.</param>
    public override void BeginDraw(GameTime gameTime)
    {
      base.BeginDraw(gameTime);
      // The image turns 0.1 radians every draw, and the angle wraps at 2π so it stays in the range
      // 0 to 2π.
      _rotation += 0.1f;
      if (_rotation >= MathHelper.TwoPi)
        _rotation -= MathHelper.TwoPi;
    }

    /// <summary>
    /// Occurs when this particular Layer is required to draw
    /// </summary>
    /// <param name="gameTime">The game time.</param>
    public override void Draw(GameTime gameTime)
    {
      base.Draw(gameTime);
      _spriteRenderer.Begin();
      _spriteRenderer.Draw(_backgroundTexture, Vector2.Zero, Color.White);
      // The image spins about the point (63, 63) at half scale, drawn 100 pixels above the screen
      // centre.
      _spriteRenderer.Draw(_loadingTexture,
                   new Vector2(_spriteRenderer.GraphicsDevice.Viewport.Width/2f,
                               _spriteRenderer.GraphicsDevice.Viewport.Height/2 - 100),
                   null,Color.White ,_rotation, new Vector2(63, 63),.5f,SpriteEffects.None, 0); 
      _spriteRenderer.End();
    }
  }
}
