// A plain stand-in for Unity: the frame loop, time, input and the application record, driven by a host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays Unity's frame loop for the objects a host has created: Start once before the first
    /// Update, FixedUpdate every fixed step, Update every frame, then the coroutines whose wait is over.
    /// </summary>
    public static class EngineLoop
    {
        private const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator body, double wakeAt, int frame)> routines = new();
        private static double now, fixedNow;
        private static int frame;

        public static IEnumerable<GameObject> Objects => objects;

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeSelf && !o.destroyed);

        /// <summary>Forgets every object, routine, input and record, as a fresh scene would start.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            now = fixedNow = Time.time = 0;
            Input.keysHeld.Clear();
            Input.mouseButtonsHeld.Clear();
            Application.loadedLevelName = null;
            Application.hasQuit = false;
        }

        /// <summary>
        /// Sets each public reference that is still empty, as a scene sets what its inspector holds:
        /// a clip of the field's name, a hidden GameObject of that name, or a component on an object of that name.
        /// </summary>
        public static T Wire<T>(T behaviour) where T : MonoBehaviour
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

        public static void Run(float seconds, float frameTime = 1 / 60f)
        {
            for (var end = now + seconds; now < end - 1e-6;) Frame(frameTime);
        }

        public static void Frame(float frameTime = 1 / 60f)
        {
            frame++;
            now += frameTime;
            Time.deltaTime = frameTime;
            Call("Start", b => !b.started, b => b.started = true);
            while (fixedNow + FixedStep <= now + 1e-9)
            {
                fixedNow += FixedStep;
                Time.time = (float)fixedNow;
                Time.deltaTime = FixedStep;
                Call("FixedUpdate", b => b.started, null);
            }
            Time.time = (float)now;
            Time.deltaTime = frameTime;
            Call("Update", b => b.started, null);
            foreach (var routine in routines.ToList())
            {
                if (routine.frame < frame && routine.wakeAt <= now + 1e-9 && routines.Remove(routine)) Resume(routine.owner, routine.body);
            }
            routines.RemoveAll(r => !r.owner.gameObject.activeSelf || r.owner.gameObject.destroyed);
            objects.RemoveAll(o => o.destroyed);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Resume(owner, body);

        private static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (!body.MoveNext()) return;
            var wait = body.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, body, Time.time + wait, frame));
        }

        private static void Call(string method, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> before)
        {
            foreach (var gameObject in objects.ToList())
            {
                foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToList())
                {
                    if (!gameObject.activeSelf || gameObject.destroyed || !when(behaviour)) continue;
                    before?.Invoke(behaviour);
                    behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>The length of the step being run: the fixed step inside FixedUpdate, else the frame.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        E,
        W,
        UpArrow,
        Escape
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));

        public static bool GetMouseButton(int button) => mouseButtonsHeld.Contains(button);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static bool hasQuit { get; internal set; }

        public static void Quit() => hasQuit = true;

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Records the level to load; the host reads it from Application.loadedLevelName.</summary>
        public static void LoadScene(string sceneName) => Application.loadedLevelName = sceneName;
    }
}
