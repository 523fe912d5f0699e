/*
 * Plain data for a 10-by-10 bullet sprite. It holds a byte grid position (0 to 255), a speed, a
 * tint, a pixel offset and a DeleteMark flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Elrilor.Drawables
{
    public class BattleBullet : DrawableBase
    {
        public override Point Size { get; } = new Point(10);

        public byte X;
        public byte Y;
        public int Speed;
        public Color Color;
        public Point Offset;
        public bool DeleteMark;
    }
}
