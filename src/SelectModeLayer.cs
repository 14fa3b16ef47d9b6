/*
 * Draws the mode screen: a heading and three fixed lines that label the X, B and Y buttons for
 * single player, hosting and finding LAN sessions. After DisplayNoSessionsFoundMessage is called,
 * it also draws a red line saying no sessions were found. The buttons are only labelled here,
 * because this layer reads no input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Rendering;

namespace Paper_Rock_Scissors
{
	/// <summary>
	/// Lists the buttons that choose a session mode, and says so once a search found no sessions.
	/// </summary>
	public class SelectModeLayer : Layer, IContentHost
	{
		private SpriteFont _font;
		private SpriteBatch _spriteBatch;
		/// <summary>
		/// Only DisplayNoSessionsFoundMessage sets this, and nothing here clears it, so after one
		/// empty search the message stays for as long as this layer is drawn.
		/// </summary>
		private bool _noSessionsFound;

		public void DisplayNoSessionsFoundMessage()
		{
			_noSessionsFound = true;
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);

			_spriteBatch.Begin();

			_spriteBatch.DrawString(_font, "Select Mode", new Vector2(50, 100), Color.White);
			_spriteBatch.DrawString(_font, "X  Single Player", new Vector2(50, 200), Color.White);
			_spriteBatch.DrawString(_font, "B  Host LAN Session", new Vector2(50, 250), Color.White);
			_spriteBatch.DrawString(_font, "Y  Find LAN Sessions", new Vector2(50, 300), Color.White);

			if (_noSessionsFound)
				_spriteBatch.DrawString(_font, "No sessions found", new Vector2(50, 400), Color.Crimson);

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
