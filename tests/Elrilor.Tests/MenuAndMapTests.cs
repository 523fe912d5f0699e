/*
 * Tests for the menu and map: splash-to-menu timing, menu focus after its text scrolls, global
 * keys, walking into walls, button timing, text wrapping and map data turned into tile grids.
 */
using System.Linq;
using Elrilor;
using Elrilor.Controls;
using Elrilor.Drawables;
using Elrilor.Extensions;
using Elrilor.Scenes;
using Elrilor.Scenes.UI.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class MenuAndMapTests : GameTest
{
    public MenuAndMapTests(GameFixture fixture) : base(fixture)
    {
    }

    /// <summary>
    /// Wrapped line count minus the lines the block shows; 12 lines in a block 8 lines tall gives
    /// 4, the Downs needed to scroll to the end.
    /// </summary>
    int MenuScrolls()
    {
        var text = (TextBlock)MenuScene.CreatePackage().Controls[1];
        return Game.BasicFont.PrepareLines(text.Text, text.Size.X).Count - text.Size.Y / Game.BasicFont.Height;
    }

    [Fact]
    public void SplashFadesInThenTheMenuOpens()
    {
        Assert.IsType<StartScene>(Scene);
        // At 45 frames the splash is still up with the transition at full width; 10 frames later
        // the menu is shown with the transition part way.
        Frames(45);
        Assert.IsType<StartScene>(Scene);
        Assert.Equal(SceneBase.TargetWidth, Game.Transition);
        Frames(10);
        Assert.IsType<MenuScene>(Scene);
        Assert.InRange(Game.Transition, 1, SceneBase.TargetWidth - 1);
    }

    [Fact]
    public void MenuTextScrollsThenFocusReachesNewGameWhichOpensTheMap()
    {
        Frames(60);
        for (var i = 0; i < MenuScrolls(); i++) Tap(Keys.Down);
        // Enter while focus is still on the scrolled text keeps the menu; one more Down reaches
        // New Game.
        Tap(Keys.Enter);
        Assert.IsType<MenuScene>(Scene);
        Tap(Keys.Down, Keys.Enter);
        Assert.IsType<MapScene>(Scene);
    }

    [Fact]
    public void ExitButtonQuits()
    {
        Frames(60);
        for (var i = 0; i < MenuScrolls() + 2; i++) Tap(Keys.Down);
        Assert.False(Fixture.Exited);
        Tap(Keys.Enter);
        Assert.True(Fixture.Exited);
    }

    [Fact]
    public void GlobalKeysQuitRestartAndToggleFullScreen()
    {
        Frames(60);
        var manager = (GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager));
        Tap(Keys.F11);
        Assert.True(manager.IsFullScreen);
        Tap(Keys.F11);
        Assert.Equal((false, 800, 480), (manager.IsFullScreen, manager.PreferredBackBufferWidth, manager.PreferredBackBufferHeight));
        Tap(Keys.F5);
        Frames(1);
        Assert.IsType<StartScene>(Scene);
        Tap(Keys.Escape);
        Assert.True(Fixture.Exited);
    }

    [Fact]
    public void RabbitWalksTurnsToAWallAndTheCameraFollows()
    {
        var player = new MapPlayer { X = 1, Y = 1 };
        OpenMap(new MapPackage { Map = Map(30, 30, new Point(3, 1)), Player = player, Enemies = new[] { new MapEnemy { X = 28, Y = 28, Texture = 1, Difficulty = 1 } } });
        Tap(Keys.D);
        Assert.Equal((2, 1), (player.X, player.Y));
        // Right from (2, 1) runs into the wall at (3, 1): the player stays put but turns, the idle
        // frame column becoming 1.
        Tap(Keys.Right);
        Assert.Equal((2, 1), (player.X, player.Y));
        Assert.Equal(1, player.IdleAnimation[0].Frame.X);
        // S and Down go to (2, 3), A to (1, 3), Up and W back to (1, 1).
        Tap(Keys.S, Keys.Down, Keys.A, Keys.Up, Keys.W);
        Assert.Equal((1, 1), (player.X, player.Y));
        Assert.Equal(0, player.IdleAnimation[0].Frame.X);
        // Twenty Down and Right pairs reach (21, 21); the expected camera is that tile's middle,
        // 21 * 16 + 8, less 80 and 72, which is (264, 272).
        for (var i = 0; i < 20; i++) Tap(Keys.Down, Keys.Right);
        Frames(20);
        var camera = (Point)typeof(MapScene).GetField("Camera", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Scene);
        Assert.Equal(new Point(21 * 16 + 8 - 80, 21 * 16 + 8 - 72), camera);
    }

    [Fact]
    public void MovesStopAtTheMapsEdge()
    {
        var player = new MapPlayer { X = 0, Y = 0 };
        OpenMap(new MapPackage { Map = Map(2, 2), Player = player, Enemies = new[] { new MapEnemy { X = 9, Y = 9, Texture = 1, Difficulty = 1 } } });
        Tap(Keys.Up, Keys.Left);
        Assert.Equal((0, 0), (player.X, player.Y));
        Tap(Keys.Right, Keys.Down, Keys.Right, Keys.Down);
        Assert.Equal((1, 1), (player.X, player.Y));
    }

    [Fact]
    public void ButtonPressHoldsThenTimesOutAndRepeats()
    {
        var control = new KeyboardConfigSingleplayer();
        ControlState Read(params Keys[] keys)
        {
            Hold(keys);
            control.Refresh();
            return control.UiAcceptButton;
        }
        var timeout = Game.ButtonTimeout;
        // With timeout T, holding gives one Press, T Holds, then T + 1 Nones with Enter held, then
        // Press again; Space after Enter still reads as held.
        Assert.Equal(ControlState.Press, Read(Keys.Enter));
        for (var i = 0; i < timeout; i++) Assert.Equal(ControlState.Hold, Read(Keys.Space));
        for (var i = 0; i <= timeout; i++) Assert.Equal(ControlState.None, Read(Keys.Enter));
        Assert.Equal(ControlState.Press, Read(Keys.Enter));
        Assert.Equal(ControlState.Release, Read());
        Assert.Equal(ControlState.None, Read());
    }

    [Fact]
    public void TextWrapsToTheWidthAndScrollsOnlyWhileLinesAreHidden()
    {
        var font = Game.BasicFont;
        // Each word keeps its trailing space and a newline ends a line with one added, so the
        // width of "аа бб " gives three lines.
        var lines = font.PrepareLines("аа бб вв\nгг", font.MeasureString("аа бб "));
        Assert.Equal(new[] { "аа бб ", "вв ", "гг " }, lines);
        var text = new TextBlock { Font = font, Size = new Point(160, font.Height * 2), Text = "а\nб\nв\nг", TextColor = Color.White };
        var control = new KeyboardConfigSingleplayer();
        var e = new SceneIterationArgument(null, null, null, control, new Point(160, 144));
        FocusDirection Press(Keys key)
        {
            Hold(key);
            control.Refresh();
            text.Update(e);
            var direction = text.FocusDirection;
            Hold();
            control.Refresh();
            text.Update(e);
            return direction;
        }
        // Four lines in a block two lines tall: Up at the top passes focus back, two Downs scroll,
        // the third Down passes focus on, and Up then scrolls instead of leaving.
        Assert.Equal(FocusDirection.Prev, Press(Keys.Up));
        Assert.Equal(FocusDirection.None, Press(Keys.Down));
        Assert.Equal(FocusDirection.None, Press(Keys.Down));
        Assert.Equal(FocusDirection.Next, Press(Keys.Down));
        Assert.Equal(FocusDirection.None, Press(Keys.Up));
    }

    [Fact]
    public void MapFileBecomesTilesAndHoldsEveryoneOnFloor()
    {
        var dto = new MapDto { Elements = new() { [new MapCell { X = 2, Y = 1 }] = new Point(1, 0), [new MapCell { X = 0, Y = 0 }] = new Point(0, 1) } };
        var map = dto.ToMap();
        // Here cells at (2, 1) and (0, 0) give a 3 by 2 grid, the largest X and Y plus one, with
        // the unset (1, 1) left as Point.Zero.
        Assert.Equal((3, 2), (map.GetLength(0), map.GetLength(1)));
        Assert.Equal((new Point(1, 0), new Point(0, 1), Point.Zero), (map[2, 1], map[0, 0], map[1, 1]));
        var game = Game.GraphicsDevice.ReadMap("Map1");
        Assert.Equal((30, 30), (game.GetLength(0), game.GetLength(1)));
        foreach (var (x, y) in new[] { (13, 26), (13, 19), (6, 27), (9, 12), (18, 16), (24, 5), (27, 9) }) Assert.Equal(0, game[x, y].X);
        Assert.Equal(1, game[0, 0].X);
    }
}
