// Stand-in for the Unity engine's physics, kept plain: box colliders are boxes in world space,
// turned as their transforms turn them; raycasts find the nearest one, overlapping boxes collide
// unless the project's layer collision settings part their layers, rigidbodies move by their
// velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Box WorldBox { get { return new Box(transform.position, Vector3.zero, Quaternion.identity); } }
    }

    // A box in world space: its centre, its own axes as its rotation turns them, and its half size
    // along each.
    internal struct Box
    {
        internal Vector3 center, half;
        internal Vector3[] axes;

        internal Box(Vector3 center, Vector3 half, Quaternion rotation)
        {
            this.center = center;
            this.half = half;
            axes = new[] { rotation * new Vector3(1f, 0f, 0f), rotation * new Vector3(0f, 1f, 0f), rotation * new Vector3(0f, 0f, 1f) };
        }

        // Half the box's extent along the axis, in the axis's own units.
        internal float Radius(Vector3 axis)
        {
            return half.x * Math.Abs(Physics.Dot(axes[0], axis)) + half.y * Math.Abs(Physics.Dot(axes[1], axis)) + half.z * Math.Abs(Physics.Dot(axes[2], axis));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        internal override Box WorldBox
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Quaternion rotation = transform.rotation;
                Vector3 s = Vector3.Scale(scale, size) / 2f;
                return new Box(transform.position + rotation * Vector3.Scale(scale, center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), rotation);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public Vector3 angularVelocity = Vector3.zero;
        public bool isKinematic;
        public bool useGravity = true;

        public void WakeUp() { }
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class LayerMask
    {
        static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Meteor", "Building", "Rocket" };

        // The project's layer collision settings: a rocket does not collide with a rocket, nor a
        // meteor with a meteor.
        static readonly string[] s_notWithItself = { "Rocket", "Meteor" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_layers, layerName); }

        internal static bool Collides(int a, int b)
        {
            return a != b || Array.TrueForAll(s_notWithItself, name => NameToLayer(name) != a);
        }
    }

    public static class Physics
    {
        internal static readonly Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<long> s_touching = new HashSet<long>();

        public static float sleepVelocity = 0.14f;
        public static float sleepAngularVelocity = 0.14f;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo, distance, ~(1 << 2));
        }

        // The nearest enabled collider of an active object on the masked layers that the ray
        // enters within the distance; one that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (Enter(ray, c.WorldBox, distance, out t) && t < best)
                {
                    best = t;
                    hitInfo.collider = c;
                    hitInfo.distance = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return hitInfo.collider != null;
        }

        // The ray is taken into the box's own axes, where the box is upright about the origin.
        static bool Enter(Ray ray, Box b, float distance, out float t)
        {
            float near = float.MinValue, far = float.MaxValue;
            Vector3 offset = ray.origin - b.center;
            float[] o = new float[3], d = new float[3];
            for (int i = 0; i < 3; i++)
            {
                o[i] = Dot(offset, b.axes[i]);
                d[i] = Dot(ray.direction, b.axes[i]);
            }
            float[] hi = { b.half.x, b.half.y, b.half.z }, lo = { -b.half.x, -b.half.y, -b.half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    t = 0f;
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far && near >= 0f && near <= distance;
        }

        static List<Collider> LiveColliders()
        {
            return Host.LiveObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.m_components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        internal static void MoveBodies(float dt)
        {
            foreach (Rigidbody body in Host.LiveObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.m_components.OfType<Rigidbody>()).ToList())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += s_gravity * dt;
                body.transform.position += body.velocity * dt;
            }
        }

        // Two boxes that start to overlap, with a rigidbody on either side (on the object or an
        // ancestor), collide when their layers do: each side's object and its ancestors get
        // OnCollisionEnter.
        internal static void Collide()
        {
            List<Collider> colliders = LiveColliders();
            Box[] boxes = colliders.Select(c => c.WorldBox).ToArray();
            var touching = new HashSet<long>();
            var events = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!LayerMask.Collides(a.gameObject.layer, b.gameObject.layer) || !Overlap(boxes[i], boxes[j]) || !(HasBody(a) || HasBody(b))) continue;
                    long key = ((long)Math.Min(a.m_id, b.m_id) << 32) | (uint)Math.Max(a.m_id, b.m_id);
                    touching.Add(key);
                    if (!s_touching.Contains(key)) events.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            s_touching = touching;
            foreach (var e in events)
            {
                Deliver(e.Key, e.Value);
                Deliver(e.Value, e.Key);
            }
        }

        internal static void Reset() { s_touching.Clear(); sleepVelocity = sleepAngularVelocity = 0.14f; }

        static bool HasBody(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        // Separating axes: the boxes overlap unless, along one of their faces' normals or a cross
        // product of their edges, their extents do not meet.
        static bool Overlap(Box a, Box b)
        {
            var candidates = a.axes.Concat(b.axes).ToList();
            foreach (Vector3 u in a.axes)
                foreach (Vector3 v in b.axes)
                    candidates.Add(new Vector3(u.y * v.z - u.z * v.y, u.z * v.x - u.x * v.z, u.x * v.y - u.y * v.x));
            Vector3 between = b.center - a.center;
            foreach (Vector3 axis in candidates)
                if (axis.sqrMagnitude > 1e-8f && Math.Abs(Dot(between, axis)) >= a.Radius(axis) + b.Radius(axis)) return false;
            return true;
        }

        internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        static void Deliver(Collider self, Collider other)
        {
            var collision = new Collision
            {
                collider = other,
                contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } }
            };
            for (Transform t = self.transform; t != null; t = t.parent)
                foreach (MonoBehaviour s in t.gameObject.Scripts().ToList())
                    Host.Send(s, "OnCollisionEnter", collision);
        }
    }
}
