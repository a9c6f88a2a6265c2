// Stand-in for the Unity engine: only the members the game's scripts call, and a frame call for a
// host, so the scripts run outside Unity. Nothing is drawn and no sound plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here, whereas Unity destroys an object only after
            // the current frame's update loop.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>
        /// Only this conversion sees destruction. Unity also overloads ==, so a destroyed object
        /// equals null there, while here == null stays false.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        // The objects of the current scene.
        internal static List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            scene.FirstOrDefault(go => go && go.activeSelf && go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        // Message methods are private in the scripts, so they are found by reflection.
        internal void Call(string method, params object[] args)
        {
            try
            {
                // A missing method is skipped silently here, whereas Unity's SendMessage by
                // default logs an error when no component has a receiver.
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Throw(e.InnerException);
            }
        }

        public void StartCoroutine(IEnumerator routine) => Step(new Routine { body = routine });

        void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.body.MoveNext())
            {
                routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
                routine.frame = Engine.frameCount;
                routines.Add(routine);
            }
        }

        // Resumes each coroutine whose wait is over; a wait starts counting on the next frame.
        internal void Resume()
        {
            foreach (var routine in routines.Where(r => r.frame < Engine.frameCount).ToArray())
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0.0001f)
                {
                    Step(routine);
                }
            }
        }
    }

    // What a host calls to play the game: one frame of the given length.
    public static class Engine
    {
        internal static int frameCount;

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            // Awake first runs on the next frame here, whereas Unity calls it from AddComponent on
            // an active object.
            Run(b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); });
            Run(b => !b.started, b => { b.started = true; b.Call("Start"); });
            Run(b => true, b => b.Call("Update"));
            Run(b => true, b => b.Resume());
        }

        static void Run(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> action)
        {
            foreach (var behaviour in GameObject.scene.ToArray().SelectMany(go => go.components).OfType<MonoBehaviour>())
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeSelf && due(behaviour))
                {
                    action(behaviour);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public void Rotate(Vector3 eulers) =>
            eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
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

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public class Collider : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"Sound played once on {name}");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        /// <summary>
        /// Nothing loads until allowSceneActivation is set to true, even though it starts as true.
        /// Unity loads the scene by itself when activation is allowed.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string levelName) => new AsyncOperation(levelName);
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void Quit() => Console.WriteLine("Application quit");
    }

    // As in Unity, progress stands at 0.9 until activation is allowed; allowing it loads the scene.
    public class AsyncOperation
    {
        readonly string sceneName;
        bool activation = true;

        internal AsyncOperation(string sceneName) => this.sceneName = sceneName;

        public bool isDone { get; private set; }
        public float progress => isDone ? 1 : 0.9f;

        public bool allowSceneActivation
        {
            get => activation;
            set
            {
                activation = value;
                if (value && !isDone)
                {
                    SceneManager.LoadScene(sceneName);
                    isDone = true;
                }
            }
        }
    }
}
