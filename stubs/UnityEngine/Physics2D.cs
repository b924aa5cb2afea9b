// A stand-in for the Unity engine (not the real engine): 2D colliders with real box and circle
// shapes for raycasts and OverlapPoint; bodies and joints are plain data, as no physics is simulated.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        public bool OverlapPoint(Vector2 point) => enabled && Contains(transform.InverseTransformPoint(point));
        internal abstract bool Contains(Vector2 local);

        // Where a ray in this collider's local space first enters it, with the normal there.
        internal abstract bool Intersect(Vector2 origin, Vector2 dir, out float t, out Vector2 normal);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Contains(Vector2 p) => Math.Abs(p.x - offset.x) <= size.x / 2 && Math.Abs(p.y - offset.y) <= size.y / 2;

        internal override bool Intersect(Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            t = 0; normal = -d;
            if (Contains(o)) return true;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oo = axis == 0 ? o.x - offset.x : o.y - offset.y, dd = axis == 0 ? d.x : d.y, half = (axis == 0 ? size.x : size.y) / 2;
                if (Math.Abs(dd) < 1e-9f) { if (Math.Abs(oo) > half) return false; continue; }
                float t1 = (-half - oo) / dd, t2 = (half - oo) / dd;
                var n = axis == 0 ? new Vector2(-Math.Sign(dd), 0) : new Vector2(0, -Math.Sign(dd));
                if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); normal = n; }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            t = tmin;
            return tmin <= tmax && tmin >= 0;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Contains(Vector2 p) => (p - offset).magnitude <= radius;

        internal override bool Intersect(Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            t = 0; normal = -d;
            if (Contains(o)) return true;
            var m = o - offset;
            float a = Vector2.Dot(d, d), b = Vector2.Dot(m, d), c = Vector2.Dot(m, m) - radius * radius, disc = b * b - a * c;
            if (disc < 0) return false;
            t = (-b - (float)Math.Sqrt(disc)) / a;
            normal = (m + d * t).normalized;
            return t >= 0;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~(1 << 2))
            => Cast(origin, direction, distance, layerMask).FirstOrDefault();

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            var hits = Cast(origin, direction, distance, layerMask).Take(results.Length).ToArray();
            hits.CopyTo(results, 0);
            return hits.Length;
        }

        static RaycastHit2D[] Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            var hits = new System.Collections.Generic.List<RaycastHit2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                var tr = c.transform;
                Vector2 o = tr.InverseTransformPoint(origin), far = tr.InverseTransformPoint(origin + direction);
                if (!c.Intersect(o, far - o, out float t, out Vector2 n)) continue;
                Vector2 point = tr.TransformPoint(o + (far - o) * t);
                float dist = (point - origin).magnitude;
                if (dist > distance) continue;
                Vector2 normal = ((Vector2)tr.TransformPoint(o + (far - o) * t + n) - point).normalized;
                hits.Add(new RaycastHit2D { collider = c, point = point, normal = normal, distance = dist });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public float mass = 1f, gravityScale = 1f;
        /// <summary>
        /// Velocity changes at once, with Force scaled by Time.deltaTime. In Unity, AddForce only
        /// takes effect in the next physics step, over the fixed time step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.deltaTime / mass;
    }

    public class DistanceJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }

    // Contacts are not simulated: only the engine would fill in what a body touched.
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
