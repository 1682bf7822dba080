// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): plain bookkeeping that lets the game's scripts run without
// Unity. Nothing is drawn; world positions ignore rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's object state as plain fields. Each GameObject joins Host's object list
    /// when it is created, and its components sit in a list with the Transform first. Host reads
    /// the awake, started, destroyed, active and kept flags to send messages and remove objects.
    /// </summary>
    public class Object
    {
        internal bool mDestroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return this == (o as Object); }

        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object CloneFields() { return (Object)MemberwiseClone(); }

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object obj) { Host.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).mKept = true; }

        /// <summary>Copies a GameObject tree; references inside the copy point at the copy.</summary>
        public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActive = true, mKept, mAsset;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            mComponents.Add(transform);
            Host.sObjects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return mActive && !mAsset && !mDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only Awake follows activation here; Unity would also send OnEnable, or OnDisable
            // when deactivating.
            mActive = value;
            Host.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            mComponents.Add(c);
            Host.Awaken(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
                if (c is T found) return found;
            return default(T);
        }

        /// <summary>As in Unity, searches this object and its children, skipping inactive objects
        /// unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>(includeInactive);
            return found;
        }

        /// <summary>Calls the named method, public or not, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is passed over silently, unlike Unity, whose
            // SendMessage reports a missing receiver by default.
            foreach (Component c in mComponents.ToArray())
                Host.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.sObjects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal bool mAwake, mStarted;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Host.StartRoutine(this, routine); }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.FindMethod(GetType(), methodName).Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 world = position;
                if (mParent != null) mParent.mChildren.Remove(this);
                mParent = value;
                if (value != null) value.mChildren.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }
    }
}
