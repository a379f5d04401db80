// Stand-in for Unity's Time, Input, Screen, PlayerPrefs, Resources, JsonUtility, WWW, scene loading
// and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup is the simulated unscaledTime in this stub, which moves only when
        /// Advance runs, unlike Unity, where it is wall-clock time since startup.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance()
        {
            frameCount++;
            // In this stub every frame lasts exactly 1/60 s, so 60 Advance calls make one second.
            // In Unity, unscaledDeltaTime is the measured length of the last frame.
            unscaledDeltaTime = 1 / 60f;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static Vector3 s_MouseDelta;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) => s_Keys.Contains(key);

        // The keyboard axes are raw (-1, 0 or 1); the mouse axes are this frame's movement times 0.1.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Key(KeyCode.D, KeyCode.RightArrow) - Key(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Key(KeyCode.W, KeyCode.UpArrow) - Key(KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return s_MouseDelta.x * 0.1f;
                case "Mouse Y": return s_MouseDelta.y * 0.1f;
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Key(KeyCode a, KeyCode b) => s_Keys.Contains(a) || s_Keys.Contains(b) ? 1 : 0;

        // The host's side: keys held, and the mouse moved for the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) s_Keys.Add(key);
            else s_Keys.Remove(key);
        }

        public static void MoveMouse(Vector3 position)
        {
            s_MouseDelta = position - mousePosition;
            mousePosition = position;
        }

        internal static void EndFrame() { s_MouseDelta = Vector3.zero; }

        internal static void Reset()
        {
            s_Keys.Clear();
            s_MouseDelta = mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 in this stub, unlike Unity, where width and
        /// height report the actual window or display.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Kept in a JSON file: PLAYER_PREFS names it, else playerprefs.json in the working folder.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_Path;
        static bool s_Dirty;

        static Store Data
        {
            get
            {
                if (s_Store != null) return s_Store;
                s_Path = Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.json";
                s_Store = File.Exists(s_Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_Path)) : new Store();
                return s_Store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Data.ints[key] = value; s_Dirty = true; }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; s_Dirty = true; }
        public static void SetString(string key, string value) { Data.strings[key] = value; s_Dirty = true; }

        public static void DeleteAll()
        {
            s_Store = Data;
            s_Store.ints.Clear();
            s_Store.floats.Clear();
            s_Store.strings.Clear();
            s_Dirty = true;
        }

        public static void Save()
        {
            if (!s_Dirty || s_Store == null) return;
            s_Dirty = false;
            File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void Reload()
        {
            s_Store = null;
            s_Dirty = false;
        }
    }

    // A registered asset by name, else src/Resources/<name>.json read into a new ScriptableObject of the type named <name>.
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset = Engine.FindAsset(path);
            if (asset != null) return asset;
            if (s_Loaded.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            Type type = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == Path.GetFileName(path) && typeof(ScriptableObject).IsAssignableFrom(t)) type = t;
            if (type == null) return null;
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            so.name = path;
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
            return s_Loaded[path] = so;
        }

        internal static void Reset() { s_Loaded.Clear(); }
    }

    // Public and [SerializeField] fields; a field of an Object type holds a registered asset's name.
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            Type stop = type;
            while (stop != null && stop.Assembly != typeof(Object).Assembly) stop = stop.BaseType;
            return Engine.SerializedFields(type, stop);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) Fill(doc.RootElement, objectToOverwrite);
        }

        static void Fill(JsonElement e, object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Read(v, f.FieldType));
        }

        static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
            if (typeof(Object).IsAssignableFrom(t)) return Engine.FindAsset(e.GetString());
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, item));
                if (!t.IsArray) return list;
                Array arr = Array.CreateInstance(item, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            object o = Activator.CreateInstance(t, true);
            Fill(e, o);
            return o;
        }

        public static string ToJson(object obj)
        {
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream)) Write(w, obj);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                case null: w.WriteNullValue(); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case Enum en: w.WriteNumberValue(Convert.ToInt32(en)); return;
                case Object o: w.WriteStringValue(o.name); return;
                case IList list:
                    w.WriteStartArray();
                    foreach (object x in list) Write(w, x);
                    w.WriteEndArray();
                    return;
            }
            if (v.GetType().IsPrimitive) { w.WriteNumberValue(Convert.ToDouble(v)); return; }
            w.WriteStartObject();
            foreach (FieldInfo f in Fields(v.GetType()))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(v));
            }
            w.WriteEndObject();
        }
    }

    // A real HTTP GET in the background; text is "" when it failed.
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly Task<string> m_Request;

        public WWW(string url) { m_Request = Get(url); }

        static async Task<string> Get(string url)
        {
            try { return await s_Client.GetStringAsync(url).ConfigureAwait(false); }
            catch (Exception) { return ""; }
        }

        public bool isDone => m_Request.IsCompleted;
        public string text => m_Request.IsCompleted ? m_Request.Result : "";
        public void Dispose() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal float m_Progress;
        internal bool m_Done;
        internal string m_Scene;
        public float progress => m_Progress;
        public bool isDone => m_Done;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// Header, Range and ContextMenu drop their constructor arguments in this stub. Unity keeps
    /// them in readonly fields: header, min and max, and menuItem.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = Engine.s_ActiveScene };

        // The swap happens at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.s_SceneToLoad = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return Engine.s_Async = new AsyncOperation { m_Scene = sceneName };
        }

        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
