// Stand-in for the Unity engine (UnityEngine): objects, components, their lifecycle and the frame
// loop that the host drives with Player.Run. A plain stand-in, not the engine: it holds what the
// game's scripts call, and behaves as Unity does where they rely on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        // A component of a live, active object.
        public static Object FindObjectOfType(Type type) => Player.Live().FirstOrDefault(type.IsInstanceOfType);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = Player.Copy(original, parent);
            copy.name = original.name + "(Clone)";
            Player.Refresh(copy);
            return copy;
        }

        // Takes a GameObject: it and its children go after that many seconds of frames.
        public static void Destroy(Object obj, float t) => Player.Destroy((GameObject)obj, t);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _active = true;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Player.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !_destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            _active = value;
            Player.Refresh(this);
        }

        // [RequireComponent] types are added first. On an active object Awake and OnEnable run at once.
        // A RectTransform takes the place of the Transform, so add it before any child.
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (var r in type.GetCustomAttributes<RequireComponent>(true))
                if (!components.Any(r.type.IsInstanceOfType))
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Player.Refresh(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.parent = transform.parent;
                    transform.parent = null;
                    components.Remove(transform);
                }
                transform = t;
            }
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        internal bool _awoken, _enabled, _started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => Player.Tree(gameObject, includeInactive).OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Player.Tree(gameObject, false).OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; !(t is null); t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        internal virtual Component Copy()
        {
            // A shallow field-by-field copy: every field is copied, and fields still refer to the
            // original's objects. Unity's Instantiate copies only serialized fields and points
            // references inside the copied hierarchy at the copies.
            var c = (Component)MemberwiseClone();
            c._awoken = c._enabled = c._started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        // World position; a child does not move with its parent.
        public Vector3 position;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Player.StartRoutine(routine, this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    /// <summary>
    /// The Unity player's loop. The host runs frames with Run; each frame calls Start before a
    /// component's first Update, then Update, resumes coroutines and tweens, then those that wait
    /// for the end of the frame, and destroys what is due. Messages are found by name, private or
    /// public.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        class Routine
        {
            public IEnumerator e;
            public Component owner;
            public int frame;
            public float wake;
            public bool endOfFrame;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Step();
        }

        static void Step()
        {
            SceneManagement.SceneManager.LoadPending();
            frame++;
            Time.time += Time.deltaTime;
            foreach (var c in Live().ToList())
                if (c._enabled && !c._started)
                {
                    c._started = true;
                    Send(c, "Start");
                }
            foreach (var c in Live().ToList())
                if (c._enabled && c._started)
                    Send(c, "Update");
            Resume(r => !r.endOfFrame && r.frame < frame && r.wake <= Time.time);
            Resume(r => r.endOfFrame);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
        }

        internal static IEnumerable<Component> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);

        internal static IEnumerable<Component> Tree(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
                yield break;
            foreach (var c in go.components.ToList())
                yield return c;
            foreach (var child in go.transform.children.ToList())
                foreach (var c in Tree(child.gameObject, includeInactive))
                    yield return c;
        }

        // Awake and OnEnable for what has become active, OnDisable for what no longer is. All
        // flags are set before the first message, so FindObjectOfType sees the whole scene.
        internal static void Refresh(GameObject go)
        {
            foreach (var c in Tree(go, true).ToList())
            {
                if (c.gameObject.activeInHierarchy && !c._enabled && !c._destroyed)
                {
                    if (!c._awoken)
                    {
                        c._awoken = true;
                        Send(c, "Awake");
                    }
                    c._enabled = true;
                    Send(c, "OnEnable");
                }
                else if (!c.gameObject.activeInHierarchy && c._enabled)
                {
                    c._enabled = false;
                    Send(c, "OnDisable");
                    routines.RemoveAll(r => ReferenceEquals(r.owner, c));
                }
            }
        }

        internal static void Destroy(GameObject go, float t) => doomed.Add((go, Time.time + t));

        internal static void Kill(GameObject go)
        {
            if (go._destroyed)
                return;
            var all = Tree(go, true).ToList();
            var gameObjects = all.Select(c => c.gameObject).Distinct().ToList();
            foreach (var g in gameObjects)
                g._destroyed = true;
            Refresh(go);
            foreach (var c in all)
            {
                if (c._awoken)
                    Send(c, "OnDestroy");
                c._destroyed = true;
            }
            objects.RemoveAll(gameObjects.Contains);
            go.transform.parent = null;
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { layer = original.layer, _active = original._active };
            go.transform.parent = parent;
            go.transform.position = original.transform.position;
            foreach (var c in original.components)
                if (!(c is Transform))
                    go.Attach(c.Copy());
            foreach (var child in original.transform.children)
                Copy(child.gameObject, go.transform);
            return go;
        }

        // A coroutine runs at once up to its first yield. One without an owner (a tween) outlives
        // scene loads.
        internal static void StartRoutine(IEnumerator e, Component owner)
        {
            var r = new Routine { e = e, owner = owner };
            routines.Add(r);
            Advance(r);
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (var r in routines.Where(due).ToList())
                if (routines.Contains(r))
                    Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.e.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.endOfFrame = r.e.Current is WaitForEndOfFrame;
            r.wake = Time.time + (r.e.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void Send(Component c, string message)
        {
            if (!messages.TryGetValue((c.GetType(), message), out var m))
            {
                for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(c.GetType(), message)] = m;
            }
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 in this stub, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SelectionBaseAttribute : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();
        public static int Range(int min, int max) => _random.Next(min, max);
        /// <summary>
        /// NextDouble never returns 1, so max is never reached here. Unity's float Range includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Color
    {
        /// <summary>
        /// Only alpha is held, unlike Unity's Color, which also has r, g and b.
        /// </summary>
        public float a;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 screen, unlike Unity, which reports the device's resolution.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        // The device's platform, as the host sets it.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        // The device's browser: prints the address.
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }
}
