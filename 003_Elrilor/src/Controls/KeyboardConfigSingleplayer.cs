/*
 * A single-keyboard layout. Movement uses WASD or the arrows, battle sides use OemComma or
 * OemQuestion plus the arrows, M is magic, and Enter or Space accepts. Exit, fullscreen, restart
 * and key polling come from KeyboardConfigBase.
 */
using Microsoft.Xna.Framework.Input;

namespace Elrilor.Controls
{
    public partial class KeyboardConfigSingleplayer : KeyboardConfigBase
    {
        /// <summary>
        /// Keyed by OemComma, so its count stays separate from MoveLeftButton even though both
        /// react to the Left arrow.
        /// </summary>
        public override ControlState BattleLeftButton => ProcessButton(Keys.OemComma, Keys.Left);
        public override ControlState BattleRightButton => ProcessButton(Keys.OemQuestion, Keys.Right);
        public override ControlState MoveLeftButton => ProcessButton(Keys.A, Keys.Left);
        public override ControlState MoveUpButton => ProcessButton(Keys.W, Keys.Up);
        public override ControlState MoveRightButton => ProcessButton(Keys.D, Keys.Right);
        public override ControlState MoveDownButton => ProcessButton(Keys.S, Keys.Down);
        public override ControlState MagicButton => ProcessButton(Keys.M);
        public override ControlState UiNextButton => ProcessButton(Keys.Down, Keys.Right);
        public override ControlState UiPrevButton => ProcessButton(Keys.Up, Keys.Left);
        public override ControlState UiAcceptButton => ProcessButton(Keys.Enter, Keys.Space);

        /// <summary>
        /// A grid of Q W E over A S D. W, A, S and D are also the first keys of the move
        /// properties, so each of those cells shares one hold count with its move property.
        /// </summary>
        protected override ControlState GetFieldCell(int x, int y)
        {
            if (x == 0 && y == 0)
            {
                return ProcessButton(Keys.Q);
            }
            if (x == 1 && y == 0)
            {
                return ProcessButton(Keys.W);
            }
            if (x == 2 && y == 0)
            {
                return ProcessButton(Keys.E);
            }
            if (x == 0 && y == 1)
            {
                return ProcessButton(Keys.A);
            }
            if (x == 1 && y == 1)
            {
                return ProcessButton(Keys.S);
            }
            if (x == 2 && y == 1)
            {
                return ProcessButton(Keys.D);
            }
            return ControlState.None;
        }
    }
}
