// Stand-in for Unity's physics as hit tests only: rays against BoxCollider boxes, 2D rays against
// Collider2D bounds, and trigger enter/stay/exit between overlapping 2D colliders each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>As in Unity, a collider that is disabled or on an inactive object has empty bounds.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Bounds bounds => isActiveAndEnabled ? Box : new Bounds(Vector3.zero, Vector3.zero);
        internal virtual Bounds Box => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds Box => Corners.Aabb(transform, center, size);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Bounds bounds => isActiveAndEnabled ? Box : new Bounds(Vector3.zero, Vector3.zero);
        internal virtual Bounds Box => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Bounds Box => Corners.Aabb(transform, offset, new Vector3(size.x, size.y, 0));
    }

    static class Corners
    {
        public static Bounds Aabb(Transform t, Vector3 center, Vector3 size)
        {
            var b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f))));
            return b;
        }
    }

    public sealed class Rigidbody2D : Component { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.PositiveInfinity;
            // Only BoxCollider is tested here, with no layer mask, so objects on the Ignore
            // Raycast layer are hit too; Unity's default mask leaves that layer out.
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                // the ray in the box's own space, then a slab test against its local box
                var o = box.transform.InverseTransformPoint(ray.origin) - box.center;
                var d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
                // A ray that starts inside a box hits it here at distance 0; Unity's 3D Raycast
                // does not detect a collider that contains the ray's origin.
                if (Slab(o, d, box.size * 0.5f, out float t) && t < best)
                {
                    best = t;
                    hit = new RaycastHit { collider = box, point = ray.origin + ray.direction * t };
                }
            }
            return hit.collider != null;
        }

        internal static bool Slab(Vector3 o, Vector3 d, Vector3 half, out float t)
        {
            float lo = 0, hi = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > hs[i]) { t = 0; return false; } continue; }
                float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
                lo = Math.Max(lo, Math.Min(a, b));
                hi = Math.Min(hi, Math.Max(a, b));
            }
            t = lo;
            return lo <= hi;
        }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = default(RaycastHit2D);
            float best = float.PositiveInfinity;
            foreach (var c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled))
            {
                // Each 2D collider is tested against its axis-aligned bounds, so a rotated box is
                // hit anywhere in its bounding rectangle, not only inside its shape as in Unity.
                var b = c.bounds;
                var o = new Vector3(origin.x - b.center.x, origin.y - b.center.y, 0);
                var half = new Vector3(b.extents.x, b.extents.y, 1);
                if (Physics.Slab(o, new Vector3(direction.x, direction.y, 0), half, out float t) && t <= distance && t < best)
                {
                    best = t;
                    hit = new RaycastHit2D { collider = c, point = origin + direction * t };
                }
            }
            return hit;
        }

        internal static void Triggers()
        {
            var all = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && Overlap(all[i].bounds, all[j].bounds))
                        now.Add(Key(all[i], all[j]));
            foreach (var p in now) Tell(p, touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) if (p.Item1 && p.Item2) Tell(p, "OnTriggerExit2D");
            touching = now;
        }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        static bool Overlap(Bounds a, Bounds b) => a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        static void Tell((Collider2D a, Collider2D b) p, string message)
        {
            Host.SendToObject(p.a.gameObject, message, p.b);
            if (p.a && p.b) Host.SendToObject(p.b.gameObject, message, p.a);
        }
    }
}
