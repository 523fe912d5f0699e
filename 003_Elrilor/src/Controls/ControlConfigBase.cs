/*
 * Turns raw device input into a ControlState for each game action, and holds rumble strength for
 * the controller. Subclasses supply a button for each action and a CheckButton test against a
 * snapshot taken in their Refresh override. That override must run once per frame before any
 * property is read. Each property read then advances a frame count in ProcessButton. Feedback sets
 * VibrateLeft and VibrateRight, and Refresh decays them.
 */
using Elrilor.Controls;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;

namespace Elrilor.Controls
{
    public abstract class ControlConfigBase
    {
        public abstract ControlState ExitButton { get; }
        public abstract ControlState FullscreenButton { get; }
        public abstract ControlState RestartButton { get; }
        public abstract ControlState BattleLeftButton { get; }
        public abstract ControlState BattleRightButton { get; }
        public abstract ControlState MoveLeftButton { get; }
        public abstract ControlState MoveUpButton { get; }
        public abstract ControlState MoveRightButton { get; }
        public abstract ControlState MoveDownButton { get; }
        public abstract ControlState MagicButton { get; }
        public abstract ControlState UiNextButton { get; }
        public abstract ControlState UiPrevButton { get; }
        public abstract ControlState UiAcceptButton { get; }
        protected abstract ControlState GetFieldCell(int x, int y);
        public FieldCell FieldCell { get; }


        /// <summary>
        /// Rumble strength for each motor. Refresh multiplies each by 0.9, so 1.0 becomes 0.9, then
        /// 0.81, fading over the following frames.
        /// </summary>
        public float VibrateLeft;
        public float VibrateRight;

        public ControlConfigBase()
        {
            // The lambda delays the abstract GetFieldCell call until the grid is indexed, which is
            // after the subclass is fully built.
            FieldCell = new FieldCell((x, y) => GetFieldCell(x, y));
        }

        public virtual void Refresh()
        {
            VibrateLeft *= 0.9f;
            VibrateRight *= 0.9f;
        }

        /// <summary>
        /// A null side keeps its current strength, so Feedback(1f, null) changes only the left
        /// motor.
        /// </summary>
        public void Feedback(float? left, float? right)
        {
            if (left.HasValue)
            {
                VibrateLeft = left.Value;
            }
            if (right.HasValue)
            {
                VibrateRight = right.Value;
            }
        }
    }

    public abstract class ControlConfigBase<T> : ControlConfigBase
    {
        protected abstract bool CheckButton(T button);
        /// <summary>
        /// The count is keyed by the first button, so properties that start with the same button
        /// share one count, and each call advances it. With a ButtonTimeout of 10, a held button
        /// gives Press, then Hold for ten calls, then None for ten more. The count then resets to
        /// zero and Press comes again, so it repeats every 22 calls. Letting go gives one Release.
        /// </summary>
        protected ControlState ProcessButton(params T[] buttons)
        {
            var b = buttons.First();
            var pressed = buttons.Any(x => CheckButton(x));
            _dict.TryGetValue(b, out var val);

            if (pressed)
            {
                _dict[b] = val + 1;
            }
            else
            {
                _dict[b] = 0;
            }

            if (val > ElrilorGame.Current.ButtonTimeout * 2)
            {
                _dict[b] = 0;
                return ControlState.None;
            }
            else if (pressed && val > ElrilorGame.Current.ButtonTimeout)
            {
                return ControlState.None;
            }
            else
            {
                var isState = val > 0;

                if (isState && pressed)
                {
                    return ControlState.Hold;
                }
                else if (isState && !pressed)
                {
                    return ControlState.Release;
                }
                else if (!isState && pressed)
                {
                    return ControlState.Press;
                }
                else
                {
                    return ControlState.None;
                }
            }
        }

        Dictionary<T, int> _dict = new Dictionary<T, int>();
    }
}
