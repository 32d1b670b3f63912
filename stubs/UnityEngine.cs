// Stand-in for the Unity engine (UnityEngine), which can't run here: not the engine, only the members
// the game's code calls, with no renderer and no sound. The host (example/, tests/) builds a scene with
// GameObjects and lets game time pass through Host, which runs pending Starts and coroutines by frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Calls the component's Awake at once; its Start waits for the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            Host.Call(component, "Awake");
            if (component is MonoBehaviour)
                Host.Starting.Add(component as MonoBehaviour);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public void SendMessage(string methodName, object value)
        {
            Host.Call(this, methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Routine coroutine = new Host.Routine { Owner = this };
            coroutine.Stack.Push(routine);
            Host.Routines.Add(coroutine);
            coroutine.Step();
        }

        public void StopAllCoroutines()
        {
            foreach (Host.Routine coroutine in Host.Routines)
                if (coroutine.Owner == this)
                    coroutine.Done = true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side of the engine: game time, frames, and the scene's serialized fields.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static float Time { get; private set; }
        private static int frame;
        internal static readonly List<MonoBehaviour> Starting = new List<MonoBehaviour>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Lets the given seconds of game time pass, one frame at least: each frame runs the pending
        /// Starts, then steps each coroutine whose wait is over.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = Time + seconds - 0.0001f;
            do
            {
                Time = ++frame * FrameTime;
                Routine[] waiting = Routines.ToArray();
                MonoBehaviour[] starting = Starting.ToArray();
                Starting.Clear();
                foreach (MonoBehaviour behaviour in starting)
                    Call(behaviour, "Start");
                foreach (Routine coroutine in waiting)
                    if (Time >= coroutine.WaitUntil - 0.0001f)
                        coroutine.Step();
                Routines.RemoveAll(coroutine => coroutine.Done);
            } while (Time < end);
        }

        /// <summary>
        /// Sets a serialized field, as loading a scene does.
        /// </summary>
        public static void Set(Object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        internal static void Call(object target, string method, object value = null)
        {
            MethodInfo info = target.GetType().GetMethod(method, Members);
            if (info != null)
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>
        /// A running coroutine: a yielded IEnumerator runs nested, null waits a frame, WaitForSeconds
        /// its seconds. An exception is logged and ends it, as in Unity.
        /// </summary>
        internal class Routine
        {
            public MonoBehaviour Owner;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public float WaitUntil;
            public bool Done;

            public void Step()
            {
                try
                {
                    while (!Done)
                    {
                        IEnumerator top = Stack.Peek();
                        if (!top.MoveNext())
                        {
                            Stack.Pop();
                            Done = Stack.Count == 0;
                        }
                        else if (top.Current is IEnumerator)
                            Stack.Push(top.Current as IEnumerator);
                        else
                        {
                            WaitForSeconds wait = top.Current as WaitForSeconds;
                            WaitUntil = Time + (wait == null ? 0f : wait.Seconds);
                            return;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                    Done = true;
                }
            }
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }
    }

    /// <summary>
    /// Reads a file:// URL at once; a missing file gives empty text.
    /// </summary>
    public class WWW
    {
        public bool isDone { get { return true; } }
        public string text { get; private set; }

        public WWW(string url)
        {
            string path = new Uri(url).LocalPath;
            text = File.Exists(path) ? File.ReadAllText(path) : "";
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Loads no art: the same empty object, named after its path, for the same path.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object, new()
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset))
                loaded[path] = asset = new T { name = path };
            return asset as T;
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Builds no scene: it logs and remembers the scene asked for.
    /// </summary>
    public static class SceneManager
    {
        public static string LoadedScene { get; private set; }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex.ToString());
        }

        public static void LoadScene(string sceneName)
        {
            LoadedScene = sceneName;
            Debug.Log("Scene " + sceneName);
        }
    }
}
