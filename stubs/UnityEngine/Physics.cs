// Stand-in for the Unity engine's physics, kept plain: box colliders are axis-aligned boxes in
// world space, raycasts find the nearest one, overlapping boxes collide, rigidbodies move by their
// velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        // Rotation is ignored.
        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 s = Vector3.Scale(scale, size);
                return new Bounds(transform.position + Vector3.Scale(scale, center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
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

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_layers, layerName); }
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
                if (Enter(ray, c.WorldBounds, distance, out t) && t < best)
                {
                    best = t;
                    hitInfo.collider = c;
                    hitInfo.distance = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Enter(Ray ray, Bounds b, float distance, out float t)
        {
            float near = float.MinValue, far = float.MaxValue;
            Vector3 min = b.min, max = b.max;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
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
        // ancestor), collide: each side's object and its ancestors get OnCollisionEnter.
        internal static void Collide()
        {
            List<Collider> colliders = LiveColliders();
            Bounds[] bounds = colliders.Select(c => c.WorldBounds).ToArray();
            var touching = new HashSet<long>();
            var events = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!Overlap(bounds[i], bounds[j]) || !(HasBody(a) || HasBody(b))) continue;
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

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
        }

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
