/*
 * Checks hero movement: click-to-walk through habrcamlight on the map camera, key walking with
 * playercontrol, and the HP bar turning toward a camera.
 */
using UnityEngine;
using Xunit;

public class WalkTests : SceneTest
{
    GameObject hero;
    habrcamlight map;

    void MapScene()
    {
        hero = Obj("hero");
        map = Add<habrcamlight>("Main Camera");
        map.gameObject.AddComponent<Camera>();
        // The camera sits above and beside the hero so that clicks map to ground points.
        map.transform.position = new Vector3(4, 8, 3);
        (map.player, map.rb, map.mask) = (hero, hero.AddComponent<Rigidbody>(), 1);
        Wire(map);
    }

    /// <summary>
    /// The button is held for 0.05 s, then 4 s let the walk finish.
    /// </summary>
    void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtonsHeld.Add(0);
        EngineLoop.Run(0.05f);
        Input.mouseButtonsHeld.Remove(0);
        EngineLoop.Run(4);
    }

    [Fact]
    public void HeroTurnsAndWalksToTheClickedPointAndStopsInsideTheRadius()
    {
        MapScene();
        Global.Hflag = 1;
        Click(10, 0);
        // A click at screen (10,0) is expected to hit the ground at (10,0,0).
        Assert.Equal(new Vector3(10, 0, 0), map.target2.position);
        // The hero stops with x between 7 and 7.2, short of the target, and faces +x.
        Assert.InRange(hero.transform.position.x, 7, 7.2f);
        Assert.InRange(hero.transform.forward.x, 0.99f, 1.01f);
        Assert.False((bool)map.animator.parameters["walk"]);
        // Hflag 1 shows the hammer on the hero, while the shield stays hidden.
        Assert.True(map.HammerPlay.activeSelf);
        Assert.False(map.ShieldPlay.activeSelf);
    }

    [Theory]
    [InlineData("idle")]
    [InlineData("FightStatus")]
    [InlineData("End")]
    public void HeroStaysWhileIdleAFightOrTheEndingHoldsHim(string hold)
    {
        MapScene();
        // Each holding flag is set to 1 in turn; with any of them set, a click leaves the hero at
        // the origin.
        typeof(Global).GetField(hold).SetValue(null, 1);
        Click(0, 10);
        Assert.Equal(Vector3.zero, hero.transform.position);
    }

    [Fact]
    public void ForwardKeysWalkTheHeroAndEscapeQuits()
    {
        var walker = Add<playercontrol>("walker");
        walker.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Hold(KeyCode.W, 1);
        Hold(KeyCode.UpArrow, 1);
        // Facing +x, one second on W plus one on UpArrow moves about 10 units, about 5 units per
        // second for either key.
        Assert.InRange(walker.transform.position.x, 9.9f, 10.1f);
        Assert.False(Application.hasQuit);
        Hold(KeyCode.Escape, 0.1f);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void HealthBillboardFacesTheCamera()
    {
        var bar = Add<HP>("HP bar");
        // The camera at (3,0,4) seen from the origin gives the unit direction (0.6, 0, 0.8).
        bar.cam = Obj("camera", 3, 4).transform;
        EngineLoop.Run(0.1f);
        Assert.InRange(bar.transform.forward.x, 0.59f, 0.61f);
        Assert.InRange(bar.transform.forward.z, 0.79f, 0.81f);
    }
}
