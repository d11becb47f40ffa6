// Stand-in for the Unity engine: a plain 2D physics. Bodies fall and move by their velocity, are
// pushed out of solid colliders that have no body, and overlapping colliders get trigger and
// collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        Vector2? moveTarget;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 target) => moveTarget = target;
        /// <summary>
        /// There is no mass: the velocity changes by force times the frame time, which matches
        /// Unity only for a body with its default mass of 1.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;

        internal void Move(float dt)
        {
            if (moveTarget.HasValue)
            {
                position = moveTarget.Value;
                moveTarget = null;
            }
            else
            {
                velocity.y += Physics2D.gravity.y * gravityScale * dt;
                position += velocity * dt;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        protected abstract Vector2 Size { get; }

        /// <summary>
        /// Only the object's own localScale is used and the offset is not scaled, whereas Unity
        /// uses the combined scale of all parents and scales the offset too.
        /// </summary>
        public Bounds bounds => enabled && gameObject.activeInHierarchy
            ? new Bounds(transform.position + (Vector3)offset, new Vector3(Size.x * Math.Abs(transform.localScale.x), Size.y * Math.Abs(transform.localScale.y)))
            : default;

        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The box is scaled on x and y separately, so a stretched circle becomes an oblong, where
        /// Unity scales the radius by the larger axis; overlap tests and raycasts treat the circle
        /// as this box.
        /// </summary>
        protected override Vector2 Size => new Vector2(radius * 2, radius * 2);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => contacts.Clear();

        static bool Live(Collider2D c) => c && c.enabled && c.gameObject.activeInHierarchy;

        internal static void Step()
        {
            float dt = Time.deltaTime;
            if (dt <= 0)
            {
                return;
            }
            var colliders = Engine.components.OfType<Collider2D>().Where(Live).ToList();
            var bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var statics = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
            foreach (Rigidbody2D body in Engine.components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList())
            {
                body.Move(dt);
                foreach (Collider2D own in body.GetComponents<Collider2D>().Where(c => Live(c) && !c.isTrigger))
                {
                    foreach (Collider2D solid in statics)
                    {
                        // Bodies are separated only from bodyless solids, never from each other;
                        // Unity also resolves contacts between two bodies.
                        PushOut(body, own.bounds, solid.bounds);
                    }
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    if ((ra == null && rb == null) || ra == rb || !Live(a) || !Live(b))
                    {
                        continue;
                    }
                    Bounds ba = a.bounds, bb = b.bounds;
                    float slack = a.isTrigger || b.isTrigger ? 0 : 0.01f;
                    if (Math.Abs(ba.center.x - bb.center.x) > ba.extents.x + bb.extents.x + slack
                        || Math.Abs(ba.center.y - bb.center.y) > ba.extents.y + bb.extents.y + slack)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Solid contacts get only an enter message; OnCollisionStay2D and
                    // OnCollisionExit2D, which Unity sends, are never sent.
                    string message = !contacts.Contains((a, b)) ? (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D") : (trigger ? "OnTriggerStay2D" : null);
                    if (message != null)
                    {
                        Tell(a, b, message);
                        Tell(b, a, message);
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
            {
                Tell(a, b, "OnTriggerExit2D");
                Tell(b, a, "OnTriggerExit2D");
            }
            contacts = now;
        }

        static void Tell(Collider2D self, Collider2D other, string message)
        {
            if (!self || !self.gameObject.activeInHierarchy || (message.EndsWith("Enter2D") && (!Live(self) || !Live(other))))
            {
                return;
            }
            object argument = message == "OnCollisionEnter2D" ? new Collision2D { collider = other } : (object)other;
            foreach (MonoBehaviour script in self.GetComponents<MonoBehaviour>())
            {
                Engine.Send(script, message, argument);
            }
        }

        static void PushOut(Rigidbody2D body, Bounds own, Bounds solid)
        {
            float dx = own.extents.x + solid.extents.x - Math.Abs(own.center.x - solid.center.x);
            float dy = own.extents.y + solid.extents.y - Math.Abs(own.center.y - solid.center.y);
            if (dx <= 0 || dy <= 0)
            {
                return;
            }
            if (dy <= dx)
            {
                float sign = own.center.y >= solid.center.y ? 1 : -1;
                body.position += new Vector2(0, dy * sign);
                if (body.velocity.y * sign < 0)
                {
                    body.velocity.y = 0;
                }
            }
            else
            {
                float sign = own.center.x >= solid.center.x ? 1 : -1;
                body.position += new Vector2(dx * sign, 0);
                if (body.velocity.x * sign < 0)
                {
                    body.velocity.x = 0;
                }
            }
        }

        /// <summary>The nearest collider on the ray; a ray that starts inside a box hits at its origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.MaxValue };
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Engine.components.OfType<Collider2D>().Where(c => Live(c) && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = c.bounds;
                float near = 0, far = distance;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                    if (Math.Abs(v) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best.distance)
                {
                    best = new RaycastHit2D { collider = c, point = origin + d * near, distance = near };
                }
            }
            return best.collider == null ? default : best;
        }
    }
}
