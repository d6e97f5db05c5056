// Stand-in for Unity's player services: Debug, Application (Android), SystemInfo, PlayerPrefs kept in a
// file, Resources read from src/Resources and the host's prefabs, JsonUtility on Json.NET, and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString());
        public static void LogWarning(object message) => Host.Log("warning: " + message);
        public static void LogError(object message) => Host.Log("error: " + message);
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        /// <summary>
        /// Always Android and never the editor in this stub, whereas Unity reports the platform the
        /// player really runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool runInBackground { get; set; }
        /// <summary>The system language comes from the "language" setting.</summary>
        public static SystemLanguage systemLanguage => (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Host.Setting("language", "English"));
        /// <summary>
        /// Only logs the URL here; Unity's OpenURL hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Host.Log("open url " + url);
    }

    public static class SystemInfo
    {
        public static string deviceModel => Host.Setting("device", "Phone");
    }

    /// <summary>Values kept in the file that the "prefs" setting names, so they last between runs.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;
        static string FilePath => Host.Setting("prefs", Path.Combine(Path.GetTempPath(), "game.prefs"));
        static Dictionary<string, object> Values
            => values ??= File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
        static void Put(string key, object value)
        {
            if (Values.TryGetValue(key, out var old) && Equals(old, value)) return;
            Values[key] = value;
            // Every changed value is written to the file at once here, while Unity keeps
            // PlayerPrefs changes in memory until Save is called or the application quits.
            Save();
        }
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));

        public static int GetInt(string key, int fallback = 0) => Values.TryGetValue(key, out var v) && v is long l ? (int)l : fallback;
        public static string GetString(string key, string fallback = "") => Values.TryGetValue(key, out var v) && v is string s ? s : fallback;
        public static void SetInt(string key, int value) => Put(key, (long)value);
        public static void SetString(string key, string value) => Put(key, value);
        public static void DeleteAll() { values = new Dictionary<string, object>(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Text files from src/Resources (copied beside the program) and the prefabs the host was given.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return Host.prefabs.TryGetValue(path, out var go) ? (T)(Object)go : null;
            if (typeof(T) == typeof(TextAsset))
            {
                var file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, Path.GetFileName(path) + ".*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(Folder, f), null).Replace('\\', '/') == path) : null;
                return file == null ? null : (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            // Any other asset type gives null in this stub, while Unity's Load returns an asset of
            // the requested type found at the path.
            return null;
        }
        /// <summary>A sprite for each PNG in the Resources folder at the path, named by its file.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(Folder, path);
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                var tex = Texture2D.FromPng(File.ReadAllBytes(f));
                tex.name = Path.GetFileNameWithoutExtension(f);
                return (T)(Object)Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }).ToArray();
        }
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");
    }

    /// <summary>Reads and writes public and [SerializeField] fields, as Unity does, through Json.NET.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
                => type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).Cast<MemberInfo>().ToList();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation { }

    /// <summary>Loads a scene by running the builder the host registered under its name.</summary>
    public static class SceneManager
    {
        internal static int additiveDepth;

        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
        public static void LoadScene(string name) => Host.pendingScene = name;
        public static void LoadScene(int index) => LoadScene(Host.scenes.Keys.ElementAt(index));
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) { LoadScene(name); return; }
            // As in Unity, the scene loads on the next frame.
            Host.Post(() =>
            {
                additiveDepth++;
                try { Host.LoadAdditive(name); }
                finally { additiveDepth--; }
            });
        }
        public static AsyncOperation UnloadSceneAsync(string name)
        {
            // The scene's root objects are destroyed straight away, and the returned
            // AsyncOperation has no members. Unity's unloads over later frames and reports
            // progress and completion.
            foreach (var go in Host.objects.Where(g => g.scene == name && g.transform.parent == null).ToList()) Object.Destroy(go);
            return new AsyncOperation();
        }
    }
}
