using Microsoft.Xna.Framework.Input;

namespace Elrilor.Controls
{
    public abstract class KeyboardConfigBase : ControlConfigBase<Keys>
    {
        public override ControlState ExitButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.Escape);
        public override ControlState FullscreenButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.F11);
        public override ControlState RestartButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.F5);

        protected override bool CheckButton(Keys button)
        {
            return _state.IsKeyDown(button);
        }

        private KeyboardState _state;

        public override void Refresh()
        {
            _state = Keyboard.GetState();
            base.Refresh();
        }
    }
}
