/*
 * Checks item pickups. The hero object starts at (3,3), items are found through tagged objects,
 * and each pickup script gets the hero as player. PressEAt() moves the hero, runs 0.1 s, then
 * holds E for 0.2 s.
 */
using UnityEngine;
using Xunit;

public class PickupTests : SceneTest
{
    GameObject hero;

    hammerdrop HammerScene()
    {
        hero = Obj("hero", 3, 3);
        // The hammer sits at the origin and the shield at (4,0); the scripts find them by these
        // tags.
        Obj("hammer").tag = "Hamdrop";
        Obj("shield", 4, 0).tag = "shidrop";
        Wire(Add<quest1>("gui"));
        var drop = Add<hammerdrop>("pickup");
        drop.player = hero;
        return Wire(drop);
    }

    void PressEAt(float x, float z)
    {
        hero.transform.position = new Vector3(x, 0, z);
        EngineLoop.Run(0.1f);
        Hold(KeyCode.E, 0.2f);
    }

    [Fact]
    public void HammerAndShieldArmTheHeroAndOpenThePath()
    {
        var drop = HammerScene();
        var quest = GameObject.Find("gui").GetComponent<quest1>();
        PressEAt(0.5f, -0.5f);
        // The hammer alone sets Hflag and STR 20 but leaves Progress at 0 and the path blocked.
        Assert.Equal((1, 20), (Global.Hflag, Global.STR));
        Assert.Equal(Color.green, quest.HamText.color);
        Assert.Equal(0, Global.Progress);
        Assert.True(drop.Block.activeSelf);
        PressEAt(4, 1);
        // The shield then raises HP and MAXHP to 120, sets Progress 1, swaps Block for NoBlock,
        // and plays a second clip.
        Assert.Equal((1, 120f, 120f), (Global.Sflag, Global.HP, Global.MAXHP));
        Assert.Equal(Color.green, quest.ShiText.color);
        Assert.Equal(1, Global.Progress);
        Assert.True(drop.NoBlock.activeSelf && !drop.Block.activeSelf);
        Assert.Equal(2, drop.GAudioSource.played.Count);
    }

    [Theory]
    [InlineData(1, 1, true)]
    [InlineData(-0.9f, 0.9f, true)]
    [InlineData(1.1f, 0, false)]
    [InlineData(0, -1.1f, false)]
    public void AnItemIsTakenOnlyWithinOneUnitOnXAndZ(float x, float z, bool taken)
    {
        HammerScene();
        PressEAt(x, z);
        Assert.Equal(taken ? 1 : 0, Global.Hflag);
    }

    [Fact]
    public void ShieldOnItsOwnIsTakenOnceAndShown()
    {
        hero = Obj("hero", 3, 3);
        Obj("shield", 4, 0).tag = "shidrop";
        var quest = Wire(Add<quest1>("gui"));
        var drop = Add<shield>("shield pickup");
        drop.player = hero;
        Wire(drop);
        // Half a unit from the shield at (4,0), which is within reach.
        PressEAt(4.5f, 0);
        Assert.Equal(1, drop.flag);
        Assert.True(drop.ShieldPlay.activeSelf && !drop.ImageE.activeSelf);
        Assert.Equal(1, quest.Shiflag);
    }

    [Theory]
    [InlineData(typeof(ArmorDrop), "Armor", 120f, 0, 2, 2)]
    [InlineData(typeof(HeadDrop), "HeadDrop", 120f, 0, 3, 4)]
    [InlineData(typeof(CloackDrop), "Cloack", 110f, 10, 4, 6)]
    public void DropsRaiseTheHeroAndMoveTheStoryOn(System.Type type, string tag, float hp, int str, int progress, int dialog)
    {
        hero = Obj("hero", 3, 3);
        Obj("drop").tag = tag;
        var drop = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(new GameObject("pickup"), null);
        type.GetField("player").SetValue(drop, hero);
        Wire(drop);
        // Two units from the drop nothing is taken and HP stays 100.
        PressEAt(2, 0);
        Assert.Equal(100f, Global.HP);
        PressEAt(0.5f, 0);
        Assert.Equal((hp, hp, str, progress, dialog), (Global.HP, Global.MAXHP, Global.STR, Global.Progress, Global.Dialog));
        Assert.Single(((AudioSource)type.GetField("GAudioSource").GetValue(drop)).played);
        Assert.True(((GameObject)type.GetField("NoBlock").GetValue(drop)).activeSelf);
        Assert.False(((GameObject)type.GetField("Block").GetValue(drop)).activeSelf);
        (Global.Progress, Global.Dialog) = (progress + 1, dialog + 1);
        EngineLoop.Run(0.1f);
        Assert.Equal((progress + 1, dialog + 1), (Global.Progress, Global.Dialog));
    }
}
