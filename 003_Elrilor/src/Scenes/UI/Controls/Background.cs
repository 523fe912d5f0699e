/*
 * Clears the whole render target to Color when drawn. It reports FocusDirection.Auto on every
 * Update, so it never keeps UiScene's focus.
 */
namespace Elrilor.Scenes.UI.Controls
{
    using Elrilor.Scenes;
    using Microsoft.Xna.Framework;

    public class Background : ControlBase
    {
        public Color Color { get; set; }

        public override void Update(SceneIterationArgument e)
        {
            FocusDirection = FocusDirection.Auto;
        }

        public override void Draw(SceneIterationArgument e)
        {
            e.Device.Clear(Color);
        }
    }
}
