// Stand-in for Unity's player loop and its static services: Time, Application, Input, Debug,
// PlayerPrefs (in memory) and WaitForSeconds. The start registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs fixed frames as Unity does for these scripts: every Awake of a loaded scene before any
    /// Start, each Start before its first Update, Update only on active objects and enabled
    /// scripts, then the coroutines; a level load replaces the scene at the end of the frame.
    /// </summary>
    public static class Engine
    {
        public const float frame_time = 0.05f;
        /// <summary>
        /// Scene builders by build index.
        /// </summary>
        public static Action[] scenes;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pending_level = -1;
        static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        static float real_time;

        /// <summary>
        /// An empty engine: no scene, no saved prefs, no input, time at zero.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            awoken.Clear();
            started.Clear();
            routines.Clear();
            timers.Clear();
            pending_level = -1;
            real_time = Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.saved.Clear();
            Input.held.Clear();
            Input.acceleration = Vector3.zero;
            Application.opened_url = null;
            Application.quit_asked = false;
        }

        /// <summary>
        /// Objects of the loaded scene that are active in the hierarchy, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Keeps an object out of the scene, as a prefab asset.
        /// </summary>
        public static GameObject Prefab(GameObject asset)
        {
            objects.Remove(asset);
            return asset;
        }

        /// <summary>
        /// Runs an action after that many seconds of real time, on a later frame.
        /// </summary>
        public static void After(float seconds, Action action)
        {
            timers.Add(new KeyValuePair<float, Action>(real_time + seconds, action));
        }

        #region frames
        /// <summary>
        /// Ends the current frame's work: a pending level load, then Awake and Start for what is new.
        /// </summary>
        public static void Settle()
        {
            if (pending_level >= 0)
            {
                Application.loadedLevel = pending_level;
                pending_level = -1;
                objects.RemoveAll(g => !Root(g).gameObject.persistent);
                scenes[Application.loadedLevel]();
            }
            foreach (var script in Scripts())
            {
                Wake(script);
            }
            foreach (var script in Scripts().Where(s => s.enabled && started.Add(s)))
            {
                Call(script, "Start");
            }
        }

        public static void Step()
        {
            Settle();
            real_time += frame_time;
            Time.deltaTime = frame_time * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var script in Scripts().Where(started.Contains))
            {
                if (script.enabled && script.gameObject.activeInHierarchy && objects.Contains(script.gameObject))
                {
                    Call(script, "Update");
                }
            }
            foreach (var routine in routines.ToArray())
            {
                routines.Remove(routine);
                if (objects.Contains(routine.Key.gameObject))
                {
                    Resume(routine.Key, routine.Value, false);
                }
            }
            foreach (var timer in timers.Where(t => t.Key <= real_time).ToArray())
            {
                timers.Remove(timer);
                timer.Value();
            }
            Settle();
        }

        static Transform Root(GameObject g)
        {
            var root = g.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return root;
        }

        static MonoBehaviour[] Scripts()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }
        #endregion

        #region messages and coroutines
        internal static void Wake(Component script)
        {
            if (awoken.Add(script))
            {
                Call(script, "Awake");
            }
        }

        /// <summary>
        /// Calls a message by name, private ones too; a returned IEnumerator runs as a coroutine.
        /// </summary>
        internal static void Call(Component script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                args.Select(a => a.GetType()).ToArray());
            if (method != null && method.Invoke(script, args) is IEnumerator routine)
            {
                Run((MonoBehaviour)script, routine);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            Resume(owner, routine, true);
        }

        /// <summary>
        /// A routine waiting on WaitForSeconds goes on once scaled time has reached it, so it stalls
        /// while timeScale is 0; any other yield waits one frame.
        /// </summary>
        static void Resume(MonoBehaviour owner, IEnumerator routine, bool first)
        {
            var wait = routine.Current as WaitForSeconds;
            if (first || wait == null || Time.time >= wait.until)
            {
                if (!routine.MoveNext())
                {
                    return;
                }
            }
            routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }
        #endregion
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    public class AsyncOperation
    {
    }

    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// What the player would see leave the game: the last page opened and a quit.
        /// </summary>
        public static string opened_url;
        public static bool quit_asked;

        /// <summary>
        /// The scene is replaced at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pending_level = index;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return new AsyncOperation();
        }

        public static void OpenURL(string url)
        {
            opened_url = url;
        }

        public static void Quit()
        {
            quit_asked = true;
        }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key, int default_value = 0)
        {
            return saved.TryGetValue(key, out var value) && value is int number ? number : default_value;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static float GetFloat(string key, float default_value = 0)
        {
            return saved.TryGetValue(key, out var value) && value is float number ? number : default_value;
        }

        public static void SetFloat(string key, float value)
        {
            saved[key] = value;
        }
    }
}
