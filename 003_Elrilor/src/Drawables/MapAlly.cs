/*
 * Defines a map ally with a position, texture and story, whose nearness test also requires
 * CanPlay.
 */
using System;
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public class MapAlly : DrawableBase
	{
		public byte X;
		public byte Y;
		public int Texture;
		public string Story;
		public bool CanPlay = true;
		public override Point Size => new Point(16);

		public bool IsNear(MapPlayer p)
		{
			if (!CanPlay) return false;

			// Byte operands are promoted to int, so X=0 and p.X=255 give -255 rather than
			// wrapping; diagonal neighbours count as near.
			if (Math.Abs(X - p.X) > 1) return false;

			if (Math.Abs(Y - p.Y) > 1) return false;

			return true;
		}
	}
}
