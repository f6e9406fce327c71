// Stand-in for Unity's static services: Time, Input, Screen, Application, PlayerPrefs, Resources, Debug,
// Physics, Camera, GUI. Input reports what the start set for this frame; PlayerPrefs live in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float timeScale = 1f;
        public const float frameStep = 0.02f;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds scaled by timeScale here, unlike Unity, where
        /// deltaTime is the measured length of the last frame; smoothDeltaTime is that same fixed
        /// value.
        /// </summary>
        public static float deltaTime => frameStep * timeScale;
        public static float smoothDeltaTime => deltaTime;
        public static int frameCount => Engine.frameCount;
    }

    public enum KeyCode { None, Return = 13, Escape = 27, Space = 32, Y = 121 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; public Vector2 position, deltaPosition; }

    public static class Input
    {
        public static Vector3 mousePosition;
        static Vector3 lastMousePosition;
        public static bool mouseHeld, mouseDown, mouseUp;
        public static KeyCode keyDown;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// No touches are ever reported in this stub, unlike Unity on a touch device.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
        // "Mouse X"/"Mouse Y" are the mouse's movement since the last frame times Unity's default sensitivity 0.1,
        // counted while the button stays held (a drag): the start moves the mouse onto an object as it presses.
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v
            : !mouseHeld || mouseDown ? 0f
            : axis == "Mouse X" ? (mousePosition.x - lastMousePosition.x) * 0.1f
            : axis == "Mouse Y" ? (mousePosition.y - lastMousePosition.y) * 0.1f : 0f;
        internal static void EndFrame() { mouseDown = mouseUp = false; keyDown = KeyCode.None; axes.Clear(); lastMousePosition = mousePosition; }
        internal static void Clear() { mouseHeld = false; mousePosition = Vector3.zero; EndFrame(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is always 1024 by 768 in this stub, unlike Unity, which reports the real
        /// window size; Camera's screen mapping uses these numbers.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
        public static int sleepTimeout;
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer, WindowsEditor, WindowsWebPlayer, OSXWebPlayer }
    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        internal static string folder = ".";
        public static string persistentDataPath { get { string p = Path.Combine(folder, "persistent"); Directory.CreateDirectory(p); return p; } }
        /// <summary>
        /// Platform and language are fixed values here, LinuxPlayer and English, unlike Unity,
        /// which reports those of the machine running it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static void LoadLevel(int level) => Engine.levelToLoad = level;
        /// <summary>Ends the game, as Unity does: OnApplicationQuit is sent and PlayerPrefs are written; the start stops.</summary>
        public static void Quit()
        {
            if (Engine.quit) return;
            Engine.quit = true;
            Engine.SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string File => Path.Combine(Application.folder, "PlayerPrefs.txt");
        internal static void Load()
        {
            values.Clear();
            if (System.IO.File.Exists(File))
                foreach (var line in System.IO.File.ReadAllLines(File))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                }
        }
        public static void Save() => System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string d) => values.TryGetValue(key, out string v) ? v : d;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int d) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : d;
        public static void SetFloat(string key, float value) => values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float d) => values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : d;
    }

    public static class Resources
    {
        /// <summary>The prefabs the host registered, by path.</summary>
        public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static Object Load(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                // A path with no registered prefab gets a new empty GameObject named after its
                // last segment, kept for later loads, unlike Unity, where Resources.Load returns
                // null for a missing path.
                if (!prefabs.TryGetValue(path, out GameObject go)) prefabs[path] = go = new GameObject(name, false);
                return type == typeof(GameObject) || type == typeof(Object) ? go : (Object)go.GetComponent(type);
            }
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }

    public static class Debug
    {
        public static List<string> log = new List<string>();
        public static void Log(object message) { string s = message?.ToString() ?? "Null"; log.Add(s); Console.WriteLine(s); }
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception ex) => Log("Exception: " + ex.GetType().Name + ": " + ex.Message + " " + ex.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.")));
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Vector2 textureCoord;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        // Unity's built-in layers, and the game's own "Wall<N>" layers at number N.
        public static int NameToLayer(string name) =>
            System.Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, name) is int i && i >= 0 && name != "" ? i
            : name.StartsWith("Wall") && int.TryParse(name.Substring(4), out int n) ? n : -1;
    }

    public static class Physics
    {
        const int defaultMask = ~(1 << 2);
        // A collider is a box around its object's position, reaching as far as the object's scale along each of
        // its axes. A ray hits the first box it enters; a ray that starts inside a collider does not hit it (Unity).
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask)
        {
            hit = default;
            foreach (var go in Engine.live.ToArray())
            {
                if (!go || !go.activeInHierarchy || (mask & (1 << go.layer)) == 0 || (1 << go.layer & (1 << 2)) != 0) continue;
                var col = (Collider)go.components.FirstOrDefault(c => c is Collider && !c.destroyed);
                if (col == null || !col.enabled) continue;
                Quaternion back = Quaternion.Inverse(go.transform.rotation);
                Vector3 o = back * (ray.origin - go.transform.position), d = back * ray.direction, s = go.transform.lossyScale;
                float enter = float.MinValue, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float half = Math.Abs(s[i]);
                    if (Math.Abs(d[i]) < 1e-7f) { if (Math.Abs(o[i]) > half) exit = -1f; continue; }
                    float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter < 0f || enter > exit || enter > distance || (hit.collider != null && enter >= hit.distance)) continue;
                hit = new RaycastHit { collider = col, point = ray.GetPoint(enter), distance = enter };
            }
            return hit.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, defaultMask);
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity, defaultMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask) => Raycast(new Ray(origin, direction), out hit, distance, mask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) => Raycast(origin, direction, out hit, distance, defaultMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, direction.magnitude, defaultMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Raycast(origin, direction, out _, distance, defaultMask);
        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(origin, direction, out _, direction.magnitude, defaultMask);
        public static bool CheckSphere(Vector3 position, float radius) => CheckSphere(position, radius, defaultMask);
        public static bool CheckSphere(Vector3 position, float radius, int mask) =>
            Engine.live.Any(go => go && go.activeInHierarchy && (mask & (1 << go.layer)) != 0 && HasCollider(go) && (go.transform.position - position).magnitude <= radius + Reach(go));
        internal static bool HasCollider(GameObject go) => go.components.Any(c => c is Collider col && !c.destroyed && col.enabled);
        // How far an object's collider reaches from its position, for spheres and collisions: its scale.
        internal static float Reach(GameObject go) => Math.Max(Math.Abs(go.transform.lossyScale.x), Math.Abs(go.transform.lossyScale.y));
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f, fieldOfView = 60f, depth;
        public Color backgroundColor;
        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault();
                return go ? go.camera : null;
            }
        }
        float HalfHeight(float distance) => orthographic ? orthographicSize : Math.Abs(distance) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
        // The screen maps linearly onto the camera's view; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float h = HalfHeight(s.z), w = h * Screen.width / Screen.height;
            var local = new Vector3((s.x / Screen.width - 0.5f) * 2f * w, (s.y / Screen.height - 0.5f) * 2f * h, s.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z), w = h * Screen.width / Screen.height;
            if (h == 0) return new Vector3(Screen.width / 2f, Screen.height / 2f, local.z);
            return new Vector3((local.x / (2f * w) + 0.5f) * Screen.width, (local.y / (2f * h) + 0.5f) * Screen.height, local.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), transform.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1f)) - transform.position);
        }
    }

    public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout, Used }
    public class Event
    {
        public EventType type = EventType.Repaint;
        public char character;
        public static Event current = new Event();
        public void Use() => type = EventType.Used;
    }

    public class GUISkin : Object { }
    public static class GUI
    {
        /// <summary>What the start typed into the focused text field this frame, if anything.</summary>
        public static string typed;
        public static GUISkin skin;
        public delegate void WindowFunction(int id);
        public static string TextField(Rect r, string text) => TextField(r, text, int.MaxValue);
        public static string TextField(Rect r, string text, int maxLength)
        {
            if (typed == null) return text;
            string t = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            typed = null;
            return t;
        }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which renders the label.
        /// </summary>
        public static void Label(Rect r, string text) { }
        /// <summary>
        /// Calls the window function at once and returns the rectangle unchanged, unlike Unity,
        /// which draws the window and returns its rectangle after any move.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction func, string title) { func(id); return r; }
    }
}
