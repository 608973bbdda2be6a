// Stand-in for the Unity engine (the engine is not rebuilt): objects, game objects, components
// and transforms, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name = string.Empty;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original);
        }

        public static void Destroy(Object o)
        {
            Engine.Destroy(o, false);
        }

        public static void DestroyImmediate(Object o)
        {
            Engine.Destroy(o, true);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal readonly bool asset;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.building == Build.Asset;
            transform = (Transform)Add(typeof(Transform), false);
            if (!asset)
                Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (asset || destroyed || !active)
                    return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Engine.Propagate(this, !was, true);
        }

        public GameObject gameObject { get { return this; } }

        public Camera camera { get { return GetComponent<Camera>(); } }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T), true);
        }

        /// <summary>Adds a component (and those it requires); at run time an active one wakes at once.</summary>
        internal Component Add(Type type, bool require)
        {
            if (require)
                foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (Get(r.type) == null)
                        Add(r.type, true);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !asset)
            {
                Engine.behaviours.Add(b);
                if (require && Engine.building == Build.Runtime && activeInHierarchy)
                    Engine.Wake(b);
            }
            return c;
        }

        internal Component Get(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)Get(typeof(T));
        }

        /// <summary>Calls the method of that name, private ones too, on every script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                {
                    if (value == null)
                        Engine.Call(c, methodName);
                    else
                        Engine.Call(c, methodName, value);
                }
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }

        /// <summary>
        /// This gives null when no active object has the tag, even for a tag that is not defined,
        /// whereas Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                Attach(value);
                if (was != gameObject.activeInHierarchy)
                    Engine.Propagate(gameObject, !was, true);
            }
        }

        internal void Attach(Transform p)
        {
            if (!ReferenceEquals(_parent, null))
                _parent.children.Remove(this);
            _parent = p;
            if (!ReferenceEquals(p, null))
                p.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// This matches one direct child by exact name only, whereas Unity's FindChild also accepts
        /// a slash-separated path down through grandchildren.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == name)
                    return child;
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        internal bool m_Enabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b == null || !b.awoken || !gameObject.activeInHierarchy || live == value)
                    return;
                live = value;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Begin((IEnumerator)Engine.Call(this, methodName), methodName);
        }

        Coroutine Begin(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { routine = routine, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Stops only coroutines started by that name, as Unity 4 does.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.name == methodName)
                    End(c);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
                End(c);
        }

        void End(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        void Step(Coroutine c)
        {
            bool more = false;
            Engine.Guard(() => more = c.routine.MoveNext());
            if (!more || c.done)
            {
                End(c);
                return;
            }
            object current = c.routine.Current;
            WaitForSeconds seconds = current as WaitForSeconds;
            c.wait = seconds != null ? (object)(Engine.Now + seconds.seconds) : current;
        }

        internal void StepRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done)
                    continue;
                // Only a float deadline from WaitForSeconds and an unfinished WWW hold a coroutine
                // back. Any other yielded value, a Coroutine included, resumes it on the next
                // step, whereas Unity waits for a yielded Coroutine to finish.
                object wait = c.wait;
                if (wait is float && Engine.Now < (float)wait - 0.0001f)
                    continue;
                if (wait is WWW && !((WWW)wait).isDone)
                    continue;
                Step(c);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
