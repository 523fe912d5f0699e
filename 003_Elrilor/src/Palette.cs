namespace Elrilor
{
    using Microsoft.Xna.Framework;

    /// <summary>
    /// The colours the scenes and controls draw with.
    /// </summary>
    public static class Palette
    {
        public static readonly Color Dark = new Color(27, 27, 47);
        public static readonly Color Light = new Color(242, 235, 211);
        public static readonly Color Blue1 = new Color(46, 58, 89);
        public static readonly Color Blue2 = new Color(63, 111, 181);
        public static readonly Color Tan2 = new Color(181, 155, 110);
    }
}
