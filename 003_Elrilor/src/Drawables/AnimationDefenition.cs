/*
 * Expands a frame list into a stack of points, repeating each frame's point Length times.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public class AnimationDefenition : List<AnimationFrame>
	{
		public Stack<Point> ToStack()
		{
			var stack = new Stack<Point>();

			// Reversing first makes the first frame pop first; the second Reverse restores the
			// list's order.
			Reverse();

			foreach (var animationFrame in this)
			{
				for (int i = 0; i < animationFrame.Length; i++)
				{
					stack.Push(animationFrame.Frame);
				}
			}

			Reverse();

			return stack;
		}
	}
}
