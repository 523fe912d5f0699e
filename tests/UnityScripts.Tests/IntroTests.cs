using System.Linq;
using UnityEngine;
using Xunit;

public class IntroTests : SceneTest
{
    [Fact]
    public void RaidThenElderThenWakeUpRunToTheEnd()
    {
        var audio = Add<AudioSource>("audio");
        var gate = Add<taran1>("gate");
        gate.GAudioSource = audio;
        gate.Taran = Obj("ram", 0, -38);
        gate.rb = gate.Taran.AddComponent<Rigidbody>();
        var goblins = Enumerable.Range(0, 4).Select(i => Obj("goblin" + i, -9 + 6 * i, -20)).ToArray();
        var bodies = goblins.Select(g => { g.AddComponent<Animator>(); return g.AddComponent<Rigidbody>(); }).ToArray();
        (gate.Goplin1, gate.Goplin2, gate.Goplin3, gate.Goplin4) = (goblins[0], goblins[1], goblins[2], goblins[3]);
        (gate.G1rb, gate.G2rb, gate.G3rb, gate.G4rb) = (bodies[0], bodies[1], bodies[2], bodies[3]);
        var pickups = Enumerable.Range(0, 4).Select(i => Obj("pickup" + i, -9 + 6 * i, -36).transform).ToArray();
        (gate.Gtarg1trans, gate.Gtarg2trans, gate.Gtarg3trans, gate.Gtarg4trans) = (pickups[0], pickups[1], pickups[2], pickups[3]);
        (gate.agtarg1, gate.agtarg2) = (Obj("agtarg1", 0, 0), Obj("agtarg2", 0, 25));
        (gate.agtarg1trans, gate.agtarg2trans) = (gate.agtarg1.transform, gate.agtarg2.transform);
        Wire(gate);
        gate.target2.gameObject.AddComponent<Animator>();
        gate.TaranAn.AddComponent<Animator>();
        var elder = Add<older>("older");
        (elder.GAudioSource, elder.Older, elder.Otarg1, elder.Otarg2) = (audio, Obj("elder", 20, 10), Obj("Otarg1", 20, -20), Obj("Otarg2", 5, -30));
        (elder.oldrb, elder.Otarg1trans, elder.Otarg2trans) = (elder.Older.AddComponent<Rigidbody>(), elder.Otarg1.transform, elder.Otarg2.transform);
        elder.Older.AddComponent<Animator>();
        Wire(elder);
        var wake = Add<intro>("intro");
        (wake.player, wake.introcam, wake.maincam, wake.GAudioSource) = (Obj("hero", 0, -30), Obj("introcam"), Obj("maincam"), audio);
        (wake.playertrans, wake.animator) = (wake.player.transform, wake.player.AddComponent<Animator>());
        Wire(wake);

        EngineLoop.Run(1.2f);
        Assert.True(gate.G1flag >= 2 && gate.G2flag >= 2 && gate.G3flag >= 2 && gate.G4flag >= 2);
        Assert.True(gate.G1boch.activeSelf && gate.G4boch.activeSelf);
        Assert.False(wake.maincam.activeSelf);
        EngineLoop.Run(4);
        Assert.Equal(4, elder.Oflag);
        Assert.True(wake.Text1.activeSelf || wake.Text2.activeSelf);
        EngineLoop.Run(12);
        Assert.Equal(5, wake.flag);
        Assert.True(wake.gui.activeSelf && wake.maincam.activeSelf && !wake.introcam.activeSelf);
        Assert.False((bool)wake.animator.parameters["sleep"]);
        Assert.Equal(new[] { "impact", "a2", "a1", "a3", "a4", "a1", "a2", "a1", "a2" }, audio.played.Select(c => c.name));
    }
}
