/*
 * Draws a table of available network sessions under fixed headers, one row per entry showing host
 * name, current gamer count and average round-trip time in whole milliseconds. The list is
 * replaced through DisplaySessionsFound and the highlighted row comes from SelectedSession, both
 * set by other code. LoadContent must run before Draw because it creates the sprite batch and
 * loads the font.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Network;
using Indiefreaks.Xna.Rendering;

namespace Paper_Rock_Scissors
{
	public class SessionsLayer : Layer, IContentHost
	{
		private SpriteFont _font;
		private SpriteBatch _spriteBatch;

		public SessionsLayer()
		{
			// Starts with an empty list so Draw can run before any search result arrives.
			this.SessionsFound = new List<AvailableSession>();
		}

        /// <summary>
        /// Row index drawn in green; a value outside 0 to Count - 1 highlights no row.
        /// </summary>
        public int SelectedSession { get; set; }

		public IList<AvailableSession> SessionsFound { get; private set; }

		public void DisplaySessionsFound(IList<AvailableSession> sessions)
		{
			// Stores the given list reference rather than a copy, so later changes to that list
			// appear on the next Draw.
			this.SessionsFound = sessions;
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);

			_spriteBatch.Begin();

            _spriteBatch.DrawString(_font, "Sessions Found", new Vector2(50, 100), Color.White);
			_spriteBatch.DrawString(_font, "Hostname", new Vector2(50, 200), Color.White);
			_spriteBatch.DrawString(_font, "Players", new Vector2(200, 200), Color.White);
			_spriteBatch.DrawString(_font, "Ping", new Vector2(225, 200), Color.White);

			// Rows start at y = 225 and step down 25 pixels each, so row 2 is drawn at y = 275.
			for (int i = 0; i < this.SessionsFound.Count; i++)
			{
				AvailableSession session = this.SessionsFound[i];
                Color color = Color.White;

                if (SelectedSession == i)
                    color = Color.Green;

                _spriteBatch.DrawString(_font, session.HostName, new Vector2(50, 225 + 25 * i), color);
                _spriteBatch.DrawString(_font, session.CurrentGamerCount.ToString(), new Vector2(200, 225 + 25 * i), color);
                _spriteBatch.DrawString(_font, (int)session.AverageRoundtripTime.TotalMilliseconds + "ms", new Vector2(225, 225 + 25 * i), color);
			}
			
			_spriteBatch.End();
		}

		#region IContentHost Members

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
