// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms, written from the game's calls, not Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objectName = "";
        internal bool destroyed;   // gone: equals null
        internal bool dying;       // being destroyed (OnDisable/OnDestroy under way)

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null, as in Unity.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is null ? destroyed : other is Object o && this == o;
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            // A child object gets marked here too. Unity applies DontDestroyOnLoad only to root
            // objects and gives a warning for any other object.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) => Instantiate(original, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original, null);
        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Only a GameObject or a Component can be instantiated: " + original.GetType());
            GameObject copy = GameObject.Copy(source);
            copy.name = source.name + "(Clone)";
            copy.transform.Attach(parent);
            Engine.Refresh(copy);
            return original is Component c ? copy.components[source.components.IndexOf(c)] : copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;        // part of a loaded prefab: never woken, never updated
        internal bool keepOnLoad;   // DontDestroyOnLoad
        public int layer;

        public GameObject(string name = "New Game Object") : this(name, register: true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (register) Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, nonPublic: true);
            c.gameObject = this;
            components.Add(c);
            Engine.RefreshComponent(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
                if (includeInactive || child.gameObject.activeSelf) Collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed) Engine.Send(c, methodName, value);
        }

        // Walks from the live active root objects by a '/' path whose first segment is the root's name.
        public static GameObject Find(string name)
        {
            // Here a name without '/' matches only a root object, and a leading '/' makes no
            // difference. Unity searches every active object at any depth for a bare name, and
            // uses a leading '/' to limit the match to roots.
            string[] path = name.TrimStart('/').Split('/');
            foreach (var root in Engine.roots.ToArray())
                if (root.activeSelf && root.name == path[0] && FindBelow(root.transform, path, 1) is Transform t)
                    return t.gameObject;
            return null;
        }

        static Transform FindBelow(Transform t, string[] path, int i)
        {
            if (i == path.Length) return t;
            foreach (var child in t.children)
                if (child.gameObject.activeSelf && child.name == path[i] && FindBelow(child, path, i + 1) is Transform found)
                    return found;
            return null;
        }

        // Deep copy for Instantiate: not registered, not woken.
        internal static GameObject Copy(GameObject source)
        {
            var go = new GameObject(source.name, register: false) { activeSelf = source.activeSelf, layer = source.layer };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), nonPublic: true);
                n.gameObject = go;
                // Only value-type and string fields declared outside UnityEngine are copied,
                // private ones included. Object, component, array and list fields keep whatever
                // the constructor set. Unity copies only serialized fields, which can be
                // references, and points references within the hierarchy at the copies. It leaves
                // non-serialized fields at their defaults.
                for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(n, f.GetValue(c));
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
                go.components.Add(n);
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = Copy(child.gameObject);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }
    }

    public class Component : Object
    {
        internal bool awake;   // Awake sent
        internal bool on;      // OnEnable sent and no OnDisable since

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awake) Engine.RefreshComponent(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(Engine.coroutines.Find(c => c.owner == this && c.routine == routine));
    }

    // Positions add up along the parents; rotation and scale are kept as set (no matrix math).
    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Moves this object under p (or to the roots when p is null) without any messages.
        internal void Attach(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.asset) Engine.roots.Add(gameObject);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        public Vector3 localPosition { get; set; }
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }
}
