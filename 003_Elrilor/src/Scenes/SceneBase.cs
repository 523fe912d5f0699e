namespace Elrilor.Scenes
{
    using System;
    using Elrilor.Controls;
    using Elrilor.Drawables;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    /// <summary>
    /// Базовый класс для всех сцен. Для вызова электронной фигни необходимо использовать наследника SceneBase{T} с конкретным типом данных фигни-пакета.
    /// </summary>
    public abstract class SceneBase : IDisposable
    {
        /// <summary>
        /// Ширина окна по умолчанию.
        /// </summary>
        public const int TargetWidth = 160;

        /// <summary>
        /// Высота окна по умолчанию.
        /// </summary>
        public const int TargetHeight = 144;

        /// <summary>
        /// Родительская сцена.
        /// </summary>
        public SceneBase Parent { get; set; }

        /// <summary>
        /// Возвращает задержку между возможностью нажатия кнопок.
        /// </summary>
        public virtual int ButtonTimeout { get; } = 10;

        /// <summary>
        /// Вызывается для обновления состояния сцены.
        /// </summary>
        public abstract void Update(GameTime time);

        /// <summary>
        /// Вызывается для обновления отображения сцены.
        /// </summary>
        public abstract void Draw(GameTime time);

        /// <summary>
        /// Вызывается для освобождения памяти ресурсов сцены.
        /// </summary>
        public abstract void Dispose();
    }

    /// <summary>
    /// Базовый класс для сцен. Разграничивает обработку и отображение, а также выполняет инициализацию и реализует общую для всех сцен логику.
    /// </summary>
    public abstract class SceneBase<T> : SceneBase
    {
        /// <summary>
        /// One argument object is built per scene and reused every frame. Its GameTime is
        /// overwritten on each Update and Draw.
        /// </summary>
        private SceneIterationArgument _arg;
        private RenderTarget2D _render;

        /// <summary>
        /// Вызывается для обработки состояния сцены.
        /// </summary>
        protected abstract void Update(SceneIterationArgument e);

        /// <summary>
        /// Вызывается для отображения текущего состояния сцены.
        /// </summary>
        protected abstract void Draw(SceneIterationArgument e);

        /// <summary>
        /// Инициализирует новый экземпляр, используя указанные данные игры.
        /// </summary>
        public SceneBase(GraphicsDeviceManager manager, GraphicsDevice device, T package)
        {
            // Every scene renders at a fixed 160x144 into its own render target, which is then
            // scaled to the window.
            var screen = new Point(TargetWidth, TargetHeight);
            _render = new RenderTarget2D(device, screen.X, screen.Y, false, device.PresentationParameters.BackBufferFormat, DepthFormat.Depth24);
            SpriteBatch batch = new SpriteBatch(device);
            // The input scheme is picked once, when the scene is built. Connecting a gamepad later
            // takes effect only on the next scene.
            ControlConfigBase controlConfig = GamePad.GetCapabilities(PlayerIndex.One).IsConnected ? new GamepadConfig() : new KeyboardConfigSingleplayer();
            _arg = new SceneIterationArgument(manager, device, batch, controlConfig, screen);
        }

        /// <summary>
        /// Освобождает цель отрисовки и SpriteBatch сцены; наследники вызывают его из своего Dispose.
        /// </summary>
        public override void Dispose()
        {
            _render.Dispose();
            _arg.Batch.Dispose();
        }

        /// <summary>
        /// Вызывается для обновления состояния сцены.
        /// </summary>
        public override void Update(GameTime time)
        {
            var e = _arg;
            e.GameTime = time;

            e.Control.Refresh();
            // Global keys are checked before the scene's own Update. After a restart or exit, this
            // frame's scene Update still runs.
            if (e.Control.RestartButton.Released())
            {
                ElrilorGame.Current.Load();
            }
            if (e.Control.FullscreenButton.Released())
            {
                e.Manager.IsFullScreen = !e.Manager.IsFullScreen;
                if (e.Manager.IsFullScreen)
                {
                    e.Manager.PreferredBackBufferWidth = e.Device.Adapter.CurrentDisplayMode.Width;
                    e.Manager.PreferredBackBufferHeight = e.Device.Adapter.CurrentDisplayMode.Height;
                }
                else
                {
                    // The windowed size is fixed at 800x480 and does not restore the previous
                    // window size.
                    e.Manager.PreferredBackBufferWidth = 800;
                    e.Manager.PreferredBackBufferHeight = 480;
                }
                e.Manager.ApplyChanges();
            }
            if (e.Control.ExitButton.Released())
            {
                ElrilorGame.Current.Exit();
            }

            Update(e);
        }

        /// <summary>
        /// Вызывается для отображения текущего состояния сцены.
        /// </summary>
        public override void Draw(GameTime time)
        {
            var e = _arg;
            var device = e.Device;
            var batch = e.Batch;
            var screen = e.ScreenSize;
            var manager = e.Manager;
            
            e.GameTime = time;
            
            device.SetRenderTarget(_render);
            batch.Begin();
            Draw(e);
            // The transition overlay is a dark bar covering TargetWidth minus Transition pixels from
            // the left. It shrinks as Transition grows, and at TargetWidth or above nothing is drawn.
            if (ElrilorGame.Current.Transition > 0)
            {
                batch.Draw(ElrilorGame.Current.FlatTexture, new Rectangle(0, 0, TargetWidth - ElrilorGame.Current.Transition, TargetHeight), Palette.Dark);
            }
            batch.End();

            double scaleX = (double)manager.PreferredBackBufferWidth / screen.X;
            double scaleY = (double)manager.PreferredBackBufferHeight / screen.Y;
            // The image is scaled uniformly to fit and centred on the longer axis. For example
            // 800x480 gives scales 5 and 3.33, so 533x480 is drawn at x=133.
            var scale = Math.Min(scaleX, scaleY);
            var newWidth = (int)(screen.X * scale);
            var newHeight = (int)(screen.Y * scale);
            var newX = scaleX < scaleY ? 0 : (manager.PreferredBackBufferWidth - newWidth) / 2;
            var newY = scaleY < scaleX ? 0 : (manager.PreferredBackBufferHeight - newHeight) / 2;

            device.SetRenderTarget(null);
            // Shake strength is the sum of the vibration values times a tenth of the window
            // height. It is used as an exclusive upper bound for a random pixel offset, so the
            // offset is only positive.
            int controllerVibrate = (int)((e.Control.VibrateLeft + e.Control.VibrateRight) * (manager.PreferredBackBufferHeight / 10));
            device.Clear(Palette.Dark);
            // Point sampling keeps the enlarged pixels sharp.
            batch.Begin(samplerState: SamplerState.PointClamp);
            batch.Draw(_render,
                new Rectangle(
                    newX + (controllerVibrate > 0 ? e.Random.Next(controllerVibrate): 0), 
                    newY + (controllerVibrate > 0 ? e.Random.Next(controllerVibrate) : 0), 
                    newWidth, 
                    newHeight),
                Color.White);
            batch.End();
        }
    }
}
