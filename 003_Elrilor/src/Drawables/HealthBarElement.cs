/*
 * Defines a health bar element whose idle animation cycles rows 0 to 3 of column 0, at Length 6
 * each. The constructor then calls GetAnimationFrame a random number of times. AnimateDeath clears
 * IsAlive, plays nine frames down column 1 and disables the idle animation.
 */
using System;
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public class HealthBarElement : DrawableBase
	{
		private static readonly Random Random = new Random();

		public byte X;

		public override Point Size => new Point(17, 20);

		public bool IsAlive { get; private set; } = true;

		public HealthBarElement()
		{
			IdleAnimation = new AnimationDefenition
			{
				new AnimationFrame {Frame = new Point(0, 0), Length = 6},
				new AnimationFrame {Frame = new Point(0, 1), Length = 6},
				new AnimationFrame {Frame = new Point(0, 2), Length = 6},
				new AnimationFrame {Frame = new Point(0, 3), Length = 6},
			};

			IdleAnimationEnabled = true;

			// The bound is redrawn on each pass, so the count is not uniform from 0 to 29.
			for (int i = 0; i < Random.Next(0, 30); i++)
			{
				GetAnimationFrame();
			}
		}

		public void AnimateDeath()
		{
			// IsAlive has a private setter, and in this code it only ever changes from true to
			// false, here.
			IsAlive = false;

			SetAnimation(new AnimationDefenition
			{
				new AnimationFrame {Frame = new Point(1, 0), Length = 6},
				new AnimationFrame {Frame = new Point(1, 1), Length = 6},
				new AnimationFrame {Frame = new Point(1, 2), Length = 6},
				new AnimationFrame {Frame = new Point(1, 3), Length = 6},
				new AnimationFrame {Frame = new Point(1, 4), Length = 6},
				new AnimationFrame {Frame = new Point(1, 5), Length = 6},
				new AnimationFrame {Frame = new Point(1, 6), Length = 6},
				new AnimationFrame {Frame = new Point(1, 7), Length = 6},
				new AnimationFrame {Frame = new Point(1, 8), Length = 6},
			});

			// This runs after SetAnimation.
			IdleAnimationEnabled = false;
		}
	}
}
