/*
 * Draws the lobby text each frame: a fixed heading, then one line chosen by whether the current
 * session is hosted on this machine, asking the host to press Start or telling a joined player to
 * wait. This layer reads no input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Network;
using Indiefreaks.Xna.Rendering;

namespace Paper_Rock_Scissors
{
	/// <summary>
	/// Lobby of the current session, where the host starts it.
	/// </summary>
	public class LobbyLayer : Layer, IContentHost
	{
		private SpriteFont _font;
		private SpriteBatch _spriteBatch;

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);

			// SessionManager.CurrentSession must already be set, by creating or joining a session,
			// before this layer draws, because its IsHost is read every frame.
			_spriteBatch.Begin();

			_spriteBatch.DrawString(_font, "Lobby", new Vector2(50, 100), Color.White);
			// Only the host can start the session.
			if (SessionManager.CurrentSession.IsHost)
				_spriteBatch.DrawString(_font, "Press Start to begin", new Vector2(50, 200), Color.LimeGreen);
			else
				_spriteBatch.DrawString(_font, "Waiting for the host to start", new Vector2(50, 200), Color.White);

			_spriteBatch.End();
		}

		#region IContentHost Members

		/// <summary>
		/// This must run before the first Draw, which uses the batch and font made here.
		/// </summary>
		public void LoadContent(IContentCatalogue catalogue, ContentManager manager)
		{
			_spriteBatch = new SpriteBatch(Application.GraphicsDeviceManager.GraphicsDevice);
			_font = manager.Load<SpriteFont>("Fonts/segoebold");
		}

		public void UnloadContent(IContentCatalogue catalogue)
		{
		}

		#endregion
	}
}
