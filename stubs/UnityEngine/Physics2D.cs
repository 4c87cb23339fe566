// Stand-in for Unity's 2D physics, triggers only (Collider2D, BoxCollider2D, Rigidbody2D, Physics2D):
// axis-aligned boxes, Enter / Exit messages per overlapping pair, a layer matrix, point queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual bool Bounds(out Vector2 min, out Vector2 max) { min = max = default; return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box stays axis-aligned and ignores the transform's rotation, unlike Unity, whose box
        /// and offset turn with the object.
        /// </summary>
        internal override bool Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            Vector2 c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            Vector2 h = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
            min = c - h;
            max = c + h;
            return true;
        }
    }

    /// <summary>A marker: a pair of colliders fires only when one of them belongs to a body.</summary>
    public class Rigidbody2D : Component { }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D a, Collider2D b, int sa, int sb)> contacts = new HashSet<(Collider2D, Collider2D, int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        static IEnumerable<Collider2D> Live() => Engine.objects
            .Where(o => !o.destroyed && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider2D>())
            .Where(c => c.enabled && !c.destroyed);

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; !ReferenceEquals(t, null); t = t._parent)
            {
                Rigidbody2D r = t.gameObject.GetComponent<Rigidbody2D>();
                if (!ReferenceEquals(r, null)) return r;
            }
            return null;
        }

        internal static void Forget() => contacts.Clear();

        internal static void Simulate()
        {
            var boxes = new List<(Collider2D c, Vector2 min, Vector2 max, Rigidbody2D body)>();
            foreach (Collider2D c in Live())
                if (c.Bounds(out Vector2 min, out Vector2 max)) boxes.Add((c, min, max, Body(c)));
            boxes.Sort((p, q) => p.min.x.CompareTo(q.min.x));
            var now = new HashSet<(Collider2D a, Collider2D b, int sa, int sb)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x <= boxes[i].max.x; j++)
                {
                    var p = boxes[i];
                    var q = boxes[j];
                    if (p.min.y > q.max.y || q.min.y > p.max.y) continue;
                    if (ignored[p.c.gameObject.layer, q.c.gameObject.layer]) continue;
                    if (ReferenceEquals(p.body, q.body)) continue;
                    var (a, b) = p.c.id < q.c.id ? (p.c, q.c) : (q.c, p.c);
                    now.Add((a, b, a.stamp, b.stamp));
                }
            var old = contacts;
            contacts = now;
            foreach (var k in old)
                if (!now.Contains(k))
                {
                    if (!k.a.destroyed) k.a.gameObject.SendMessage("OnTriggerExit2D", k.b);
                    if (!k.b.destroyed) k.b.gameObject.SendMessage("OnTriggerExit2D", k.a);
                }
            foreach (var k in now)
                if (!old.Contains(k))
                {
                    if (!k.a.destroyed && !k.b.destroyed) k.a.gameObject.SendMessage("OnTriggerEnter2D", k.b);
                    if (!k.a.destroyed && !k.b.destroyed) k.b.gameObject.SendMessage("OnTriggerEnter2D", k.a);
                }
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) => Live()
            .Where(c => c.Bounds(out Vector2 min, out Vector2 max) && point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y)
            .ToArray();
    }
}
