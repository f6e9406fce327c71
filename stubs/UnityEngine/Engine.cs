// The engine stand-in's own part (not a Unity type): the live objects, the frame loop, message sending and
// coroutines, which Unity runs for the scripts. The start calls Frame() once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal float resumeAt;
        internal int stepFrame;
        internal object waitFor;
    }

    public static class Engine
    {
        public static List<GameObject> live = new List<GameObject>();
        internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int levelToLoad = -1;
        /// <summary>What the network does at the end of this frame.</summary>
        internal static List<Action> later = new List<Action>();
        /// <summary>What the host builds when a level is loaded (the scene's objects).</summary>
        public static Action<int> buildScene;
        public static int frameCount;
        /// <summary>Set by Application.Quit: the program ends.</summary>
        public static bool quit;

        /// <summary>Forgets every object and setting, and keeps PlayerPrefs and files in the given folder.</summary>
        public static void Reset(string folder)
        {
            live.Clear(); destroyQueue.Clear(); coroutines.Clear(); later.Clear(); levelToLoad = -1; frameCount = 0; quit = false; touching.Clear();
            Time.time = 0f; Time.timeScale = 1f; Input.Clear(); Debug.log.Clear();
            Application.folder = folder;
            PlayerPrefs.Load();
            Network.Reset();
            Resources.prefabs.Clear();
        }

        /// <summary>A new object that is not in the scene: a prefab that Instantiate copies.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Puts a new object into the scene: it gets Awake, then Start before its first Update.</summary>
        public static void Live(GameObject go) => go.GoLive();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
                if (m != null) return m;
            }
            return null;
        }

        internal static bool Runs(Component c) => c is MonoBehaviour mb && mb && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.isLive;

        /// <summary>Calls the script's method of that name, as Unity's messages do; a coroutine is started.</summary>
        public static bool Send(Component c, string method, object[] args, bool evenDisabled = false)
        {
            if (!(c is MonoBehaviour mb) || !mb || (!evenDisabled && !Runs(c))) return false;
            var m = FindMethod(c.GetType(), method);
            if (m == null) return false;
            var ps = m.GetParameters();
            if (ps.Length == 0) args = null;
            else if (args.Length != ps.Length)
            {
                Debug.LogError(method + " takes " + ps.Length + " arguments");
                return false;
            }
            try
            {
                object r = m.Invoke(c, args);
                if (r is IEnumerator e) StartCoroutine(mb, e, method);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        /// <summary>Sends a message to every script on every live, active object.</summary>
        public static void SendAll(string method, params object[] args)
        {
            foreach (var go in live.ToArray()) if (go && go.activeInHierarchy) foreach (var c in go.components.ToArray()) Send(c, method, args);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour) Send(c, "Awake", new object[0], true);
            if (c is MonoBehaviour && Runs(c)) Send(c, "OnEnable", new object[0]);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, name = name ?? IteratorName(routine) };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static string IteratorName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            return n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
        }

        static bool Waiting(Coroutine co)
        {
            if (co.stepFrame == frameCount) return true;
            if (co.waitFor is Coroutine inner) return !inner.done;
            if (co.waitFor is WWW) return false;
            return Time.time < co.resumeAt;
        }

        static void Step(Coroutine co)
        {
            if (co.done) return;
            if (!co.owner || !co.owner.gameObject) { co.done = true; return; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { co.done = true; Debug.LogException(ex); return; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitFor = y;
            co.stepFrame = frameCount;
            co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested, null);
        }

        // A script made during this frame waits for its Start, in the next frame, before its first update.
        static void Each(string method)
        {
            foreach (var go in live.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (Runs(c) && ((MonoBehaviour)c).started) Guard(() => Send(c, method, new object[0]));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        /// <summary>Runs one frame: input messages given, Start, Update, coroutines, OnGUI, then destruction.</summary>
        public static void Frame(Action inputMessages = null)
        {
            if (inputMessages != null) Guard(inputMessages);
            foreach (var go in live.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && Runs(c) && !mb.started) { mb.started = true; Guard(() => Send(c, "Start", new object[0])); }
            Each("FixedUpdate");
            Collisions();
            Each("Update");
            foreach (var co in coroutines.ToArray()) if (!co.done && !Waiting(co)) Guard(() => Step(co));
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            Each("OnGUI");
            Input.EndFrame();
            foreach (var a in later.ToArray()) { later.Remove(a); Guard(a); }
            foreach (var d in destroyQueue.ToArray()) if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            if (levelToLoad >= 0)
            {
                int level = levelToLoad; levelToLoad = -1;
                foreach (var go in live.ToArray()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
                buildScene?.Invoke(level);
                SendAll("OnLevelWasLoaded", level);
            }
            Time.time += Time.deltaTime;
            frameCount++;
        }

        // Two active objects with colliders touch when they are within their reaches of each other: the scripts of each
        // get OnCollisionEnter on the first frame they touch and OnCollisionStay on each later one.
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static readonly Dictionary<Type, bool> listens = new Dictionary<Type, bool>();

        static bool Listens(Component c)
        {
            Type t = c.GetType();
            if (!listens.TryGetValue(t, out bool l))
                listens[t] = l = c is MonoBehaviour && (FindMethod(t, "OnCollisionEnter") ?? FindMethod(t, "OnCollisionStay")) != null;
            return l;
        }

        static void Collisions()
        {
            var bodies = live.Where(go => go && go.activeInHierarchy && Physics.HasCollider(go)).ToArray();
            var now = new HashSet<(GameObject, GameObject)>();
            foreach (var a in bodies)
                foreach (var c in a.components.ToArray())
                    if (Listens(c))
                        foreach (var b in bodies)
                            if (a != b && (a.transform.position - b.transform.position).magnitude <= Physics.Reach(a) + Physics.Reach(b))
                            {
                                now.Add((a, b));
                                string method = touching.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                                Guard(() => Send(c, method, new object[] { new Collision { gameObject = b } }));
                            }
            touching = now;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) { Guard(() => Send(c, "OnDestroy", new object[0], true)); c.destroyed = true; }
                go.destroyed = true;
                live.Remove(go);
                go.transform.SetParentRaw(null);
            }
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }
    }
}
