// Stand-in for the Unity engine: the player loop, time, input, scenes and coroutines. Host is the
// part that the start (example/) drives in the Unity player's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static int pendingScene = -1;
        internal static AsyncOperation loading;
        static List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static bool QuitRequested { get; internal set; }

        /// <summary>What GUI.Label drew in the last frame.</summary>
        public static IEnumerable<string> GuiLabels { get { return GUI.labels; } }

        /// <summary>Registers a scene by name and build index with the code that builds it.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int SceneIndex(string name) { return scenes.First(s => s.Value.Key == name).Key; }
        internal static string SceneName(int index) { return scenes.TryGetValue(index, out var s) ? s.Key : ""; }

        /// <summary>Forgets every object, scene, key and clock reading: a fresh process.</summary>
        public static void Reset()
        {
            ClearScene();
            later.Clear();
            scenes.Clear();
            pendingScene = -1;
            loading = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            GUI.labels.Clear();
            SceneManager.activeIndex = -1;
        }

        static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            Physics2D.contacts.Clear();
        }

        /// <summary>Loads a scene at once, as the player does at launch.</summary>
        public static void LoadScene(int buildIndex)
        {
            ClearScene();
            SceneManager.activeIndex = buildIndex;
            Time.levelLoadTime = Time.time;
            building = true;
            try { scenes[buildIndex].Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) AwakeHierarchy(go);
        }

        /// <summary>Runs a service's callback at the end of a later frame.</summary>
        internal static void Later(Action call) { later.Add(new KeyValuePair<int, Action>(Time.frameCount, call)); }

        public static void PressKey(KeyCode key) { Input.pending.Add(key); }

        /// <summary>One frame of the player loop, 1/60 s of game time.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            RunStarts();
            Broadcast("Update");
            RunCoroutines(false);
            Broadcast("LateUpdate");
            GUI.labels.Clear();
            // OnGUI is sent once per frame here, whereas Unity may call it several times a frame,
            // once per GUI event such as layout and repaint.
            Broadcast("OnGUI");
            RunCoroutines(true);
            foreach (var call in later.ToArray())
                if (call.Key < Time.frameCount)
                {
                    later.Remove(call);
                    call.Value();
                }
            foreach (var pending in pendingDestroys.ToArray())
                if (Time.time >= pending.Value || pending.Key.destroyed)
                {
                    pendingDestroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            if (loading != null)
            {
                // Progress here follows no real loading work: it rises 0.03 a frame and reaches
                // 0.9 after 30 frames. As in Unity, it holds at 0.9 until allowSceneActivation is
                // true; the scene then loads in this same frame, in the pending-scene step below.
                loading.progress = Mathf.Min(0.9f, loading.progress + 0.03f);
                if (loading.progress >= 0.9f && loading.allowSceneActivation)
                {
                    pendingScene = loading.sceneIndex;
                    loading.progress = 1f;
                    loading.isDone = true;
                    loading = null;
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static void Awake(Component c)
        {
            if (c.awoken || !(c is MonoBehaviour)) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (building) return;
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy && !c.destroyed) Awake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) AwakeHierarchy(child.gameObject);
        }

        static void RunStarts()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                        Call(mb, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Sends a message by name whatever its access; an exception is printed and play goes on.</summary>
        internal static bool Call(Component target, string message, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.waitingOn = c.routine.Current;
                c.yieldFrame = Time.frameCount;
                if (c.waitingOn is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            }
            catch (Exception e) { Console.WriteLine(e); c.done = true; }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                object w = c.waitingOn;
                bool ready = w is WaitForEndOfFrame ? endOfFrame
                    : endOfFrame ? false
                    : w is WaitForSeconds ? Time.time >= c.resumeAt
                    : w is Coroutine inner ? inner.done
                    : Time.frameCount > c.yieldFrame;
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitingOn;
        internal int yieldFrame;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame advances by exactly this step, so deltaTime is the same each frame. In
        /// Unity, deltaTime is the measured time since the last frame.
        /// </summary>
        const float frameTime = 1f / 60f;
        internal static float levelLoadTime, fixedTime;
        internal static bool inFixedStep;
        static float scaledDelta;
        public static float time { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime * timeScale : scaledDelta; } }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This is the sum of the fixed frame steps, not wall-clock time as in Unity, so it stands
        /// still between calls to Frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            unscaledTime += frameTime;
            scaledDelta = frameTime * timeScale;
            time += scaledDelta;
        }

        internal static void Reset()
        {
            time = unscaledTime = unscaledDeltaTime = scaledDelta = levelLoadTime = fixedTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            inFixedStep = false;
        }
    }

    /// <summary>
    /// Only these five keys exist, numbered 0 to 4. Their values differ from Unity's KeyCode, where
    /// Escape is 27 and Space is 32.
    /// </summary>
    public enum KeyCode { None, Escape, Space, P, Mouse0 }

    public static class Input
    {
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void BeginFrame()
        {
            down = pending;
            pending = new HashSet<KeyCode>();
        }

        internal static void Reset() { pending.Clear(); down.Clear(); }
    }

    public static class Application
    {
        /// <summary>
        /// Frame never reads this, so every frame still steps 1/60 s of game time, whereas Unity
        /// paces the player to the rate set.
        /// </summary>
        public static int targetFrameRate = -1;
        /// <summary>
        /// Only a flag is raised for the host to read. Unlike Unity, the process goes on, and Frame
        /// still runs if it is called.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here. In Unity, width and height are read-only and
        /// report the real window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        /// <summary>
        /// Setting this has no effect here, whereas in Unity it controls whether the device screen
        /// dims.
        /// </summary>
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int activeIndex = -1;

        public static Scene GetActiveScene() { return new Scene { buildIndex = activeIndex, name = Host.SceneName(activeIndex) }; }

        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
        /// <summary>
        /// An unregistered name makes SceneIndex's First throw InvalidOperationException, whereas
        /// Unity logs an error and loads nothing. LoadSceneAsync throws the same way.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(Host.SceneIndex(sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Host.loading = new AsyncOperation { sceneIndex = Host.SceneIndex(sceneName) };
            return Host.loading;
        }
    }
}
