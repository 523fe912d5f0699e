/*
 * A keyboard base that binds Escape, F11 and F5 to exit, fullscreen and restart. It answers button
 * checks from a keyboard snapshot taken in Refresh; subclasses bind the remaining actions.
 */
using Microsoft.Xna.Framework.Input;

namespace Elrilor.Controls
{
    public abstract class KeyboardConfigBase : ControlConfigBase<Keys>
    {
        public override ControlState ExitButton => ProcessButton(Keys.Escape);
        public override ControlState FullscreenButton => ProcessButton(Keys.F11);
        public override ControlState RestartButton => ProcessButton(Keys.F5);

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
