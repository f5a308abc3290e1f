// Stand-in for the Unity engine's platform side: time, input, PlayerPrefs (in memory),
// Application (level loads, URLs and Quit are recorded for the host), WWW over real HTTP and
// SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_realTime;
        internal static float s_deltaTime;
        internal static bool s_inFixedStep;

        // The frame's step times timeScale; inside FixedUpdate, the fixed step.
        public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)s_time; } }
        public static float realtimeSinceStartup { get { return (float)s_realTime; } }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
    }

    public static class Input
    {
        internal static Vector3 s_mouse, s_nextMouse;
        internal static bool s_button, s_wasButton, s_nextButton;
        internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_nextKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return s_mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_button; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_button && !s_wasButton; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_button && s_wasButton; }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }

        // What the host set takes effect at the start of a frame, so edges last that one frame.
        internal static void BeginFrame()
        {
            s_wasButton = s_button;
            s_button = s_nextButton;
            s_mouse = s_nextMouse;
            s_keys = s_nextKeys;
            s_nextKeys = new HashSet<KeyCode>();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static string GetString(string key) { object v; return s_values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static void DeleteKey(string key) { s_values.Remove(key); }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly int m_frame = Time.frameCount;

        // Done on the next frame.
        public bool isDone { get { return Time.frameCount > m_frame; } }
    }

    // Scenes are not written, so a load brings no objects: the level names are recorded, and a
    // LoadLevel clears the scene at the end of the frame.
    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; }

        public static void LoadLevel(string name) { Host.Levels.Add(name); Host.s_levelToLoad = name; }
        public static void LoadLevelAdditive(string name) { Host.Levels.Add(name); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { Host.Levels.Add(name); return new AsyncOperation(); }
        public static void OpenURL(string url) { Host.Urls.Add(url); }
        public static void Quit() { Host.QuitCalled = true; }
    }

    // Fetches its URL over HTTP, with a short timeout.
    public class WWW
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
        readonly Task<string> m_request;

        public WWW(string url) { m_request = s_client.GetStringAsync(url); }

        public bool isDone { get { return m_request.IsCompleted; } }

        public string error
        {
            get
            {
                if (!isDone || m_request.Status == TaskStatus.RanToCompletion) return null;
                return m_request.Exception == null ? "timed out" : m_request.Exception.GetBaseException().Message;
            }
        }

        public string text { get { return isDone && error == null ? m_request.Result : string.Empty; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }

        public static string deviceName { get { return Environment.MachineName; } }
    }
}
