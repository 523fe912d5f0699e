/*
 * Animates the map player, with up, right, down and left mapped to columns 0 to 3.
 */
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public class MapPlayer : DrawableBase
	{
		public byte X;
		public byte Y;
		public override Point Size => new Point(16);

		public void AnimateUp(bool hasMovement)
		{
			AnimateMovement(0, hasMovement);
		}

		public void AnimateRight(bool hasMovement)
		{
			AnimateMovement(1, hasMovement);
		}

		public void AnimateDown(bool hasMovement)
		{
			AnimateMovement(2, hasMovement);
		}

		public void AnimateLeft(bool hasMovement)
		{
			AnimateMovement(3, hasMovement);
		}

		/// <summary>
		/// When moving, a two-frame animation in rows 2 and 3 plays. The idle frames in rows 0 and
		/// 1 are always replaced, so they stay in the column of the last direction given, even with
		/// no movement.
		/// </summary>
		private void AnimateMovement(int x, bool hasMovement)
		{
			if (hasMovement)
			{
				SetAnimation(new AnimationDefenition
				{
					new AnimationFrame {Frame = new Point(x, 2), Length = 6},
					new AnimationFrame {Frame = new Point(x, 3), Length = 6},
				});
			}

			IdleAnimation = new AnimationDefenition
			{
				new AnimationFrame {Frame = new Point(x, 0), Length = 6},
				new AnimationFrame {Frame = new Point(x, 1), Length = 6},
			};

			IdleAnimationEnabled = true;
		}
	}
}
