// Stand-in for the game engine (Unity): application, log, saved preferences, screen, input, resources and attributes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static engine services for runs without a device: logs go to the console
    /// and to Application.logMessageReceived, preferences go to a JSON file, and many device values
    /// are fixed.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
    public enum DeviceType { Handheld = 1 }
    public enum SystemLanguage { Arabic = 1, Chinese = 6, English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum KeyCode { Escape = 27, A = 97, B = 98 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                // Unity gives a fixed folder per app; here it is Host.DataPath, or else a temp
                // folder named by process id, so runs without DataPath don't share saved data.
                string path = Host.DataPath ?? Path.Combine(Path.GetTempPath(), "engine-standin-" + Environment.ProcessId);
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
        /// <summary>
        /// Always reports a local network, unlike Unity, which reports the device's real state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string version { get { return "1.0"; } }

        /// <summary>
        /// OpenURL only logs and Quit only sets Host.QuitRequested, which stops Host.Run, where
        /// Unity opens the link and ends the app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
        public static void Quit() { Host.QuitRequested = true; }

        internal static void Raise(string condition, string stack, LogType type) { logMessageReceived?.Invoke(condition, stack, type); }
        internal static void Clear() { logMessageReceived = null; }
    }

    public static class Debug
    {
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
            // Listeners get an empty stack trace, where Unity passes one.
            Application.Raise(text, "", type);
        }
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void Log(object message, Object context) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogError(object message, Object context) { Write(message, LogType.Error); }
        public static void LogException(Exception e) { Write(e, LogType.Exception); }
    }

    /// <summary>Saved preferences: kept in memory, written to a file in persistentDataPath by Save() and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        // Concurrent, as a task's continuation may write from a thread-pool thread.
        static ConcurrentDictionary<string, object> values;
        static ConcurrentDictionary<string, object> Values { get { if (values == null) Load(); return values; } }
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Load()
        {
            values = new ConcurrentDictionary<string, object>();
            string file = FilePath;
            if (!File.Exists(file)) return;
            foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)))
            {
                string v = pair.Value.Substring(2);
                values[pair.Key] = pair.Value[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture)
                    : pair.Value[0] == 'f' ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }

        public static void Save()
        {
            // Unity keeps preferences in platform storage, not in this JSON file; each value is
            // tagged i:, f: or s: so that Load restores its type.
            var saved = Values.ToDictionary(p => p.Key, p => (p.Value is int ? "i:" : p.Value is float ? "f:" : "s:")
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.TryRemove(key, out _); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>A phone's screen held upright.</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string deviceName { get { return "stand-in"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    /// <summary>Input: a key is down in the frame that Host.PressKey names; there is no mouse or touch.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static int downFrame = -1;
        public static bool GetKeyDown(KeyCode key) { return downFrame == Time.frameCount && down.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        /// <summary>The text, as the engine gives it.</summary>
        public override string ToString() { return text; }
    }

    /// <summary>Loads what lies under Resources: prefabs from Host.Prefabs, text files from the Resources folder beside the
    /// build, and for missing art a blank placeholder named after the path.</summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();
        static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".tsv" };

        public static Object Load(string path) { return Load(path, typeof(Object), true); }
        public static Object Load(string path, Type type) { return Load(path, type, true); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T), true); }

        static Object Load(string path, Type type, bool placeholder)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                if (Host.Prefabs.TryGetValue(path, out Func<GameObject> build))
                {
                    if (assets.TryGetValue((typeof(GameObject), path), out Object made) && made) return made;
                    Host.buildingPrefab = true;
                    GameObject prefab;
                    try { prefab = build(); }
                    finally { Host.buildingPrefab = false; }
                    assets[(typeof(GameObject), path)] = prefab;
                    return prefab;
                }
                return type == typeof(Object) ? Load(path, typeof(TextAsset), false) : null;
            }
            if (type == typeof(TextAsset))
            {
                string file = textExtensions.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            // For a missing asset Unity gives null; here a type other than GameObject, Object or
            // TextAsset gets a cached blank placeholder named after the path.
            if (!placeholder) return null;
            if (!assets.TryGetValue((type, path), out Object asset))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = path;
                assets[(type, path)] = asset;
            }
            return asset;
        }

        internal static void Clear() { assets.Clear(); }

        /// <summary>
        /// Returns a one-item array from Load, unlike Unity, which returns every matching asset
        /// under the folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new[] { Load<T>(path) }; }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return assets.Values.OfType<T>().Concat(Object.FindObjectsOfType<T>()).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
