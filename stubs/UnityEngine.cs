// Stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members that src/ and the
// example call, doing the engine's work in its plainest form so that the scripts build and run without Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The player loop that Unity runs and the example drives: scene loads and frames.
    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        public static readonly Dictionary<string, Action> scenes = new();
        public static string scene;
        public static bool quit;
        internal static string pending;
        internal static double clock;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> behaviours = new();
        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new();

        // Starts anew: every object goes, kept ones too.
        public static void Reset()
        {
            foreach (GameObject gone in objects.ToList()) Destroy(gone);
            quit = false;
        }

        public static void Load(string name)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Destroy(root);
            scene = name;
            int first = behaviours.Count;
            scenes[name]();
            foreach (MonoBehaviour behaviour in behaviours.Skip(first).ToList())
            {
                if (!behaviour.gameObject.destroyed) Send(behaviour, "Awake");
            }
        }

        public static void Frame(bool click = false, bool escape = false)
        {
            Input.mouseDown = click;
            Input.escapeDown = escape;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Physics.autoSimulation) Triggers();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            foreach (var call in invokes.Where(c => c.due <= clock + 1e-6).ToList())
            {
                invokes.Remove(call);
                Send(call.behaviour, call.method);
            }
            Input.mouseDown = Input.escapeDown = false;
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Load(name);
            }
        }

        internal static void Destroy(GameObject target)
        {
            foreach (GameObject gone in objects.Where(o => o.transform.IsChildOf(target.transform)).ToList())
            {
                gone.destroyed = true;
                objects.Remove(gone);
                behaviours.RemoveAll(b => b.gameObject == gone);
                invokes.RemoveAll(c => c.behaviour.gameObject == gone);
            }
        }

        static void Triggers()
        {
            List<BoxCollider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).ToList();
            // As in Unity, a collider made inactive drops its overlaps with no OnTriggerExit.
            touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        // Unity sends OnTriggerEnter on the first overlapping step and needs a
                        // trigger collider and a Rigidbody; this stub sends no Enter, only
                        // OnTriggerStay on every overlapping frame, for any two BoxColliders.
                        touching.Add(pair);
                        Tell(colliders[i], colliders[j], "OnTriggerStay");
                    }
                    else if (touching.Remove(pair))
                    {
                        Tell(colliders[i], colliders[j], "OnTriggerExit");
                    }
                }
            }
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour behaviour in a.GetComponents<MonoBehaviour>()) Send(behaviour, message, b);
            foreach (MonoBehaviour behaviour in b.GetComponents<MonoBehaviour>()) Send(behaviour, message, a);
        }

        static void Send(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, arguments);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unity puts off destruction until after the current Update loop and can destroy a lone
        /// component; this stub removes the object and its children at once, and a component
        /// argument fails the cast.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        /// <summary>
        /// Unity accepts a component here and keeps its GameObject; this cast throws for one.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        readonly List<Component> components = new();
        internal bool kept, destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity sends OnEnable and OnDisable on such a change; this stub only sets the flag.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unity calls Awake during AddComponent on an active object; this stub sends it only from
        /// Engine.Load, to components added while the scene builds.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Transform parent;

        public bool IsChildOf(Transform ancestor) => this == ancestor || (parent != null && parent.IsChildOf(ancestor));
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));
    }

    public class Collider : Component { }

    // A box: its size times transform.localScale, around transform.localPosition.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.localPosition, b = other.transform.localPosition;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            // Unity tests world bounds on all three axes; this stub compares local positions,
            // ignoring z and any parent.
            return Math.Abs(a.x - b.x) * 2 < size.x * sa.x + other.size.x * sb.x
                && Math.Abs(a.y - b.y) * 2 < size.y * sa.y + other.size.y * sb.y;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
    }

    public class AudioClip : Object { }

    // This machine's only sound: a line for each play, pause and unpause.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;

        public void Play() => Console.WriteLine("[audio] play " + clip?.name);
        public void Pause() => Console.WriteLine("[audio] pause " + clip?.name);
        public void UnPause() => Console.WriteLine("[audio] unpause " + clip?.name);
    }

    public static class Resources
    {
        // One asset per file under Resources/<path> beside the program, named after the file.
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Physics
    {
        public static bool autoSimulation { get; set; } = true;
    }

    public static class Input
    {
        internal static bool mouseDown, escapeDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escapeDown;
    }

    public enum KeyCode
    {
        Escape
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// Unity's float Range can return maxInclusive; NextDouble stays below 1, so this one never
        /// does.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
