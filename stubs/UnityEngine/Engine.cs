// Stand-in for the Unity engine, not Unity itself: the members the game's scripts call,
// and a host that runs them (frames, Start and Update, Invoke, messages by name, scene loading).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary> The host: runs frames and loads scenes, which it hands to build. </summary>
    public static class Engine
    {
        public static Action<string> build;
        public static string scene;
        internal static string pending;
        internal static float time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary> One frame of the given seconds: Start, Update, then the Invoke calls whose time has come. </summary>
        public static void Frame(float seconds)
        {
            LoadPending();
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start", null);
            }
            foreach (MonoBehaviour b in behaviours)
                b.Call("Update", null);
            foreach (var due in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(due);
                due.target.Call(due.method, null);
            }
            LoadPending();
        }

        static void LoadPending()
        {
            if (pending == null) return;
            scene = pending;
            pending = null;
            // Dropped objects are only forgotten; unlike Unity, which destroys them, no OnDestroy
            // or OnDisable is called.
            objects.RemoveAll(g => !g.kept);
            invokes.RemoveAll(i => !objects.Contains(i.target.gameObject));
            build?.Invoke(scene);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject works here and a component throws an invalid cast, while Unity applies
        /// the call to the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) component.Call("Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary> Calls the method of that name, private ones too, on each of the object's components. </summary>
        public void SendMessage(string methodName, object value)
        {
            // A component without the method is skipped silently, where Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (Component component in components.ToList())
                component.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal void Call(string method, object value)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field that ignores the parent, unlike Unity, where position is the world
        /// position derived through parent transforms.
        /// </summary>
        public Vector3 position;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Quaternion localRotation => new Quaternion { y = (float)Math.Sin(localEulerAngles.y * Math.PI / 360) };

        /// <summary> Moves along the object's own axes: its heading is localEulerAngles.y. </summary>
        public void Translate(float x, float y, float z)
        {
            double a = localEulerAngles.y * Math.PI / 180;
            position = new Vector3(position.x + (float)(x * Math.Cos(a) + z * Math.Sin(a)), position.y + y, position.z + (float)(z * Math.Cos(a) - x * Math.Sin(a)));
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Quaternion
    {
        public float y;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.GetTempPath();
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            // Always gives a new object named by the path, where Unity returns null for a path
            // with no asset.
            return new T { name = path };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void PlayOneShot(AudioClip clip)
        {
            // The clip argument is ignored and nothing is played, while Unity plays the given
            // clip.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Component
    {
    }

    public class Collider : Component
    {
    }
}
