// Stand-in for the game engine (Unity): the player loop. `Host` is not part of the real engine; it is the
// engine's own part of running the game (frames, scenes, prefabs, reset and restart), used by the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Builders of each scene's root objects, by build index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        /// <summary>Builders of the prefabs that Resources.Load&lt;GameObject&gt;(path) answers.</summary>
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
        /// <summary>Where Application.persistentDataPath points; unset, a folder of this process under the temp folder.</summary>
        public static string DataPath { get; set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        internal static bool inFrame, buildingPrefab;
        internal static int? pendingScene;
        internal static AsyncOperation pendingOperation;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due;
        }

        /// <summary>The objects not destroyed, read as they are: a caller that may create or destroy objects while
        /// reading copies them first.</summary>
        internal static IEnumerable<GameObject> Live() { return objects.Where(o => !o.destroyed); }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            inFrame = true;
            try
            {
                Time.Advance(FrameTime);
                Behaviour[] all = Behaviours();
                foreach (Behaviour b in all)
                    if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; b.Call("Start"); }
                Send(all, "Update");
                foreach (GameObject go in Live())
                    if (go.activeInHierarchy) foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>()) body.Simulate(Time.deltaTime);
                foreach (Invocation i in invokes.ToArray())
                {
                    if (!invokes.Contains(i) || i.due > Time.time) continue;
                    if (!ReferenceEquals(i.owner, null) && i.owner.destroyed) { invokes.Remove(i); continue; }
                    invokes.Remove(i);
                    if (i.action != null) i.action();
                    else i.owner.Call(i.method);
                }
                foreach (Behaviour b in Behaviours())
                    if (b is MonoBehaviour mb)
                        foreach (Coroutine co in mb.routines.ToArray()) co.Tick();
                Send(all, "LateUpdate");
                GuiLabels.Clear();
                Send(all, "OnGUI");
                foreach (Coroutine co in endOfFrame.ToArray()) { endOfFrame.Remove(co); co.Resume(); }
            }
            finally
            {
                inFrame = false;
            }
            EndFrame();
        }

        /// <summary>Sends a frame message to the behaviours of the frame's start that have started and are still on;
        /// one made during the frame has not started yet.</summary>
        static void Send(Behaviour[] all, string message)
        {
            foreach (Behaviour b in all) if (b.started && b.isActiveAndEnabled && !b.destroyed) b.Call(message);
        }

        static void EndFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queued) if (!o.destroyed) DestroyNow(o);
            }
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                SceneManager.Load(index);
                if (op != null) op.isDone = true;
            }
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Destroys every object, clears PlayerPrefs, time, scenes, prefabs and the engine's events.</summary>
        public static void Reset()
        {
            Wipe();
            Scenes.Clear();
            Prefabs.Clear();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            SystemLanguage = SystemLanguage.English;
            Platform = RuntimePlatform.Android;
            SetScreen(1080, 1920);
            Random.InitState(1);
        }

        /// <summary>What the engine does when the app quits: OnApplicationQuit to every behaviour, then PlayerPrefs saved.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in Behaviours()) b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>What a new start of the app sees: the app quit, PlayerPrefs read back,
        /// every object destroyed and time back to zero. The scene builders and prefabs stay.</summary>
        public static void Restart()
        {
            Quit();
            Wipe();
            PlayerPrefs.Load();
        }

        static void Wipe()
        {
            // What the destroy messages create on the way goes in a later pass.
            for (int pass = 0; pass < 10 && objects.Count > 0; pass++)
                foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            endOfFrame.Clear();
            pendingScene = null;
            pendingOperation = null;
            QuitRequested = false;
            Time.Clear();
            SceneManager.Clear();
            Application.Clear();
            Resources.Clear();
        }

        /// <summary>Turns the device to another screen size (1080 x 1920 until then).</summary>
        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>The labels of the on-screen (OnGUI) buttons drawn in the last frame.</summary>
        public static readonly List<string> GuiLabels = new List<string>();

        /// <summary>Presses the on-screen (OnGUI) button with that label in the next frame, as a person would.</summary>
        public static void ClickGui(string label)
        {
            GUI.pressed = label;
            GUI.pressedFrame = Time.frameCount + 1;
        }

        /// <summary>Holds the key down in the next frame, as a person pressing it.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.down.Clear();
            Input.down.Add(key);
            Input.downFrame = Time.frameCount + 1;
        }

        /// <summary>Sends OnApplicationPause(paused) to every behaviour, as the device does when the app goes to the background.</summary>
        public static void Pause(bool paused)
        {
            foreach (Behaviour b in Behaviours()) b.Call("OnApplicationPause", paused);
        }

        internal static Behaviour[] Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<Behaviour>()).ToArray();
        }

        internal static List<Behaviour> EnabledIn(GameObject go)
        {
            return go.GetComponentsInChildren<Behaviour>(false).Where(b => b.enabled && b.awake).ToList();
        }

        /// <summary>Makes a change that may turn the object on or off in the hierarchy, then sends OnDisable to what was on or
        /// wakes it, as the change turned out.</summary>
        internal static void ChangeActive(GameObject go, Action change)
        {
            bool before = go.activeInHierarchy;
            List<Behaviour> wasOn = before ? EnabledIn(go) : null;
            change();
            bool after = go.activeInHierarchy;
            if (before && !after) foreach (Behaviour b in wasOn) b.Disabled();
            else if (!before && after) Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && !b.destroyed && go.activeInHierarchy) b.Wake();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go) Kill(go);
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.isActiveAndEnabled) b.Disabled();
                Retire(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Ends a component: its coroutines and invokes stop, OnDestroy if it woke, and it counts as destroyed.</summary>
        static void Retire(Component c)
        {
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            if (c is Behaviour b && b.awake) b.Call("OnDestroy");
            c.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy)
                foreach (Behaviour b in EnabledIn(go)) b.Disabled();
            foreach (GameObject g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray())
            {
                foreach (Component c in g.components.ToArray()) Retire(c);
                g.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>Destroys every object not kept with DontDestroyOnLoad, as a scene load does.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.kept).ToArray()) Kill(go);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time });
        }

        internal static void After(float time, Action action)
        {
            invokes.Add(new Invocation { action = action, due = Time.time + time });
        }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        static float levelLoadTime;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * scale;
            time += deltaTime;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void Clear()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f;
            frameCount = 0;
            scale = 1f;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly string method;
        internal IEnumerator Root { get; }
        object waiting;
        float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.method = method;
            Root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
            Host.endOfFrame.Remove(this);
        }

        /// <summary>Called once a frame, after Update: resumes the routine when what it waits on is over.</summary>
        internal void Tick()
        {
            if (done) return;
            switch (waiting)
            {
                case WaitForEndOfFrame _: return;
                case WaitForSeconds _: if (Time.time < waitUntil) return; break;
                case WaitForSecondsRealtime _: if (Time.unscaledTime < waitUntil) return; break;
                case CustomYieldInstruction c: if (c.keepWaiting) return; break;
                case Coroutine c: if (!c.done) return; break;
                case AsyncOperation a: if (!a.isDone) return; break;
            }
            Resume();
        }

        internal void Resume()
        {
            waiting = null;
            Advance();
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waiting = y;
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime r) waitUntil = Time.unscaledTime + r.waitTime;
                else if (y is WaitForEndOfFrame) Host.endOfFrame.Add(this);
                else if (y is CustomYieldInstruction c && !c.keepWaiting) continue;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting { get { return true; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
