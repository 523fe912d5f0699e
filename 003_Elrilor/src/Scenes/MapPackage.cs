namespace Elrilor.Scenes
{
    using Elrilor.Drawables;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// Data for the map scene. Map, when given, is used instead of the file named by MapLink.
    /// </summary>
    public class MapPackage
    {
        public int Background { get; set; }
        public string MapLink { get; set; }
        public Point[,] Map { get; set; }
        public MapPlayer Player { get; set; }
        public MapAlly[] Allies { get; set; }
        public MapEnemy[] Enemies { get; set; }
    }
}
