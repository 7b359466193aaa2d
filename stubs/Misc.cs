// Stands in for the Unity engine: time, input, logging, scenes, PlayerPrefs, the data folder and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime => Engine.dt;
        public static float unscaledDeltaTime => Engine.udt;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Return, Escape, Space, R, KeypadEnter, UpArrow, DownArrow }

    /// <summary>Set by the driver: a key is down for one frame and held while the driver holds it.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        /// <summary>
        /// Only button 0 ever reads as pressed here; Unity also reports the right and middle
        /// buttons (1 and 2).
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    /// <summary>Each line goes to the driver's log sink as given.</summary>
    public static class Debug
    {
        public static void Log(object message) => UnityStub.Driver.Write(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        /// <summary>
        /// Warnings and errors go to the same sink as Log with no severity mark, whereas Unity's
        /// console keeps each entry's log type.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public static class Application
    {
        public static string persistentDataPath => Directory.CreateDirectory(UnityStub.Driver.DataPath).FullName;

        /// <summary>OnApplicationQuit to every script of the active objects; the prefs are written; the driver is told.</summary>
        public static void Quit()
        {
            foreach (var c in Engine.comps.ToArray())
                if (c.awoken && !c.destroyed && c.go.activeInHierarchy) Engine.Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
            UnityStub.Driver.QuitRequested = true;
        }
    }

    /// <summary>Kept in PlayerPrefs.json in the driver's data folder, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        internal static void Reload() => prefs = null;

        static Dictionary<string, object> All()
        {
            if (prefs != null) return prefs;
            prefs = new Dictionary<string, object>();
            if (System.IO.File.Exists(File))
                foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)))
                    prefs[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? kv.Value.GetInt32() : kv.Value.GetString();
            return prefs;
        }

        public static int GetInt(string key, int defaultValue = 0) => All().TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => All().TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => All()[key] = value;
        public static void SetString(string key, string value) => All()[key] = value;
        public static void DeleteKey(string key) => All().Remove(key);
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(All()));
    }

    /// <summary>System.Text.Json over the fields the engine serializes; enums as numbers.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = Options(false), pretty = Options(true);

        static JsonSerializerOptions Options(bool indented)
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(info =>
            {
                if (info.Kind != JsonTypeInfoKind.Object) return;
                info.Properties.Clear();
                foreach (var f in Engine.Fields(info.Type))
                {
                    // Fields that hold engine objects are left out of the JSON entirely, while
                    // Unity's JsonUtility writes such a reference as an instance id.
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue;
                    p.Set = f.SetValue;
                    info.Properties.Add(p);
                }
            });
            return new JsonSerializerOptions { WriteIndented = indented, TypeInfoResolver = resolver };
        }

        public static string ToJson(object obj, bool prettyPrint = false)
            => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, plain);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The load happens at the end of the frame; the driver holds the registered scenes.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.sceneByIndex.TryGetValue(sceneBuildIndex, out var name)) Engine.RequestLoad(name);
            else Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded: it is not registered with the driver.");
        }
    }
}
