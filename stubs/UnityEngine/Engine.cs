// Stand-in for the Unity player loop: lifecycle messages, frames, Instantiate, Destroy,
// InvokeRepeating and scene loading. Not Unity's code: a plain runtime that the start (host/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour target; public string method; public float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Behaviour> loadingAwakes;
        static string pendingScene;
        internal static string activeScene = "";

        /// <summary>While true, new GameObjects are prefabs (assets): not in the scene, no messages.</summary>
        public static bool BuildingAssets;
        /// <summary>The start's builder for each scene name (SceneManager.LoadScene runs it).</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static float Step = 0.02f;
        /// <summary>How many scenes were loaded so far.</summary>
        public static int Loads { get; private set; }
        /// <summary>Exceptions thrown by script messages, as Unity's console would show them.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        public static T Asset<T>(Func<T> build)
        {
            bool was = BuildingAssets;
            BuildingAssets = true;
            try { return build(); } finally { BuildingAssets = was; }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            if (loadingAwakes != null) { loadingAwakes.Add(b); return; }
            if (!b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            // Only Awake is sent here. OnEnable, which Unity sends to an enabled behaviour right
            // after Awake, is never sent.
            if (b is MonoBehaviour) Call(b, "Awake", null);
        }

        static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(t, name)] = m;
        }

        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Exception x = e.InnerException ?? e;
                string text = $"{x.GetType().Name} in {c.GetType().Name}.{name} ({c.gameObject.name}): {x.Message}";
                Errors.Add(text);
                Console.Error.WriteLine(text);
            }
        }

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        public static void Frame()
        {
            // Every frame advances time by exactly Step, 0.02 unless changed, where Unity uses
            // measured real time.
            Time.deltaTime = Step;
            Time.time += Step;
            List<Behaviour> all = objects.SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in all)
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
            foreach (Behaviour b in all)
                if (b.awoken && !b.started && Live(b) && b is MonoBehaviour) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate runs exactly once per frame and sees the frame's deltaTime. Unity runs
            // it zero or more times per frame on its own fixed timestep, with Time.deltaTime equal
            // to fixedDeltaTime there.
            foreach (Behaviour b in all) if (b.started && Live(b)) Call(b, "FixedUpdate", null);
            Physics2D.Simulate();
            // Update is the last message of a frame. LateUpdate, which Unity sends after every
            // Update, is never sent.
            foreach (Behaviour b in all) if (b.started && Live(b)) Call(b, "Update", null);
            foreach (Invoke i in invokes.ToList())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (i.due > Time.time) continue;
                i.due += i.rate;
                if (i.target.gameObject.activeInHierarchy) Call(i.target, i.method, null);
            }
            var due = destroys.Where(d => d.due <= Time.time).ToList();
            destroys.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) Remove(d.obj);
            Input.mouseButtonUp = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Step) Frame();
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add((obj, Time.time + t));
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            // Here, and for whole objects below, destruction sends only OnDestroy. Unity first
            // sends OnDisable to an enabled behaviour on an active object.
            if (obj is Component c && !(obj is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Behaviour b && b.awoken && b is MonoBehaviour) Call(c, "OnDestroy", null);
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) return;
            var all = new List<GameObject>();
            void Collect(GameObject g) { all.Add(g); foreach (Transform ch in g.transform.children) Collect(ch.gameObject); }
            Collect(go);
            foreach (GameObject g in all)
                foreach (Component k in g.components)
                    if (k is MonoBehaviour b && b.awoken) Call(k, "OnDestroy", null);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component k in g.components) k.destroyed = true;
                objects.Remove(g);
            }
            if (!ReferenceEquals(go.transform._parent, null)) go.transform._parent.children.Remove(go.transform);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Unloads the scene and builds the named one with the start's builder.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToList()) if (!g.destroyed && ReferenceEquals(g.transform._parent, null)) Remove(g);
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            Physics2D.Forget();
            activeScene = name;
            Loads++;
            loadingAwakes = new List<Behaviour>();
            try { Scenes[name](); }
            finally
            {
                List<Behaviour> pending = loadingAwakes;
                loadingAwakes = null;
                foreach (Behaviour b in pending) Awaken(b);
            }
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            bool was = BuildingAssets;
            BuildingAssets = false;
            GameObject Copy(GameObject src, Transform parent)
            {
                var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
                map[src] = go;
                map[src.transform] = go.transform;
                go.transform.localPosition = src.transform.localPosition;
                go.transform.localScale = src.transform.localScale;
                go.transform.localAngle = src.transform.localAngle;
                if (parent != null) go.transform.SetParent(parent, false);
                foreach (Component c in src.components)
                {
                    if (c is Transform || c.destroyed) continue;
                    var n = (Component)c.Copy();
                    n.gameObject = go;
                    if (n is Behaviour b) { b.awoken = false; b.started = false; }
                    go.components.Add(n);
                    map[c] = n;
                    made.Add(n);
                    n.Cloned(c);
                }
                foreach (Transform ch in src.transform.children.ToList()) Copy(ch.gameObject, go.transform);
                return go;
            }
            GameObject root;
            try { root = Copy(source, null); } finally { BuildingAssets = was; }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position;
            root.transform.localAngle = rotation.z;
            foreach (Component c in made) Remap(c, map);
            foreach (Component c in made) Awaken(c);
            return root;
        }

        static object Mapped(object v, Dictionary<Object, Object> map) =>
            v is Object o && map.TryGetValue(o, out Object n) ? n : v;

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Mapped(copy.GetValue(i), map), i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(Mapped(e, map));
                        f.SetValue(c, copy);
                    }
                    else f.SetValue(c, Mapped(v, map));
                }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
