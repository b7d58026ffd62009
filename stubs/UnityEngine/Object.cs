// Stand-in for the Unity engine, not Unity itself: objects, components and the scene graph, with
// only the members the game's scripts use. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string nome;
        internal bool destroyed;

        public virtual string name { get { return nome; } set { nome = value; } }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDestroyed, bNull = b is null || b.IsDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o is null && IsDestroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>A copy of the object, its children and each component with its field values.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            GameObject copy = source.CloneTree(null, "(Clone)");
            Engine.AwakeTree(copy);
            return original is Component comp ? copy.GetComponentOfType(comp.GetType()) : copy;
        }

        /// <summary>Gone at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null)) Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target is Component c ? c.gameObject : (GameObject)target;
            g.keptOnLoad = true;
        }

        /// <summary>Only what is on active objects, as in Unity.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return Engine.Active().Cast<T>().ToArray();
            return Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        /// <summary>
        /// A component removed by Destroy leaves its object's list, but its own flag is never set,
        /// so it still compares unequal to null while its object lives, unlike Unity, where a
        /// destroyed component equals null.
        /// </summary>
        internal override bool IsDestroyed { get { return gameObject == null || gameObject.destroyed; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Unity copies a script's serialized (public) fields; private state starts afresh.
        internal override Component Clone()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(this);
                    // Only public fields are copied, and references to objects inside the copied
                    // tree still point at the originals, unlike Unity, which also copies
                    // [SerializeField] private fields and points such references at the copies.
                    f.SetValue(copy, value is Array a ? a.Clone() : value);
                }
            copy.enabled = enabled;
            return copy;
        }

        internal void Call(string method, params object[] args)
        {
            Type[] types = args.Select(a => a.GetType()).ToArray();
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            if (m != null) m.Invoke(this, args);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // No OnEnable or OnDisable is sent, unlike Unity; the only call made here is a first
            // Awake when the object becomes active.
            if (!was && activeInHierarchy) Engine.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        internal Component GetComponentOfType(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.AwakeTree(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Matches the name only, unlike Unity, where GameObject.Find also takes a path such as
            // "A/B".
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(g => g.tag == tag).ToArray();
        }

        internal GameObject CloneTree(Transform parent, string suffix)
        {
            var copy = new GameObject(name + suffix) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            copy.transform.parent = parent;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform)
                child.gameObject.CloneTree(copy.transform, "");
            return copy;
        }
    }

    /// <summary>No hierarchy maths: a position is where the object is.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform genitore;
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return genitore; }
            set
            {
                if (!(genitore is null)) genitore.children.Remove(this);
                genitore = value;
                if (!(value is null)) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Looks only at direct children by name, unlike Unity, whose Transform.Find also follows a
        /// path into grandchildren.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
        public Transform FindChild(string name) { return Find(name); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
