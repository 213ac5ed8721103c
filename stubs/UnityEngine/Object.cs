// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): only the members the game's scripts call,
// run by the plain frame loop in Engine.cs. Not Unity; no rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        public string name;
        internal bool destroyed;
        public HideFlags hideFlags { get; set; }

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go != null) go.transform.Root().gameObject.MarkPersistent();
        }

        static bool IsNull(Object o) => o is null || o.destroyed;

        /// <summary>Unity throws when a script uses a destroyed object's members; so does the stand-in.</summary>
        [System.Diagnostics.StackTraceHidden]
        internal void Live()
        {
            if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;
    }

    [System.Diagnostics.StackTraceHidden]
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        internal bool active = true;
        internal int scene;
        /// <summary>When SetActive last showed it, for the player's panel that was shown last.</summary>
        internal long shownAt;
        readonly Transform own;
        public Transform transform { get { Live(); return own; } }
        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            own = new RectTransform { gameObject = this };
            components.Add(own);
            scene = Engine.sceneHandle;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { Live(); return active; } }

        public bool activeInHierarchy =>
            !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            Live();
            if (active == value) return;
            active = value;
            if (value) shownAt = ++Engine.shows;
            if (value && activeInHierarchy) Engine.Activated(this);
        }

        public T GetComponent<T>()
        {
            Live();
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            Live();
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour mb && activeInHierarchy && !Engine.building) Engine.Awake(mb);
            return component;
        }

        /// <summary>
        /// Compares the whole name, unlike Unity, which reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal void MarkPersistent()
        {
            persistent = true;
            foreach (var child in transform.children) child.gameObject.MarkPersistent();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag: the stub calls no OnEnable or OnDisable when it changes, unlike
        /// Unity; the frame loop only skips Start, FixedUpdate and Update of disabled scripts.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) =>
            Engine.After(time, this, () => Engine.Send(this, methodName));
    }

    sealed class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// Write-only and equal to the local position, unlike Unity, where position is the readable
        /// world position and accounts for the parents.
        /// </summary>
        public Vector3 position { set => localPosition = value; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion localRotation { get; set; }

        public Transform Find(string n) => children.FirstOrDefault(c => !c.gameObject.destroyed && c.gameObject.name == n);

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        internal Transform Root() => parent == null ? this : parent.Root();
    }

    public class RectTransform : Transform
    {
    }
}
