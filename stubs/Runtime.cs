// Stand-in for Unity's runtime services (Time, Input, Debug, Application, PlayerPrefs, Resources,
// SceneManager, coroutine yields, Camera): plain .NET code with the members the scripts call, plus
// the settings the host and tests drive. Not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double scaledTime, realTime;
        internal static bool inFixedStep;
        static float frameDelta;
        public static float timeScale = 1;
        public static float deltaTime { get { return inFixedStep ? 0.02f : frameDelta; } internal set { frameDelta = value; } }
        internal static void Reset() { scaledTime = realTime = 0; timeScale = 1; frameDelta = 0; inFixedStep = false; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public static class Input
    {
        static bool held, wasHeld;
        public static Vector3 mousePosition;
        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2 always read false in this stub. In Unity
        /// they report the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        /// <summary>Host side: the pointer as the player holds it this frame.</summary>
        public static void SetMouse(Vector3 position, bool pressed) { mousePosition = position; held = pressed; }
        internal static void EndFrame() { wasHeld = held; }
        internal static void Reset() { held = wasHeld = false; mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// This stub only writes the URL to the console. Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }
    }

    /// <summary>
    /// Saved settings. In memory; when the environment variable PLAYERPREFS names a file, it is read
    /// at first use and written back on every change, one line a key: key TAB int|float|string TAB value.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string v = string.Join("\t", p, 2, p.Length - 2);
                        if (p[1] == "int") values[p[0]] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[1] == "float") values[p[0]] = float.Parse(v, CultureInfo.InvariantCulture);
                        else values[p[0]] = v;
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
            if (string.IsNullOrEmpty(path)) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string kind = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                lines.Add(kv.Key + "\t" + kind + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        /// <summary>Forgets every key; with a PLAYERPREFS file, the file is read again at next use.</summary>
        public static void DeleteAll() { values = null; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    /// <summary>A camera looking along its forward axis, 60 degrees high, on an 800 x 600 screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;
        public static Camera main
        {
            get
            {
                // This stub takes the first active object tagged MainCamera and returns whatever
                // Camera it has, even a disabled one or none. Unity returns the first enabled
                // camera with that tag.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float half = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float x = (pos.x - pixelWidth / 2f) / (pixelHeight / 2f) * half;
            float y = (pos.y - pixelHeight / 2f) / (pixelHeight / 2f) * half;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Collider : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
