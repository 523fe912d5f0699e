/*
 * All tests share one game, kept by the "game" collection fixture, with parallel runs off so they
 * take turns with it. Each test's constructor clears the exit flag and held keys, calls Load and
 * runs a frame; helpers then set the keyboard through Keyboard's non-public SetKeys, run whole
 * frames, and read the current scene from the game's private _scene field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elrilor;
using Elrilor.Drawables;
using Elrilor.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One game window for all tests (under xvfb-run); each frame is one Update and Draw.</summary>
public sealed class GameFixture : IDisposable
{
    public ElrilorGame Game { get; } = new ElrilorGame();
    public bool Exited { get; set; }

    public GameFixture()
    {
        // RunOneFrame then runs one update at once instead of waiting for a fixed step.
        Game.IsFixedTimeStep = false;
        Game.Exiting += (sender, e) => Exited = true;
        Game.RunOneFrame();
    }

    public void Dispose() => Game.Dispose();
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

/// <summary>Starts each test from Load, and holds keys as the keyboard would report them.</summary>
[Collection("game")]
public abstract class GameTest
{
    protected readonly GameFixture Fixture;
    protected ElrilorGame Game => Fixture.Game;

    protected GameTest(GameFixture fixture)
    {
        Fixture = fixture;
        // The fixture outlives each test, so an exit seen by an earlier test must be cleared.
        Fixture.Exited = false;
        Hold();
        Game.Load();
        Frames(1);
    }

    protected SceneBase Scene => (SceneBase)typeof(ElrilorGame).GetField("_scene", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Game);

    protected static void Hold(params Keys[] keys) =>
        typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { keys.ToList() });

    protected void Frames(int count)
    {
        for (var i = 0; i < count; i++) Game.RunOneFrame();
    }

    protected void Tap(params Keys[] keys)
    {
        foreach (var key in keys)
        {
            // Each key is held one frame and released the next, two frames per key, so a tap is
            // seen as a press followed by a release.
            Hold(key);
            Frames(1);
            Hold();
            Frames(1);
        }
    }

    /// <summary>A map of floor with a wall at each given cell.</summary>
    protected static Point[,] Map(int width, int height, params Point[] walls)
    {
        var map = new Point[width, height];
        // Unset cells stay Point(0, 0), floor; walls are Point(1, 0).
        foreach (var wall in walls) map[wall.X, wall.Y] = new Point(1, 0);
        return map;
    }

    protected MapPackage OpenMap(MapPackage package)
    {
        package.Background = 1;
        package.Allies ??= new MapAlly[0];
        Game.Navigate<MapScene>(package, clean: true, insertHistory: true);
        Frames(1);
        return package;
    }
}
