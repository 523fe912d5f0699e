/*
 * Turns the current point of a story History into a UiScene layout. Choice buttons, or a single
 * next button when there are no choices, stack up from the bottom edge. A TextPoint's text fills
 * the space above them. Each button steps the shared History and navigates to a new StoryScene
 * with the same package, so every point gets a freshly built scene. At a point with no variants
 * and no next points, the package Callback runs instead.
 */
namespace Elrilor.Scenes
{
    using System.Collections.Generic;
    using System.Linq;
    using Elrilor.Fonts;
    using Elrilor.Scenes.UI.Controls;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using StoryEngine.Core;
    using StoryEngine.Core.HistoryPoints;

    public class StoryScene : UiScene
    {
        private const int ButtonHeight = 20;

        public StoryScene(GraphicsDeviceManager manager, GraphicsDevice device, StoryPackage package) : base(manager, device, CreatePackage(package))
        {
        }

        private static UiPackage CreatePackage(StoryPackage package)
        {
            // The History is read and bound only once per package, and later scenes for that
            // package reuse it with its steps kept. The two bindings link story values to
            // State.Player.Good and State.Player.Evil.
            if (package.Story == null)
            {
                package.Story = ElrilorGame.Current.GraphicsDevice.ReadHistory(package.StoryLink)
                    .WithBinding("Добро", ElrilorGame.Current.State.Player.Good, v => ElrilorGame.Current.State.Player.Good = v)
                    .WithBinding("Зло", ElrilorGame.Current.State.Player.Evil, v => ElrilorGame.Current.State.Player.Evil = v);
            }
            var point = package.Story.GetCurrentPoint();
            var result = new UiPackage();
            var list = new List<ControlBase>()
            {
                new Background()
                {
                    Color = Palette.Light
                }
            };
            // y counts the pixels that buttons already use at the bottom; each new button sits at
            // TargetHeight - y - 20.
            int y = 0;
            // A point without choices gets a single "Next" button at the bottom edge.
            if(point.Variants.Any() == false)
            {
                list.Add(new Button() {
                    Font = ElrilorGame.Current.BasicFont,
                    Texture = ElrilorGame.Current.FlatTexture,
                    Content = "Далее",
                    Location = new Point(0, TargetHeight - y - ButtonHeight),
                    Size = new Point(TargetWidth, ButtonHeight),
                    ActiveBackground = Palette.Blue2,
                    InactiveBackground = Palette.Blue1,
                    ActiveForeground = Palette.Light,
                    InactiveForeground = Palette.Tan2,
                    Command = () => 
                    {
                        if (point.NextPossiblePoints.Any())
                        {
                            package.Story.Step(-1);
                            // Step(-1) advances without a choice, and the new scene is built from
                            // the advanced point.
                            ElrilorGame.Current.Navigate<StoryScene>(package, insertHistory: false, clean: false);
                        }
                        else
                        {
                            package.Callback?.Invoke();
                        }
                    }
                });
                y += ButtonHeight;
            }
            // Variants are added from last to first, so the last one sits at the bottom. With
            // three variants, variant 2 is at y 124, variant 1 at 104 and variant 0 at 84, which
            // leaves an 84-pixel TextBlock.
            for (int i = point.Variants.Count - 1; i >= 0; i--)
            {
                // The copy is needed because a for loop's variable is shared by every lambda
                // created in it. Capturing i directly would make every button call Step(-1).
                int current = i;
                var variant = point.Variants[current];

                list.Add(new Button() {
                    Font = ElrilorGame.Current.BasicFont,
                    Texture = ElrilorGame.Current.FlatTexture,
                    Content = variant.Text,
                    Location = new Point(0, TargetHeight - y - ButtonHeight),
                    Size = new Point(TargetWidth, ButtonHeight),
                    ActiveBackground = Palette.Blue2,
                    InactiveBackground = Palette.Blue1,
                    ActiveForeground = Palette.Light,
                    InactiveForeground = Palette.Tan2,
                    Command = () => 
                    {
                        package.Story.Step(current);
                        ElrilorGame.Current.Navigate<StoryScene>(package, insertHistory: false, clean: false);
                    }
                });
                y += ButtonHeight;
            }
            // Only a TextPoint adds text; other point types show only buttons.
            switch (point)
            {
                case TextPoint textPoint:
                    list.Add(new TextBlock()
                    {
                        Font = ElrilorGame.Current.BasicFont,
                        BorderTexture = ElrilorGame.Current.FlatTexture,
                        BorderColor = Palette.Dark,
                        Text = textPoint.Text,
                        TextColor = Palette.Dark,
                        Size = new Point(TargetWidth, TargetHeight - y)
                    });
                    break;
            }
            // After Reverse, the order is the TextBlock, variants 0 to n-1 or the next button,
            // then the Background. UiScene draws and moves focus in this order.
            list.Reverse();
            result.Controls = list.ToArray();
            return result;
        }
    }
}
