/*
 * Battle sprite for the player, with three health pips and idle and attack animations. Lowering
 * Health starts the death animation on each pip whose X is at or above the new value. The base
 * class pops animation frames one at a time and falls back to the idle loop when they run out.
 */
using Elrilor.Controls;
using Elrilor.Drawables;
using Elrilor.Fonts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Elrilor.Drawables
{
    public class BattlePlayer : DrawableBase
    {
        /// <summary>
        /// Going from 3 to 1 kills pips 1 and 2 and leaves pip 0. Pips that are already dead are
        /// skipped, and raising Health revives none.
        /// </summary>
        public int Health
        {
            get
            {
                return _health;
            }
            set
            {
                _health = value;

                foreach (var item in HealthBar.Where(e => e.X >= _health && e.IsAlive))
                {
                    item.AnimateDeath();
                }
            }
        }
        public override Point Size { get; } = new Point(49, 58);

        public BattlePlayer()
        {
            IdleAnimation = DefaultAnimation;
            IdleAnimationEnabled = true;
        }

        /// <summary>
        /// Replaces any running animation with frames (0,1) and (0,2), each with Length 4, followed
        /// by (0,0).
        /// </summary>
        public void AnimateAttack()
        {
            SetAnimation(new AnimationDefenition
            {
                new AnimationFrame
                {
                    Frame = new Point(0, 1),
                    Length = 4
                },
                new AnimationFrame
                {
                    Frame = new Point(0, 2),
                    Length = 4
                },
                new AnimationFrame
                {
                    Frame = new Point(0, 0),
                    Length = 0
                }
            });
        }

        private int _health = 3;
        public List<HealthBarElement> HealthBar = new List<HealthBarElement>()
            {
                new HealthBarElement{X = 0},
                new HealthBarElement{X = 1 },
                new HealthBarElement{X = 2 }
            };
        public byte X = 1;

        /// <summary>
        /// Two identical (0,0) frames. This is the idle loop, loaded again whenever the frame stack
        /// empties.
        /// </summary>
        readonly AnimationDefenition DefaultAnimation = new AnimationDefenition()
        {
            new AnimationFrame{ Frame = new Point(0, 0), Length = 3 },
            new AnimationFrame{ Frame = new Point(0, 0), Length = 3 }
        };
    }
}
