/*
 * An extension that lets a SpriteBatch draw text through a FontBase, so call sites read like other
 * batch draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Elrilor.Fonts;

namespace Elrilor.Fonts
{
    public static class SpriteBatchExt
    {
        public static void DrawText(this SpriteBatch spriteBatch, FontBase font, string text, Vector2 position, Color color)
        {
            font.DrawText(spriteBatch, text, position, color);
        }
    }
}
