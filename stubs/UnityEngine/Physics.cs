// Stand-in for the Unity engine's physics, plain: colliders are world-space bounds (rotation ignored); triggers,
// collisions, Raycast, RaycastAll and OverlapSphere test those bounds. The engine's physics step runs after the frame's
// destroys, so objects destroyed this frame take no part in trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds o) => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        protected virtual Vector3 Size => Vector3.one;
        public Bounds bounds
        {
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), Vector3.Scale(Size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)))); }
        }
        internal bool Live => Alive(this) && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        protected override Vector3 Size => Vector3.one * radius * 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        public int direction = 1;
        protected override Vector3 Size { get { Vector3 s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return s; } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live(int layerMask) =>
            Engine.objects.ToArray().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live);

        internal static void Step()
        {
            var dying = new HashSet<Object>(Engine.pendingDestroys.Where(d => d.at <= Time.time).Select(d => d.obj));
            Func<Collider, bool> gone = c => dying.Contains(c) || Dying(c.transform, dying);
            var all = Live(~0).Where(c => !gone(c)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].transform.root != all[j].transform.root && all[i].bounds.Intersects(all[j].bounds)
                        && (all[i].isTrigger || all[j].isTrigger || all[i].attachedRigidbody != null || all[j].attachedRigidbody != null))
                        now.Add((all[i], all[j]));
            foreach (var pair in now) Send(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToArray()) if (pair.Item1 && pair.Item2 && !gone(pair.Item1) && !gone(pair.Item2)) Send(pair, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Dying(Transform t, HashSet<Object> dying) => t != null && (dying.Contains(t.gameObject) || Dying(t.parent, dying));

        static void Send((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            // Collision pairs get only OnCollisionEnter here, whereas Unity also sends
            // OnCollisionStay and OnCollisionExit.
            if (!trigger && phase != "Enter") return;
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (phase != "Exit" && !(self.Live && other.Live)) return;
            object arg = trigger ? (object)other : new Collision { collider = other };
            foreach (var b in self.gameObject.GetComponents<MonoBehaviour>())
                if (b.isActiveAndEnabled) b.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Live(layerMask))
            {
                Bounds b = c.bounds;
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    if (Math.Abs(direction[axis]) < 1e-8f) { miss = origin[axis] < b.min[axis] || origin[axis] > b.max[axis]; continue; }
                    float t1 = (b.min[axis] - origin[axis]) / direction[axis], t2 = (b.max[axis] - origin[axis]) / direction[axis];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    near = Math.Max(near, t1);
                    far = Math.Min(far, t2);
                    miss = near > far;
                }
                // A ray that starts inside a collider's bounds hits it at distance 0 here. Unity's
                // raycasts do not detect colliders they start inside.
                if (!miss) hits.Add(new RaycastHit { collider = c, distance = near, point = origin + direction * near });
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            return Live(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, position));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored: this returns the first enabled collider whose rect contains
        /// the origin. Unity casts a ray along the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                Vector2 p = c.transform.position, s = Vector2.Scale(c.size, c.transform.lossyScale);
                if (c.enabled && new Rect(p.x + c.offset.x - s.x / 2, p.y + c.offset.y - s.y / 2, s.x, s.y).Contains(origin)) return new RaycastHit2D { collider = c };
            }
            return default(RaycastHit2D);
        }
    }
}
