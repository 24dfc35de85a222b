// Stand-in for the Unity player's frame loop and scene loading (Unity is not here): the world is a
// plain list of objects; the host (the start program, the tests) registers scene builders and
// prefabs and steps frames of 0.02 s of game time, scaled by Time.timeScale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public const double FrameTime = 0.02;
        const double Slack = 1e-4;   // for float delays against the double clock

        internal sealed class Timer
        {
            public Component owner;
            public double due;
            public int frame;          // not before this frame
            public float repeat = -1f;
            public Action act;
            public string invoke;      // Invoke's method name
            public Coroutine coroutine;
            public bool dead;
        }

        sealed class Doomed
        {
            public Object obj;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();   // the loaded scene, in creation order
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Doomed> doomed = new List<Doomed>();
        internal static string pendingLoad;
        internal static bool building;
        internal static double time;
        static int frame;
        static string dataPath;

        // Where PlayerPrefs and Application.persistentDataPath live; the working folder by default.
        public static string DataPath
        {
            get { return dataPath ?? Environment.CurrentDirectory; }
            set { dataPath = value; }
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Now: everything but DontDestroyOnLoad objects goes, then the builder runs; what it makes
        // wakes (Awake, OnEnable) after it returns, in creation order.
        public static void LoadScene(string name)
        {
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.kept) DestroyNow(go);
            // The old scene is already destroyed when the name is not found, so an empty scene is
            // left, where Unity logs an error and keeps the current scene.
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogWarning("Scene '" + name + "' is not registered: an empty scene is loaded.");
                return;
            }
            building = true;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogError("Scene '" + name + "' builder failed: " + e);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray()) Wake(go, false);
        }

        // Takes root and its children out of the scene: an asset for Resources.Load(path).
        public static void RegisterPrefab(string path, GameObject root)
        {
            MakeAsset(root);
            prefabs[path] = root;
        }

        internal static void MakeAsset(GameObject root)
        {
            root.transform.Attach(null);
            foreach (GameObject go in root.Tree())
            {
                go.isAsset = true;
                objects.Remove(go);
            }
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
        }

        // One frame, in Unity's order. Paused (timeScale 0), FixedUpdate and physics do not run.
        public static void Step()
        {
            frame++;
            // Every frame lasts exactly 0.02 s times timeScale, where Unity's frame time is
            // measured and varies.
            double dt = FrameTime * Time.timeScale;
            time += dt;
            Time.deltaTime = (float)dt;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awake && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start", null);
                }
            if (dt > 0)
            {
                // FixedUpdate and physics run exactly once per frame on the same scaled step as
                // Update, where Unity runs them zero or more times per frame on its own fixed
                // step.
                Phase("FixedUpdate");
                try
                {
                    Physics.Simulate((float)dt);
                }
                catch (Exception e)
                {
                    Debug.LogError("Physics: " + e);
                }
            }
            Phase("Update");
            RunTimers();
            Phase("LateUpdate");
            EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects) Forget(go);
            foreach (GameObject go in prefabs.Values) Forget(go);
            foreach (GameObject go in Resources.placeholders.Values) Forget(go);
            objects.Clear();
            prefabs.Clear();
            Resources.placeholders.Clear();
            scenes.Clear();
            timers.Clear();
            doomed.Clear();
            loads.Clear();
            pendingLoad = null;
            building = false;
            time = 0;
            frame = 0;
            Time.timeScale = 1f;
            Time.deltaTime = (float)FrameTime;
            Random.Reset();
            PlayerPrefs.Forget();
        }

        static void Forget(GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
        }

        // Runs action in the timers phase after delay scaled seconds, unless owner is gone or
        // inactive by then.
        internal static void Schedule(Component owner, float delay, Action action) { Add(owner, delay, action); }

        internal static Timer Add(Component owner, float delay, Action act)
        {
            Timer t = new Timer { owner = owner, due = time + delay, frame = frame + 1, act = act };
            timers.Add(t);
            return t;
        }

        internal static void Cancel(MonoBehaviour owner, Predicate<Timer> which)
        {
            foreach (Timer t in timers)
                if (ReferenceEquals(t.owner, owner) && which(t))
                {
                    t.dead = true;
                    if (t.coroutine != null) t.coroutine.done = true;
                }
        }

        internal static bool Alive(Component c)
        {
            return c && c.gameObject && !c.gameObject.isAsset && c.gameObject.activeInHierarchy;
        }

        internal static void DestroyLater(Object obj, float delay) { doomed.Add(new Doomed { obj = obj, due = time + delay }); }

        // Awake and OnEnable for the scripts of an object that is active (Awake once; OnEnable for
        // enabled ones not yet enabled), OnDisable for those of an object gone inactive. Not in a
        // builder, nor for assets.
        internal static void Wake(GameObject go, bool withChildren)
        {
            if (building || go.isAsset || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (go.activeInHierarchy)
                {
                    if (!mb.awake)
                    {
                        mb.awake = true;
                        Messages.Call(mb, "Awake", null);
                    }
                    if (mb.on && !mb.live && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.live = true;
                        Messages.Call(mb, "OnEnable", null);
                    }
                }
                else if (mb.live)
                {
                    mb.live = false;
                    Messages.Call(mb, "OnDisable", null);
                }
            }
            if (withChildren)
                foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject, true);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, message, null);
        }

        // Due Invokes, coroutines and scheduled callbacks. Those of a destroyed or inactive object
        // stop.
        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.dead) continue;
                bool alive = Alive(t.owner);
                bool due = frame >= t.frame && time >= t.due - Slack && (t.coroutine == null || !t.coroutine.Waiting);
                if (!alive && (due || t.coroutine != null))
                {
                    t.dead = true;
                    if (t.coroutine != null) t.coroutine.done = true;
                }
                if (t.dead || !due) continue;
                if (t.repeat > 0)
                {
                    t.due += t.repeat;
                    t.frame = frame + 1;
                }
                else t.dead = true;
                try
                {
                    t.act();
                }
                catch (Exception e)
                {
                    Messages.Report(e, t.owner, "scheduled call");
                }
            }
            timers.RemoveAll(t => t.dead);
        }

        static void EndFrame()
        {
            for (;;)
            {
                List<Doomed> now = doomed.FindAll(d => time >= d.due - Slack);
                if (now.Count == 0) break;
                doomed.RemoveAll(d => now.Contains(d));
                foreach (Doomed d in now) DestroyNow(d.obj);
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress climbs 0.3 per frame whatever the scene: 0.3, 0.6, then 0.9 at the
                // third end of frame, and the scene loads at the fourth if activation is allowed;
                // in Unity, progress follows the real loading.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingLoad != null) LoadScene(pendingLoad);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject root)
            {
                List<GameObject> tree = root.Tree();
                foreach (GameObject go in tree)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.live)
                        {
                            mb.live = false;
                            Messages.Call(mb, "OnDisable", null);
                        }
                foreach (GameObject go in tree)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awake) Messages.Call(mb, "OnDestroy", null);
                root.transform.Attach(null);
                foreach (GameObject go in tree)
                {
                    go.destroyed = true;
                    foreach (Component c in go.components) c.destroyed = true;
                    objects.Remove(go);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live)
                    {
                        mb.live = false;
                        Messages.Call(mb, "OnDisable", null);
                    }
                    if (mb.awake) Messages.Call(mb, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }
}
