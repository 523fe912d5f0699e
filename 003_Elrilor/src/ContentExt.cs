/*
 * Reads textures, maps and stories from files in a Content folder beside the program. Each reader
 * adds the file's extension to the given name and builds the full path with ContentPath before
 * parsing.
 */
namespace Elrilor
{
    using System;
    using System.IO;
    using Elrilor.Extensions;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using StoryEngine.Core;

    /// <summary>
    /// Reads the game's files from the Content folder beside the program; no content pipeline is needed.
    /// </summary>
    public static class ContentExt
    {
        public static Texture2D ReadTexture2D(this GraphicsDevice device, string name)
        {
            return Texture2D.FromFile(device, ContentPath(name + ".png"));
        }

        public static Point[,] ReadMap(this GraphicsDevice device, string name)
        {
            // The JSON is read into a MapDto, then ToMap turns it into a grid of tile cells.
            return File.ReadAllText(ContentPath(name + ".json")).FromJson<MapDto>().ToMap();
        }

        public static History ReadHistory(this GraphicsDevice device, string name)
        {
            return File.ReadAllText(ContentPath(name + ".json")).FromJson<History>();
        }

        private static string ContentPath(string file)
        {
            return Path.Combine(AppContext.BaseDirectory, "Content", file);
        }
    }
}
