using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Paper_Rock_Scissors.Tests
{
    /// <summary>
    /// Runs the real game, as Boot starts it, on the one thread every game of this process uses, and
    /// plays it from a test with SDL virtual gamepads. Work for the game runs at the start of an update,
    /// one piece an update.
    /// </summary>
    public sealed unsafe class GameHost : IDisposable
    {
        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6, Up = 11, Down = 12, Left = 13, Right = 14;
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static readonly BlockingCollection<Action> GameThread = new BlockingCollection<Action>();
        readonly BlockingCollection<Action> _updateWork = new BlockingCollection<Action>();
        readonly TaskCompletionSource<bool> _ended = new TaskCompletionSource<bool>();
        readonly List<IntPtr> _pads = new List<IntPtr>();
        public readonly Paper_Rock_Scissors Game;

        static GameHost()
        {
            // Native code reads these, so they go into the process's own environment.
            setenv("SDL_VIDEODRIVER", "offscreen", 0);
            setenv("ALSOFT_DRIVERS", "null", 1);
            // Kept loaded, so the GL dispatch of one game does not go away under the next one.
            NativeLibrary.Load("libEGL.so.1");
            NativeLibrary.Load("libGL.so.1");
            new Thread(() => { foreach (Action work in GameThread.GetConsumingEnumerable()) work(); }) { IsBackground = true }.Start();
        }

        public GameHost()
        {
            var created = new TaskCompletionSource<Paper_Rock_Scissors>();
            GameThread.Add(() =>
            {
                try
                {
                    using (var game = new Paper_Rock_Scissors())
                    {
                        game.IsFixedTimeStep = false;
                        game.Components.Add(new Driver(game, _updateWork));
                        created.SetResult(game);
                        game.Run();
                    }
                    _ended.SetResult(true);
                }
                catch (Exception e)
                {
                    created.TrySetException(e);
                    _ended.TrySetException(e);
                }
                // Disposing a game shuts the sound system down; the next game starts it again.
                typeof(SoundEffect).GetField("_systemState", Any).SetValue(null, 0);
                // MonoGame deletes a disposed game's GL context only after the next game's first frame,
                // when the next context may have been given the same address: delete it while none is.
                typeof(GraphicsDevice).GetMethod("DisposeContexts", Any).Invoke(null, null);
            });
            Game = created.Task.Result;
            WaitFor(() => Get(Game, "_gameState") is MenuMainGameState);
        }

        public bool Ended => _ended.Task.IsCompleted;

        /// <summary>Runs a game bought in full, where two players may play, with two pads plugged in.</summary>
        public static void TwoPlayers(Action<GameHost, int, int> play)
        {
            Guide.SimulateTrialMode = false;
            try
            {
                using (var host = new GameHost())
                    play(host, host.Plug(), host.Plug());
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>Runs work at the start of the game's next update and returns its result.</summary>
        public T On<T>(Func<T> work)
        {
            var result = new TaskCompletionSource<T>();
            _updateWork.Add(() => { try { result.SetResult(work()); } catch (Exception e) { result.SetException(e); } });
            if (Task.WaitAny(new Task[] { result.Task, _ended.Task }, TimeSpan.FromSeconds(30)) < 0 || !result.Task.IsCompleted)
                throw new TimeoutException("the game did not update or has ended");
            return result.Task.Result;
        }

        public void On(Action work) => On(() => { work(); return 0; });

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) On(() => 0);
        }

        /// <summary>Updates the game until the condition, read between updates, holds.</summary>
        public void WaitFor(Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!On(condition)) Assert.True(DateTime.Now < end, "timed out waiting for the game");
        }

        public void WaitEnded() => Assert.True(_ended.Task.Wait(TimeSpan.FromSeconds(30)), "the game did not end");

        /// <summary>Plugs in a virtual gamepad; the first is PlayerIndex.One.</summary>
        public int Plug()
        {
            On(() => _pads.Add(((delegate* unmanaged<int, IntPtr>)Sdl("SDL_JoystickOpen"))(
                ((delegate* unmanaged<int, int, int, int, int>)Sdl("SDL_JoystickAttachVirtual"))(1, 6, 15, 0))));
            Frames(3);
            return _pads.Count - 1;
        }

        public void Unplug(int pad)
        {
            On(() =>
            {
                int instance = ((delegate* unmanaged<IntPtr, int>)Sdl("SDL_JoystickInstanceID"))(_pads[pad]);
                ((delegate* unmanaged<IntPtr, void>)Sdl("SDL_JoystickClose"))(_pads[pad]);
                ((delegate* unmanaged<int, int>)Sdl("SDL_JoystickDetachVirtual"))(IndexOf(instance));
                _pads[pad] = IntPtr.Zero;
            });
            Frames(3);
        }

        public void Hold(int pad, int button, bool down)
        {
            On(() => ((delegate* unmanaged<IntPtr, int, byte, int>)Sdl("SDL_JoystickSetVirtualButton"))(_pads[pad], button, (byte)(down ? 1 : 0)));
        }

        public void Press(int pad, int button, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Hold(pad, button, true);
                Frames(2);
                Hold(pad, button, false);
                Frames(2);
            }
        }

        /// <summary>Axis 0 is the left stick's X, 1 its Y, where -32768 is up.</summary>
        public void Stick(int pad, int axis, short value)
        {
            On(() => ((delegate* unmanaged<IntPtr, int, short, int>)Sdl("SDL_JoystickSetVirtualAxis"))(_pads[pad], axis, value));
            Frames(2);
        }

        /// <summary>The state the game runs now.</summary>
        public object State => On(() => Get(Game, "_gameState"));

        public static object Get(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return field.GetValue(owner);
                PropertyInfo property = type.GetProperty(name, Any);
                if (property != null) return property.GetValue(owner);
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        public static T Get<T>(object owner, string name) => (T)Get(owner, name);

        public static bool Visible(object state, string layer) => Get<bool>(Get(state, layer), "IsVisible");

        public void Dispose()
        {
            if (!Ended)
            {
                for (int pad = 0; pad < _pads.Count; pad++)
                    if (_pads[pad] != IntPtr.Zero) Unplug(pad);
                On(() => Game.Exit());
            }
            _ended.Task.Wait(TimeSpan.FromSeconds(30));
        }

        int IndexOf(int instance)
        {
            int count = ((delegate* unmanaged<int>)Sdl("SDL_NumJoysticks"))();
            for (int i = 0; i < count; i++)
                if (((delegate* unmanaged<int, int>)Sdl("SDL_JoystickGetDeviceInstanceID"))(i) == instance) return i;
            return -1;
        }

        [DllImport("libc.so.6")]
        static extern int setenv(string name, string value, int overwrite);

        static IntPtr Sdl(string function) => NativeLibrary.GetExport(SdlLibrary, function);

        // The SDL library MonoGame loaded, so the virtual pads are the ones it reads.
        static readonly IntPtr SdlLibrary = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", Any).GetValue(null);

        sealed class Driver : GameComponent
        {
            readonly BlockingCollection<Action> _work;

            public Driver(Game game, BlockingCollection<Action> work) : base(game) { _work = work; }

            public override void Update(GameTime gameTime)
            {
                // The software renderer queues frames that the offscreen driver never waits for.
                Thread.Sleep(10);
                // One piece of work an update, so what a test does in turn reaches the game in turn.
                if (_work.TryTake(out Action work)) work();
            }
        }
    }
}
