/*
 * Checks the fight scripts fightsys and habrcam in the fake engine loop. Scene() gives the duel a
 * new hero object, wires the duel and a fight1 trigger, runs half a second, then sends
 * OnTriggerEnter so the fight begins. Pick() sends a btnN message and runs two seconds so the
 * round can resolve. Each test seeds Global fields first and reads Global back afterwards, since
 * the scripts share their state there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DuelTests : SceneTest
{
    /// <summary>
    /// The most recent trigger, kept so a test can check that firing it deactivated its own object.
    /// </summary>
    fight1 trigger;

    T Scene<T>(T duel) where T : MonoBehaviour
    {
        var hero = Obj("hero");
        // Every duel type must have a public player field. The ?. skips rb for types that have no
        // such field.
        typeof(T).GetField("player").SetValue(duel, hero);
        typeof(T).GetField("rb")?.SetValue(duel, hero.AddComponent<Rigidbody>());
        Wire(duel);
        trigger = Wire(Add<fight1>("fight trigger"));
        // This1 points at the trigger's own object; the test expects that object to be inactive
        // once the fight starts.
        trigger.This1 = trigger.gameObject;
        EngineLoop.Run(0.5f);
        trigger.gameObject.SendMessage("OnTriggerEnter", new Collider());
        return duel;
    }

    fightsys Fight()
    {
        var fight = Scene(Add<fightsys>("fight"));
        // The Pup and Eup images let the enemy's bar scale be read back later via
        // GameObject.Find("Eup").
        var bars = Add<HPBAR>("bars");
        (bars.Pup, bars.Eup) = (Add<Image>("Pup"), Add<Image>("Eup"));
        return fight;
    }

    static void Pick(MonoBehaviour duel, int pick)
    {
        duel.gameObject.SendMessage("btn" + pick);
        // Two seconds per pick covers the whole round before the next button press.
        EngineLoop.Run(2);
    }

    [Fact]
    public void TriggerOpensTheChoiceAfterASecondAndAWinEndsTheFight()
    {
        (Global.Progress, Global.STR, Global.HP) = (2, 60, 1000);
        Random.InitState(1);
        var fight = Fight();
        Assert.False(trigger.gameObject.activeSelf);
        // The choice panel must still be closed at 0.9 s after the trigger (Step ≤ 1) and open by
        // 1.6 s (Step 2).
        EngineLoop.Run(0.9f);
        Assert.True(Global.Step <= 1);
        EngineLoop.Run(0.7f);
        Assert.Equal(2, Global.Step);
        Assert.True(fight.Panel.activeSelf && fight.B1.interactable);
        // Capped at 20 rounds so a fight that never ends fails the assertion instead of hanging.
        for (var round = 0; round < 20 && Global.G2HP > 0; round++) Pick(fight, 1);
        EngineLoop.Run(0.1f);
        Assert.True(Global.G2HP <= 0);
        Assert.Equal((0, 0, 2), (Global.Step, Global.FightStatus, Global.Progress));
        Assert.True(fight.gparticle2.activeSelf && !fight.HPBARS.activeSelf);
        // The enemy bar's x scale follows the G2HP to G2MAXHP ratio.
        Assert.Equal(new Vector3(Global.G2HP / Global.G2MAXHP, 1, 1), GameObject.Find("Eup").transform.localScale);
    }

    [Fact]
    public void EachPickBeatsTheOneAboveItAndEqualPicksDraw()
    {
        // STR 1 makes a won round cost the goblin exactly 1 HP. The large HP lets the hero survive
        // all 60 rounds.
        Global.Progress = 1;
        Global.STR = 1;
        Global.HP = Global.MAXHP = 10000;
        var fight = Fight();
        EngineLoop.Run(1.5f);
        var seen = new System.Collections.Generic.HashSet<(int, int)>();
        for (var round = 0; round < 60; round++)
        {
            var (goblin, hero) = (Global.G1HP, Global.HP);
            // round % 3 + 1 cycles the picks 1, 2, 3.
            Pick(fight, round % 3 + 1);
            // The pairs (Echoise, Fchoise) = (1,3), (2,1) and (3,2) take one G1HP. Equal picks
            // change nothing, and every other pair costs HP by G1STR.
            var beats = (Global.Echoise, Global.Fchoise) is (1, 3) or (2, 1) or (3, 2);
            var draw = Global.Echoise == Global.Fchoise;
            Assert.Equal(beats ? goblin - 1 : goblin, Global.G1HP);
            Assert.Equal(beats || draw ? hero : hero - Global.G1STR, Global.HP);
            seen.Add((Global.Fchoise, Global.Echoise));
        }
        // All nine pick pairs must turn up within 60 rounds, so the enemy's pick has to vary as
        // well.
        Assert.Equal(9, seen.Count);
    }

    [Fact]
    public void ALostFightSendsTheHeroBackToTheMap()
    {
        Global.Progress = 3;
        Global.HP = 30;
        var fight = Fight();
        EngineLoop.Run(1.5f);
        // loadedLevelName stays null until some level loads, which ends the loop.
        for (var round = 0; round < 20 && Application.loadedLevelName == null; round++) Pick(fight, 1);
        Assert.Equal("global1", Application.loadedLevelName);
        // A lost fightsys fight must leave HP at -10 and reset FightStatus to 0.
        Assert.Equal((-10f, 0), (Global.HP, Global.FightStatus));
    }

    [Fact]
    public void HabrcamDuelOpensFromTheTriggerAndHandsTheHeroBackWhenWon()
    {
        (Global.STR, Global.HP) = (100, 1000);
        var duel = Add<habrcam>("Main Camera");
        duel.gameObject.AddComponent<Camera>();
        Scene(duel);
        // FFlag is already 2 right after the trigger, before the panel opens.
        Assert.Equal(2, Global.FFlag);
        EngineLoop.Run(1.6f);
        Assert.Equal(2, Global.Step);
        Assert.True(duel.Panel.activeSelf);
        for (var round = 0; round < 20 && Global.G1HP > 0; round++) Pick(duel, 2);
        // A won habrcam duel moves FFlag to 3 and Step back to 1, sets the goblin's death
        // parameter and empties the enemy bar.
        Assert.Equal((3, 1), (Global.FFlag, Global.Step));
        Assert.True((bool)duel.Ganimator.parameters["gobldead"]);
        Assert.Equal(0f, duel.Eup.transform.localScale.x);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APickMadeAsThePanelOpensIsNotUndoneByTheOpeningTimer(bool habrcam)
    {
        (Global.Progress, Global.STR, Global.HP) = (1, 1, 1000);
        var camera = habrcam ? Add<habrcam>("Main Camera") : null;
        camera?.gameObject.AddComponent<Camera>();
        MonoBehaviour duel = habrcam ? Scene(camera) : Fight();
        // Steps single frames, at most 200, until the panel opens, so the pick lands on the
        // opening frame itself.
        for (var frame = 0; frame < 200 && Global.Step != 2; frame++) EngineLoop.Frame();
        // The pick is sent 0.3 s before Step and Pcloud are checked. Step must then be 3, meaning
        // the panel-opening timer did not reset it to 2.
        duel.gameObject.SendMessage("btn1");
        EngineLoop.Run(0.3f);
        Assert.Equal(3, Global.Step);
        // Both types have Pcloud but share no base type exposing it, so it is read by reflection.
        Assert.True(((GameObject)duel.GetType().GetField("Pcloud").GetValue(duel)).activeSelf);
    }

    [Fact]
    public void HabrcamDuelLostLoadsTheMap()
    {
        Global.HP = 20;
        var duel = Add<habrcam>("Main Camera");
        duel.gameObject.AddComponent<Camera>();
        Scene(duel);
        EngineLoop.Run(1.6f);
        for (var round = 0; round < 20 && Application.loadedLevelName == null; round++) Pick(duel, 2);
        Assert.Equal("global1", Application.loadedLevelName);
        // A lost habrcam duel leaves FightStatus at 2, unlike fightsys, which resets it to 0.
        Assert.Equal(2, Global.FightStatus);
    }
}
