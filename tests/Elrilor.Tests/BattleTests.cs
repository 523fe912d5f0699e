/*
 * Battle tests either step next to a map enemy, which opens a BattleScene that hands back the same
 * map scene on a win, or open a battle directly with Battle; taps of the six cell keys and the
 * lane keys drive the fight.
 */
using System.Linq;
using Elrilor.Drawables;
using Elrilor.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class BattleTests : GameTest
{
    public BattleTests(GameFixture fixture) : base(fixture)
    {
    }

    /// <summary>
    /// Each round taps these once, two frames per key.
    /// </summary>
    static readonly Keys[] Cells = { Keys.Q, Keys.W, Keys.E, Keys.A, Keys.S, Keys.D };

    [Fact]
    public void StrikingEveryEnemyWinsAndTheMapDropsThatEnemy()
    {
        var enemy = new MapEnemy { X = 5, Y = 3, Texture = 1, Difficulty = 1 };
        var other = new MapEnemy { X = 9, Y = 9, Texture = 2, Difficulty = 1 };
        var package = OpenMap(new MapPackage { Map = Map(10, 10), Player = new MapPlayer { X = 5, Y = 5 }, Enemies = new[] { enemy, other } });
        var map = Scene;
        // Up moves the player from (5, 5) to (5, 4), beside the enemy at (5, 3).
        Tap(Keys.Up);
        Frames(1);
        Assert.IsType<BattleScene>(Scene);
        for (var round = 0; round < 20 && Scene is BattleScene; round++) Tap(Cells);
        Assert.Same(map, Scene);
        Assert.True(enemy.DeleteMark);
        Frames(1);
        Assert.Same(map, Scene);
        Assert.False(other.DeleteMark);
    }

    [Fact]
    public void TwoEnemiesNearAtOnceAreFoughtInTurnAndTheMapIsKept()
    {
        var enemies = new[] { new MapEnemy { X = 4, Y = 4, Texture = 1, Difficulty = 1 }, new MapEnemy { X = 6, Y = 4, Texture = 1, Difficulty = 1 }, new MapEnemy { X = 9, Y = 9, Texture = 1, Difficulty = 1 } };
        OpenMap(new MapPackage { Map = Map(10, 10), Player = new MapPlayer { X = 5, Y = 6 }, Enemies = enemies });
        var map = Scene;
        // After Up the player stands at (5, 5), one diagonal step from both (4, 4) and (6, 4), so
        // both battles are due at once.
        Tap(Keys.Up);
        Frames(1);
        Assert.IsType<BattleScene>(Scene);
        for (var round = 0; round < 40 && !(enemies[0].DeleteMark && enemies[1].DeleteMark); round++) Tap(Cells);
        Frames(3);
        Assert.Same(map, Scene);
        Assert.False(enemies[2].DeleteMark);
    }

    [Fact]
    public void StandingStillInAFullFieldLosesToTheMenu()
    {
        // The enemy at (5, 4) already touches the player at (5, 5), so the battle opens on the
        // first frame with no move.
        OpenMap(new MapPackage { Map = Map(10, 10), Player = new MapPlayer { X = 5, Y = 5 }, Enemies = new[] { new MapEnemy { X = 5, Y = 4, Texture = 3, Difficulty = 6 } } });
        Frames(1);
        Assert.IsType<BattleScene>(Scene);
        for (var frame = 0; frame < 3000 && Scene is BattleScene; frame++) Frames(1);
        Assert.IsType<MenuScene>(Scene);
    }

    BattlePackage Battle(params BattleEnemy[] enemies)
    {
        var package = new BattlePackage { Background = 1, Player = new BattlePlayer { Health = 3 }, Enemies = enemies, WinCallback = () => { }, LoseCallback = () => { } };
        Game.Navigate<BattleScene>(package);
        Frames(1);
        return package;
    }

    [Fact]
    public void AStrikeHitsOnlyTheEnemyOnThatCell()
    {
        var enemy = new BattleEnemy { X = 0, Y = 1, Health = 3, Texture = 1 };
        var player = Battle(enemy, new BattleEnemy { X = 2, Y = 0, Health = 3, Texture = 1 }).Player;
        // Q, S and D leave the enemy at X 0, Y 1 whole; only A strikes it.
        Tap(Keys.Q, Keys.S, Keys.D);
        Assert.Equal(3, enemy.Health);
        Assert.Equal(new Point(0, 0), player.GetAnimationFrame());
        Tap(Keys.A);
        Assert.Equal(2, enemy.Health);
        // With no frames between the nine reads, the frame read must change from call to call for
        // both (0, 2) and a final (0, 0) to show.
        var frames = Enumerable.Range(0, 9).Select(i => player.GetAnimationFrame()).ToList();
        Assert.Contains(new Point(0, 2), frames);
        Assert.Equal(new Point(0, 0), frames.Last());
    }

    [Fact]
    public void LanesStopAtTheEdges()
    {
        var player = Battle(new BattleEnemy { X = 1, Y = 0, Health = 3, Texture = 1 }).Player;
        // Two Lefts end at lane 0 and the Rights after them at lane 2; OemComma then steps back
        // one lane to 1.
        Tap(Keys.Left, Keys.Left);
        Assert.Equal(0, player.X);
        Tap(Keys.Right, Keys.OemQuestion, Keys.Right);
        Assert.Equal(2, player.X);
        Tap(Keys.OemComma);
        Assert.Equal(1, player.X);
    }

    [Fact]
    public void BulletsHitOnlyThePlayerInTheirLane()
    {
        var player = Battle(new BattleEnemy { X = 2, Y = 1, Health = 3, Texture = 1, ShootingChance = 400 }).Player;
        Tap(Keys.Left);
        Frames(120);
        Assert.Equal(3, player.Health);
        Tap(Keys.Right, Keys.Right);
        Frames(30);
        // The pip at index 2 is the first to go out when health falls from 3.
        Assert.True(player.Health < 3);
        Assert.False(player.HealthBar[2].IsAlive);
    }
}
