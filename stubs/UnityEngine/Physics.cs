// Stand-in for the Unity engine (UnityEngine): rays against box colliders, overlaps and trigger
// messages, only as far as the game's scripts call them. Not Unity's physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 LocalSize => Vector3.one;

        /// <summary>The axis-aligned world box around the collider.</summary>
        internal Bounds WorldBounds()
        {
            Vector3 c = transform.position, e = Vector3.zero;
            Vector3 half = Vector3.Scale(LocalSize, transform.lossyScale) / 2;
            var r = transform.rotation;
            foreach (var axis in new[] { new Vector3(half.x, 0, 0), new Vector3(0, half.y, 0), new Vector3(0, 0, half.z) })
            {
                var a = r * axis;
                e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
            }
            return new Bounds(c, e * 2);
        }

        /// <summary>Distance along the ray to where it enters the box, or -1; a ray starting inside misses.</summary>
        internal float Intersect(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 half = LocalSize / 2;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmin < 0) return -1;
            return tmin;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalSize => size;
    }

    /// <summary>The player's capsule, taken as a box of its height and width.</summary>
    public class CharacterController : Collider
    {
        public float stepOffset = 0.3f, slopeLimit = 45, height = 1.8f, radius = 0.4f;
        internal override Vector3 LocalSize => new Vector3(radius * 2, height, radius * 2);
    }

    public class Rigidbody : Component { public bool freezeRotation; }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed);

        /// <summary>The nearest box the ray enters within the distance; the hit point is on the face it enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            var dir = ray.direction; dir.Normalize();
            ray.direction = dir;
            foreach (var c in Colliders())
            {
                // Unity's raycast hits trigger colliders by default unless its query settings say
                // otherwise. This stub always skips triggers.
                if (c.isTrigger) continue;
                float t = c.Intersect(ray);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hit = new RaycastHit { point = ray.origin + dir * t, distance = t, collider = c };
                }
            }
            return hit.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) =>
            Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end));

        /// <summary>
        /// This tests the sphere against the collider's axis-aligned world box, not its real shape,
        /// as Unity does. A box turned 45 degrees can therefore be reported here when the sphere
        /// only reaches an empty corner of that larger box.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => SphereTouches(c.WorldBounds(), position, radius)).ToArray();

        static bool SphereTouches(Bounds b, Vector3 p, float r)
        {
            Vector3 min = b.center - b.size / 2, max = b.center + b.size / 2;
            float dx = Math.Max(min.x - p.x, Math.Max(0, p.x - max.x));
            float dy = Math.Max(min.y - p.y, Math.Max(0, p.y - max.y));
            float dz = Math.Max(min.z - p.z, Math.Max(0, p.z - max.z));
            return dx * dx + dy * dy + dz * dz <= r * r;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x &&
            Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y &&
            Math.Abs(a.center.z - b.center.z) * 2 < a.size.z + b.size.z;

        static Transform Root(Collider c)
        {
            var t = c.transform;
            while (t.parent != null) t = t.parent;
            return t;
        }

        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit for each trigger that overlaps a collider of another object tree.</summary>
        internal static void Triggers()
        {
            var all = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var t in all.Where(c => c.isTrigger))
                foreach (var o in all)
                    if (o != t && Root(o) != Root(t) && Overlap(t.WorldBounds(), o.WorldBounds())) now.Add((t, o));
            foreach (var p in now) Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList())
                if (!p.Item1.destroyed && !p.Item2.destroyed) Tell(p, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider, Collider) p, string message)
        {
            Engine.SendQuiet(p.Item1.gameObject, message, p.Item2);
            Engine.SendQuiet(p.Item2.gameObject, message, p.Item1);
        }
    }
}
