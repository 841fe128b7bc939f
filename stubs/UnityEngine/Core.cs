// Stand-in for UnityEngine's static services (Time, Debug, Input, Application, PlayerPrefs,
// JsonUtility), its attributes and enums: only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityStandIn;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }
    public enum RuntimePlatform { Android = 11 }
    public enum HideFlags { None = 0, DontSave = 52 }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        /// <summary>
        /// The fixed step here is scaled by timeScale and cannot be set; Unity's
        /// Time.fixedDeltaTime is settable and does not change with timeScale.
        /// </summary>
        public static float fixedDeltaTime => Engine.FixedStep * Engine.timeScale;
        public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
        public static float realtimeSinceStartup => (float)Engine.realtime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    /// <summary>Prints each message and keeps it in Host.Log.</summary>
    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");
        /// <summary>
        /// An error is written the same way as a plain log, with nothing marking it as an error as
        /// Unity's console does.
        /// </summary>
        public static void LogError(object message) => Host.Write(message?.ToString() ?? "Null");
        public static void LogException(Exception exception) => Host.Write("Exception: " + exception, true);
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void BeginFrame()
        {
            down.UnionWith(pressed); up.UnionWith(released);
            pressed.Clear(); released.Clear();
        }

        internal static void EndFrame() { down.Clear(); up.Clear(); }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); released.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        internal static string dataPath;

        public static string persistentDataPath => dataPath;
        public static string identifier => "com.example.game";
        /// <summary>The game is built for Android.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>There is no browser or OS here: the call is printed and kept in Host.Log.</summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        public static void Quit() => Debug.Log("Application.Quit");

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static int loadedLevel => Engine.activeScene;
    }

    /// <summary>Kept on disk as PlayerPrefs.json in the data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values =>
            values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        internal static void Unload() => values = null;

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set writes the whole file at once; Unity holds changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        static string Get(string key, char type) => Values.TryGetValue(key, out var v) && v[0] == type ? v.Substring(2) : null;

        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(FilePath, "{}");
        }
    }

    /// <summary>Public fields and nested [Serializable] classes, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties and skips private [SerializeField]
        /// fields, both the reverse of Unity's JsonUtility.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
