// Stand-in for the Unity engine (not Unity itself): objects, the hierarchy and the script
// lifecycle, written from the game's callers, doing what Unity documents for them. Host, at the
// end, is not Unity's API: it is what a host program calls to run frames and to end the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>A copy of a GameObject: its transform values, components and children.</summary>
        public static Object Instantiate(Object original) { return ((GameObject)original).Clone(null); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.s_toDestroy.Add(obj); }

        /// <summary>
        /// Takes only a GameObject in this stub, unlike Unity, which also destroys a single
        /// component; a component passed to Destroy fails this cast when the frame ends.
        /// </summary>
        public static void DestroyImmediate(Object obj) { ((GameObject)obj).DestroyNow(); }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the object alive when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.s_objects.ToArray())
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        public int layer;
        bool m_active = true;
        readonly bool m_inScene;
        readonly List<Component> m_components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform.gameObject = this;
            m_inScene = inScene;
            if (inScene)
            {
                Host.s_objects.Add(this);
            }
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && m_inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) { return Host.s_objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public void SetActive(bool value)
        {
            if (m_active != value)
            {
                m_active = value;
                Refresh();
            }
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.m_awoken = mb.m_running = mb.m_started = false;
                mb.SetRunning(activeInHierarchy);
            }
        }

        /// <summary>Runs Awake, OnEnable and OnDisable where this object's hierarchy came in or left.</summary>
        internal void Refresh()
        {
            foreach (MonoBehaviour mb in m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.m_destroyed)
                {
                    mb.SetRunning(activeInHierarchy);
                }
            }
            foreach (Transform child in transform.m_children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject go = new GameObject(parent == null ? name + "(Clone)" : name);
            go.layer = layer;
            go.m_active = m_active;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (Component c in m_components)
            {
                go.Attach(c.Clone());
            }
            foreach (Transform child in transform.m_children.ToArray())
            {
                child.gameObject.Clone(go.transform);
            }
            return go;
        }

        internal void DestroyNow()
        {
            if (m_destroyed)
            {
                return;
            }
            foreach (Transform child in transform.m_children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in m_components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_running)
                {
                    mb.m_running = false;
                    mb.Call("OnDisable");
                }
                if (mb != null && mb.m_awoken)
                {
                    mb.Call("OnDestroy");
                }
                c.m_destroyed = true;
            }
            m_destroyed = transform.m_destroyed = true;
            transform.SetParent(null, false);
            Host.s_objects.Remove(this);
        }

        internal IEnumerable<MonoBehaviour> Behaviours() { return m_components.OfType<MonoBehaviour>(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// A shallow copy: fields that refer to objects inside the copied hierarchy still refer to
        /// the originals, whereas Unity's Instantiate points them at the copies.
        /// </summary>
        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Transform parent { get { return m_parent; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return Vector3.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z), Quaternion.Inverse(rotation) * (p - position));
        }

        /// <summary>Keeps the world pose, or the local pose when worldPositionStays is false.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                Vector3 ps = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
            if (!gameObject.m_destroyed)
            {
                gameObject.Refresh();
            }
        }
    }

    /// <summary>Awake, OnEnable, Start, Update, OnDisable and OnDestroy are found by name.</summary>
    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool m_awoken, m_running, m_started;

        internal void SetRunning(bool on)
        {
            if (on && !m_awoken)
            {
                m_awoken = true;
                Call("Awake");
            }
            if (on != m_running)
            {
                m_running = on;
                Call(on ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>An exception is printed and the frame goes on, as in Unity.</summary>
        internal void Call(string method)
        {
            MethodInfo m;
            if (!s_methods.TryGetValue((GetType(), method), out m))
            {
                m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                s_methods[(GetType(), method)] = m;
            }
            try
            {
                m?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    /// <summary>Not Unity's API: what a host program calls in Unity's place.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_toDestroy = new List<Object>();

        /// <summary>One frame: Start where it is due, Update on what is active, then the deferred destroys.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            MonoBehaviour[] live = s_objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).ToArray();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.m_started && mb && mb.gameObject.activeInHierarchy)
                {
                    mb.m_started = true;
                    mb.Call("Start");
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (mb.m_started && mb && mb.gameObject.activeInHierarchy)
                {
                    mb.Call("Update");
                }
            }
            Object[] doomed = s_toDestroy.ToArray();
            s_toDestroy.Clear();
            foreach (Object o in doomed)
            {
                Object.DestroyImmediate(o);
            }
            Input.s_axes.Clear();
        }

        /// <summary>Ends the game: every object is disabled, then destroyed, and the stand-in is left empty for a new scene.</summary>
        public static void Quit()
        {
            GameObject[] roots = s_objects.Where(g => g.transform.parent == null).ToArray();
            foreach (GameObject go in roots)
            {
                go.SetActive(false);
            }
            foreach (GameObject go in roots)
            {
                go.DestroyNow();
            }
            s_objects.Clear();
            s_toDestroy.Clear();
            Input.s_axes.Clear();
            Time.time = 0;
            PlayerPrefs.Save();
            PlayerPrefs.s_values = null;
        }
    }
}
