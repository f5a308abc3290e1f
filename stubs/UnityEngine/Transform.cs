// Stand-in for the Unity engine: Transform, with local and world position, rotation and scale,
// parents and children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get
            {
                if (m_parent == null) return m_localPosition;
                // Each level here scales and then rotates the local position, so under a
                // non-uniformly scaled ancestor with a rotated child the world position differs
                // from Unity, which applies the whole parent matrix and keeps the skew that this
                // stub drops.
                return m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_localPosition);
            }
            set
            {
                if (m_parent == null) { m_localPosition = value; return; }
                m_localPosition = InverseScale(Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), m_parent.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        // A zero scale maps everything to 0 rather than to infinity.
        static Vector3 InverseScale(Vector3 v, Vector3 scale)
        {
            return new Vector3(scale.x == 0f ? 0f : v.x / scale.x, scale.y == 0f ? 0f : v.y / scale.y, scale.z == 0f ? 0f : v.z / scale.z);
        }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                SetParentRaw(value);
                position = pos;
                rotation = rot;
                m_localScale = value == null ? scale : InverseScale(scale, value.lossyScale);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = value;
            if (value == null) return;
            value.m_children.Add(this);
            // An object put under a prefab is kept out of the scene with it.
            if (value.gameObject.m_prefab)
                foreach (GameObject go in gameObject.Subtree()) go.m_prefab = true;
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }

        public int childCount { get { return m_children.Count; } }
        public int GetChildCount() { return m_children.Count; }
        public Transform GetChild(int index) { return m_children[index]; }

        // A name, or a path of names separated by "/".
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.m_children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void Rotate(Vector3 eulerAngles) { m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles); }

        public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

        // Unity 4's old form: turns around a world axis through the object's own position.
        public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }
}
