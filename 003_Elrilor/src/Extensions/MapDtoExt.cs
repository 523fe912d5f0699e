/*
 * Builds a grid one larger than the biggest key on each axis, so keys up to (4,2) give a 5-by-3
 * grid. Cells with no entry stay (0,0), and an empty Elements makes Max throw.
 */
using Microsoft.Xna.Framework;
using System.Linq;

namespace Elrilor.Extensions
{
    public static class MapDtoExt
    {
        public static Point[,] ToMap(this MapDto dto)
        {
            var maxX = dto.Elements.Keys.Max(e => e.X) + 1;
            var maxY = dto.Elements.Keys.Max(e => e.Y) + 1;
            var map = new Point[maxX, maxY];
            foreach (var item in dto.Elements)
            {
                map[item.Key.X, item.Key.Y] = new Point(item.Value.X, item.Value.Y);
            }
            return map;
        }
    }
}
