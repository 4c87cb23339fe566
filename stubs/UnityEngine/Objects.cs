// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): a plain runtime written from how the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        static int counter;
        internal int id = ++counter;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;
        internal object Copy() { var o = (Object)MemberwiseClone(); o.id = ++counter; return o; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject clone = Engine.Clone(source, position, rotation);
            if (original is GameObject) return clone as T;
            return clone.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.BuildingAssets;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This stub only sets the flag, unlike Unity, where SetActive also calls OnEnable or
        /// OnDisable on the scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!asset) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName, value);
        }

        /// <summary>
        /// Any tag string is simply matched here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // Lets a stand-in component give its clone fresh state of its own.
        internal virtual void Cloned(Component source) { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal int stamp;
        internal bool awoken, started;
        // Turning it off gives its trigger contacts a fresh start (Exit now, Enter again once back on).
        public bool enabled { get => _enabled; set { if (_enabled && !value) stamp++; _enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
    }

    public sealed class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal float localAngle;

        public Transform parent => _parent;
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            SetParent(p, true);
            position = world;
        }
        /// <summary>
        /// worldPositionStays is ignored and localPosition is left as it was, so the world position
        /// is kept only through the one-argument overload, unlike Unity, where passing true keeps
        /// it too.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
            _parent = p;
            if (!ReferenceEquals(p, null)) p.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root object gives 0 in this stub, unlike Unity, which gives its place among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => ReferenceEquals(_parent, null) ? 0 : _parent.children.IndexOf(this);

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform p = _parent; !ReferenceEquals(p, null); p = p._parent)
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                return s;
            }
        }
        public float angle => localAngle + (ReferenceEquals(_parent, null) ? 0 : _parent.angle);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(_parent, null)) return localPosition;
                Vector3 s = _parent.lossyScale;
                return _parent.position + Turn(new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z), _parent.angle);
            }
            set
            {
                if (ReferenceEquals(_parent, null)) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale;
                Vector3 v = Turn(value - _parent.position, -_parent.angle);
                localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }

        public Vector3 up => Turn(new Vector3(0, 1, 0), angle);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position = position + (relativeTo == Space.Self ? Turn(translation, angle) : translation);

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        /// <summary>
        /// Only eulers.z is used and relativeTo is ignored, with the angle kept within 360 by %,
        /// unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => localAngle = (localAngle + eulers.z) % 360;
    }
}
