/*
 * A scrollable, word-wrapped text panel. Setting Text wraps it to Size.X once. Update moves a line
 * offset on the UI next and prev presses and passes focus on at either end. Draw prints the lines
 * that fit and, while FocusDirection is None, a border and a scroll bar.
 */
using System.Collections.Generic;
using Elrilor.Fonts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Elrilor.Scenes.UI;
using Elrilor.Scenes.UI.Controls;
using Elrilor.Controls;

namespace Elrilor.Scenes.UI.Controls
{
    public class TextBlock : ControlBase
    {
        public FontBase Font { get; set; }
        public Color TextColor { get; set; }
        public Texture2D BorderTexture { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; } = 1;

        private string _text;
        public string Text
        {
            get
            {
                return _text;
            }
            // Font must be set before Text, and later changes to Size do not rewrap the text.
            set
            {
                _text = value;
                _lines = Font.PrepareLines(Text, Size.X);
            }
        }

        public override void Update(SceneIterationArgument e)
        {
            FocusDirection = FocusDirection.None;
            // TextColor is a struct and never null, so only Font and Text decide this check.
            if (!IsAllSet(Font, Text, TextColor))
            {
                FocusDirection = FocusDirection.Auto;
                return;
            }

            // Scrolls while the remaining lines overflow the panel. With a line height of 16, 10
            // lines and Size.Y of 100, skip 3 leaves 112-100=12, so it moves to 4. At skip 4,
            // 96-100 is negative, so focus moves Next.
            if (e.Control.UiNextButton.Pressed())
            {
                if ((Font.Height * (_lines.Count - _skipLines)) - Size.Y > 0)
                {
                    _skipLines++;
                }
                else
                {
                    FocusDirection = FocusDirection.Next;
                }
            }
            if (e.Control.UiPrevButton.Pressed())
            {
                if (_skipLines > 0)
                {
                    _skipLines--;
                }
                else
                {
                    FocusDirection = FocusDirection.Prev;
                }
            }
        }


        private List<string> _lines;
        private int _skipLines;

        public override void Draw(SceneIterationArgument e)
        {
            if (!IsAllSet(Font, Text)) return;

            var offset = (-_skipLines) * Font.Height;
            var drawn = 0;
            foreach (var item in _lines)
            {
                // Lines scrolled above the top are skipped, and the loop stops at the first line
                // that would cross the bottom edge.
                if (Location.Y + offset < Location.Y)
                {
                    offset += Font.Height;
                    continue;
                }


                if (Location.Y + offset + Font.Height > Location.Y + Size.Y)
                {
                    break;
                }

                e.Batch.DrawText(Font, item, new Vector2(Location.X, Location.Y + offset), TextColor);
                drawn++;
                offset += Font.Height;
            }

            if (FocusDirection == FocusDirection.None)
            {
                e.Batch.Draw(BorderTexture, new Rectangle(Location.X, Location.Y, BorderWidth, Size.Y), BorderColor);
                e.Batch.Draw(BorderTexture, new Rectangle(Location.X, Location.Y, Size.X, BorderWidth), BorderColor);
                e.Batch.Draw(BorderTexture, new Rectangle(Location.X + Size.X - BorderWidth, Location.Y, BorderWidth, Size.Y), BorderColor);
                e.Batch.Draw(BorderTexture, new Rectangle(Location.X, Location.Y + Size.Y - BorderWidth, Size.X, BorderWidth), BorderColor);


                // The bar's height is the shown share of the panel, and its top moves with the
                // scroll. With 10 lines, 6 drawn and Size.Y of 100, the bar is 60 high; at skip 2
                // it sits (100-60)*2/4=20 pixels down.
                var scrollBarHeight = drawn * Size.Y / _lines.Count;
                var fieldHeight = _lines.Count - drawn;
                // Every line fits, so no bar is drawn.
                if (fieldHeight == 0)
                {
                    return;
                }
                var scrollBarY = ((Size.Y - scrollBarHeight) * _skipLines) / fieldHeight;
                e.Batch.Draw(BorderTexture, new Rectangle(Location.X + Size.X - 3, Location.Y + scrollBarY, 1, scrollBarHeight), BorderColor);
            }
        }
    }
}
