// The engine's stand-in (not Unity): application settings, screen, input, time, preferences stored in a
// file, resources, screenshots and logging. The player sets what a device or the engine's settings would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { English, Japanese, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-player");
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>There is no browser: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine($"[OpenURL] {url}");
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 1136;
        /// <summary>
        /// This reports the screen size set here, where Unity's currentResolution is the display's
        /// resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public class Display
    {
        public int renderingWidth => Screen.width;
        public int renderingHeight => Screen.height;
        public static Display[] displays { get; } = { new Display() };
    }

    public static class Input
    {
        /// <summary>The current touch, in screen pixels from the bottom left.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    public static class Time
    {
        public static float time => Engine.Time;
        public static float deltaTime => Engine.FrameTime;
        /// <summary>
        /// This is the same as Time.time, the engine's frame clock. Unity's value is real elapsed
        /// time, unaffected by time scale.
        /// </summary>
        public static float realtimeSinceStartup => Engine.Time;
        public static int frameCount => Engine.FrameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.Error.WriteLine(format, args);
        public static void LogError(object message) => Console.Error.WriteLine($"Error: {message}");
        public static void LogException(Exception exception) => Console.Error.WriteLine($"Exception: {exception}");
    }

    /// <summary>Preferences kept in PlayerPrefs.json in the data folder; Save writes the file.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => values[key] = JsonSerializer.SerializeToElement(value);
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void DeleteKey(string key) => values.Remove(key);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    /// <summary>Assets under Resources are blank placeholders named by their path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                // A path with no asset still gives a new placeholder here, never the null Unity
                // gives. The cache is keyed by path alone, so loading one path as two unrelated
                // types gives null for the second.
                asset = (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = path;
                loaded[path] = asset;
            }
            return asset as T;
        }
    }

    /// <summary>The shot is written at the end of the frame, as a blank placeholder PNG.</summary>
    public static class ScreenCapture
    {
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename) => Engine.captures.Add(filename);

        internal static void Write(string filename)
        {
            var path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, BlankPng);
        }
    }

    /// <summary>Named as a field type only; there is no Java here.</summary>
    public class AndroidJavaObject { }
}
