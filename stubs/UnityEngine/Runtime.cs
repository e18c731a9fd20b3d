// Stand-in for the engine's runtime services (UnityEngine): Debug, Application, PlayerPrefs, Screen, Input and Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Writes to the console, as the engine's console would show it.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at true; in Unity this is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static string dataPath { get; internal set; } = AppContext.BaseDirectory;
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "PlayerData");
    }

    /// <summary>
    /// Kept in a file under the persistent data path, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// Values set without calling Save are lost, whereas Unity also writes them to disk when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void Reset() => values = null;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers rather than the real display size that Unity reports.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static Rect safeArea { get; internal set; } = new Rect(0, 0, 1080, 1920);
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>
    /// Touches and keys of each frame come from the host; a touch also moves the emulated mouse.
    /// </summary>
    public static class Input
    {
        internal static readonly Queue<(Touch[] touches, KeyCode[] keys)> frames = new Queue<(Touch[], KeyCode[])>();
        private static KeyCode[] keys = new KeyCode[0];

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonUp(int button) => button == 0 && touches.Any(t => t.phase == TouchPhase.Ended);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void NextFrame()
        {
            (touches, keys) = frames.Count > 0 ? frames.Dequeue() : (new Touch[0], new KeyCode[0]);
            if (touches.Length > 0) mousePosition = touches[0].position;
        }

        internal static void Reset()
        {
            frames.Clear();
            touches = new Touch[0];
            keys = new KeyCode[0];
        }
    }

    /// <summary>
    /// Lines are recorded with their colour, so a gizmo pass can be shown.
    /// </summary>
    public static class Gizmos
    {
        internal static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }
}
