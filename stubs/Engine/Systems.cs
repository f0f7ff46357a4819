// Stand-in for Unity's global services: Time, Input, Debug, PlayerPrefs (a file in persistentDataPath),
// Application, JsonUtility (handed to Newtonsoft.Json), Cursor, RenderSettings, LayerMask and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;

        internal static void Advance(float dt)
        {
            deltaTime = smoothDeltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { deltaTime = smoothDeltaTime = time = 0; timeScale = 1; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<int, bool> mouse = new Dictionary<int, bool>();
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { ["Jump"] = KeyCode.Space };

        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mouse.Clear(); }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => buttons.TryGetValue(name, out KeyCode k) && GetKey(k);
        public static bool GetMouseButton(int button) => mouse.TryGetValue(button, out bool v) && v;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine(e);
    }

    public static class Application
    {
        internal static bool quitRequested;
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataFolder); return Engine.DataFolder; } }
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
    }

    /// <summary>Kept in PlayerPrefs.json in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, object> Values => values ??= File.Exists(file)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : new Dictionary<string, object>();
        internal static void Reload() => values = null;

        static void Set(string key, object v) { Values[key] = v; Save(); }
        public static void Save() => File.WriteAllText(file, JsonConvert.SerializeObject(Values));
        public static void SetString(string key, string v) => Set(key, v);
        public static void SetInt(string key, int v) => Set(key, (long)v);
        public static void SetFloat(string key, float v) => Set(key, (double)v);
        public static string GetString(string key, string def = "") => Values.TryGetValue(key, out object v) && v is string s ? s : def;
        public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out object v) && v is long l ? (int)l : def;
        public static float GetFloat(string key, float def = 0) => Values.TryGetValue(key, out object v) && (v is double || v is long) ? Convert.ToSingle(v) : def;
        public static bool HasKey(string key) => Values.ContainsKey(key);
    }

    /// <summary>Unity's rules: public fields and [SerializeField] private fields, no properties.</summary>
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type) =>
                type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                    .Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                JsonProperty p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly(), ObjectCreationHandling = ObjectCreationHandling.Replace };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static string ToJson(object obj, bool prettyPrint) => JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class RenderSettings
    {
        public static float fogEndDistance = 300;
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
        public static int GetMask(params string[] layers) => layers.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type type) { m_Type0 = type; }
        public RequireComponent(Type type, Type type2) { m_Type0 = type; m_Type1 = type2; }
    }
}
