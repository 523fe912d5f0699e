/*
 * Builds the start menu as a fixed UiPackage. It holds a dark Background, a TextBlock filling all
 * but the bottom 20 pixels, and two 80×20 buttons sharing that bottom strip. The first button
 * creates the opening MapPackage, which places the player, one ally and nineteen enemies on map
 * "1", and navigates to MapScene with clean and insertHistory set. The second button calls Exit.
 * UiScene draws these controls in array order and moves focus through them in that same order.
 */
namespace Elrilor.Scenes
{
    using Elrilor.Drawables;
    using Elrilor.Scenes.UI.Controls;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Adds nothing beyond supplying the package; drawing, focus handling and disposal come from
    /// UiScene.
    /// </summary>
    public class MenuScene : UiScene
    {
        /// <summary>
        /// The package argument is ignored. Every MenuScene is built from a new CreatePackage()
        /// result, so the menu is the same however it is reached.
        /// </summary>
        public MenuScene(GraphicsDeviceManager manager, GraphicsDevice device, object package) : base(manager, device, CreatePackage())
        {
        }

        /// <summary>
        /// Static so the constructor's base call can use it. It reads BasicFont and FlatTexture
        /// from ElrilorGame.Current, so those must already be set when a MenuScene is created.
        /// </summary>
        public static UiPackage CreatePackage()
        {
            // Layout on the 160×144 target: the TextBlock is at (0, 0) with size 160×124, the
            // first button is at (0, 124) and the second at (80, 124). Both buttons are 80×20, so
            // together they span the full width. Both use Blue1 background and Tan2 text when
            // inactive, and Blue2 background and Light text when active.
            return new UiPackage()
            {
                Controls = new ControlBase[] {
                    new Background()
                    {
                        // Listed first, so it is drawn first and is the first control UiScene
                        // visits. Because its focus direction is Auto, it passes focus on in that
                        // same Update.
                        Color = Palette.Dark
                    },
                    new TextBlock()
                    {
                        Font = ElrilorGame.Current.BasicFont,
                        BorderTexture = ElrilorGame.Current.FlatTexture,
                        BorderColor = Palette.Light,
                        Text = "ПРИКЛЮЧЕНИЕ КРОЛИКА\n\nСмело нажимайте \"Новая игра\", так эта игра буквально только что вышла и уж точно старой её не назвать!\nВеселых вам приключений!",
                        TextColor = Palette.Light,
                        Location = new Point(0, 0),
                        Size = new Point(TargetWidth, TargetHeight - 20)
                    },
                    new Button()
                    {
                        Font = ElrilorGame.Current.BasicFont,
                        Texture = ElrilorGame.Current.FlatTexture,
                        ActiveBackground = Palette.Blue2,
                        InactiveBackground = Palette.Blue1,
                        ActiveForeground = Palette.Light,
                        InactiveForeground = Palette.Tan2,
                        Content = "Новая игра",
                        Command = () =>
                        {
                            // Runs only when the command fires, so every new game gets fresh
                            // player, ally and enemy objects.
                            var elrilor = ElrilorGame.Current;

                            // Background 1 makes MapScene read "MapBackground1". With Map left
                            // null, MapLink "1" makes it read "Map1". The player starts at cell
                            // (13, 26), where the first coordinate is horizontal as in MapScene.
                            elrilor.Navigate<MapScene>(package: new MapPackage()
                            {
                                Background = 1,
                                MapLink = "1",
                                Player = new MapPlayer()
                                {
                                    X = 13,
                                    Y = 26
                                },
                                Allies = new[] {
                                    new MapAlly()
                                    {
                                        // The single ally uses texture id 1, read as "MapAlly1".
                                        // It stands in the player's column, seven rows above the
                                        // start. Coming near it opens the story named by its Story
                                        // value, and its callback then clears CanPlay.
                                        X = 13,
                                        Y = 19,
                                        Texture = 1,
                                        Story = "Морковная",
                                    }
                                },
                                Enemies = new[] {
                                    new MapEnemy()
                                    {
                                        // There are nineteen enemies in all. Three rows at Y 16,
                                        // 14 and 12 hold X 9, 12, 15 and 18, all with texture 1;
                                        // Difficulty is 1, 1 and 2 by row. Six more with texture 2
                                        // and Difficulty 3 stand at X 24 and 27 on Y 5, 7 and 9.
                                        // The last has texture 3 and Difficulty 4, at (6, 27).
                                        // MapScene loads one texture each for ids 1, 2 and 3, and
                                        // it leaves the map only after every enemy has been beaten
                                        // and removed.
                                        X = 9,
                                        Y = 16,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 12,
                                        Y = 16,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 15,
                                        Y = 16,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 18,
                                        Y = 16,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 9,
                                        Y = 14,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 12,
                                        Y = 14,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 15,
                                        Y = 14,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 18,
                                        Y = 14,
                                        Texture = 1,
                                        Difficulty = 1,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 9,
                                        Y = 12,
                                        Texture = 1,
                                        Difficulty = 2,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 12,
                                        Y = 12,
                                        Texture = 1,
                                        Difficulty = 2,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 15,
                                        Y = 12,
                                        Texture = 1,
                                        Difficulty = 2,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 18,
                                        Y = 12,
                                        Texture = 1,
                                        Difficulty = 2,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 24,
                                        Y = 5,
                                        Texture = 2,
                                        Difficulty = 3,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 27,
                                        Y = 5,
                                        Texture = 2,
                                        Difficulty = 3,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 24,
                                        Y = 7,
                                        Texture = 2,
                                        Difficulty = 3,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 27,
                                        Y = 7,
                                        Texture = 2,
                                        Difficulty = 3,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 24,
                                        Y = 9,
                                        Texture = 2,
                                        Difficulty = 3,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 27,
                                        Y = 9,
                                        Texture = 2,
                                        Difficulty = 3,
                                    },
                                    new MapEnemy()
                                    {
                                        X = 6,
                                        Y = 27,
                                        Texture = 3,
                                        Difficulty = 4,
                                    }
                                },
                            }, clean: true, insertHistory: true);
                        },
                        Location = new Point(0, TargetHeight - 20),
                        Size = new Point(80, 20)
                    },
                    new Button()
                    {
                        Font = ElrilorGame.Current.BasicFont,
                        Texture = ElrilorGame.Current.FlatTexture,
                        ActiveBackground = Palette.Blue2,
                        InactiveBackground = Palette.Blue1,
                        ActiveForeground = Palette.Light,
                        InactiveForeground = Palette.Tan2,
                        Content = "Выход",
                        Command = () => ElrilorGame.Current.Exit(),
                        Location = new Point(80, TargetHeight - 20),
                        Size = new Point(80, 20)
                    },
                }
            };
        }
    }
}
