/*
 * A bitmap font drawn from a grid texture. The constructor reads the subclass tables into two
 * lookups: a width for each character and an atlas cell for each Alphabet character. DrawText,
 * PrepareLines and MeasureString all use the same width lookup, so wrapping and drawing agree on
 * line width. '_' must be in WidthMap, because it is the fallback width.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Elrilor;
using Elrilor.Fonts;

namespace Elrilor.Fonts
{
    public abstract class FontBase : IDisposable
    {
        protected abstract Dictionary<int, string> WidthMap { get; }
        protected abstract int Columns { get; }
        public abstract int Height { get; }
        protected abstract string FontName { get; }
        protected abstract string Alphabet { get; }
        protected abstract int MaxWidth { get; }
        private Texture2D _texture;
        private Point _size;
        private Dictionary<char, int> _width;
        private Dictionary<char, Point> _positions;

        /// <summary>
        /// Runs before any subclass constructor body, so the abstract properties it reads see none
        /// of the state that constructor sets.
        /// </summary>
        public FontBase(GraphicsDevice device)
        {
            _texture = device.ReadTexture2D(FontName);
            _size = new Point(MaxWidth, Height);
            _width = new Dictionary<char, int>();
            foreach (var item in WidthMap)
            {
                var map = item.Value;
                for (var i = 0; i < map.Length; i++)
                {
                    var c = map[i];
                    _width[c] = item.Key;
                }
            }

            var x = 0;
            var y = 0;
            _positions = new Dictionary<char, Point>();
            // Add throws on a repeated character, so Alphabet must list each character only once.
            foreach (var c in Alphabet)
            {
                _positions.Add(c, new Point(x * MaxWidth, y * Height));
                x++;
                if (x == Columns)
                {
                    x = 0;
                    y++;
                }
            }
        }

        /// <summary>
        /// Carriage returns are dropped. Each glyph is cut from a MaxWidth-by-Height cell but
        /// advances by its own width. A character that is in Alphabet must also be in WidthMap, or
        /// the width lookup throws.
        /// </summary>
        public void DrawText(SpriteBatch spriteBatch, string text, Vector2 position, Color color)
        {
            var x = 0;
            var txt = text.Replace("\r", string.Empty);
            for (int i = 0; i < txt.Length; i++)
            {
                var c = txt[i];
                // A space, or a character the font lacks, takes the width MeasureChar gives it.
                if (c == ' ' || !_positions.ContainsKey(c))
                {
                    x += _width['_'];
                    continue;
                }
                var cellPos = _positions[c];
                spriteBatch.Draw(_texture, new Vector2(position.X + x, position.Y), new Rectangle(cellPos, _size), color);
                x += _width[c];
            }
        }

        /// <summary>
        /// Greedy wrapping for each newline-separated paragraph. Each token costs its width plus
        /// one space, and a token that does not fit the remaining width starts a new line. With a
        /// target of 30 and a space of 8, a 14-wide word leaves 30-14-8=8, so a second 14-wide word
        /// wraps. Lines keep a trailing space. A token wider than the target still gets a line of
        /// its own, after an empty line if it is the first token.
        /// </summary>
        public List<string> PrepareLines(string text, int targetWidth)
        {
            var lines = text.Split(new[] { '\n' });
            var list = new List<string>();
            foreach (var line in lines)
            {
                var limit = targetWidth;
                var spaceWidth = MeasureChar(' ');
                var tokens = line.Split(new[] { ' ' });
                var sb = new StringBuilder();
                foreach (var token in tokens)
                {
                    var tokenSize = MeasureString(token);
                    if (tokenSize > limit || limit <= 0) // Check if we have to wrap
                    {
                        list.Add(sb.ToString());
                        sb = new StringBuilder();
                        limit = targetWidth;
                    }
                    limit -= tokenSize;
                    limit -= spaceWidth;
                    sb.Append(token);
                    sb.Append(' ');
                }
                list.Add(sb.ToString());
            }

            return list;
        }

        public int MeasureString(string text)
        {
            var width = 0;
            foreach (var c in text)
            {
                width += MeasureChar(c);
            }
            return width;
        }

        /// <summary>
        /// Unknown characters, space included, measure the same as '_'.
        /// </summary>
        public int MeasureChar(char c)
        {
            if (!_width.ContainsKey(c))
            {
                return _width['_'];
            }
            else
            {
                return _width[c];
            }
        }


        public void Dispose()
        {
            _texture?.Dispose();
        }
    }
}
