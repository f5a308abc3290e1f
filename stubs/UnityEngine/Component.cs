// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject { get { return Alive().m_gameObject; } }
        public Transform transform { get { return Alive().m_gameObject.transform; } }

        // As Unity, a destroyed component's object can no longer be reached.
        Component Alive()
        {
            // Unity throws MissingReferenceException when a destroyed component is reached; this
            // stub throws InvalidOperationException instead, so a catch written for Unity's
            // exception type will not catch it here.
            if (m_destroyed) throw new InvalidOperationException("The " + GetType().Name + " has been destroyed but is still being accessed.");
            return this;
        }

        /// <summary>
        /// These members go straight to m_gameObject without Alive(), so on a destroyed component
        /// they still reach its old GameObject. In Unity, the same calls on a destroyed component
        /// throw.
        /// </summary>
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public Collider collider { get { return m_gameObject.collider; } }
        public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
        public AudioSource audio { get { return m_gameObject.audio; } }

        public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
        public void BroadcastMessage(string methodName, object parameter = null) { m_gameObject.BroadcastMessage(methodName, parameter); }

        // How Instantiate copies an engine component; scripts copy their serialized fields instead.
        internal virtual Component CloneComponent()
        {
            var copy = (Component)MemberwiseClone();
            copy.Renumber();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            // Setting enabled to true sends no OnEnable, and no shown code sends OnEnable at any
            // point. Unity calls OnEnable when a behaviour on an active object becomes enabled.
            set
            {
                var script = this as MonoBehaviour;
                bool wasRunning = script != null && script.IsActiveAndEnabled;
                m_enabled = value;
                if (wasRunning && !value) Host.Send(script, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;

        internal bool IsActiveAndEnabled
        {
            get { return !m_destroyed && m_awoken && m_enabled && !m_gameObject.m_prefab && m_gameObject.activeInHierarchy; }
        }

        // Runs the routine at once up to its first yield, then each frame as its waits allow.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            c.Step();
            if (!c.m_done) Host.s_coroutines.Add(c);
            return c;
        }

        public static void print(object message)
        {
            // Unity's print writes to the console log through Debug.Log. This stub only adds the
            // text to Host.Printed for a host to read.
            Host.Printed.Add(message == null ? "Null" : message.ToString());
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        readonly IEnumerator m_routine;
        object m_wait;
        double m_resumeAt;
        int m_steppedFrame;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_routine = routine; }

        internal void Step()
        {
            m_steppedFrame = Time.frameCount;
            try
            {
                m_done = !m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.Errors.Add(e);
                m_done = true;
            }
            if (m_done) return;
            m_wait = m_routine.Current;
            var seconds = m_wait as WaitForSeconds;
            if (seconds != null) m_resumeAt = Time.s_time + seconds.m_seconds;
        }

        // After the updates a routine resumes when its wait is over (never in the frame it last
        // ran); at the end of the frame only the ones waiting for it do.
        internal bool Ready(bool endOfFrame)
        {
            if (m_wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || m_steppedFrame == Time.frameCount) return false;
            if (m_wait is WaitForSeconds) return Time.s_time >= m_resumeAt;
            if (m_wait is AsyncOperation) return ((AsyncOperation)m_wait).isDone;
            if (m_wait is WWW) return ((WWW)m_wait).isDone;
            if (m_wait is Coroutine) return ((Coroutine)m_wait).m_done;
            return true;
        }
    }
}
