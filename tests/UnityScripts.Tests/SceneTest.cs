/*
 * Gives every scene test a fresh loop and the new-game values of Global. Parallel runs are turned
 * off because all tests share the static engine loop, Input and Global.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh scene: no objects, and Global as a new game has it.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// Taken once, before the first test body runs. Reference-type fields get the same object back,
    /// so changes made inside such an object are not undone.
    /// </summary>
    static readonly (System.Reflection.FieldInfo field, object value)[] NewGame = typeof(Global).GetFields().Select(f => (f, f.GetValue(null))).ToArray();

    protected SceneTest()
    {
        EngineLoop.Reset();
        foreach (var (field, value) in NewGame) field.SetValue(null, value);
    }

    /// <summary>
    /// Objects are placed on the y = 0 plane, with only x and z given.
    /// </summary>
    protected static GameObject Obj(string name, float x = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    protected static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new() => Obj(name, x, z).AddComponent<T>();

    protected static T Wire<T>(T behaviour) where T : MonoBehaviour => EngineLoop.Wire(behaviour);

    /// <summary>
    /// The key counts as held for every frame of the run and is released afterwards.
    /// </summary>
    protected static void Hold(KeyCode key, float seconds)
    {
        Input.keysHeld.Add(key);
        EngineLoop.Run(seconds);
        Input.keysHeld.Remove(key);
    }
}
