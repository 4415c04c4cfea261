/*
 * Stand-in for the Unity engine's runtime services (UnityEngine): Time, Input, Application, Screen,
 * Cursor, PlayerPrefs and Debug. Time advances only with EngineLoop.Step; input is what the runner
 * or a test presses; PlayerPrefs live in a small text file under the persistent data folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; private set; } = EngineLoop.FrameTime;
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            deltaTime = delta;
            s_Time += delta;
            frameCount++;
        }

    }

    /// <summary>The keys the game reads, and the mouse buttons it reads (Mouse0 + button).</summary>
    public enum KeyCode
    {
        Tab = 9,
        Escape = 27,
        Space = 32,
        K = 107,
        Mouse0 = 323, Mouse1 = 324
    }

    /// <summary>
    /// Keys and axes as the runner sets them. Press makes a key down for the next frame (GetKeyDown
    /// true during it, GetKeyUp the frame after); Hold keeps it held; SetAxis sets an axis for one
    /// frame. Mouse buttons are the keys Mouse0 and Mouse1.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName)
        {
            return s_Axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        /// <summary>Stand-in only: the key goes down for the next frame and up the frame after.</summary>
        public static void Press(KeyCode key) { s_Down.Add(key); }

        /// <summary>Stand-in only: holds the key down (down on the next frame) or lets it go (up on the next frame).</summary>
        public static void Hold(KeyCode key, bool held)
        {
            if (held && s_Held.Add(key))
                s_Down.Add(key);
            else if (!held && s_Held.Remove(key))
                s_Up.Add(key);
        }

        /// <summary>Stand-in only: the axis has this value for the next frame.</summary>
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        internal static void EndFrame()
        {
            s_Up.Clear();
            foreach (KeyCode key in s_Down)
            {
                if (!s_Held.Contains(key))
                    s_Up.Add(key);
            }
            s_Down.Clear();
            s_Axes.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Settable in the stand-in; by default the StreamingAssets folder beside the program.</summary>
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>Settable in the stand-in; by default the PersistentData folder beside the program.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        /// <summary>Stand-in only: raised by Quit.</summary>
        public static event Action QuitRequested;

        public static void Quit() { QuitRequested?.Invoke(); }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }

        public override string ToString() { return width + " x " + height; }
    }

    /// <summary>A 1920x1080 desktop; SetResolution changes the window size and mode.</summary>
    public static class Screen
    {
        private static readonly int[,] s_Sizes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 } };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

        /// <summary>The sizes the desktop offers, smallest first.</summary>
        public static Resolution[] resolutions
        {
            get
            {
                var list = new Resolution[s_Sizes.GetLength(0)];
                for (int i = 0; i < list.Length; i++)
                    list[i] = new Resolution { width = s_Sizes[i, 0], height = s_Sizes[i, 1] };
                return list;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorMode
    {
    }

    /// <summary>Nothing is drawn, so the cursor set is not kept.</summary>
    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    /// <summary>
    /// Kept in "PlayerPrefs.txt" under Application.persistentDataPath, one "key, kind, value" line
    /// each (tab separated); read on first use, written by Save and by each Set.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> s_Values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    string path = FilePath;
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                                s_Values[parts[0]] = parts[1] + "\t" + parts[2];
                        }
                    }
                }
                return s_Values;
            }
        }

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("int\t") ? int.Parse(v.Substring(4), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("float\t") ? float.Parse(v.Substring(6), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = "int\t" + value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = "float\t" + value.ToString("R", CultureInfo.InvariantCulture);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
                lines.Add(pair.Key + "\t" + pair.Value);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
    }

    /// <summary>
    /// Each message (warnings and errors with a "Warning: "/"Error: " prefix) is printed to standard
    /// error only when the environment variable UNITY_LOG is set. Exceptions are always printed.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Write(Convert.ToString(message, CultureInfo.InvariantCulture), false); }
        public static void LogWarning(object message) { Write("Warning: " + message, false); }
        public static void LogError(object message) { Write("Error: " + message, false); }
        public static void LogException(Exception exception) { Write("Exception: " + exception, true); }

        private static void Write(string line, bool always)
        {
            if (always || Environment.GetEnvironmentVariable("UNITY_LOG") != null)
                Console.Error.WriteLine(line);
        }
    }
}
