// Stand-in for the Unity engine's player loop, Time, Input (with the default "Horizontal"/"Vertical" axes on the arrows and WASD) and PlayerPrefs. Engine holds the host's own calls:
// step a frame, press and release keys, set axes, register scene builders, reset for a test, name the prefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static bool inFrame;
        public static readonly List<Action> frameHooks = new List<Action>();
        public static readonly List<Action> resetHooks = new List<Action>();
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quitRequested;
        public static string currentScene = "";

        public static string prefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.path = value; PlayerPrefs.Load(); } }

        internal static void LogException(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        public static void Step(float deltaTime)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours()) if (!b.started && b.awake && b.isActiveAndEnabled && Object.Alive(b)) { b.started = true; b.SendMessage("Start"); }
            Message("Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && Object.Alive(c.owner) && c.Ready) c.Advance();
            Message("LateUpdate");
            // Physics advances once per Step, after LateUpdate and with no FixedUpdate message.
            // Unity instead simulates in fixed time steps before Update, zero or more times a
            // frame.
            Physics.Step();
            foreach (var hook in frameHooks.ToArray()) hook();
            foreach (var c in coroutines.ToArray()) if (!c.done && Object.Alive(c.owner) && c.endOfFrame) c.Advance();
            coroutines.RemoveAll(c => c.done || !Object.Alive(c.owner));
            foreach (var d in pendingDestroys.ToArray())
                if (d.at <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.obj); }
            Input.down.Clear();
            Input.up.Clear();
            inFrame = false;
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.enabled);

        static void Message(string name)
        {
            foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled && Object.Alive(b)) b.SendMessage(name);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) go.Deactivate();
                Retire(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awake && b.isActiveAndEnabled) b.SendMessage("OnDisable");
                if (c.awake) c.SendMessage("OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Retire(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c.awake) c.SendMessage("OnDestroy");
            foreach (var child in go.transform.children.ToArray()) Retire(child.gameObject);
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            go.activeSelfValue = true;
            return go;
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void LoadScene(string name)
        {
            if (inFrame) { pendingScene = name; return; }
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var builder)) { Debug.LogError($"Scene '{name}' couldn't be loaded: no builder is registered"); return; }
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
            currentScene = name;
            builder();
        }

        public static void Press(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
        public static void Release(KeyCode key) { if (Input.held.Remove(key)) Input.up.Add(key); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) { foreach (var c in go.components) c.destroyed = true; go.destroyed = true; }
            objects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            scenes.Clear();
            errors.Clear();
            pendingScene = null;
            currentScene = "";
            quitRequested = false;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear();
            Input.mousePosition = Vector3.zero;
            Physics.contacts.Clear();
            PlayerPrefs.path = null;
            PlayerPrefs.values.Clear();
            foreach (var hook in resetHooks.ToArray()) hook();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Keyboard axes jump straight to -1, 0 or 1 here, as with Unity's GetAxisRaw, whereas
        /// Unity's GetAxis eases toward them by the axis's sensitivity and gravity. An axis name
        /// that is neither set nor Horizontal or Vertical gives 0 here, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v
            : name == "Horizontal" ? Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A)
            : name == "Vertical" ? Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S) : 0;
        static float Keys(KeyCode key, KeyCode alt) => GetKey(key) || GetKey(alt) ? 1 : 0;
    }

    public static class PlayerPrefs
    {
        internal static string path;
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load()
        {
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))) values[pair.Key] = pair.Value;
        }
        public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(values)); }
        /// <summary>
        /// When a path is named, each Set and each DeleteKey rewrites the whole file at once,
        /// unlike Unity, which writes prefs to disk on Save or on quit. With no path the values
        /// live only in memory.
        /// </summary>
        static void Set(string key, string kind, string value) { values[key] = kind + value; Save(); }
        static string Get(string key, string kind) => values.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(1) : null;

        public static void SetInt(string key, int value) => Set(key, "i", value.ToString());
        public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, "f") is string v ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
    }

    /// <summary>
    /// Holds only part of Unity's KeyCode members, with the same numbers as Unity for those it has.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
