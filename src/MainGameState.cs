/*
 * Builds a start screen from five layers, of which only the title and press-start layers begin
 * visible, and moves the player from login through mode selection and a session list to a lobby.
 * Once loading completes it subscribes to session manager events and starts player identification.
 * The event handlers and Update then switch which layer is visible. Update polls player one's
 * input only for the visible layers, so layer visibility acts as the screen's state.
 */
#region Using_Directives
using System;

using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Logic;
using Indiefreaks.Xna.Network;
#endregion
namespace Paper_Rock_Scissors
{
  public class MainGameState : GameState
  {
    /// <summary>
    /// Update and the handlers decide what to do by checking which of these layers is visible, so
    /// their IsVisible flags must stay consistent with the current step.
    /// </summary>
    private TitleLayer _titleLayer;
    private PressStartLayer _pressStartLayer;
    private SelectModeLayer _selectModeLayer;
    private LobbyLayer _lobbyLayer;
    private SessionsLayer _sessionsLayer;
    /// <summary>
    /// Initializes a new instance of the <see cref="MainGameState"/> class.
    /// </summary>
    /// <param name="application">The application.</param>
    public MainGameState(Application application) : base("Start",application)
    {

    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    /// <remarks>This method is mostly a shortcut to configure your layers</remarks>
    public override void Initialize()
    {
      _titleLayer = new TitleLayer();
      AddLayer(_titleLayer);
      
      _pressStartLayer = new PressStartLayer();
      AddLayer(_pressStartLayer);

      // The mode-select, sessions and lobby layers start hidden and are revealed later by the
      // login, search and session handlers.
      _selectModeLayer = new SelectModeLayer {IsVisible= false};
      AddLayer(_selectModeLayer);

      _sessionsLayer = new SessionsLayer { IsVisible = false };
      AddLayer(_sessionsLayer);

      _lobbyLayer = new LobbyLayer {IsVisible = false};
      AddLayer(_lobbyLayer);

      // The handlers are attached before BeginPlayerIdentification is called, so a login raised by
      // identification finds OnPlayerLogin already in place.
      LoadingCompleted += (e, k) =>
                            {
                              SunBurn.GetManager<SessionManager>().PlayerLogin +=OnPlayerLogin;
                              SunBurn.GetManager<SessionManager>().SessionCreated += OnSessionCreatedOrJoined;
                              SunBurn.GetManager<SessionManager>().SessionJoined += OnSessionCreatedOrJoined;
                              SunBurn.GetManager<SessionManager>().SessionsFound += OnSessionsFound;
                              SunBurn.GetManager<SessionManager>().BeginPlayerIdentification();
                            };
    }

    /// <summary>
    /// An empty search keeps the mode-select layer up and shows a message there. Otherwise the
    /// screen swaps to the session list and hands it the results.
    /// </summary>
    private void OnSessionsFound(object sender, SessionsFoundEventArgs e)
    {
      if(e.SessionsFound.Count==0) _selectModeLayer.DisplayNoSessionsFoundMessage();
      else
      {
        _sessionsLayer.IsVisible = true;
        _selectModeLayer.IsVisible = false;
        _sessionsLayer.DisplaySessionsFound(e.SessionsFound);
      }
    }

    /// <summary>
    /// Called when a player successfully logged in
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="IdentifiedPlayerEventArgs"/> instance containing the event data.</param>
    private void OnPlayerLogin(object sender, IdentifiedPlayerEventArgs e)
    {
      _selectModeLayer.IsVisible = true;
      _pressStartLayer.IsVisible = false;
      // Identification is ended as soon as one player has logged in.
      SunBurn.GetManager<SessionManager>().EndPlayerIdentification();
    }

    private void OnSessionCreatedOrJoined(object sender, EventArgs e)
    {
      // Subscribes to the current session's start event before the single-player case may start
      // the session on the next line.
      SessionManager.CurrentSession.SessionStarted +=OnSessionStarted;
      // A single-player session starts at once and skips the lobby. Any other session type shows
      // the lobby and hides both selection layers.
      if(SessionManager.CurrentSession.SessionType==SessionType.SinglePlayer) SessionManager.CurrentSession.StartSession();
      else
      {
        _lobbyLayer.IsVisible = true;
        _selectModeLayer.IsVisible = false;
        _sessionsLayer.IsVisible = false;
      }


    }

    private void OnSessionStarted(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Allows the game component to update itself.
    /// </summary>
    /// <param name="gameTime">Snapshot of the game timing state.</param>
    public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
    {
      base.Update(gameTime);
      // X creates a single-player session, B a LAN session, and Y searches for LAN sessions. Only
      // the first button found pressed, in that order, acts.
      if(_selectModeLayer.IsVisible)
      {
        IdentifiedPlayer player = SunBurn.GetManager<SessionManager>().GetIdentifiedPlayer(LogicalPlayerIndex.One);
        if(player.Input.Buttons.X.IsPressed) SunBurn.GetManager<SessionManager>().CreateSinglePlayerSession();
        else if (player.Input.Buttons.B.IsPressed) SunBurn.GetManager<SessionManager>().CreateLanSession(2, null);
        else if(player.Input.Buttons.Y.IsPressed) SunBurn.GetManager<SessionManager>().FindSessions(SessionType.Lan, 1, null);
      }
      if(_sessionsLayer.IsVisible)
      {
        IdentifiedPlayer player = SunBurn.GetManager<SessionManager>().GetIdentifiedPlayer(LogicalPlayerIndex.One);
        // A stick tilt beyond ±0.5 moves the selection by one on every Update it is held. The
        // index stays within 0..Count-1, so with 3 sessions it never leaves 0–2.
        if (player.Input.ThumbSticks.LeftStick.Y > 0.5f)
        {
          if (_sessionsLayer.SelectedSession > 0) _sessionsLayer.SelectedSession--;
        }
        else if (player.Input.ThumbSticks.LeftStick.Y < -0.5f)
        {
          if (_sessionsLayer.SessionsFound.Count - 1 > _sessionsLayer.SelectedSession) _sessionsLayer.SelectedSession++;
        }
        if(player.Input.Buttons.A.IsPressed)
        {
          // The join result comes back through SessionJoined, which leads to
          // OnSessionCreatedOrJoined and the lobby.
          SunBurn.GetManager<SessionManager>().JoinSession(_sessionsLayer.SessionsFound[_sessionsLayer.SelectedSession]);
        }
      }
      if(_lobbyLayer.IsVisible)
      {
        IdentifiedPlayer player = SunBurn.GetManager<SessionManager>().GetIdentifiedPlayer(LogicalPlayerIndex.One);
        // Only the host can start the session from the lobby, by pressing Start.
        if (SessionManager.CurrentSession.IsHost && player.Input.Buttons.Start.IsPressed) SessionManager.CurrentSession.StartSession();
      }
    }

  }
}
