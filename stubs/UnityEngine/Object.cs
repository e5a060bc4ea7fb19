// Stand-in for the Unity engine (not Unity's code): objects, GameObjects and components, with
// Unity's messages found by name through a class and its base classes, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>False for null and for a destroyed object, as in Unity.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a && !b) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : !this && o == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destruction happens at once here, so the object reads as null on the very next line;
        /// Unity waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }

        /// <summary>Keeps the object's root GameObject through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.s_All.ToArray())
                if (go.activeInHierarchy) foreach (Component c in go.m_Components) if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_DontDestroyOnLoad;
        bool m_ActiveSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            s_All.Add(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (!was && activeInHierarchy) Propagate(true);
            else if (was && !activeInHierarchy) Propagate(false);
        }

        /// <summary>Awake and OnEnable (or OnDisable) for this object and its active children.</summary>
        internal void Propagate(bool active)
        {
            foreach (Component c in m_Components.ToArray())
                if (c is Behaviour b) { if (active) b.WakeUp(); else b.GoLive(false); }
            foreach (Transform child in transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) child.gameObject.Propagate(active);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.WakeUp();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            return default(T);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b) b.GoLive(false);
            c.m_Destroyed = true;
            m_Components.Remove(c);
        }

        /// <summary>
        /// No OnDestroy message reaches the scripts, here or in RemoveComponent, unlike Unity,
        /// which calls it when a script or its object is destroyed.
        /// </summary>
        internal void DestroyTree()
        {
            if (activeInHierarchy) Propagate(false);
            foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in m_Components) c.m_Destroyed = true;
            transform.SetParent(null);
            m_Destroyed = true;
            s_All.Remove(this);
        }

        /// <summary>Calls the named method on every script of this active object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            // Nothing is logged when no script has the method; Unity's SendMessage requires a
            // receiver by default and logs an error.
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour mb) mb.Message(methodName, value);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches; Unity's GameObject.Find also takes a path with slashes.
            foreach (GameObject go in s_All) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awake, m_Live, m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (gameObject.activeInHierarchy) { if (value) WakeUp(); else GoLive(false); }
            }
        }

        /// <summary>True while the script is enabled on an active object: it gets its frame messages.</summary>
        internal bool isLive { get { return m_Live && !m_Destroyed; } }

        internal void WakeUp()
        {
            if (!m_Awake) { m_Awake = true; Call("Awake"); }
            if (m_Enabled && gameObject.activeInHierarchy) GoLive(true);
        }

        internal void GoLive(bool live)
        {
            if (m_Live == live) return;
            m_Live = live;
            Call(live ? "OnEnable" : "OnDisable");
        }

        internal virtual void Call(string message) { }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Lookup(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            s_Methods[(type, name)] = found;
            return found;
        }

        internal override void Call(string message) { Message(message, null); }

        /// <summary>Runs a message; an exception is logged, as Unity's console does, and play goes on.</summary>
        internal bool Message(string name, object value)
        {
            MethodInfo m = Lookup(GetType(), name);
            if (m == null) return false;
            ParameterInfo[] p = m.GetParameters();
            object[] args = p.Length == 0 ? null : new[] { value is IConvertible && p[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, p[0].ParameterType) : value };
            try
            {
                object result = m.Invoke(this, args);
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Start(this, routine); }

        public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        /// <summary>
        /// Position and rotation are plain world-space fields here. A child does not move with its
        /// parent, and localEulerAngles and SetParent work on these same world values, unlike
        /// Unity's transform hierarchy.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public void SetParent(Transform p)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
        }

        /// <summary>A direct child by name.</summary>
        public Transform Find(string n)
        {
            // Only a direct child with that exact name matches; Unity's Transform.Find also
            // follows a path such as "a/b".
            foreach (Transform child in m_Children) if (child.name == n) return child;
            return null;
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }
}
