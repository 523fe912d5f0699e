/*
 * A focusable button that draws centred text on a tinted texture and runs Command on accept.
 * Update resets FocusDirection to None each frame, then sets Next or Prev when a UI navigation
 * button is pressed. Draw treats None as active.
 */
using System;
using Elrilor.Fonts;
using Elrilor.Scenes.UI;
using Elrilor.Scenes.UI.Controls;
using Elrilor.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Elrilor.Scenes.UI.Controls
{
    public class Button:ControlBase
    {
        public FontBase Font { get; set; }
        public Texture2D Texture { get; set; }
        public Color ActiveBackground { get; set; }
        public Color InactiveBackground { get; set; }
        public Color ActiveForeground { get; set; }
        public Color InactiveForeground { get; set; }
        public string Content { get; set; }
        public Action Command { get; set; }

        public override void Update(SceneIterationArgument e)
        {
            FocusDirection = FocusDirection.None;
            if (e.Control.UiNextButton.Pressed()) FocusDirection = FocusDirection.Next;
            if (e.Control.UiPrevButton.Pressed()) FocusDirection = FocusDirection.Prev;
            if (e.Control.UiAcceptButton.Pressed()) Command?.Invoke();
        }

        public override void Draw(SceneIterationArgument e)
        {
            // Draws nothing until Font, Texture and Content are set. Before the first Update,
            // FocusDirection is Auto, so the inactive colours apply.
            if (!IsAllSet(Font, Texture, Content)) return;

            var background = FocusDirection == FocusDirection.None ? ActiveBackground : InactiveBackground;
            var color = FocusDirection == FocusDirection.None ? ActiveForeground : InactiveForeground;
            
            e.Batch.Draw(Texture, new Rectangle(Location, Size), background);
            // Centring example: a 200-wide button with 60-wide text starts the text 70 pixels in.
            // The vertical offset uses the font's line height.
            var contentWidth = (Size.X - Font.MeasureString(Content)) / 2;
            var contentHeight = (Size.Y - Font.Height) / 2;
            e.Batch.DrawText(Font, Content, new Vector2(Location.X + contentWidth, Location.Y + contentHeight), color);
        }
    }
}
