/*
 * Holds one frame's point and its Length, the number of times ToStack repeats it.
 */
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public struct AnimationFrame
	{
		public Point Frame;
		public int Length;
	}
}
