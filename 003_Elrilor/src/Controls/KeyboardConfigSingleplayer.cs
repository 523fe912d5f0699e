namespace Elrilor.Controls
{
    public partial class KeyboardConfigSingleplayer : KeyboardConfigBase
    {
        public override ControlState BattleLeftButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.OemComma, Microsoft.Xna.Framework.Input.Keys.Left);
        public override ControlState BattleRightButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.OemQuestion, Microsoft.Xna.Framework.Input.Keys.Right);
        public override ControlState MoveLeftButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.A, Microsoft.Xna.Framework.Input.Keys.Left);
        public override ControlState MoveUpButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.W, Microsoft.Xna.Framework.Input.Keys.Up);
        public override ControlState MoveRightButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.D, Microsoft.Xna.Framework.Input.Keys.Right);
        public override ControlState MoveDownButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.S, Microsoft.Xna.Framework.Input.Keys.Down);
        public override ControlState MagicButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.M);
        public override ControlState UiNextButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.Down, Microsoft.Xna.Framework.Input.Keys.Right);
        public override ControlState UiPrevButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.Up, Microsoft.Xna.Framework.Input.Keys.Left);
        public override ControlState UiAcceptButton => ProcessButton(Microsoft.Xna.Framework.Input.Keys.Enter, Microsoft.Xna.Framework.Input.Keys.Space);

        protected override ControlState GetFieldCell(int x, int y)
        {
            if (x == 0 && y == 0)
            {
                return ProcessButton(Microsoft.Xna.Framework.Input.Keys.Q);
            }
            if (x == 1 && y == 0)
            {
                return ProcessButton(Microsoft.Xna.Framework.Input.Keys.W);
            }
            if (x == 2 && y == 0)
            {
                return ProcessButton(Microsoft.Xna.Framework.Input.Keys.E);
            }
            if (x == 0 && y == 1)
            {
                return ProcessButton(Microsoft.Xna.Framework.Input.Keys.A);
            }
            if (x == 1 && y == 1)
            {
                return ProcessButton(Microsoft.Xna.Framework.Input.Keys.S);
            }
            if (x == 2 && y == 1)
            {
                return ProcessButton(Microsoft.Xna.Framework.Input.Keys.D);
            }
            return ControlState.None;
        }
    }
}
