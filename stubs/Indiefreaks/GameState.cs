// Stand-in for the Indiefreaks Game Framework's game states (Indiefreaks.Xna.Core): a state holds layers drawn in
// the order they were added; a state made with a scene size also renders the SunBurn scene's submitted entities
// through the submitted camera beneath its layers. SunBurn.GetManager hands out the managers of the running game.
using System;
using System.Collections.Generic;
using Indiefreaks.Xna.Rendering;
using Indiefreaks.Xna.Rendering.Camera;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace Indiefreaks.Xna.Core
{
    public abstract class GameState
    {
        private readonly List<Layer> _layers = new List<Layer>();
        private readonly bool _rendersScene;

        protected GameState(string name, Application application)
        {
            Application = application;
        }

        protected GameState(string name, Application application, int width, int height, DetailPreference lightingDetail, DetailPreference shadowDetail)
            : this(name, application)
        {
            _rendersScene = true;
        }

        public Application Application { get; private set; }

        public event EventHandler LoadingCompleted;

        public virtual void Initialize()
        {
        }

        public void AddLayer(Layer layer)
        {
            _layers.Add(layer);
        }

        /// <summary>
        /// Updates the managers of the scene, such as the players' input for sessions.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            foreach (object manager in new List<object>(SunBurn.Managers.Values))
                if (manager is IUpdatableManager) ((IUpdatableManager)manager).Update(gameTime);
        }

        protected virtual void OnLoadingCompleted()
        {
            if (LoadingCompleted != null) LoadingCompleted(this, EventArgs.Empty);
        }

        internal void RaiseLoadingCompleted()
        {
            OnLoadingCompleted();
        }

        internal void Load()
        {
            Initialize();
            foreach (Layer layer in _layers)
                if (layer is IContentHost) ((IContentHost)layer).LoadContent(Application, Application.Content);
        }

        internal void Unload()
        {
            foreach (Layer layer in _layers)
                if (layer is IContentHost) ((IContentHost)layer).UnloadContent(Application);
        }

        internal void Draw(GameTime gameTime)
        {
            TargetCamera3D camera = SunBurn.GetManager<CameraManager>(false)?.ActiveCamera;
            if (_rendersScene && camera != null)
            {
                GraphicsDevice device = Application.GraphicsDevice;
                device.DepthStencilState = DepthStencilState.Default;
                ISceneState scene = new SceneState { View = camera.View, Projection = camera.Projection };
                foreach (SceneEntity entity in SunBurn.GetManager<ObjectManager>().Entities)
                {
                    IRenderEntity renderEntity = entity as IRenderEntity;
                    if (renderEntity != null && renderEntity.Visible) renderEntity.Render(scene, device);
                }
            }
            foreach (Layer layer in _layers)
            {
                if (!layer.IsVisible) continue;
                layer.BeginDraw(gameTime);
                layer.Draw(gameTime);
            }
        }
    }

    /// <summary>
    /// A state shown while another loads; it follows that state's LoadingCompleted.
    /// </summary>
    public abstract class LoadingGameState : GameState
    {
        protected LoadingGameState(string name, Application application) : base(name, application)
        {
        }

        internal void Follow(GameState gameState)
        {
            gameState.LoadingCompleted += OnGameStateLoadingCompleted;
        }

        protected virtual void OnGameStateLoadingCompleted(object sender, EventArgs e)
        {
            ((GameState)sender).LoadingCompleted -= OnGameStateLoadingCompleted;
        }
    }

    /// <summary>
    /// A manager that works every frame.
    /// </summary>
    internal interface IUpdatableManager
    {
        void Update(GameTime gameTime);
    }

    public static class SunBurn
    {
        internal static readonly Dictionary<Type, object> Managers = new Dictionary<Type, object>();

        /// <summary>
        /// The game's manager of that type; a required one is made when first asked for.
        /// </summary>
        public static T GetManager<T>(bool isRequired = true) where T : class, new()
        {
            object manager;
            if (!Managers.TryGetValue(typeof(T), out manager) && isRequired)
                Managers[typeof(T)] = manager = new T();
            return (T)manager;
        }
    }
}
