// Stand-in for the Unity engine: GameObject, its components, activity and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_prefab;
        internal bool m_keepOnLoad;
        readonly Transform m_transform;

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            Host.s_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // A prefab is an asset, not in the scene: as in Unity, it is never active in the hierarchy.
        internal bool activeInHierarchy
        {
            get { return !m_prefab && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        // Unity 4's old property: reads whether the object is active in the hierarchy, sets only
        // this object.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(new[] { this }, value); }
        }

        public void SetActiveRecursively(bool state)
        {
            SetActive(Subtree().ToList(), state);
        }

        // Behaviours that stop being active get OnDisable; ones that become active are woken.
        void SetActive(IList<GameObject> objects, bool state)
        {
            List<MonoBehaviour> wasRunning = Subtree().SelectMany(g => g.Scripts()).Where(s => s.IsActiveAndEnabled).ToList();
            foreach (GameObject go in objects) go.m_activeSelf = state;
            foreach (MonoBehaviour s in wasRunning)
                if (!s.IsActiveAndEnabled) Host.Send(s, "OnDisable");
            foreach (GameObject go in Subtree()) go.AwakeScripts();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            AwakeScripts();
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            var script = c as MonoBehaviour;
            if (script != null) Host.s_scripts.Add(script);
        }

        // Awake runs once, when a script first sits on an active object in the scene.
        internal void AwakeScripts()
        {
            if (m_prefab || m_destroyed || !activeInHierarchy) return;
            foreach (MonoBehaviour s in Scripts().ToList())
            {
                if (s.m_awoken) continue;
                s.m_awoken = true;
                Host.Send(s, "Awake");
            }
        }

        internal IEnumerable<MonoBehaviour> Scripts() { return m_components.OfType<MonoBehaviour>(); }

        // This object and its descendants, or only the active ones.
        internal IEnumerable<GameObject> Subtree(bool activeOnly = false)
        {
            yield return this;
            foreach (Transform child in m_transform.m_children.ToList())
                if (!activeOnly || child.gameObject.m_activeSelf)
                    foreach (GameObject go in child.gameObject.Subtree(activeOnly))
                        yield return go;
        }

        internal Component GetComponent(Type type) { return m_components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Subtree(true).SelectMany(go => go.m_components.OfType<T>()).ToArray();
        }

        // Calls the named method, whatever its access, on every script of this object; a method
        // with one parameter gets the value.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour s in Scripts().ToList()) Host.Send(s, methodName, value);
        }

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            foreach (GameObject go in Subtree(true).ToList()) go.SendMessage(methodName, parameter);
        }
    }
}
