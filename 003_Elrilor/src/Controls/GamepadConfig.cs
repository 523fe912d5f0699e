/*
 * Binds each game action to buttons on the first player's gamepad. Refresh snapshots the pad and
 * sends the current rumble values before the base call decays them, so a Feedback value is applied
 * at full strength on the next frame. Each property read after that tests buttons against the
 * snapshot through ProcessButton. Properties that share a first button share one hold count:
 * BattleLeftButton with MoveLeftButton, BattleRightButton with MoveRightButton, and UiAcceptButton
 * with field cell (1,1).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Elrilor.Controls
{
    public partial class GamepadConfig : ControlConfigBase<Buttons>
    {
        private GamePadState _state;

        public override ControlState ExitButton => ProcessButton(Buttons.BigButton);
        public override ControlState FullscreenButton => ProcessButton(Buttons.Back);
        public override ControlState RestartButton => ProcessButton(Buttons.Start);
        /// <summary>
        /// Reacts to either the stick or the D-pad, but the count is keyed by the stick direction.
        /// </summary>
        public override ControlState BattleLeftButton => ProcessButton(Buttons.LeftThumbstickLeft, Buttons.DPadLeft);
        public override ControlState BattleRightButton => ProcessButton(Buttons.LeftThumbstickRight, Buttons.DPadRight);
        public override ControlState MoveLeftButton => ProcessButton(Buttons.LeftThumbstickLeft);
        public override ControlState MoveUpButton => ProcessButton(Buttons.LeftThumbstickUp);
        public override ControlState MoveRightButton => ProcessButton(Buttons.LeftThumbstickRight);
        public override ControlState MoveDownButton => ProcessButton(Buttons.LeftThumbstickDown);
        public override ControlState MagicButton => ProcessButton(Buttons.RightShoulder);
        public override ControlState UiNextButton => ProcessButton(Buttons.DPadDown, Buttons.DPadRight);
        public override ControlState UiPrevButton => ProcessButton(Buttons.DPadUp, Buttons.DPadLeft);
        public override ControlState UiAcceptButton => ProcessButton(Buttons.A);
        /// <summary>
        /// A 3-by-2 grid. The top row is left trigger, Y and right trigger; the bottom row is X, A
        /// and B. Any other cell reads None.
        /// </summary>
        protected override ControlState GetFieldCell(int x, int y)
        {
            if (x == 0 && y == 0)
            {
                return ProcessButton(Buttons.LeftTrigger);
            }
            if (x == 1 && y == 0)
            {
                return ProcessButton(Buttons.Y);
            }
            if (x == 2 && y == 0)
            {
                return ProcessButton(Buttons.RightTrigger);
            }
            if (x == 0 && y == 1)
            {
                return ProcessButton(Buttons.X);
            }
            if (x == 1 && y == 1)
            {
                return ProcessButton(Buttons.A);
            }
            if (x == 2 && y == 1)
            {
                return ProcessButton(Buttons.B);
            }
            return ControlState.None;
        }

        protected override bool CheckButton(Buttons button)
        {
            return _state.IsButtonDown(button);
        }

        public override void Refresh()
        {
            // Read once here so that every property read in the frame sees the same buttons.
            _state = GamePad.GetState(PlayerIndex.One);
            GamePad.SetVibration(PlayerIndex.One, VibrateLeft, VibrateRight);
            base.Refresh();
        }
    }
}
