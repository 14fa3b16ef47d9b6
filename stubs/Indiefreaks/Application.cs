// Stand-in for the Indiefreaks Game Framework's Application (Indiefreaks.Xna.Core): a MonoGame Game that runs
// one GameState at a time, loads a new one behind a loading state, fades the screen in, and gives the states
// a content manager that tags each loaded Model's meshes with the BoundingVolume SunBurn's processor put there.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;

namespace Indiefreaks.Xna.Core
{
    public interface IContentCatalogue
    {
    }

    public interface IContentHost
    {
        void LoadContent(IContentCatalogue catalogue, ContentManager manager);
        void UnloadContent(IContentCatalogue catalogue);
    }

    public class Application : Game, IContentCatalogue
    {
        /// <summary>
        /// A loading state shows at least this long, as loading from disc took, so a button held from
        /// the last screen is let go before the new state reads the pads.
        /// </summary>
        private const double LoadingSeconds = 1;

        private GameState _gameState;
        private GameState _pendingGameState;
        private double _loadingTime;
        private SpriteBatch _spriteBatch;
        private Texture2D _pixel;
        private Color _fadeColor;
        private float _fadeSeconds;
        private float _fadeLeft;

        public Application(string title, string contentRoot)
        {
            GraphicsDeviceManager = new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 1280, PreferredBackBufferHeight = 720 };
            Window.Title = title;
            Content = new SceneContentManager(Services, contentRoot);
            SunBurn.Managers.Clear();
        }

        public static GraphicsDeviceManager GraphicsDeviceManager { get; private set; }

        /// <summary>
        /// Initialises the state, loads its layers' content and makes it the current state.
        /// </summary>
        public void LoadGameState(GameState gameState)
        {
            _pendingGameState = null;
            gameState.Load();
            Show(gameState);
            gameState.RaiseLoadingCompleted();
        }

        /// <summary>
        /// Shows the loading state at once; the new state is loaded once the loading state has shown
        /// long enough, and then replaces it.
        /// </summary>
        public void LoadGameState(GameState gameState, LoadingGameState loadingGameState)
        {
            loadingGameState.Load();
            Show(loadingGameState);
            loadingGameState.Follow(gameState);
            _pendingGameState = gameState;
            _loadingTime = 0;
        }

        /// <summary>
        /// A full-screen colour that fades out over the given time.
        /// </summary>
        public void FadeIn(Color color, float seconds)
        {
            _fadeColor = color;
            _fadeSeconds = _fadeLeft = seconds;
        }

        private void Show(GameState gameState)
        {
            if (_gameState != null) _gameState.Unload();
            _gameState = gameState;
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            _pixel = new Texture2D(GraphicsDevice, 1, 1);
            _pixel.SetData(new[] { Color.White });
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (_pendingGameState != null && (_loadingTime += gameTime.ElapsedGameTime.TotalSeconds) >= LoadingSeconds)
                LoadGameState(_pendingGameState);
            if (_gameState != null) _gameState.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            if (_gameState != null) _gameState.Draw(gameTime);
            if (_fadeLeft > 0)
            {
                _spriteBatch.Begin();
                _spriteBatch.Draw(_pixel, GraphicsDevice.Viewport.Bounds, _fadeColor * (_fadeLeft / _fadeSeconds));
                _spriteBatch.End();
                _fadeLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            base.Draw(gameTime);
        }

        private class SceneContentManager : ContentManager
        {
            public SceneContentManager(GameServiceContainer services, string rootDirectory) : base(services, rootDirectory)
            {
            }

            public override T Load<T>(string assetName)
            {
                T asset = base.Load<T>(assetName);
                Model model = asset as Model;
                if (model != null)
                    foreach (ModelMesh mesh in model.Meshes)
                        mesh.Tag = new BoundingVolume { BoundingSphere = mesh.BoundingSphere, BoundingBox = BoundingBox.CreateFromSphere(mesh.BoundingSphere) };
                return asset;
            }
        }
    }
}
