// Stands in for the Unity engine: the scene and its frame loop, time, input, the application,
// the screen, player prefs and the log. A host builds a scene, sets input and runs frames; what the
// game prints, opens, writes or asks to load is kept in Engine.Log for the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        internal static bool loading;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Lines the game logged, opened, wrote to prefs or asked to load, and exceptions.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by the scripts; the engine logs them and goes on.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>The scene that Application.LoadLevel asked for, for the host to load after the frame.</summary>
        public static int? RequestedLevel;

        internal class Call
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly float time;
            public Call(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
        }

        /// <summary>Everything back to a fresh start: no scene, no prefs, no log, time at zero.</summary>
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); invokes.Clear(); destroyQueue.Clear();
            Log.Clear(); Errors.Clear();
            RequestedLevel = null;
            PlayerPrefs.DeleteAll();
            Time.time = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Application.platform = RuntimePlatform.Android;
            Input.EndFrame();
        }

        /// <summary>Loads a scene: every object is gone, the build makes the new ones, then they wake.</summary>
        public static void LoadScene(int level, string levelName, Action build)
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) Remove(go);
            invokes.Clear(); destroyQueue.Clear();
            RequestedLevel = null;
            Application.loadedLevel = level;
            Application.loadedLevelName = levelName;
            Time.timeSinceLevelLoad = 0;
            loading = true;
            try { build(); } finally { loading = false; }
            Wake(null);
        }

        /// <summary>Calls Awake on the behaviours of the active objects in root's tree (all, when null) that have not woken.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy && (root == null || b.transform.root == root.transform.root))
                {
                    b.awoken = true;
                    Run(b, "Awake", null);
                }
        }

        /// <summary>One frame of dt seconds, scaled by Time.timeScale.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            bool more = true;
            while (more)
            {
                more = false;
                Wake(null);
                foreach (Behaviour b in behaviours.ToArray())
                    if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                    {
                        b.started = more = true;
                        Run(b, "Start", null);
                    }
            }
            if (Time.deltaTime > 0) Each("FixedUpdate");
            Each("Update");
            foreach (Call c in invokes.ToArray())
                if (c.time <= Time.time && invokes.Remove(c) && !c.target.destroyed) Run(c.target, c.method, null);
            Each("LateUpdate");
            GUI.Begin();
            Each("OnGUI");
            foreach (var d in destroyQueue.ToArray())
                if (d.Key <= Time.time && destroyQueue.Remove(d)) Remove(d.Value);
            foreach (Behaviour b in behaviours)
                if (b is GUITexture && b.isActiveAndEnabled) GUI.textures.Add((GUITexture)b);
            Input.EndFrame();
        }

        static void Each(string method)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Run(b, method, null);
        }

        /// <summary>Destroys a component alone, or an object with its children.</summary>
        internal static void Remove(Object obj)
        {
            var component = obj as Component;
            if (component != null)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is Behaviour) behaviours.Remove((Behaviour)component);
                return;
            }
            var go = (GameObject)obj;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is Behaviour) behaviours.Remove((Behaviour)c);
            }
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Run(Behaviour b, string method, object arg)
        {
            string key = b.GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                string line = "Exception in " + b.GetType().Name + "." + method + ": ";
                Errors.Add(line + e.InnerException);
                Log.Add(line + e.InnerException.Message);
            }
        }

        /// <summary>What the physics engine sends when two objects meet: OnTriggerEnter, OnTriggerStay,
        /// OnTriggerExit, OnCollisionEnter or OnCollisionStay, to the behaviours of both. Nothing is sent
        /// unless both are active and have an enabled collider.</summary>
        public static bool Send(string message, GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled) return false;
            bool trigger = message.StartsWith("OnTrigger");
            foreach (Component c in a.components.ToArray())
                if (c is Behaviour) Run((Behaviour)c, message, trigger ? cb : (object)new Collision { gameObject = b });
            foreach (Component c in b.components.ToArray())
                if (c is Behaviour) Run((Behaviour)c, message, trigger ? ca : (object)new Collision { gameObject = a });
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { B, C, F, I, J, K, L, N, P, Escape }

    /// <summary>Input that the host sets holds for the next frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouseUp;
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool anyKey { get { return keys.Count > 0 || touches.Length > 0; } }
        public static bool anyKeyDown { get { return keys.Count > 0 || Array.Exists(touches, t => t.phase == TouchPhase.Began); } }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        /// <summary>The left mouse button released at a screen point (y from the bottom).</summary>
        public static void Click(float x, float y) { mousePosition = new Vector3(x, y, 0); mouseUp = true; }

        internal static void EndFrame()
        {
            keys.Clear();
            axes.Clear();
            mouseUp = false;
            touches = new Touch[0];
        }
    }

    public enum RuntimePlatform { Android, WindowsEditor }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;

        public static void LoadLevel(int index)
        {
            Engine.RequestedLevel = index;
            Engine.Log.Add("LoadLevel " + index);
        }

        public static void OpenURL(string url) { Engine.Log.Add("OpenURL " + url); }

        /// <summary>Writes a blank PNG under the given name; nothing is rendered here.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGNgYGBgAAAABQABDQottAAAAABJRU5ErkJggg=="));
            Engine.Log.Add("CaptureScreenshot " + filename);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll() { prefs.Clear(); }

        static void Set(string key, object value)
        {
            prefs[key] = value;
            Engine.Log.Add("PlayerPrefs " + key + " = " + value);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.Add("Debug.Log " + message); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The asset registered under path, or a blank placeholder texture or clip.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
            if (typeof(Texture).IsAssignableFrom(systemTypeInstance)) return new Texture2D { name = path };
            return null;
        }

        /// <summary>Registers a prefab for Load; its objects leave the scene and stay an asset.</summary>
        public static void Add(string path, GameObject prefab)
        {
            assets[path] = prefab;
            Detach(prefab);
        }

        static void Detach(GameObject go)
        {
            Engine.objects.Remove(go);
            foreach (Component c in go.components) if (c is Behaviour) Engine.behaviours.Remove((Behaviour)c);
            foreach (Transform child in go.transform.children) Detach(child.gameObject);
        }
    }
}
