// Stand-in for the Unity engine: Object, with Unity's "fake null" (a destroyed object compares
// equal to null), deferred Destroy, Instantiate that copies a hierarchy, and the attributes the
// scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;

        [NonSerialized] internal int m_id = ++s_nextId;
        [NonSerialized] internal bool m_destroyed;
        string m_name = string.Empty;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_destroyed;
            bool bNull = (object)b == null || b.m_destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        // As Unity: the same object equals itself even once destroyed (so a List can still remove
        // it); against null, a destroyed object counts as null.
        public override bool Equals(object other)
        {
            if (other == null) return m_destroyed;
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return m_id; }

        // A memberwise copy (an engine component's clone) gets an id of its own.
        internal void Renumber() { m_id = ++s_nextId; }

        /// <summary>
        /// Gives the name alone, whereas Unity's ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        // Takes effect at the end of the frame, or once t seconds of game time have passed; the
        // earliest request for an object stands.
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            double due = Time.s_time + t;
            double earlier;
            if (!Host.s_pendingDestroys.TryGetValue(obj, out earlier) || due < earlier)
                Host.s_pendingDestroys[obj] = due;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindSceneObjectsOfType(type).FirstOrDefault();
        }

        /// <summary>
        /// Only components on active objects are searched, so asking for GameObject or another type
        /// that is not a component gives an empty array here (and null from FindObjectOfType),
        /// unlike Unity, which can find those too.
        /// </summary>
        public static Object[] FindSceneObjectsOfType(Type type)
        {
            return Host.LiveObjects()
                .Where(go => go.activeInHierarchy)
                .SelectMany(go => go.m_components)
                .Where(type.IsInstanceOfType)
                .ToArray();
        }

        public static Object Instantiate(Object original)
        {
            Transform t = Source(original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        // Copies the GameObject (or the component's GameObject) with its children and components.
        // As in Unity, a script's public (and [SerializeField]) fields are copied, references into
        // the copied hierarchy point at the copies, and delegates and private state are not.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = Source(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.m_localPosition = position;
            copy.transform.m_localRotation = rotation;
            copy.transform.m_localScale = source.transform.localScale;
            foreach (var pair in map)
            {
                var script = pair.Key as MonoBehaviour;
                if (script != null) CopySerializedFields(script, (MonoBehaviour)pair.Value, map);
            }
            foreach (GameObject go in copy.Subtree())
                go.AwakeScripts();
            return map[original];
        }

        static GameObject Source(Object original)
        {
            return original as GameObject ?? ((Component)original).gameObject;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                Component clone = c is MonoBehaviour
                    ? (Component)Activator.CreateInstance(c.GetType(), true)
                    : c.CloneComponent();
                if (c is Behaviour) ((Behaviour)clone).m_enabled = ((Behaviour)c).m_enabled;
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_localPosition = child.m_localPosition;
                childCopy.transform.m_localRotation = child.m_localRotation;
                childCopy.transform.m_localScale = child.m_localScale;
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        static void CopySerializedFields(MonoBehaviour source, MonoBehaviour target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false);
                    object value;
                    if (serialized && TryCopyValue(f.FieldType, f.GetValue(source), map, out value))
                        f.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// A field whose type is a class other than an engine Object, string, array or List gives
        /// false, and the new instance keeps what its constructor set. This holds even for a class
        /// marked Serializable, which Unity copies by value.
        /// </summary>
        static bool TryCopyValue(Type type, object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || type.IsValueType || type == typeof(string)) return true;
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped)) copy = mapped;
                return true;
            }
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element == null) return false;
            var source = (IList)value;
            IList list = type.IsArray ? (IList)Array.CreateInstance(element, source.Count) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < source.Count; i++)
            {
                object item;
                TryCopyValue(element, source[i], map, out item);
                if (type.IsArray) list[i] = item; else list.Add(item);
            }
            copy = list;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// Only the one-type constructor is given here; Unity's RequireComponent also takes two or
    /// three types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
