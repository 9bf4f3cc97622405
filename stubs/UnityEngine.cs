// Stand-in for the part of the Unity engine that src/ and example/ use; Unity itself is not here.
// Host is the engine's own part: RunFrame runs one frame with the frame's touches, Reset empties it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        // Start before a behaviour's first Update, Update for active and enabled behaviours, then due Invokes.
        public static void RunFrame(float deltaTime, params Touch[] touches)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.touches = touches;
            List<MonoBehaviour> live = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
            {
                Send(b, "Update");
            }
            foreach (var call in invokes.Where(c => c.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            Input.touches = new Touch[0];
        }

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            PlayerPrefs.values.Clear();
            Time.time = 0;
        }

        // Awake for each behaviour on an active object that has not had it.
        internal static void Wake()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static void Send(MonoBehaviour target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Object
    {
        /// <summary>
        /// The cast throws when given a Component, unlike Unity, which also accepts a component on
        /// a root object and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() => Host.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field: moving a parent does not move its children here, unlike Unity, where
        /// children follow their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localEulerAngles;
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class AudioSource : Behaviour { }

    public class Collider : Component { }

    // The screen is the x-y plane seen along z, one unit a pixel.
    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera's position and projection are ignored here, unlike Unity, which projects the
        /// point through the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = pos };
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // Hits the first active collider within half a unit of the ray in x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // The first collider in creation order is taken, not the nearest along the ray as in
            // Unity.
            hitInfo = new RaycastHit
            {
                collider = Host.Live<Collider>().FirstOrDefault(c =>
                    Math.Abs(c.transform.position.x - ray.origin.x) <= 0.5f && Math.Abs(c.transform.position.y - ray.origin.y) <= 0.5f)
            };
            return hitInfo.collider != null;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Destroys every object not kept by DontDestroyOnLoad, with its pending Invokes.
        public static void LoadScene(string sceneName)
        {
            // The old objects go at once here, unlike Unity, where LoadScene completes in the next
            // frame.
            active = new Scene { name = sceneName };
            Host.objects.RemoveAll(o => !o.transform.root.gameObject.kept);
            Host.invokes.RemoveAll(c => !Host.objects.Contains(c.target.gameObject));
        }
    }
}
