// Stand-in for the Unity player loop: keeps the live objects of the loaded scene, calls the
// scripts' Awake/OnEnable/Start/Update/FixedUpdate/OnDisable as Unity does, resumes coroutines,
// sends 2D trigger messages, destroys objects and loads scenes at the end of a frame, and logs
// what scripts throw. The host (or a test) drives it with Frame(seconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>The events of a run (sounds, ads, URLs, logs, exceptions...), printed as they happen.</summary>
    public static class Log
    {
        public static List<string> Lines = new List<string>();
        public static Action<string> Echo;

        public static void Add(string kind, string text)
        {
            string line = kind + ": " + text;
            Lines.Add(line);
            if (Echo != null)
                Echo(line);
        }

        public static int Count(string kind) { return Lines.Count(l => l.StartsWith(kind + ": ")); }
    }

    public static class Runtime
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
            public bool endOfFrame;
        }

        static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Routine> routines = new List<Routine>();
        static List<GameObject> batch = new List<GameObject>();
        static List<GameObject> doomed = new List<GameObject>();
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building, assets, ids;
        static float fixedClock;
        static string nextScene;

        /// <summary>Builds the named scene's objects; the host registers one per scene.</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static bool inFixed;
        internal static float time, frameDelta, unscaledDelta;
        internal static int frameCount;

        internal static int NextId() { return ++ids; }

        internal static void Register(GameObject go)
        {
            if (assets > 0)
            {
                go.isAsset = true;
                return;
            }
            objects.Add(go);
            if (building > 0)
                batch.Add(go);
        }

        internal static void Track(Component c)
        {
            if (c is Behaviour b && !c.gameObject.isAsset)
                behaviours.Add(b);
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour b)
                Sync(b);
        }

        /// <summary>Objects made inside Build are woken together once it returns, as a loaded scene is.</summary>
        public static GameObject Build(Func<GameObject> make)
        {
            building++;
            GameObject made;
            try { made = make(); }
            finally { building--; }
            if (building == 0)
            {
                List<GameObject> woken = batch;
                batch = new List<GameObject>();
                foreach (GameObject go in woken)
                    Refresh(go);
            }
            return made;
        }

        /// <summary>A prefab template: built outside the scene, never woken, copied by Instantiate.</summary>
        public static GameObject Asset(Func<GameObject> make)
        {
            assets++;
            try
            {
                GameObject template = make();
                template.factory = make;
                return template;
            }
            finally { assets--; }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject template = original as GameObject ?? ((Component)original).gameObject;
            // Only templates made by Asset can be copied here; for anything else this throws,
            // whereas Unity's Instantiate also clones objects that are already in the scene.
            if (template.factory == null)
                throw new ArgumentException("Instantiate: " + template.name + " is not a prefab here");
            GameObject copy = Build(() =>
            {
                // The copy is made by running the template's factory again, so changes made to the
                // template after Asset returned do not carry over, apart from the self field set
                // below; Unity copies the original as it currently is.
                GameObject go = template.factory();
                go.name = template.name + "(Clone)";
                go.self = template.self;
                if (position.HasValue)
                    go.transform.position = position.Value;
                if (rotation.HasValue)
                    go.transform.rotation = rotation.Value;
                return go;
            });
            return original is GameObject ? copy : (Object)copy.GetComponent(original.GetType());
        }

        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go.isAsset)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b)
                    Sync(b);
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void Sync(Behaviour b)
        {
            if (building > 0 || b.gameObject.isAsset)
                return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool live = b.gameObject.activeInHierarchy && b.enabled;
            if (live && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
            else if (!live && b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            if (!b.gameObject.activeInHierarchy)
                routines.RemoveAll(r => r.owner == b);
        }

        /// <summary>
        /// Only an exact name matches here, whereas Unity's GameObject.Find also accepts a path
        /// with '/' and walks the hierarchy.
        /// </summary>
        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>Every live object of the scene in creation order, active or not.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects; } }

        internal static void Keep(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null)
                go = go.transform.parent.gameObject;
            go.kept = true;
        }

        internal static void Destroy(Object obj)
        {
            // An asset such as a texture has no object in the scene to remove.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Destroying a component removes its whole GameObject here, unlike Unity, which
            // removes only that component.
            if (go != null)
                doomed.Add(go);
        }

        public static void LoadScene(string name) { nextScene = name; }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
                return;
            go.destroyed = true;
            // No OnDestroy is ever sent, unlike Unity, which calls it on each script of a
            // destroyed object.
            Refresh(go);
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a script's method; what it throws is logged as Unity logs it, and the frame goes on.</summary>
        public static bool Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            if (m == null)
                return false;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Exception(e.InnerException); }
            catch (ArgumentException e) { Exception(e); }
            return true;
        }

        public static void Exception(Exception e)
        {
            string[] frames = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).ToArray();
            string where = frames.FirstOrDefault(l => l.StartsWith("at ") && !l.StartsWith("at System.")) ?? frames[0];
            Log.Add("exception", e.GetType().Name + ": " + e.Message + " " + where);
        }

        /// <summary>SendMessage: every script on the object that has the method gets it, enabled or not.</summary>
        internal static void Message(GameObject go, string name, params object[] args)
        {
            if (!Deliver(go, name, args))
                Log.Add("log", "SendMessage " + name + " has no receiver on " + go.name);
        }

        static bool Deliver(GameObject go, string name, params object[] args)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour)
                    received |= Call(c, name, args);
            return received;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
            // The returned Coroutine is not linked to the routine, unlike Unity's, which can be
            // yielded to wait for the routine to end.
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Exception(e);
                return false;
            }
            object y = r.body.Current;
            r.frame = frameCount;
            r.endOfFrame = y is WaitForEndOfFrame;
            // Only WaitForSeconds and WaitForEndOfFrame are understood; anything else yielded,
            // such as a Coroutine or WaitForSecondsRealtime, just waits one frame, unlike Unity.
            r.until = y is WaitForSeconds w ? time + w.seconds : 0f;
            return true;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.endOfFrame != endOfFrame || !routines.Contains(r))
                    continue;
                if (!endOfFrame && (r.frame >= frameCount || time < r.until))
                    continue;
                routines.Remove(r);
                if (Step(r))
                    routines.Add(r);
            }
        }

        static void Starts()
        {
            while (true)
            {
                Behaviour[] ready = behaviours.Where(b => b.live && !b.started).ToArray();
                if (ready.Length == 0)
                    return;
                foreach (Behaviour b in ready)
                {
                    if (b.started || !b.live)
                        continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static void Each(string name)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.live && b.started)
                    Call(b, name);
        }

        /// <summary>UI colliders (layer 5) meet only UI colliders, as the scene's layer matrix has it.</summary>
        static void Physics()
        {
            List<Collider2D> colliders = behaviours.OfType<Collider2D>().Where(c => c.live).ToList();
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.gameObject.layer == 5) != (b.gameObject.layer == 5) || !a.Overlaps(b))
                        continue;
                    long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key))
                        entered.Add(new[] { a, b });
                }
            // Pairs that stop touching are dropped without a message; no OnTriggerExit2D or
            // OnTriggerStay2D is sent, unlike Unity.
            touching = now;
            foreach (Collider2D[] pair in entered)
            {
                if (pair[0].live && pair[1].live)
                    Deliver(pair[0].gameObject, "OnTriggerEnter2D", pair[1]);
                if (pair[0].live && pair[1].live)
                    Deliver(pair[1].gameObject, "OnTriggerEnter2D", pair[0]);
            }
        }

        /// <summary>Runs one frame of the given real length (scaled by Time.timeScale).</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            unscaledDelta = seconds;
            frameDelta = seconds * Time.timeScale;
            time += frameDelta;
            Starts();
            fixedClock += frameDelta;
            // There is no cap on fixed steps per frame, unlike Unity, where Time.maximumDeltaTime
            // bounds them, so one long frame can run many FixedUpdate rounds.
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                inFixed = true;
                Each("FixedUpdate");
                inFixed = false;
                Physics();
            }
            Each("Update");
            Resume(false);
            Resume(true);
            foreach (GameObject go in doomed.ToArray())
                DestroyNow(go);
            doomed.Clear();
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                    DestroyNow(go);
                Log.Add("scene", scene);
                Build(() => { Scenes[scene](); return null; });
            }
        }
    }
}
