// Stands in for Unity (UnityEngine): stored preferences, the application, the screen, immediate
// mode GUI and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// String, int and float values. With UseFile they are kept in a plain text file, a line each:
    /// key, type (string, int or float) and value, separated by tabs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            foreach (string[] entry in File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t', 3)) : [])
            {
                values[entry[0]] = entry[1] == "int" ? int.Parse(entry[2]) : entry[1] == "float" ? float.Parse(entry[2], CultureInfo.InvariantCulture) : entry[2];
            }
        }

        public static IEnumerable<string> Lines() =>
            values.Select(pair => string.Join("\t", pair.Key, pair.Value switch { int => "int", float => "float", _ => "string" },
                Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;

        static void Set(string key, object value)
        {
            values[key] = value;
            // Writes the file on every set, while Unity's PlayerPrefs writes to disk on Save or on
            // quitting.
            Save();
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, Lines());
            }
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>OpenURL and Quit are recorded for the host; it sets internetReachability.</summary>
    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string bundleIdentifier = "com.example.game";
        public static string openedURL;
        public static bool quitting;

        public static void OpenURL(string url) => openedURL = url;
        public static void Quit() => quitting = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes the host may assign; in Unity these are read-only and report the real
        /// screen.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Records what a frame draws in EngineHost.drawn.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) =>
            EngineHost.drawn.Add($"label \"{text}\" alpha {style.normal.textColor.a:F2}");

        public static void DrawTexture(Rect position, Texture image) =>
            EngineHost.drawn.Add($"texture {image.name} at ({position.x}, {position.y})");
    }

    /// <summary>The event OnGUI handles: the host's one OnGUI pass a frame is the repaint.</summary>
    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type => EventType.Repaint;
    }

    public enum EventType { Repaint }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum CursorLockMode { None, Locked, Confined }

    public enum KeyCode { Escape = 27 }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Ignores its bounds, which Unity's RangeAttribute keeps in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
