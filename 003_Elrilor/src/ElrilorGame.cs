namespace Elrilor
{
    using System;
    using Elrilor.Fonts;
    using Elrilor.Scenes;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The game: holds the current scene, the scenes kept for NavigateBack (each scene's Parent) and
    /// what every scene shares.
    /// </summary>
    public class ElrilorGame : Game
    {
        /// <summary>How far the transition bar opens on each update.</summary>
        private const int TransitionStep = 8;

        private readonly GraphicsDeviceManager _manager;
        private SceneBase _scene;

        /// <summary>
        /// The navigation asked for during this update; it takes effect before the next one, and a
        /// later request in the same update replaces an earlier one.
        /// </summary>
        private Action _navigation;

        public static ElrilorGame Current { get; private set; }

        public int ButtonTimeout => _scene.ButtonTimeout;
        public Texture2D FlatTexture { get; private set; }
        public FontBase BasicFont { get; private set; }
        public int Transition { get; private set; }
        public GameState State { get; private set; }

        public ElrilorGame()
        {
            Current = this;
            _manager = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = 800,
                PreferredBackBufferHeight = 480
            };
        }

        protected override void LoadContent()
        {
            FlatTexture = new Texture2D(GraphicsDevice, 1, 1);
            FlatTexture.SetData(new[] { Color.White });
            BasicFont = new Candara10(GraphicsDevice);
            Load();
        }

        /// <summary>
        /// The game's starting flow: a fresh state and the splash.
        /// </summary>
        public void Load()
        {
            State = new GameState();
            Navigate<StartScene>(clean: true);
        }

        /// <summary>
        /// Makes a new scene T current before the next update. clean disposes the scenes kept before;
        /// insertHistory keeps the current scene for NavigateBack, else it is disposed and the new scene
        /// returns where it would have.
        /// </summary>
        public void Navigate<T>(object package = null, bool clean = false, bool insertHistory = false) where T : SceneBase
        {
            _navigation = () =>
            {
                if (clean)
                {
                    for (var kept = _scene?.Parent; kept != null; kept = kept.Parent)
                    {
                        kept.Dispose();
                    }
                    if (_scene != null)
                    {
                        _scene.Parent = null;
                    }
                }
                var parent = insertHistory ? _scene : _scene?.Parent;
                if (!insertHistory)
                {
                    _scene?.Dispose();
                }
                _scene = (SceneBase)Activator.CreateInstance(typeof(T), _manager, GraphicsDevice, package);
                _scene.Parent = parent;
                Transition = 0;
            };
        }

        /// <summary>
        /// Before the next update, disposes the current scene and returns to the one kept in history,
        /// as it was left.
        /// </summary>
        public void NavigateBack()
        {
            _navigation = () =>
            {
                var parent = _scene.Parent;
                _scene.Dispose();
                _scene = parent;
                Transition = 0;
            };
        }

        protected override void Update(GameTime gameTime)
        {
            if (_navigation != null)
            {
                var navigation = _navigation;
                _navigation = null;
                navigation();
            }
            if (Transition < SceneBase.TargetWidth)
            {
                Transition += TransitionStep;
            }
            _scene.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            _scene.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
