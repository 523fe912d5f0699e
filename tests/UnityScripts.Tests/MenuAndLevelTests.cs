/*
 * Checks the menu buttons and level-change triggers by reading the fake
 * Application.loadedLevelName and hasQuit after each call or message.
 */
using UnityEngine;
using Xunit;

public class MenuAndLevelTests : SceneTest
{
    [Fact]
    public void NewGameLoadsTheFirstLevelAndExitQuits()
    {
        var menu = Add<Menu1>("Canvas");
        menu.NewGame();
        Assert.Equal("142", Application.loadedLevelName);
        menu.ExitBtn();
        Assert.True(Application.hasQuit);
    }

    [Theory]
    [InlineData(false, true, "142", false)]
    [InlineData(true, false, null, true)]
    [InlineData(true, true, null, true)]
    [InlineData(false, false, null, false)]
    public void MenuButtonClickLoadsOrQuitsByItsFlags(bool quit, bool game, string level, bool quits)
    {
        var button = Add<Menu>("button");
        (button.isQuitButton, button.isGameButton) = (quit, game);
        button.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(quits, Application.hasQuit);
    }

    [Fact]
    public void EachLevelTriggerLoadsItsLevel()
    {
        var triggers = new (MonoBehaviour trigger, string level)[]
        {
            (Add<Global_1level>("1"), "1level"), (Add<Global_2level>("2"), "2level"), (Add<Global_3level>("3"), "3level"),
            (Add<Global_4level>("4"), "4level"), (Add<NextStage>("next"), "global1"), (Add<level_global>("back"), "global1"),
        };
        foreach (var (trigger, level) in triggers)
        {
            // All triggers share one scene, so each assertion reads the level loaded most
            // recently.
            trigger.gameObject.SendMessage("OnTriggerEnter", new Collider());
            Assert.Equal(level, Application.loadedLevelName);
        }
    }
}
