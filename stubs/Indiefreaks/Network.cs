// Stand-in for the Indiefreaks Game Framework's network layer over Xbox LIVE / System Link (Indiefreaks.Xna.Network):
// players are identified from the pads of this machine, and sessions live in this process, so a search finds
// the open sessions of that type hosted here. Session properties are not matched and nothing goes over a network.
using System;
using System.Collections.Generic;
using System.Linq;
using Indiefreaks.Xna.Core;
using Indiefreaks.Xna.Logic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Indiefreaks.Xna.Logic
{
    public enum LogicalPlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }
}

namespace Indiefreaks.Xna.Network
{
    public enum SessionType
    {
        SinglePlayer,
        Lan
    }

    public class InputButton
    {
        private bool _down;

        /// <summary>
        /// True on the update the button went down.
        /// </summary>
        public bool IsPressed { get; private set; }

        internal void Update(ButtonState state)
        {
            bool down = state == ButtonState.Pressed;
            IsPressed = down && !_down;
            _down = down;
        }
    }

    public class InputButtons
    {
        public InputButton A { get; } = new InputButton();
        public InputButton B { get; } = new InputButton();
        public InputButton X { get; } = new InputButton();
        public InputButton Y { get; } = new InputButton();
        public InputButton Start { get; } = new InputButton();
    }

    public class InputThumbSticks
    {
        public Vector2 LeftStick { get; internal set; }
    }

    /// <summary>
    /// One pad's input, read once an update.
    /// </summary>
    public class PlayerInput
    {
        private readonly PlayerIndex _pad;

        internal PlayerInput(PlayerIndex pad)
        {
            _pad = pad;
        }

        public InputButtons Buttons { get; } = new InputButtons();

        public InputThumbSticks ThumbSticks { get; } = new InputThumbSticks();

        internal void Update()
        {
            GamePadState state = GamePad.GetState(_pad);
            Buttons.A.Update(state.Buttons.A);
            Buttons.B.Update(state.Buttons.B);
            Buttons.X.Update(state.Buttons.X);
            Buttons.Y.Update(state.Buttons.Y);
            Buttons.Start.Update(state.Buttons.Start);
            ThumbSticks.LeftStick = state.ThumbSticks.Left;
        }
    }

    public class IdentifiedPlayer
    {
        internal IdentifiedPlayer(PlayerInput input)
        {
            Input = input;
        }

        public PlayerInput Input { get; private set; }
    }

    public class IdentifiedPlayerEventArgs : EventArgs
    {
    }

    public class SessionsFoundEventArgs : EventArgs
    {
        public SessionsFoundEventArgs(IList<AvailableSession> sessionsFound)
        {
            SessionsFound = sessionsFound;
        }

        public IList<AvailableSession> SessionsFound { get; private set; }
    }

    public class Session
    {
        internal readonly int MaxGamers;
        internal int GamerCount = 1;
        internal bool Started;
        /// <summary>
        /// The hosted session this one joined; null on the host.
        /// </summary>
        internal Session Host;

        internal Session(SessionType sessionType, int maxGamers)
        {
            SessionType = sessionType;
            MaxGamers = maxGamers;
        }

        public event EventHandler SessionStarted;

        public SessionType SessionType { get; private set; }

        public bool IsHost
        {
            get { return Host == null; }
        }

        /// <summary>
        /// In this stub, only the handlers of this object run and only its Started flag is set. A
        /// session joined from it is a separate object that is not told. In a real networked
        /// session, the start of the game reaches every gamer in it.
        /// </summary>
        public void StartSession()
        {
            Started = true;
            if (SessionStarted != null) SessionStarted(this, EventArgs.Empty);
        }
    }

    public class AvailableSession
    {
        internal readonly Session Session;

        internal AvailableSession(Session session)
        {
            Session = session;
        }

        public string HostName
        {
            get { return Environment.MachineName; }
        }

        public int CurrentGamerCount
        {
            get { return Session.GamerCount; }
        }

        /// <summary>
        /// Sessions of this process answer at once.
        /// </summary>
        public TimeSpan AverageRoundtripTime
        {
            get { return TimeSpan.Zero; }
        }
    }

    public class SessionManager : IUpdatableManager
    {
        private static readonly List<Session> HostedSessions = new List<Session>();
        private readonly PlayerInput[] _pads = new PlayerInput[4];
        private readonly IdentifiedPlayer[] _players = new IdentifiedPlayer[4];
        private bool _identifying;

        public SessionManager()
        {
            for (int i = 0; i < _pads.Length; i++) _pads[i] = new PlayerInput((PlayerIndex)i);
        }

        public event EventHandler<IdentifiedPlayerEventArgs> PlayerLogin;
        public event EventHandler SessionCreated;
        public event EventHandler SessionJoined;
        public event EventHandler<SessionsFoundEventArgs> SessionsFound;

        public static Session CurrentSession { get; private set; }

        /// <summary>
        /// From now on, the next pad to press A or Start logs in as the next logical player.
        /// </summary>
        public void BeginPlayerIdentification()
        {
            _identifying = true;
        }

        public void EndPlayerIdentification()
        {
            _identifying = false;
        }

        public IdentifiedPlayer GetIdentifiedPlayer(LogicalPlayerIndex index)
        {
            return _players[(int)index];
        }

        public void CreateSinglePlayerSession()
        {
            Host(new Session(SessionType.SinglePlayer, 1));
        }

        public void CreateLanSession(int maxGamers, IDictionary<string, int> sessionProperties)
        {
            Host(new Session(SessionType.Lan, maxGamers));
        }

        /// <summary>
        /// Reports the sessions of that type hosted in this process that have not started and
        /// have room for another gamer.
        /// </summary>
        public void FindSessions(SessionType sessionType, int maxLocalGamers, IDictionary<string, int> sessionProperties)
        {
            List<AvailableSession> found = HostedSessions
                .Where(s => s.SessionType == sessionType && !s.Started && s.GamerCount < s.MaxGamers)
                .Select(s => new AvailableSession(s)).ToList();
            if (SessionsFound != null) SessionsFound(this, new SessionsFoundEventArgs(found));
        }

        public void JoinSession(AvailableSession availableSession)
        {
            Session host = availableSession.Session;
            host.GamerCount++;
            CurrentSession = new Session(host.SessionType, host.MaxGamers) { Host = host, GamerCount = host.GamerCount };
            if (SessionJoined != null) SessionJoined(this, EventArgs.Empty);
        }

        private void Host(Session session)
        {
            HostedSessions.Add(session);
            CurrentSession = session;
            if (SessionCreated != null) SessionCreated(this, EventArgs.Empty);
        }

        void IUpdatableManager.Update(GameTime gameTime)
        {
            foreach (PlayerInput pad in _pads)
            {
                pad.Update();
                int free = Array.IndexOf(_players, null);
                if (!_identifying || free < 0 || _players.Any(p => p != null && p.Input == pad)) continue;
                if (pad.Buttons.A.IsPressed || pad.Buttons.Start.IsPressed)
                {
                    _players[free] = new IdentifiedPlayer(pad);
                    if (PlayerLogin != null) PlayerLogin(this, new IdentifiedPlayerEventArgs());
                }
            }
        }
    }
}
