/*
 * Base for sprites that have a size, a frame stack and smoothed screen motion. GetAnimationFrame
 * pops one frame per call and reloads from IdleAnimation when the stack is empty. Interpolate
 * eases the drawn position toward its target.
 */
using Elrilor.Extensions;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.Linq;

namespace Elrilor.Drawables
{
    public abstract class DrawableBase
    {
        public abstract Point Size { get; }

        public AnimationDefenition IdleAnimation { get; set; }
        public bool IdleAnimationEnabled { get; set; }

        bool _firstInterpolation = true;
        /// <summary>
        /// The first call jumps straight to the target. Later calls halve any gap larger than 2
        /// pixels and otherwise snap to the target.
        /// </summary>
        public Point Interpolate(Point location)
        {
            _previous = _previous.Interpolate(location, _firstInterpolation);
            _firstInterpolation = false;
            return _previous;
        }

        public void SetAnimation(AnimationDefenition def)
        {
            _animationStack = def.ToStack();
        }

        Stack<Point> _animationStack;
        Point _lastFrame;

        public Point GetAnimationFrame()
        {
            if (_animationStack == null || !_animationStack.Any())
            {
                if (IdleAnimationEnabled)
                {
                    _animationStack = IdleAnimation?.ToStack();
                }
            }
            // With no idle loop, the last frame stays on screen, or (0,0) if no frame has been
            // popped yet.
            if (_animationStack == null || !_animationStack.Any())
            {
                return _lastFrame;
            }

            _lastFrame = _animationStack.Pop();
            return _lastFrame;
        }

        Point _previous;
    }

    
}
