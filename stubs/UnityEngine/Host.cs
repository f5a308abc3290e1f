// Stand-in for the Unity engine: the host's part, which is not Unity's API. It plays Unity's
// player loop for the example and the tests: frames (a behaviour starts once its object is active
// and it is enabled), prefabs, the mouse and keys, what Application recorded, and a reset of the
// world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly Dictionary<Object, double> s_pendingDestroys = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);
        internal static string s_levelToLoad;
        static double s_fixedTime;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Every level the game asked for, additive ones too, in order.</summary>
        public static readonly List<string> Levels = new List<string>();
        public static readonly List<string> Urls = new List<string>();
        /// <summary>What the scripts printed.</summary>
        public static readonly List<string> Printed = new List<string>();
        /// <summary>Exceptions thrown by scripts; as in Unity, the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitCalled;

        internal static IEnumerable<GameObject> LiveObjects() { return s_objects.Where(go => !go.m_prefab && !go.m_destroyed); }

        /// <summary>A GameObject kept out of the running scene: none of its behaviours run, and
        /// objects put under it join it. Its Instantiate copies are live.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { m_prefab = true };
        }

        /// <summary>Sets the mouse for the next frame.</summary>
        public static void SetMouse(Vector3 screenPosition, bool pressed)
        {
            Input.s_nextMouse = screenPosition;
            Input.s_nextButton = pressed;
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.s_nextKeys.Add(key); }

        /// <summary>Presses the mouse button at a screen point for one frame, then releases it for one.</summary>
        public static void Click(Vector3 screenPosition)
        {
            SetMouse(screenPosition, true);
            Frame();
            SetMouse(screenPosition, false);
            Frame();
        }

        /// <summary>Runs frames for a span of real time.</summary>
        public static void Run(float seconds, float frameSeconds = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-6f; t += frameSeconds) Frame(frameSeconds);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            Input.BeginFrame();
            Time.frameCount++;
            Time.s_realTime += seconds;
            Time.s_deltaTime = seconds * Time.timeScale;
            Time.s_time += Time.s_deltaTime;
            RunStarts();
            while (s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-9)
            {
                s_fixedTime += Time.fixedDeltaTime;
                Time.s_inFixedStep = true;
                RunStarts();
                CallAll("FixedUpdate", s => s.m_started);
                Physics.MoveBodies(Time.fixedDeltaTime);
                Time.s_inFixedStep = false;
            }
            CallAll("Update", s => s.m_started);
            RunCoroutines(false);
            Physics.Collide();
            RunCoroutines(true);
            EndFrame();
        }

        static void RunStarts()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = s_scripts.Where(s => !s.m_started && s.IsActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour s in waiting)
                {
                    if (s.m_started || !s.IsActiveAndEnabled) continue;
                    s.m_started = true;
                    var routine = Send(s, "Start") as System.Collections.IEnumerator;
                    if (routine != null) s.StartCoroutine(routine);
                }
            }
        }

        static void CallAll(string message, Func<MonoBehaviour, bool> when)
        {
            foreach (MonoBehaviour s in s_scripts.ToList())
                if (s.IsActiveAndEnabled && when(s)) Send(s, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToList())
            {
                MonoBehaviour owner = c.m_owner;
                if (owner.m_destroyed || !owner.gameObject.activeInHierarchy) c.m_done = true;
                else if (c.Ready(endOfFrame)) c.Step();
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        static void EndFrame()
        {
            List<Object> due;
            while ((due = s_pendingDestroys.Where(p => p.Value <= Time.s_time + 1e-9).Select(p => p.Key).ToList()).Count > 0)
            {
                foreach (Object o in due)
                {
                    s_pendingDestroys.Remove(o);
                    DestroyNow(o);
                }
            }
            if (s_levelToLoad != null)
            {
                s_levelToLoad = null;
                foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null && !g.m_keepOnLoad).ToList())
                    DestroyNow(go);
            }
        }

        // A GameObject goes with its children and components; each script gets OnDisable (if it
        // was running) and OnDestroy before it is gone. Prefabs are assets and are not destroyed.
        static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            var go = o as GameObject;
            var component = o as Component;
            if (go != null)
            {
                if (go.m_prefab) return;
                List<GameObject> tree = go.Subtree().ToList();
                foreach (MonoBehaviour s in tree.SelectMany(g => g.Scripts()).ToList())
                    Farewell(s);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components) c.m_destroyed = true;
                    g.m_destroyed = true;
                }
                go.transform.SetParentRaw(null);
                s_objects.RemoveAll(g => g.m_destroyed);
                s_scripts.RemoveAll(s => s.m_destroyed);
            }
            else if (component != null)
            {
                if (component is Transform || component.gameObject.m_prefab) return;
                var script = component as MonoBehaviour;
                if (script != null) Farewell(script);
                component.gameObject.m_components.Remove(component);
                component.m_destroyed = true;
                s_scripts.RemoveAll(s => s.m_destroyed);
            }
            else o.m_destroyed = true;
        }

        static void Farewell(MonoBehaviour s)
        {
            if (s.IsActiveAndEnabled) Send(s, "OnDisable");
            if (s.m_awoken) Send(s, "OnDestroy");
        }

        /// <summary>Destroys every object (scripts get OnDestroy) and clears PlayerPrefs, time,
        /// input, what was recorded, and seeds Random.</summary>
        public static void Reset(int seed = 1)
        {
            foreach (GameObject go in s_objects.Where(g => g.transform.parent == null).ToList())
            {
                go.m_prefab = false;
                DestroyNow(go);
            }
            s_objects.Clear();
            s_scripts.Clear();
            s_coroutines.Clear();
            s_pendingDestroys.Clear();
            s_levelToLoad = null;
            s_fixedTime = 0;
            Physics.Reset();
            PlayerPrefs.s_values.Clear();
            Time.s_time = Time.s_realTime = 0;
            Time.s_deltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Input.s_mouse = Input.s_nextMouse = Vector3.zero;
            Input.s_button = Input.s_wasButton = Input.s_nextButton = false;
            Input.s_keys.Clear();
            Input.s_nextKeys.Clear();
            Levels.Clear();
            Urls.Clear();
            Printed.Clear();
            Errors.Clear();
            QuitCalled = false;
            Random.s_random = new System.Random(seed);
        }

        // Finds the named method, whatever its access, on the script's class or its bases, and
        // calls it with the value when it takes one. An exception is recorded, not thrown.
        internal static object Send(MonoBehaviour script, string name, object value = null)
        {
            MethodInfo method = FindMethod(script.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo method;
            if (s_methods.TryGetValue(key, out method)) return method;
            for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return s_methods[key] = method;
        }
    }
}
