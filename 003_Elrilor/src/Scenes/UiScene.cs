/*
 * Draws every control of a UiPackage in list order, but gives Update to only the one focused
 * control per iteration. After that control updates, its FocusDirection decides the move: Next or
 * Prev shifts focus and wraps at either end, and Auto repeats the last move.
 */
namespace Elrilor.Scenes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elrilor.Controls;
    using Elrilor.Fonts;
    using Elrilor.Scenes.UI.Controls;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    public class UiScene : SceneBase<UiPackage>
    {
        private List<ControlBase> _controls;
        private int _focus;
        private FocusDirection _direction = FocusDirection.Next;

        public UiScene(GraphicsDeviceManager manager, GraphicsDevice device, UiPackage package) : base(manager, device, package)
        {
            _controls = new List<ControlBase>(package.Controls);
        }

        protected override void Draw(SceneIterationArgument e)
        {
            _controls.ForEach(c =>
            {
                c.Draw(e);
            });
        }

        protected override void Update(SceneIterationArgument e)
        {
            // An empty Controls array makes this index throw. With four controls, Next from 3
            // wraps to 0 and Prev from 0 wraps to 3. Any direction other than Next, Prev or Auto
            // leaves focus where it is.
            var current = _controls[_focus];
            current.Update(e);

            var direction = current.FocusDirection;
            if (direction == FocusDirection.Auto)
            {
                direction = _direction;
            }
            if (direction == FocusDirection.Next)
            {
                _direction = direction;
                _focus++;
                if (_focus == _controls.Count)
                {
                    _focus = 0;
                }
            }
            if (direction == FocusDirection.Prev)
            {
                _direction = direction;
                _focus--;
                if (_focus < 0)
                {
                    _focus = _controls.Count - 1;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
