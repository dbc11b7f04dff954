// Stand-in for the Unity engine (not Unity itself): objects, components, messages and the frame
// loop, kept plain so that the game's scripts run outside the editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        internal virtual Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Engine.Clone(original as GameObject ?? (original as Component).gameObject, null, map);
            foreach (var component in map.Values.OfType<Component>())
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                        field.SetValue(component, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Only a GameObject can be destroyed in this stub, since the frame loop casts every doomed
        /// object to one. Unity can also destroy a single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Engine.time + t));

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? (target as Component).gameObject).kept = true;

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.InScene);
        internal bool InPlay => InScene && activeInHierarchy;
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && InPlay) Engine.Send(behaviour, "Awake");
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // No OnEnable or OnDisable is sent here, unlike Unity.
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : class =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value = null)
        {
            // A message with no receiver is silently skipped here, whereas Unity's default
            // SendMessage logs an error.
            foreach (var behaviour in GetComponents<MonoBehaviour>()) Engine.Send(behaviour, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Position is the parent's position plus the local one. Parent rotation and scale are
            // ignored, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public void SetParent(Transform p)
        {
            var keep = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = keep;
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.AngleAxis(angle, axis) : Quaternion.AngleAxis(angle, axis) * rotation;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 here, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        internal static void Hold(IEnumerable<string> keys) => (before, held) = (held, new HashSet<string>(keys));
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);

        /// <summary>
        /// Returns -1, 0 or 1 at once, without the smoothing of Unity's default axes. Any name
        /// other than Horizontal reads the vertical keys.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Pressed("d", "right") - Pressed("a", "left")
            : Pressed("w", "up") - Pressed("s", "down");

        static float Pressed(string key, string arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    /// <summary>The stand-in's own engine loop: the start registers scenes and runs frames here.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static float time;
        internal static int activeScene = -1, pendingScene = -1;

        public static void Register(int buildIndex, Action builder) => builders[buildIndex] = builder;

        /// <summary>A prefab: an object that is kept out of the scene and only copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>Forgets every object, contact, key and pending load, as a fresh start of the engine.</summary>
        public static void Reset()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            doomed.Clear();
            Physics2D.contacts.Clear();
            Physics.contacts.Clear();
            Input.Hold(new string[0]);
            activeScene = pendingScene = -1;
        }

        /// <summary>Runs one frame with the given keys held.</summary>
        public static void Frame(params string[] keys)
        {
            Input.Hold(keys);
            foreach (var b in Running(false)) if (Runs(b)) { b.started = true; Send(b, "Start"); }
            // FixedUpdate and the physics step run exactly once per frame here. Unity runs them as
            // often as its fixed timestep needs, which may be zero or several times a frame.
            foreach (var b in Running(true)) if (Runs(b)) Send(b, "FixedUpdate");
            Physics2D.Step();
            foreach (var b in Running(true)) if (Runs(b)) Send(b, "Update");
            foreach (var b in Running(true)) if (Runs(b)) Send(b, "OnGUI");
            time += Time.deltaTime;
            if (pendingScene >= 0)
            {
                foreach (var root in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(root);
                activeScene = pendingScene;
                pendingScene = -1;
                builders[activeScene]();
            }
            foreach (var d in doomed.Where(d => d.at <= time + 0.001f).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.InPlay);
        internal static IEnumerable<T> Live<T>() => Live().SelectMany(g => g.GetComponents<T>());
        static List<MonoBehaviour> Running(bool started) => Live<MonoBehaviour>().Where(b => b.started == started).ToList();
        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.InPlay;

        internal static void Wake(GameObject root)
        {
            foreach (var b in root.Tree().Where(g => g.InPlay).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
                if (!b.awoken) Send(b, "Awake");
        }

        /// <summary>Calls a message by name, private ones included; an exception is logged and the frame goes on.</summary>
        internal static void Send(object target, string message, object arg = null)
        {
            if (target is MonoBehaviour b && message == "Awake") b.awoken = true;
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {target.GetType().Name}.{message}: {e.InnerException.Message}");
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (var component in source.components.Skip(1))
            {
                // Components are copied field by field, so their arrays and lists stay shared with
                // the original, and Instantiate remaps only direct object fields. Unity gives each
                // copy its own arrays.
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Kill(Object obj)
        {
            var root = (GameObject)obj;
            if (root.destroyed) return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (var g in root.Tree().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }
    }
}
