// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs (kept in a file), Resources
// (read from a folder, paths matched without regard to case), Debug, Application and Handheld
// (device output printed as one line each), and the assets they hand out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Escape, Menu, Space, Return }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseBefore, mouseNow;
        public static Vector3 mousePosition { get; internal set; }
        internal static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        internal static void NextFrame()
        {
            keysBefore = keysNow; keysNow = new HashSet<KeyCode>(keysHeld);
            mouseBefore = mouseNow; mouseNow = mouseHeld;
        }

        internal static void Reset()
        {
            keysHeld.Clear(); keysBefore.Clear(); keysNow.Clear();
            mouseHeld = mouseBefore = mouseNow = false;
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => keysNow.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key) && !keysBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keysNow.Contains(key) && keysBefore.Contains(key);
        /// <summary>
        /// Only button 0 is tracked in this stub, so buttons 1 and 2 always read false, unlike
        /// Unity, which reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseNow;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseNow && !mouseBefore;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseNow && mouseBefore;
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, string>();
            if (path != null && File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                }
        }

        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Pick<T>(Find(path).Select(Asset).FirstOrDefault(a => Pick<T>(a) != null));
        public static T[] LoadAll<T>(string path) where T : Object => All(path).Select(Pick<T>).Where(a => a != null).ToArray();
        public static Object[] LoadAll(string path) => All(path).ToArray();
        /// <summary>
        /// Does nothing in this stub, and every loaded asset stays in the cache; Unity frees the
        /// assets that nothing references any more.
        /// </summary>
        public static void UnloadUnusedAssets() { }
        internal static Object Load(string path, Type type) => Find(path).Select(Asset).FirstOrDefault(type.IsInstanceOfType);

        static T Pick<T>(Object asset) where T : Object =>
            asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? (T)(object)go.GetComponent(typeof(T)) : asset as T;

        static string Dir(string path)
        {
            string dir = EngineHost.ResourcesRoot;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => Path.GetFileName(d).Equals(part, StringComparison.OrdinalIgnoreCase)) : null;
                if (dir == null) return null;
            }
            return dir;
        }

        static IEnumerable<string> Find(string path)
        {
            int i = path.LastIndexOf('/');
            string dir = Dir(i < 0 ? "" : path.Substring(0, i)), name = path.Substring(i + 1);
            return dir == null ? new string[0] : Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase)).OrderBy(f => f);
        }

        static IEnumerable<Object> All(string path)
        {
            string dir = Dir(path);
            return dir == null ? new Object[0] : Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(Asset).Where(a => a != null);
        }

        static Object Asset(string file)
        {
            if (cache.TryGetValue(file, out var cached)) return cached;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json": case ".txt": asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
                case ".png": case ".jpg": asset = new Sprite { name = name }; break;
                case ".wav": asset = new AudioClip { name = name, length = WavLength(file) }; break;
                case ".prefab": asset = Prefab.Read(file, true); break;
                default: return null;
            }
            return cache[file] = asset;
        }

        static float WavLength(string file)
        {
            var b = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(b, 28);
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
                if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a')
                    return BitConverter.ToInt32(b, i + 4) / (float)byteRate;
            return 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print("log: " + message);
        public static void LogError(object message) => EngineHost.Print("error: " + message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit()
        {
            EngineHost.Print("quit");
            EngineHost.QuitRequested = true;
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static void Vibrate() => EngineHost.Print("vibrate");
        /// <summary>
        /// Only prints the path in this stub: no movie plays and the colour and control mode are
        /// ignored, unlike Unity on a handheld device.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => EngineHost.Print("movie: " + path);
    }
}
