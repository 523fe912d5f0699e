/*
 * Drives the Elrilor game through its test fixture: it opens a map or navigates straight to a
 * story scene, feeds key taps and frames, then checks which scene is current and how player state
 * changed. Story() builds a three-point history: a plain page, a page with two variants, and a
 * dead-end page. Each call returns a new History, so a test that edits its copy does not affect
 * the others. The binding theory steps the history directly, without any scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elrilor;
using Elrilor.Drawables;
using Elrilor.Scenes;
using Elrilor.Scenes.UI.Controls;
using Microsoft.Xna.Framework.Input;
using StoryEngine.Core;
using StoryEngine.Core.HistoryPoints;
using Xunit;

public class StoryTests : GameTest
{
    public StoryTests(GameFixture fixture) : base(fixture)
    {
    }

    [Fact]
    public void AllysStoryRunsToItsEndAndReturnsToTheMapWhereTheRabbitStood()
    {
        // The ally stands two rows above the player. The test expects W to move the player to
        // (5,6), just below the ally, and the story scene to appear one frame later.
        var player = new MapPlayer { X = 5, Y = 7 };
        var ally = new MapAlly { X = 5, Y = 5, Texture = 1, Story = "Морковная" };
        // One distant enemy keeps the map from counting as cleared; the next test shows that with
        // no enemies the ending story starts instead.
        OpenMap(new MapPackage { Map = Map(10, 10), Player = player, Allies = new[] { ally }, Enemies = new[] { new MapEnemy { X = 9, Y = 0, Texture = 1, Difficulty = 1 } } });
        var map = Scene;
        Tap(Keys.W);
        Frames(1);
        Assert.IsType<StoryScene>(Scene);
        Tap(Keys.Down, Keys.Enter);
        var choice = Scene;
        Tap(Keys.Down, Keys.Enter);
        // Picking a variant must replace the scene, and that variant must raise Good from 0 to 1
        // while Evil stays 0.
        Assert.NotSame(choice, Scene);
        Assert.Equal((1, 0), (Game.State.Player.Good, Game.State.Player.Evil));
        Tap(Keys.Down, Keys.Enter);
        // After the last page the very same map scene instance comes back, not a new one.
        Assert.Same(map, Scene);
        Assert.Equal((5, 6), (player.X, player.Y));
        Assert.False(ally.CanPlay);
        // Moving sideways after the story must not reopen it, because the ally is no longer
        // playable.
        Tap(Keys.Left);
        Assert.Same(map, Scene);
    }

    [Fact]
    public void TheEndingFollowsTheLastEnemyAndRestartsTheGame()
    {
        // Kept so the restart can be shown to build a new State object rather than reuse this one.
        var state = Game.State;
        // An empty enemy array makes the map open the ending story on its first frame.
        OpenMap(new MapPackage { Map = Map(10, 10), Player = new MapPlayer { X = 1, Y = 1 }, Enemies = new MapEnemy[0] });
        Frames(1);
        Assert.IsType<StoryScene>(Scene);
        Tap(Keys.Down, Keys.Enter);
        Assert.IsType<StoryScene>(Scene);
        Tap(Keys.Down, Keys.Enter);
        Assert.IsType<StartScene>(Scene);
        Assert.NotSame(state, Game.State);
    }

    /// <summary>
    /// Point "1" leads only to "2". Point "2" offers two variants that both lead to "3", and "3"
    /// has neither variants nor next points. The keys in Changes are matched against binding names.
    /// </summary>
    static History Story() => new History
    {
        Current = "1",
        Points = new Dictionary<string, HistoryPoint>
        {
            ["1"] = new TextPoint { Text = "а", NextPossiblePoints = { "2" } },
            ["2"] = new TextPoint
            {
                Text = "б",
                Variants = { new Variant { Text = "в", Next = "3", Changes = { ["Добро"] = 2 } }, new Variant { Text = "г", Next = "3", Changes = { ["Зло"] = 1, ["Ум"] = 1 } } }
            },
            ["3"] = new TextPoint { Text = "д" },
        },
    };

    [Theory]
    [InlineData(0, 7, 4)]
    [InlineData(1, 5, 5)]
    public void AChosenVariantsChangeReachesThePlayerThroughItsBinding(int variant, int good, int evil)
    {
        // Variant 0 adds 2 to "Добро", so Good goes 5→7 and Evil stays 4. Variant 1 adds 1 to
        // "Зло", so Evil goes 4→5. Its "Ум" change has no binding and is expected to leave the
        // player untouched.
        var player = new PlayerState { Good = 5, Evil = 4 };
        var story = Story().WithBinding("Добро", player.Good, v => player.Good = v).WithBinding("Зло", player.Evil, v => player.Evil = v);
        // Step(-1) is used on a point without variants and follows its single next point, here
        // from "1" to "2".
        story.Step(-1);
        Assert.Equal("б", ((TextPoint)story.GetCurrentPoint()).Text);
        story.Step(variant);
        Assert.Equal((good, evil, "д"), (player.Good, player.Evil, ((TextPoint)story.GetCurrentPoint()).Text));
    }

    [Fact]
    public void APageWithoutChoicesShowsAnyCharacterAboveItsNextButton()
    {
        var story = Story();
        // A dash, a tab and a non-ASCII letter must not break layout: the Next button must start
        // exactly where the text block's height ends.
        story.Current = "3";
        ((TextPoint)story.Points["3"]).Text = "д — е\tё";
        Game.Navigate<StoryScene>(new StoryPackage { Story = story });
        Frames(1);
        // The controls list is private to UiScene, so it is read by reflection.
        var controls = (List<ControlBase>)typeof(UiScene).GetField("_controls", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene);
        var (text, next) = (controls.OfType<TextBlock>().Single(), controls.OfType<Button>().Single());
        Assert.Equal(next.Location.Y, text.Location.Y + text.Size.Y);
    }

    [Fact]
    public void NextAtAPointWithNoWayOnCallsTheCallback()
    {
        var story = Story();
        // Point "3" has no way on, so pressing Next there should run the callback instead of
        // navigating.
        story.Current = "3";
        var called = 0;
        Game.Navigate<StoryScene>(new StoryPackage { Story = story, Callback = () => called++ });
        Frames(1);
        var scene = Scene;
        Tap(Keys.Down, Keys.Enter);
        Assert.Equal(1, called);
        // The scene stays current because the story scene leaves navigation to whoever supplied
        // the callback.
        Assert.Same(scene, Scene);
    }
}
