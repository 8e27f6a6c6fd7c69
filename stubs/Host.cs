// Stand-in for the Unity player: the build settings, the frame loop (a fixed 1/60 s step scaled by
// Time.timeScale) and the input that a host (example/, tests/) feeds between frames; with Time,
// Input, SceneManager, PlayerPrefs, Resources, Application, Debug and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 1f / 60;
        // The build settings: scene builders by build index, filled by the host.
        public static readonly List<Action> scenes = new List<Action>();
        public static double realTime { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> pending = new List<Component>();
        internal static int loading, scene;
        internal static int? next;
        internal static double now;
        static long frame;

        class Timer { public Object owner; public double due; public float repeat; public Action act; }
        class Routine { public MonoBehaviour owner; public IEnumerator it; public double wake; public long frame; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Starts the player afresh at a scene: nothing of an earlier run is left but PlayerPrefs.
        public static void Start(int buildIndex)
        {
            foreach (var go in objects.ToArray()) if (!go.transform.parent) go.Kill();
            timers.Clear();
            routines.Clear();
            DG.Tweening.Tweener.all.Clear();
            Physics.touching.Clear();
            pending.Clear();
            next = null;
            now = realTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Load(buildIndex);
        }

        public static void Press() => Input.down = true;
        public static void Release() => Input.up = true;
        public static void Key(KeyCode key) => Input.key = key;

        public static void Run(float seconds)
        {
            for (double end = realTime + seconds - Step / 2; realTime < end;) Frame();
        }

        public static void Frame()
        {
            frame++;
            realTime += Step;
            // Every frame lasts exactly 1/60 s before scaling. In Unity, deltaTime follows the
            // real frame time.
            Time.deltaTime = Step * Time.timeScale;
            now += Time.deltaTime;
            Each(m => !m.started, m => { m.started = true; Call(m, "Start"); });
            // Physics takes one step per frame, using the scaled frame time. Unity instead steps
            // it at its fixed timestep, possibly several times per frame.
            Physics.Simulate(Time.deltaTime);
            Each(m => m.started, m => Call(m, "Update"));
            foreach (var t in timers.ToArray())
            {
                if (t.owner is not null && !t.owner) timers.Remove(t);
                else if (now >= t.due)
                {
                    if (t.repeat < 0) timers.Remove(t);
                    else t.due += t.repeat;
                    t.act();
                }
            }
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && now >= r.wake) Advance(r);
            }
            DG.Tweening.Tweener.UpdateAll(Time.deltaTime);
            Each(m => m.started, m => Call(m, "LateUpdate"));
            Input.Clear();
            if (next is int index)
            {
                next = null;
                Load(index);
            }
        }

        static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour m && m.enabled && m.awoken && !m.destroyed && go.activeInHierarchy && when(m)) act(m);
        }

        static void Load(int index)
        {
            foreach (var go in objects.ToArray()) if (!go.keep && !go.transform.parent) Object.DestroyImmediate(go);
            Console.WriteLine($"scene {index} loaded");
            scene = index;
            loading++;
            scenes[index]();
            loading--;
            Flush();
        }

        internal static void Flush()
        {
            foreach (var c in pending.ToArray()) if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy) c.Wake();
            pending.Clear();
        }

        internal static void After(Object owner, float delay, Action act, float repeat = -1) =>
            timers.Add(new Timer { owner = owner, due = now + delay, act = act, repeat = repeat });

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, it = routine };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Console.WriteLine($"{r.owner.GetType().Name}: {e}"); }
            if (!more) { routines.Remove(r); return; }
            r.wake = now + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
            r.frame = frame;
        }

        // Sends a message to a script by name, whatever its access; an IEnumerator result runs as a coroutine.
        internal static void Call(Component c, string method, object arg = null)
        {
            if (c is not MonoBehaviour m) return;
            if (!methods.TryGetValue((c.GetType(), method), out var info))
            {
                for (var t = c.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(c.GetType(), method)] = info;
            }
            if (info == null) return;
            try
            {
                if (info.Invoke(c, info.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e) Run(m, e);
            }
            catch (TargetInvocationException e) { Console.WriteLine($"{c.GetType().Name}.{method}: {e.InnerException}"); }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.now;
    }

    public enum KeyCode { None = 0, Space = 32 }

    public static class Input
    {
        internal static bool down, up;
        internal static KeyCode key;
        internal static void Clear() { down = up = false; key = KeyCode.None; }
        /// <summary>
        /// Only the left button (0) is ever pressed here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Only Space can be pressed here, because KeyCode has no other keys.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Input.key == key;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Kept in a small file, so a second start goes on from the saved values.
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt");
        static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Every write saves to the file at once. Unity's PlayerPrefs writes to disk on quit or on
        /// Save.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // There is no art here: a load gives a blank placeholder named by its path.
    public static class Resources
    {
        /// <summary>
        /// Any path gives a new blank object here. Unity returns null when no asset is found.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public static class Application
    {
        /// <summary>
        /// The link is printed instead of being opened in a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine($"open url: {url}");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Nothing is drawn here. In Unity the ray shows only in the editor.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Host.scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };
        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Host.next = sceneBuildIndex;
    }
}
