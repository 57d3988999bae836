// Stand-in for the Unity engine (UnityEngine): the frame loop, messages, destroys, coroutines, scenes and time, written from the game's calls, not Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Drives the engine: one call runs one frame.
    public static class Engine
    {
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string ProjectSettingsPath = Path.Combine(AppContext.BaseDirectory, "ProjectSettings");

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<(int frame, Scene scene, AsyncOperation op)> loads = new List<(int, Scene, AsyncOperation)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> messages = new Dictionary<(Type, string, bool), MethodInfo>();

        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            RunDestroys();
            RunLoads();
            var behaviours = LiveComponents().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours)
                if (b.on && !b.started) { b.started = true; Send(b, "Start"); }
            // Only Update runs each frame here; Unity also calls FixedUpdate and LateUpdate, which
            // this stub never sends.
            foreach (var b in behaviours)
                if (b.on && b.started) Send(b, "Update");
            RunCoroutines();
            RunDestroys();
        }

        public static void Frames(int count, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void Reset()
        {
            foreach (var root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            loads.Clear();
            destroys.Clear();
            coroutines.Clear();
            Time.Reset();
            SceneManager.active = null;
            PlayerPrefs.Drop();
            Resources.Clear();
        }

        // Components of the live objects: object by object, parents before children, component order.
        internal static List<Component> LiveComponents()
        {
            var all = new List<Component>();
            foreach (var root in roots.ToArray()) Walk(root, all);
            return all;
        }

        static void Walk(GameObject go, List<Component> all)
        {
            all.AddRange(go.components);
            foreach (var child in go.transform.children) Walk(child.gameObject, all);
        }

        // ---- Messages and activation ----

        // Calls the message on the most derived type that declares it (any access), if any.
        internal static void Send(Component c, string name, object value = null)
        {
            if (!(c is MonoBehaviour)) return;
            var m = FindMessage(c.GetType(), name, value != null);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type type = ps[0].ParameterType;
                args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MethodInfo FindMessage(Type type, string name, bool withValue)
        {
            if (messages.TryGetValue((type, name, withValue), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToList();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withValue ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            return messages[(type, name, withValue)] = found;
        }

        // Brings the object's components and its children's up to date with the object's activity.
        internal static void Refresh(GameObject go)
        {
            if (go.asset || go.destroyed) return;
            foreach (var c in go.components.ToArray()) RefreshComponent(c);
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        // Awake when first active in hierarchy; OnEnable/OnDisable as the enabled-and-active state changes.
        internal static void RefreshComponent(Component c)
        {
            GameObject go = c.gameObject;
            bool Active() => !c.dying && !go.dying && !go.asset && go.activeInHierarchy;
            if (!c.awake && Active()) { c.awake = true; Send(c, "Awake"); }
            bool on = c.awake && Active() && c is Behaviour b && b.enabled;
            if (on != c.on) { c.on = on; Send(c, on ? "OnEnable" : "OnDisable"); }
            if (!go.activeInHierarchy) StopCoroutines(c as MonoBehaviour);
        }

        // ---- Destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj != null) destroys.Add((obj, Time.now + t));
        }

        static void RunDestroys()
        {
            for (int i = 0; i < destroys.Count;)
            {
                if (destroys[i].due > Time.now) { i++; continue; }
                var obj = destroys[i].obj;
                destroys.RemoveAt(i);
                DestroyNow(obj);
                i = 0;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform is silently skipped here, whereas Unity refuses to destroy one and logs
            // an error.
            if (obj == null || obj.dying || obj is Transform) return;
            if (obj is GameObject go)
            {
                var all = new List<Component>();
                Walk(go, all);
                foreach (var c in all) c.dying = c.gameObject.dying = true;
                foreach (var c in all)
                    if (c.on) { c.on = false; Send(c, "OnDisable"); }
                foreach (var c in all)
                {
                    if (c.awake) Send(c, "OnDestroy");
                    StopCoroutines(c as MonoBehaviour);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                foreach (var c in all) c.destroyed = c.gameObject.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.dying = true;
                if (c.on) { c.on = false; Send(c, "OnDisable"); }
                if (c.awake) Send(c, "OnDestroy");
                StopCoroutines(c as MonoBehaviour);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch { Finish(co); throw; }
            if (!more) { Finish(co); return; }
            co.wait = co.routine.Current;
            co.since = Time.frameCount;
            co.waitStart = Time.now;
            if (co.wait is IEnumerator nested)
            {
                co.child = StartCoroutine(co.owner, nested);
                co.wait = co.child.done ? null : co.child;
            }
        }

        // An ended coroutine hands on to the coroutines waiting for it at once.
        static void Finish(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            coroutines.Remove(co);
            foreach (var waiter in coroutines.Where(w => w.wait == co).ToList())
                if (!waiter.done && Alive(waiter.owner)) Step(waiter);
        }

        static bool Alive(MonoBehaviour owner) => !owner.dying && !owner.destroyed && owner.gameObject.activeInHierarchy;

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!Alive(co.owner)) StopCoroutine(co);
                else if (co.since < Time.frameCount && Ready(co)) Step(co);
            }
        }

        static bool Ready(Coroutine co) => co.wait switch
        {
            WaitForSeconds w => Time.now >= co.waitStart + w.seconds,
            AsyncOperation op => op.isDone,
            Coroutine other => other.done,
            _ => true,
        };

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null || co.done) return;
            co.done = true;
            coroutines.Remove(co);
            if (co.child != null && co.wait == co.child) StopCoroutine(co.child);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner == null) return;
            foreach (var co in coroutines.Where(c => c.owner == owner).ToList()) StopCoroutine(co);
        }

        // ---- Scenes ----

        internal static void QueueLoad(Scene scene, AsyncOperation op) => loads.Add((Time.frameCount, scene, op));

        // A load requested before this frame: the scene's objects go, then OnLevelWasLoaded.
        static void RunLoads()
        {
            while (loads.Count > 0 && loads[0].frame < Time.frameCount)
            {
                var (_, scene, op) = loads[0];
                loads.RemoveAt(0);
                foreach (var root in roots.ToArray())
                    if (!root.keepOnLoad) DestroyNow(root);
                SceneManager.active = scene;
                Console.WriteLine($"[Scene] {scene.name} ({scene.buildIndex})");
                // The operation completes at once with progress 1, whereas Unity can report
                // partial progress over several frames before isDone.
                if (op != null) { op.isDone = true; op.progress = 1; }
                foreach (var b in LiveComponents().OfType<MonoBehaviour>())
                    if (b.on) Send(b, "OnLevelWasLoaded", scene.buildIndex);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;          // what the routine yielded last
        internal int since;            // frame of that yield
        internal double waitStart;     // scaled time of that yield
        internal Coroutine child;      // the coroutine of a yielded IEnumerator
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal AsyncOperation() { }
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// Elapsed time stays internal here; Unity exposes it publicly as Time.time, which this
        /// stub lacks.
        /// </summary>
        internal static double now;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime always equals the unscaled step because this stub has no Time.timeScale,
            // unlike Unity, where scaling changes deltaTime.
            deltaTime = dt;
            now += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed in this stub, whereas Unity reports the actual screen or window
        /// size in pixels.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        /// <summary>
        /// This path is settable here, while Unity's Application.persistentDataPath is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    // Build scenes are the lines of ProjectSettings/BuildScenes.txt; a load takes effect in the next frame.
    public static class SceneManager
    {
        internal static Scene? active;

        public static Scene GetActiveScene() => active ??= new Scene(0, BuildScenes().FirstOrDefault() ?? "");

        public static void LoadScene(int sceneBuildIndex) => Engine.QueueLoad(ByIndex(sceneBuildIndex), null);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.QueueLoad(ByName(sceneName), op);
            return op;
        }

        static string[] BuildScenes()
        {
            string file = Path.Combine(Engine.ProjectSettingsPath, "BuildScenes.txt");
            if (!File.Exists(file)) return Array.Empty<string>();
            return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        /// <summary>
        /// A name missing from the build list still loads here with build index -1, whereas Unity
        /// logs an error and does not load it.
        /// </summary>
        static Scene ByName(string name) => new Scene(Array.IndexOf(BuildScenes(), name), name);

        static Scene ByIndex(int index)
        {
            string[] scenes = BuildScenes();
            if (index < 0 || index >= scenes.Length)
                throw new ArgumentException($"Scene with build index {index} is not in {Path.Combine(Engine.ProjectSettingsPath, "BuildScenes.txt")}");
            return new Scene(index, scenes[index]);
        }
    }
}

namespace UnityEngine.UI { internal class Placeholder { } }
