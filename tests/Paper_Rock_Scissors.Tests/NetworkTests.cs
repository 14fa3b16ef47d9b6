/*
 * Drives the network lobby screens through GameHost and checks both layer visibility and the
 * session exposed by SessionManager.CurrentSession. Each test first loads the lobby with Load,
 * then steps through the press-start, mode-selection, session-list and lobby layers.
 * CurrentSession is static and is replaced by each session created, so tests read it right after
 * the action that should have changed it.
 */
using System.Collections.Generic;
using Indiefreaks.Xna.Network;
using Xunit;
using static Paper_Rock_Scissors.Tests.GameHost;

namespace Paper_Rock_Scissors.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void LobbyScreensHostAndStartSessions()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                // The lobby opens on its press-start layer, and A moves it to mode selection.
                object lobby = Load(host);
                Assert.True(Visible(lobby, "_pressStartLayer"));
                host.Press(pad, A);
                Assert.True(Visible(lobby, "_selectModeLayer"));
                Assert.False(Visible(lobby, "_pressStartLayer"));

                // X starts a single-player session at once. B then creates and hosts a LAN session
                // that replaces it and shows the lobby layer, where Start starts that session.
                host.Press(pad, X);
                Assert.Equal(SessionType.SinglePlayer, SessionManager.CurrentSession.SessionType);
                Assert.True(Get<bool>(SessionManager.CurrentSession, "Started"));

                host.Press(pad, B);
                Session session = SessionManager.CurrentSession;
                Assert.Equal(SessionType.Lan, session.SessionType);
                Assert.True(session.IsHost);
                Assert.True(Visible(lobby, "_lobbyLayer"));
                Assert.False(Visible(lobby, "_selectModeLayer"));
                host.Press(pad, Start);
                Assert.True(Get<bool>(session, "Started"));
            }
        }

        [Fact]
        public void FindingLanSessionsListsThemAndJoinsTheSelectedOne()
        {
            // A separate SessionManager creates two LAN sessions before the game runs.
            // CurrentSession is captured after each creation because the next one replaces it.
            var elsewhere = new SessionManager();
            elsewhere.CreateLanSession(2, null);
            Session first = SessionManager.CurrentSession;
            elsewhere.CreateLanSession(2, null);
            Session second = SessionManager.CurrentSession;
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object lobby = Load(host);
                host.Press(pad, A);
                // Y on mode selection searches and lists both sessions.
                host.Press(pad, Y);
                Assert.True(Visible(lobby, "_sessionsLayer"));
                object list = Get(lobby, "_sessionsLayer");
                Assert.Equal(2, Get<IList<AvailableSession>>(list, "SessionsFound").Count);

                // Deflecting the stick moves the selection to 1 once five frames have run, and the
                // opposite deflection returns it to 0.
                host.Stick(pad, 1, short.MaxValue);
                host.Frames(5);
                Assert.Equal(1, Get<int>(list, "SelectedSession"));
                host.Stick(pad, 1, short.MinValue);
                Assert.Equal(0, Get<int>(list, "SelectedSession"));
                host.Stick(pad, 1, 0);
                host.Press(pad, A);
                // Joining entry 0 connects to the first session created, as a client rather than
                // the host.
                Assert.Same(first, Get(SessionManager.CurrentSession, "Host"));
                Assert.False(SessionManager.CurrentSession.IsHost);
                Assert.True(Visible(lobby, "_lobbyLayer"));
            }
            second.StartSession();
        }

        [Fact]
        public void FindingNoSessionsSaysSo()
        {
            using (var host = new GameHost())
            {
                int pad = host.Plug();
                object lobby = Load(host);
                // Start leaves the press-start layer as A does. Y then finds nothing, sets
                // _noSessionsFound and keeps mode selection showing.
                host.Press(pad, Start);
                host.Press(pad, Y);
                Assert.True(Get<bool>(Get(lobby, "_selectModeLayer"), "_noSessionsFound"));
                Assert.True(Visible(lobby, "_selectModeLayer"));
                Assert.False(Visible(lobby, "_sessionsLayer"));
            }
        }

        /// <summary>Nothing in the game starts the lobby screens; the application loads them here.</summary>
        static object Load(GameHost host)
        {
            // State is read after the load, so it returns the lobby object the tests assert on.
            host.On(() => host.Game.LoadGameState(new MainGameState(host.Game)));
            return host.State;
        }
    }
}
