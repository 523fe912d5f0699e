using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh scene: no objects, and Global as a new game has it.</summary>
public abstract class SceneTest
{
    static readonly (System.Reflection.FieldInfo field, object value)[] NewGame = typeof(Global).GetFields().Select(f => (f, f.GetValue(null))).ToArray();

    protected SceneTest()
    {
        EngineLoop.Reset();
        foreach (var (field, value) in NewGame) field.SetValue(null, value);
    }

    protected static GameObject Obj(string name, float x = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    protected static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new() => Obj(name, x, z).AddComponent<T>();

    /// <summary>Fills the references a scene sets in the inspector: GameObjects start hidden, components get objects of their own.</summary>
    protected static T Wire<T>(T behaviour) where T : MonoBehaviour
    {
        foreach (var field in behaviour.GetType().GetFields().Where(f => f.GetValue(behaviour) == null))
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(behaviour, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(GameObject)) { var o = new GameObject(field.Name); o.SetActive(false); field.SetValue(behaviour, o); }
            else if (field.FieldType == typeof(Transform)) field.SetValue(behaviour, new GameObject(field.Name).transform);
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(behaviour, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(new GameObject(field.Name), null));
        }
        return behaviour;
    }

    protected static void Hold(KeyCode key, float seconds)
    {
        Input.keysHeld.Add(key);
        EngineLoop.Run(seconds);
        Input.keysHeld.Remove(key);
    }
}
