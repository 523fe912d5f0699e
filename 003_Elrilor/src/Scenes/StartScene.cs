namespace Elrilor.Scenes
{
    using Elrilor.Controls;
    using Elrilor.Fonts;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    /// <summary>
    /// Сцена заставки.
    /// </summary>
    public class StartScene : SceneBase<object>
    {
        /// <summary>
        /// The splash text, centred once in the constructor from the font's measured width and
        /// height.
        /// </summary>
        private const string SpecialText = "На конкурс ELRILOR #142";
        private FontBase _font;
        private int _specialX;
        private int _specialY;
        private float _opacity = 0;

        /// <summary>
        /// Инициализирует новый экземпляр, используя указанные данные игры.
        /// </summary>
        public StartScene(GraphicsDeviceManager manager, GraphicsDevice device, object package) : base(manager, device, package)
        {
        	_font = ElrilorGame.Current.BasicFont;
        	var width = _font.MeasureString(SpecialText);
        	_specialX = (TargetWidth - width) / 2;
        	_specialY = (TargetHeight - _font.Height) / 2;
        }

        /// <summary>
        /// Вызывается для освобождения памяти ресурсов сцены.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Вызывается для отображения текущего состояния сцены.
        /// </summary>
        protected override void Draw(SceneIterationArgument e)
        {
            // The text colour is scaled by the opacity, giving a fade from dark.
            e.Device.Clear(Palette.Dark);
            // Вместо заставки просто выводим текст с титрами.
            e.Batch.DrawText(_font, SpecialText, new Vector2(_specialX, _specialY), new Color((int)(Palette.Light.R * _opacity), (int)(Palette.Light.G * _opacity), (int)(Palette.Light.B * _opacity)));
        }

        /// <summary>
        /// Вызывается для обновления состояния сцены.
        /// </summary>
        protected override void Update(SceneIterationArgument e)
        {
            // The fade rises 0.02 per update, so it takes about 50 updates before the menu opens.
            _opacity += .02f;

            if (_opacity >= 1)
            {
                ElrilorGame.Current.Navigate<MenuScene>(clean: true, insertHistory: true);
            }
        }
    }
}
