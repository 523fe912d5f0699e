/*
 * Point helpers for screen placement. ApplyCamera subtracts the camera offset. Interpolate moves
 * halfway toward the target when it is more than 2 units away and otherwise snaps to it.
 */
using Microsoft.Xna.Framework;
using System.Linq;

namespace Elrilor.Extensions
{
    public static class PointExt
    {
        public static Point ApplyCamera(this Point point, Point camera)
        {
            return new Point(point.X - camera.X, point.Y - camera.Y);
        }
        public static Point Interpolate(this Point from, Point to, bool canSkip = true)
        {
            var start = from.ToVector2();
            var end = to.ToVector2();

            // When canSkip is true, a start of (0,0) counts as unset and jumps straight to the
            // target.
            if (canSkip && start == Vector2.Zero)
            {
                return end.ToPoint();
            }

            if (Vector2.Distance(end, start) > 2f)
            {
                end = (end + start) / 2;
            }

            return end.ToPoint();
        }
    }
}
