// Stand-in for the Unity engine (the engine is not rebuilt): the scene's objects, their
// lifecycle as Unity runs it, coroutines and the frame loop on simulated time. The host drives it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>What new objects are: live at run time, waiting for the scene's Awake, or prefabs.</summary>
    public enum Build { Runtime, Scene, Asset }

    public static class Engine
    {
        public const int FPS = 30;
        public static Build building = Build.Runtime;
        /// <summary>Builds the named scene; set by the host, called at the end of a frame.</summary>
        public static Action<string> sceneLoader;
        public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly List<Task> io = new List<Task>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string pendingLevel;
        internal static int frame;
        internal static float levelStart;

        /// <summary>
        /// Time here is the frame count divided by FPS, so every frame lasts exactly 1/30 of a
        /// second, for example 2 seconds after frame 60. Unity's time follows the real clock.
        /// </summary>
        internal static float Now { get { return (float)((double)frame / FPS); } }

        public static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in objects)
                if (go.transform.parent == null)
                    roots.Add(go);
            return roots;
        }

        /// <summary>The active object of that name, or whose path ends with it ("level1/add").</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                string path = Path(go);
                if (path == name || path.EndsWith("/" + name))
                    return go;
            }
            return null;
        }

        public static string Path(GameObject go)
        {
            Transform p = go.transform.parent;
            return p == null ? go.name : Path(p.gameObject) + "/" + go.name;
        }

        /// <summary>Ends a scene build: Awake and OnEnable on each active component in build order.</summary>
        public static void EndLoad()
        {
            building = Build.Runtime;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                    Wake(b);
        }

        /// <summary>Runs on the main loop at the start of the next frame.</summary>
        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        /// <summary>Background work whose end the next frame waits for, so its answer comes then.</summary>
        internal static void Track(Task task)
        {
            lock (io)
                io.Add(task);
        }

        public static void Frame()
        {
            Task[] waiting;
            lock (io)
            {
                waiting = io.ToArray();
                io.Clear();
            }
            // Each frame first waits up to ten seconds for the background work tracked since the
            // last frame, so its answers are posted in time for this frame. Unity's frame loop
            // does not wait on background tasks.
            try { Task.WaitAll(waiting, 10000); } catch (AggregateException) { }
            frame++;
            Action action;
            while (posted.TryDequeue(out action))
                Guard(action);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.live || b.started || b.destroyed)
                    continue;
                b.started = true;
                IEnumerator routine = Call(b, "Start") as IEnumerator;
                if (routine != null)
                    b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started)
                    Call(b, "Update");
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed)
                    b.StepRoutines();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started)
                    Call(b, "LateUpdate");
            foreach (Object o in doomed.ToArray())
                DestroyNow(o);
            doomed.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject root in Roots())
                    if (!root.keep)
                        DestroyNow(root);
                levelStart = Now;
                sceneLoader(level);
            }
        }

        /// <summary>Sends OnApplicationPause to every component, as Android does.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.gameObject.activeInHierarchy)
                    Call(b, "OnApplicationPause", paused);
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, args), out found))
                return found;
            for (Type t = type; found == null && t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args)
                        found = m;
            methods[(type, name, args)] = found;
            return found;
        }

        internal static object Call(object target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name, args.Length);
            object result = null;
            if (m != null)
                Guard(() => result = m.Invoke(target, args));
            return result;
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            Enable(b);
        }

        static void Enable(MonoBehaviour b)
        {
            if (!b.live && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour b)
        {
            b.StopAllCoroutines();
            if (b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
        }

        /// <summary>An object's activeInHierarchy changed: Awake/OnEnable or OnDisable down its tree.</summary>
        internal static void Propagate(GameObject go, bool on, bool top)
        {
            if (!top && !go.active || building == Build.Scene || go.asset)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null)
                    continue;
                if (on)
                {
                    if (!go.activeInHierarchy)
                        return;
                    if (!b.awoken)
                        Wake(b);
                    else
                        Enable(b);
                }
                else
                    Disable(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Propagate(child.gameObject, on, false);
        }

        internal static void Destroy(Object o, bool now)
        {
            if (o == null)
                return;
            if (now)
                DestroyNow(o);
            else
                doomed.Add(o);
        }

        /// <summary>
        /// Destroying sends OnDisable down the tree but never OnDestroy. Unity also calls OnDestroy
        /// on each destroyed MonoBehaviour that was active.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                    Propagate(go, false, true);
                Kill(go);
                go.transform.Attach(null);
                return;
            }
            Component c = o as Component;
            if (c == null)
            {
                o.destroyed = true;
                return;
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                behaviours.Remove(b);
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour)
                {
                    ((MonoBehaviour)c).StopAllCoroutines();
                    behaviours.Remove((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Kill(child.gameObject);
        }

        /// <summary>
        /// Instantiate: copies the whole tree; public and [SerializeField] fields are copied, and
        /// references into the tree point at the copies.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (building == Build.Runtime && copy.activeInHierarchy)
                Propagate(copy, true, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.active = source.active;
            go.layer = source.layer;
            go.tag = source.tag;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = go.Add(c.GetType(), false);
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        /// <summary>
        /// Copies every public or [SerializeField] field that is not readonly, whatever its type
        /// and even when marked [NonSerialized]. Arrays get a shallow copy with references into the
        /// tree remapped, while lists and other objects stay shared with the original. Unity's
        /// Instantiate copies only serializable fields and gives each copy its own serialized
        /// lists.
        /// </summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsInitOnly)
                        continue;
                    object value = f.GetValue(from);
                    Object reference = value as Object;
                    Array array = value as Array;
                    if (reference != null && map.ContainsKey(reference))
                        value = map[reference];
                    else if (array != null)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            Object item = array.GetValue(i) as Object;
                            if (item != null && map.ContainsKey(item))
                                array.SetValue(map[item], i);
                        }
                        value = array;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }
}
