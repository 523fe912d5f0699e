/*
 * Checks the four tap minigames and the End credits. The minigame theory creates its type by
 * reflection, treats every public field as a button object, and follows the Global counter named
 * after the game. The End test fires the trigger and samples fades, End stages and audio at set
 * times.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MinigameAndEndTests : SceneTest
{
    [Theory]
    [InlineData(typeof(circle1), "mini1", 9)]
    [InlineData(typeof(square1), "mini2", 8)]
    [InlineData(typeof(Tri1), "mini3", 8)]
    [InlineData(typeof(mini4), "mini4", 7)]
    public void TappingEveryCircleReleasesTheHeroAndAMissResets(Type type, string counter, int circles)
    {
        // The type is only known at run time, so the generic AddComponent is closed over it by
        // reflection.
        var game = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject("game"), null);
        Wire(game);
        // Every public field is cast to GameObject, so these types may expose only button objects
        // publicly.
        var buttons = type.GetFields().Select(f => (GameObject)f.GetValue(game)).ToArray();
        foreach (var button in buttons) button.SetActive(true);
        int Left() => (int)typeof(Global).GetField(counter).GetValue(null);
        EngineLoop.Run(0.1f);
        Assert.Equal(1, Global.idle);
        // For circle1, two presses take mini1 from 9 to 7 and hide those two buttons.
        game.gameObject.SendMessage("CirclePress1");
        game.gameObject.SendMessage("CirclePress2");
        Assert.Equal(circles - 2, Left());
        Assert.False(buttons[0].activeSelf || buttons[1].activeSelf);
        // A miss restores the full count and shows every button again.
        game.gameObject.SendMessage("MissPress");
        Assert.Equal(circles, Left());
        Assert.All(buttons, b => Assert.True(b.activeSelf));
        for (var n = 1; n <= circles; n++) game.gameObject.SendMessage("CirclePress" + n);
        EngineLoop.Run(0.1f);
        Assert.Equal((0, 0), (Left(), Global.idle));
        // Finishing the game ends idle and removes the game's object from the loop.
        Assert.DoesNotContain(game.gameObject, EngineLoop.Objects);
    }

    [Fact]
    public void TitlesFadeInTurnThenTheExitShowsAndQuits()
    {
        var end = Add<End>("end trigger");
        Wire(end);
        (end.Title1g, end.Title2g, end.Title3g, end.Title4g) = (end.Title1.AddComponent<UnityEngine.UI.Text>(), end.Title2.AddComponent<UnityEngine.UI.Text>(),
            end.Title3.AddComponent<UnityEngine.UI.Text>(), end.Title4.AddComponent<UnityEngine.UI.Text>());
        end.gameObject.SendMessage("OnTriggerEnter", new Collider());
        // The trigger sets End to 1 and Progress to 5, and shows Title4 at once.
        Assert.Equal((1, 5), (Global.End, Global.Progress));
        Assert.True(end.Title4.activeSelf);
        EngineLoop.Run(1);
        // At 1 s the first title is about halfway faded in.
        Assert.InRange(end.Title1g.color.a, 0.4f, 0.6f);
        Assert.Equal(1, Global.End);
        EngineLoop.Run(1.2f);
        // By 2.2 s End has reached 2 and clip a1 has played once. By 8.7 s End is 6, Exit shows
        // and Title4 is fully opaque.
        Assert.Equal(2, Global.End);
        Assert.Equal(new[] { end.a1 }, end.GAudioSource.played);
        EngineLoop.Run(6.5f);
        Assert.Equal(6, Global.End);
        Assert.True(end.ExitB.activeSelf);
        Assert.Equal(1f, end.Title4g.color.a, 2);
        end.Exit();
        Assert.True(Application.hasQuit);
    }
}
