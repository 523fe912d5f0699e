/*
 * Checks the intro cutscene scripts: taran1 with the ram and four goblins at the gate, older with
 * the elder, and intro with the hero waking and the cameras switching. Gate() builds a taran1 with
 * one object per goblin, pickup point and target, then wires it. The full-run test chains all
 * three scripts and checks the order of the played clips. The other two tests set older's Oflag to
 * 4, the value the full run reaches, so each script can run alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IntroTests : SceneTest
{
    /// <summary>The gate scene: the ram at ramZ, four goblins at (x, z) with their pickup points, agtarg1 at the origin.</summary>
    static taran1 Gate(AudioSource audio, float ramZ, float agtarg2Z, params (float x, float z, float pickupX, float pickupZ)[] places)
    {
        var gate = Add<taran1>("gate");
        gate.GAudioSource = audio;
        gate.Taran = Obj("ram", 0, ramZ);
        gate.rb = gate.Taran.AddComponent<Rigidbody>();
        // Gate indexes goblins 0–3, so it needs exactly four places.
        var goblins = places.Select((p, i) => Obj("goblin" + i, p.x, p.z)).ToArray();
        var bodies = goblins.Select(g => { g.AddComponent<Animator>(); return g.AddComponent<Rigidbody>(); }).ToArray();
        (gate.Goplin1, gate.Goplin2, gate.Goplin3, gate.Goplin4) = (goblins[0], goblins[1], goblins[2], goblins[3]);
        (gate.G1rb, gate.G2rb, gate.G3rb, gate.G4rb) = (bodies[0], bodies[1], bodies[2], bodies[3]);
        var pickups = places.Select((p, i) => Obj("pickup" + i, p.pickupX, p.pickupZ).transform).ToArray();
        (gate.Gtarg1trans, gate.Gtarg2trans, gate.Gtarg3trans, gate.Gtarg4trans) = (pickups[0], pickups[1], pickups[2], pickups[3]);
        (gate.agtarg1, gate.agtarg2) = (Obj("agtarg1", 0, 0), Obj("agtarg2", 0, agtarg2Z));
        (gate.agtarg1trans, gate.agtarg2trans) = (gate.agtarg1.transform, gate.agtarg2.transform);
        Wire(gate);
        // target2 and TaranAn are not assigned here; they are read only after Wire, which is when
        // they get their Animators.
        gate.target2.gameObject.AddComponent<Animator>();
        gate.TaranAn.AddComponent<Animator>();
        return gate;
    }

    [Fact]
    public void RaidThenElderThenWakeUpRunToTheEnd()
    {
        var audio = Add<AudioSource>("audio");
        // Goblins stand at x = -9, -3, 3, 9 on z = -20 with pickups straight behind at z = -36.
        // The ram sits at z = -38 and agtarg2 at z = 25.
        var gate = Gate(audio, -38, 25, Enumerable.Range(0, 4).Select(i => (-9f + 6 * i, -20f, -9f + 6 * i, -36f)).ToArray());
        var elder = Add<older>("older");
        (elder.GAudioSource, elder.Older, elder.Otarg1, elder.Otarg2) = (audio, Obj("elder", 20, 10), Obj("Otarg1", 20, -20), Obj("Otarg2", 5, -30));
        (elder.oldrb, elder.Otarg1trans, elder.Otarg2trans) = (elder.Older.AddComponent<Rigidbody>(), elder.Otarg1.transform, elder.Otarg2.transform);
        elder.Older.AddComponent<Animator>();
        Wire(elder);
        var wake = Add<intro>("intro");
        (wake.player, wake.introcam, wake.maincam, wake.GAudioSource) = (Obj("hero", 0, -30), Obj("introcam"), Obj("maincam"), audio);
        (wake.playertrans, wake.animator) = (wake.player.transform, wake.player.AddComponent<Animator>());
        Wire(wake);

        // After 1.2 s every goblin flag must be at least 2, and the main camera must still be off.
        EngineLoop.Run(1.2f);
        Assert.True(gate.G1flag >= 2 && gate.G2flag >= 2 && gate.G3flag >= 2 && gate.G4flag >= 2);
        Assert.True(gate.G1boch.activeSelf && gate.G4boch.activeSelf);
        Assert.False(wake.maincam.activeSelf);
        // Four more seconds bring the elder to Oflag 4 and show one of the intro texts.
        EngineLoop.Run(4);
        Assert.Equal(4, elder.Oflag);
        Assert.True(wake.Text1.activeSelf || wake.Text2.activeSelf);
        EngineLoop.Run(12);
        Assert.Equal(5, wake.flag);
        Assert.True(wake.gui.activeSelf && wake.maincam.activeSelf && !wake.introcam.activeSelf);
        Assert.False((bool)wake.animator.parameters["sleep"]);
        // The nine clip names must play in exactly this order across all three scripts.
        Assert.Equal(new[] { "impact", "a2", "a1", "a3", "a4", "a1", "a2", "a1", "a2" }, audio.played.Select(c => c.name));
    }

    [Fact]
    public void GoblinsWaitForTheRamThenFetchAndCarryAStepAFrameAndStopOnceGone()
    {
        // The ram starts at z = -10. The second goblin's pickup lies off its column, at x = 15.
        var gate = Gate(Add<AudioSource>("audio"), -10, 40, (-9, -20, -9, -36), (-3, -36, 15, -36), (3, -20, 3, -36), (9, -20, 9, -36));
        Wire(Add<older>("older")).Oflag = 4;
        EngineLoop.Run(0.3f);
        // At 0.3 s nothing has moved yet: flag 0 and the first goblin still at its start.
        Assert.Equal(0, gate.flag);
        Assert.Equal(new Vector3(-9, 0, -20).ToString(), gate.Goplin1.transform.position.ToString());
        Assert.Equal((0, false), (gate.G2flag, gate.G2boch.activeSelf));
        EngineLoop.Run(0.5f);
        Assert.Equal(1, gate.flag);
        var z = gate.Goplin1.transform.position.z;
        for (var frame = 0; frame < 6; frame++) EngineLoop.Frame();
        // Six frames move the goblin 6 · speedMove / 60 toward lower z, which fits one fixed step
        // per frame at 60 frames per second.
        Assert.Equal(z - 6 * gate.speedMove / 60, gate.Goplin1.transform.position.z, 2);
        EngineLoop.Run(10);
        Assert.Equal(3, gate.G1flag);
        // Once G1flag reaches 3, the goblin stays between z 22 and 23.
        Assert.InRange(gate.Goplin1.transform.position.z, 22, 23);
    }

    [Fact]
    public void WhileTheElderComesTheCameraTurnsToThePointBesideTheHero()
    {
        Wire(Add<older>("older")).Oflag = 4;
        var wake = Add<intro>("intro");
        (wake.player, wake.introcam, wake.speed) = (Obj("hero", 0, -30), Obj("introcam", 5, -25), 2);
        wake.playertrans = wake.player.transform;
        Wire(wake);
        EngineLoop.Run(4);
        Assert.True(wake.flag <= 3);
        // The point lies at x 2.5, halfway between the hero (0) and the camera (5), 2 below the
        // ground and 1 unit past the hero in z. The check adds up the three per-axis gaps between
        // the unit vectors.
        var toPoint = new Vector3(2.5f, -2, -31) - wake.introcam.transform.position;
        var off = wake.introcam.transform.forward - toPoint.normalized;
        Assert.True(Mathf.Abs(off.x) + Mathf.Abs(off.y) + Mathf.Abs(off.z) < 0.01f, $"faces {wake.introcam.transform.forward}, not {toPoint.normalized}");
    }
}
