// Stand-in for the Unity engine: 2D physics. Bodies fall, are pushed out of solid colliders and
// report contacts; circles and convex polygons are tested by their true shapes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step, Simulate adds gravity to each active Rigidbody2D, moves it in sub-steps no longer
    /// than maxMove, and pushes its solid colliders out of solid colliders that have no body while
    /// cancelling velocity into them. UpdateContacts then compares this step's overlapping pairs
    /// with those kept in contacts, so each enter message goes out once. The casts sweep a shape
    /// and reuse the same separating axis test.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body) return body;
                }
                return null;
            }
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
        internal abstract Vector2[] WorldPoints();
        internal virtual float Radius { get { return 0f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] WorldPoints() { return new Vector2[] { transform.TransformPoint(offset) }; }
        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        public int GetTotalPointCount() { return points.Length; }
        /// <summary>
        /// A concave outline is tested here as if it were convex, unlike Unity, which splits it
        /// into convex parts.
        /// </summary>
        internal override Vector2[] WorldPoints() { return points.Select(p => (Vector2)transform.TransformPoint(p + offset)).ToArray(); }
    }

    public class Collision2D
    {
        /// <summary>The other object's collider.</summary>
        public Collider2D collider;
        public Collider2D otherCollider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        internal static HashSet<long> contacts = new HashSet<long>();
        const float maxMove = 0.1f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);

        static List<Collider2D> AllColliders() { return Object.FindObjectsOfType<Collider2D>().Where(c => c.Live).ToList(); }

        internal static void Simulate(float dt)
        {
            List<Collider2D> all = AllColliders();
            // Each collider's body, found once a step rather than once a pair.
            Dictionary<Collider2D, Rigidbody2D> bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
            // Solid colliders without a body stay put through the step, so their shapes are found once.
            var ground = all.Where(c => !c.isTrigger && bodies[c] == null).Select(c => new KeyValuePair<Vector2[], float>(c.WorldPoints(), c.Radius)).ToList();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += gravity * body.gravityScale * dt;
                Vector2 move = body.velocity * dt;
                int steps = Math.Max(1, (int)Math.Ceiling(move.magnitude / maxMove));
                Collider2D[] own = all.Where(c => bodies[c] == body && !c.isTrigger).ToArray();
                for (int i = 0; i < steps; i++)
                {
                    body.transform.position += (Vector3)(body.velocity * (dt / steps));
                    // A body is pushed out only of colliders that have no body, so two bodies pass
                    // through each other, while Unity makes dynamic bodies collide with each other
                    // too.
                    foreach (Collider2D mine in own)
                        foreach (var other in ground)
                        {
                            if (!Overlap(mine.WorldPoints(), mine.Radius, other.Key, other.Value, out Vector2 normal, out float depth, 0f)) continue;
                            body.transform.position += (Vector3)(normal * depth);
                            float into = Vector2.Dot(body.velocity, normal);
                            if (into < 0) body.velocity -= normal * into;
                        }
                }
            }
            UpdateContacts(all, bodies);
        }

        // Sends the enter messages to both objects of each pair whose contact begins in this step.
        static void UpdateContacts(List<Collider2D> all, Dictionary<Collider2D, Rigidbody2D> bodies)
        {
            Dictionary<Collider2D, Vector2[]> points = all.ToDictionary(c => c, c => c.WorldPoints());
            var now = new HashSet<long>();
            var begun = new List<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D a in all)
            {
                Rigidbody2D body = bodies[a];
                if (body == null) continue;
                foreach (Collider2D b in all)
                {
                    if (a == b || bodies[b] == body) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    if (now.Contains(key) || !Overlap(points[a], a.Radius, points[b], b.Radius, out Vector2 n, out float d, 0.01f)) continue;
                    now.Add(key);
                    if (!contacts.Contains(key)) begun.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            }
            contacts = now;
            // Only enter messages are sent here, while Unity also sends the Stay and Exit messages
            // for collisions and triggers.
            foreach (var pair in begun)
            {
                Collider2D a = pair.Key, b = pair.Value;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b });
                }
            }
        }

        static void Send(Collider2D target, string message, object arg)
        {
            if (!target.gameObject.activeInHierarchy) return;
            foreach (Component c in target.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, message, arg);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Cast(new Vector2[] { origin }, radius, direction, distance, layerMask);
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 h = size / 2f;
            // The angle is ignored here, so the box stays unrotated, while Unity turns it by that
            // many degrees.
            var box = new[] { origin - h, origin + new Vector2(h.x, -h.y), origin + h, origin + new Vector2(-h.x, h.y) };
            return Cast(box, 0f, direction, distance, layerMask);
        }

        // Sweeps the shape along the direction in small steps and reports the first collider touched.
        static RaycastHit2D Cast(Vector2[] shape, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            List<Collider2D> targets = AllColliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
            List<Vector2[]> points = targets.Select(c => c.WorldPoints()).ToList();
            int steps = Math.Max(1, (int)Math.Ceiling(distance / 0.02f));
            for (int i = 0; i <= steps; i++)
            {
                float travelled = distance * i / steps;
                Vector2[] moved = shape.Select(p => p + dir * travelled).ToArray();
                for (int t = 0; t < targets.Count; t++)
                    if (Overlap(moved, radius, points[t], targets[t].Radius, out Vector2 normal, out float depth, 0f))
                        return new RaycastHit2D { collider = targets[t], distance = travelled };
            }
            return new RaycastHit2D();
        }

        /// <summary>
        /// Separating axis test of two convex shapes, each a polygon or (one point and a radius) a
        /// circle. The normal points from b to a; depth is how far a must move along it to be free.
        /// </summary>
        static bool Overlap(Vector2[] a, float ra, Vector2[] b, float rb, out Vector2 normal, out float depth, float skin)
        {
            normal = Vector2.zero;
            depth = float.MaxValue;
            var axes = new List<Vector2>();
            AddAxes(a, b, axes);
            AddAxes(b, a, axes);
            foreach (Vector2 axis in axes)
            {
                Project(a, ra, axis, out float minA, out float maxA);
                Project(b, rb, axis, out float minB, out float maxB);
                float overlap = Math.Min(maxA - minB, maxB - minA);
                if (overlap + skin <= 0f) return false;
                if (overlap < depth) { depth = overlap; normal = axis; }
            }
            if (Vector2.Dot(Centre(a) - Centre(b), normal) < 0) normal = -normal;
            return true;
        }

        static void AddAxes(Vector2[] shape, Vector2[] other, List<Vector2> axes)
        {
            if (shape.Length == 1)
            {
                // A circle's own axis runs from its centre to the nearest point of the other shape.
                Vector2 nearest = other.OrderBy(p => (p - shape[0]).magnitude).First();
                Vector2 axis = (shape[0] - nearest).normalized;
                if (axis.magnitude > 0) axes.Add(axis);
                return;
            }
            for (int i = 0; i < shape.Length; i++)
            {
                Vector2 edge = shape[(i + 1) % shape.Length] - shape[i];
                Vector2 axis = new Vector2(-edge.y, edge.x).normalized;
                if (axis.magnitude > 0) axes.Add(axis);
            }
        }

        static void Project(Vector2[] shape, float radius, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 p in shape)
            {
                float d = Vector2.Dot(p, axis);
                min = Math.Min(min, d - radius);
                max = Math.Max(max, d + radius);
            }
        }

        static Vector2 Centre(Vector2[] shape)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in shape) sum += p;
            return sum / shape.Length;
        }
    }
}
