/*
 * Defines a battle enemy whose idle animation alternates rows 0 and 1 of column Kind, with Kind
 * drawn at random from 0 to 2 per instance. The constructor then calls GetAnimationFrame a random
 * number of times. AnimateHit swaps in fourteen frames that run from row 13 back down to row 0.
 */
using System;
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public class BattleEnemy : DrawableBase
	{
		/// <summary>
		/// One Random is shared by every BattleEnemy.
		/// </summary>
		private static readonly Random Random = new Random();

		public byte X;
		public byte Y;
		public int Health;
		public int ShootingChance;
		public int Texture;
		public override Point Size { get; } = new Point(30, 27);
		public Color Color = Color.White;
		/// <summary>
		/// Field initializers run before the constructor body, so Kind is already set when
		/// IdleAnimation is built.
		/// </summary>
		public int Kind = Random.Next(0, 3);

		public BattleEnemy()
		{
			IdleAnimation = new AnimationDefenition
			{
				new AnimationFrame {Frame = new Point(Kind, 0), Length = 6},
				new AnimationFrame {Frame = new Point(Kind, 1), Length = 6},
			};

			IdleAnimationEnabled = true;

			// The bound is redrawn on each pass, so the loop stops at the first i not below a
			// fresh draw from 0 to 29; a first draw of 0 skips it entirely.
			for (int i = 0; i < Random.Next(0, 30); i++)
			{
				GetAnimationFrame();
			}
		}

		public void AnimateHit()
		{
			// Fourteen frames of Length 2 give 28 stack entries.
			SetAnimation(new AnimationDefenition
			{
				new AnimationFrame {Frame = new Point(Kind, 13), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 12), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 11), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 10), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 9), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 8), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 7), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 6), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 5), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 4), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 3), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 2), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 1), Length = 2},
				new AnimationFrame {Frame = new Point(Kind, 0), Length = 2},
			});
		}
	}
}
