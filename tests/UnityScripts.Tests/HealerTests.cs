/*
 * Checks the healer's dialog and healing script GlobalHeal and the quest2 display. Scene() builds
 * the healer with its talk and heal buttons, wires it and the quest, and runs 1.2 s. Next()
 * presses nextBTN and runs another 1.2 s. Global.Dialog selects which chain plays, and Global.idle
 * is expected to be 1 while a dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealerTests : SceneTest
{
    GlobalHeal healer;
    quest2 quest;

    void Scene()
    {
        healer = Add<GlobalHeal>("healer");
        (healer.Talkbutton, healer.Healbutton) = (Add<Button>("Talk"), Add<Button>("Heal"));
        (healer.Talkbutton2, healer.Healbutton2) = (healer.Talkbutton.gameObject, healer.Healbutton.gameObject);
        Wire(healer);
        quest = Wire(Add<quest2>("quest"));
        EngineLoop.Run(1.2f);
    }

    void Next()
    {
        healer.nextBTN();
        EngineLoop.Run(1.2f);
    }

    [Theory]
    [InlineData(0, 2, 1)]
    [InlineData(2, 3, 3)]
    [InlineData(4, 2, 5)]
    [InlineData(6, 2, 5)]
    public void EachDialogChainRunsPageByPageToTheValueItLeaves(int dialog, int pages, int after)
    {
        Global.Dialog = dialog;
        Scene();
        Assert.True(healer.Star.activeSelf && healer.Cloud.activeSelf);
        Assert.Equal(1, Global.idle);
        for (var page = 0; page < pages; page++)
        {
            // Dialog keeps its starting value until the last page has been passed.
            Assert.Equal(dialog, Global.Dialog);
            Next();
        }
        Assert.Equal((after, 0, 0), (Global.Dialog, Global.idle, healer.Next));
        Assert.False(healer.Cloud.activeSelf || healer.Star.activeSelf);
        // The talk button's object is shown only when the chain leaves Dialog at 3 or more.
        Assert.Equal(after >= 3, healer.Talkbutton2.activeSelf);
    }

    [Fact]
    public void OnePressMovesTheChainOneStep()
    {
        Global.Dialog = 2;
        Scene();
        healer.nextBTN();
        // Three seconds with one press still shows only the second page, so time alone does not
        // advance a page.
        EngineLoop.Run(3);
        Assert.Equal(1, healer.Next);
        Assert.True(healer.TDialog22.activeSelf);
        Assert.False(healer.TDialog23.activeSelf);
        Assert.Equal(2, Global.Dialog);
    }

    [Fact]
    public void TalkShowsOneLineAndNextHidesIt()
    {
        (Global.Dialog, Global.TDflag) = (3, 1);
        Scene();
        healer.btn1();
        EngineLoop.Run(1);
        // Tcount picks one of three talk lines, shown at index Tcount - 1.
        Assert.InRange(healer.Tcount, 1, 3);
        Assert.True(new[] { healer.TDialogLeg, healer.TDialogthx, healer.TDialog2 }[healer.Tcount - 1].activeSelf);
        // Healing stays disabled while a talk line is up.
        Assert.False(healer.Healbutton.interactable);
        Next();
        Assert.Equal((0, 0, 0), (healer.TalkFlag, healer.Next, Global.idle));
        Assert.True(healer.Healbutton.interactable && !healer.Cloud2.activeSelf);
    }

    [Fact]
    public void HealFillsHpAndLocksBothButtonsForTwoSeconds()
    {
        (Global.Dialog, Global.TDflag, Global.HP) = (3, 1, 40);
        Scene();
        healer.Healbtn1();
        // Healing sets HP straight to 100 from 40.
        Assert.Equal(100f, Global.HP);
        // Both buttons stay locked at 1.9 s and are released by 2.1 s.
        EngineLoop.Run(1.9f);
        Assert.False(healer.Talkbutton.interactable || healer.Healbutton.interactable);
        EngineLoop.Run(0.2f);
        Assert.True(healer.Talkbutton.interactable && healer.Healbutton.interactable);
    }

    [Fact]
    public void DeathDialogRestoresHp()
    {
        (Global.Dialog, Global.HP) = (1, 0);
        Scene();
        Assert.True(healer.Dead1.activeSelf);
        Next();
        Assert.True(healer.Dead2.activeSelf);
        Next();
        Assert.Equal((100f, 1, 0), (Global.HP, Global.TDflag, healer.Next));
        Assert.False(healer.Dead2.activeSelf);
    }

    [Fact]
    public void LevelMarkersAndQuestFollowProgress()
    {
        (Global.Dialog, Global.Progress) = (1, 3);
        Scene();
        Assert.True(healer.Level3.activeSelf && healer.Level1flag.activeSelf && healer.Level2flag.activeSelf);
        Assert.False(healer.Level3flag.activeSelf || healer.Level4.activeSelf || healer.Level1gobl.activeSelf);
        Assert.Equal("Вернуть украденное: 2/4", quest.QText.text);
        Global.Progress = 5;
        EngineLoop.Run(0.1f);
        // Raising Progress to 5 turns the quest text green within one short run.
        Assert.Equal(Color.green, quest.QText.color);
    }
}
