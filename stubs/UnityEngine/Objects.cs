// A plain stand-in for Unity: objects, components and the scripts' base class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Game objects join the frame loop's list when built, start with a transform, and leave that
    /// list once marked destroyed.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>Marks a game object for removal at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a component does nothing here, unlike Unity, which removes it.
            if (obj is GameObject gameObject) gameObject.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public string tag { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal IEnumerable<Component> Components => components;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => EngineLoop.Active().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.Active().FirstOrDefault(o => o.tag == tag);

        /// <summary>Calls the method of that name, public or not, on every component of this object.</summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (var component in components.ToList())
            {
                // A name no component has is passed over silently; Unity by default logs an error
                // when nothing receives the message.
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the body at once up to its first yield; the loop resumes it later.</summary>
        public void StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
