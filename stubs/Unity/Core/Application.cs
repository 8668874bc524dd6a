// Stand-in for the Unity engine: Time, Application, Debug, PlayerPrefs, JsonUtility, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        static double now, unscaled, fixedT, realtime;
        static float dt, udt;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float deltaTime => Engine.InFixedStep ? fixedDeltaTime : dt;
        public static float unscaledDeltaTime => udt;
        /// <summary>
        /// Unity smooths deltaTime over recent frames, but this stub returns the last frame's
        /// scaled delta unchanged.
        /// </summary>
        public static float smoothDeltaTime => dt;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float time => Engine.InFixedStep ? (float)fixedT : (float)now;
        public static double timeAsDouble => now;
        public static float unscaledTime => (float)unscaled;
        public static double unscaledTimeAsDouble => unscaled;
        public static float fixedTime { get => (float)fixedT; internal set => fixedT = value; }
        public static float realtimeSinceStartup => (float)realtime;
        public static double realtimeSinceStartupAsDouble => realtime;
        /// <summary>
        /// Unity restarts this at each scene load, but here it is the scaled time since Reset and
        /// never restarts.
        /// </summary>
        public static float timeSinceLevelLoad => (float)now;
        public static int frameCount { get; private set; }
        public static bool inFixedTimeStep => Engine.InFixedStep;
        internal static void Reset() { now = unscaled = fixedT = realtime = 0; dt = udt = 0; timeScale = 1f; frameCount = 0; }
        internal static void Advance(float frame)
        {
            frameCount++;
            udt = Mathf.Min(frame, maximumDeltaTime);
            dt = udt * timeScale;
            now += dt; unscaled += udt; realtime += frame;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16,
        WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32, Stadia = 34,
        GameCoreXboxSeries = 36, GameCoreXboxOne = 37, PS5 = 38
    }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian2 = 45 }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum StackTraceLogType { None, ScriptOnly, Full }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static readonly Dictionary<LogType, StackTraceLogType> traces = new Dictionary<LogType, StackTraceLogType>();
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;
        public static event Action<bool> focusChanged;
        public static string persistentDataPath { get { var p = Engine.PersistentDataPath; Directory.CreateDirectory(p); return p; } }
        public static string dataPath => Engine.AssetsPath;
        public static string streamingAssetsPath => Path.Combine(Engine.AssetsPath, "StreamingAssets");
        public static string temporaryCachePath { get { var p = Path.Combine(Engine.PersistentDataPath, "Cache"); Directory.CreateDirectory(p); return p; } }
        public static string consoleLogPath => Engine.ConsoleLogPath;
        /// <summary>
        /// Unity reports the platform it runs on, but this stub is always a Windows player and
        /// never the editor.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;
        public static bool isFocused => true;
        public static bool isBatchMode => false;
        public static bool genuine => true;
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "2021.3.0f1";
        public static string productName { get; set; } = "ProjectStar";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "";
        public static string buildGUID => "";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Always English here, where Unity reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        /// <summary>
        /// Always reachable here, where Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null && wantsToQuit.GetInvocationList().Cast<Func<bool>>().Any(f => !f())) return;
            ExitCode = exitCode; Engine.QuitRequested = true;
        }
        internal static int ExitCode;
        internal static void OnQuitting() => quitting?.Invoke();
        /// <summary>
        /// This only logs the URL, where Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static StackTraceLogType GetStackTraceLogType(LogType t) => traces.TryGetValue(t, out var s) ? s : StackTraceLogType.ScriptOnly;
        public static void SetStackTraceLogType(LogType t, StackTraceLogType s) => traces[t] = s;
        // A handler that throws does not stop the others; Unity writes its exception to the console only.
        internal static void Raise(string message, string trace, LogType type)
        {
            foreach (var handler in new[] { logMessageReceived, logMessageReceivedThreaded })
                foreach (LogCallback h in handler?.GetInvocationList() ?? Array.Empty<Delegate>())
                    try { h(message, trace, type); }
                    catch (Exception e) { Console.Error.WriteLine($"Exception in a log callback: {e}"); }
        }
    }
    public enum ThreadPriority { Low, BelowNormal, Normal, High = 4 }

    public static class Debug
    {
        static readonly object gate = new object();
        static StreamWriter file; static string filePath;
        /// <summary>
        /// Always false here, where Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static bool developerConsoleVisible { get; set; }
        static void Write(LogType type, object message, string trace = "")
        {
            var text = message is string s ? s : message?.ToString() ?? "Null";
            lock (gate)
            {
                (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Exception ? text + "\n" + trace : text);
                try
                {
                    if (filePath != Engine.ConsoleLogPath) { file?.Dispose(); filePath = Engine.ConsoleLogPath; Directory.CreateDirectory(Path.GetDirectoryName(filePath)); file = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)) { AutoFlush = true }; }
                    file.WriteLine(text);
                }
                catch (IOException) { }
            }
            Application.Raise(text, trace, type);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, $"{exception.GetType().FullName}: {exception.Message}", exception.StackTrace ?? "");
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void LogAssertion(object message) => Write(LogType.Assert, message);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, message); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, string.Format(format, args)); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }
        public static void DebugBreak() { }
        public static void ClearDeveloperConsole() { }
    }

    public static class PlayerPrefs
    {
        // Kept as JSON in the persistent data folder; written by Save and at quit.
        class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store store; static string loadedFrom;
        static string FilePath => Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.json");
        static Store S
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) ?? new Store() : new Store();
                }
                return store;
            }
        }
        static void Drop(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
        public static void SetInt(string key, int value) { Drop(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Drop(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Drop(key); S.strings[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteKey(string key) => Drop(key);
        public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; }
        internal static void Reset() => store = null;
        public static void Save()
        {
            if (store == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
        }
    }

    public static class JsonUtility
    {
        // Unity's rules: public or [SerializeField] fields, no properties; engine object references are read (as an
        // asset's path under assets/, also as a dictionary's key, "#child/path" within a prefab, or inline: {} is a blank placeholder) but not written.
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Fields } },
            Converters = { new AssetReferences() }
        };
        static readonly JsonSerializerOptions Written = Writing(false), Pretty = Writing(true);
        static JsonSerializerOptions Writing(bool indented)
        {
            var options = new JsonSerializerOptions(Options) { WriteIndented = indented };
            options.Converters.Clear();
            return options;
        }
        static void Fields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            if (!info.Type.IsValueType) info.OnDeserialized = obj => { Engine.FillSerialized(obj, 0); (obj as ISerializationCallbackReceiver)?.OnAfterDeserialize(); };
            // As Unity's serializer, a class with no parameterless constructor is made without running one.
            if (!info.Type.IsValueType && !info.Type.IsAbstract && info.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                info.CreateObject = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(info.Type);
            info.Properties.Clear();
            foreach (var f in SerializedFields(info.Type, true))
            {
                var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                if (!typeof(Object).IsAssignableFrom(f.FieldType)) p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
        }
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, bool references = false)
        {
            var seen = new HashSet<string>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Engine.Serialized(f) && (references || !typeof(Object).IsAssignableFrom(f.FieldType)) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && seen.Add(f.Name)) yield return f;
        }
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? Pretty : Written);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Unity's FromJson throws for a ScriptableObject type, but this stub creates an
            // instance and fills it instead.
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = ScriptableObject.CreateInstance(type); FromJsonOverwrite(json, so); return so; }
            return JsonSerializer.Deserialize(json, type, Options);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            using var doc = JsonDocument.Parse(json);
            var fields = SerializedFields(objectToOverwrite.GetType(), true).ToDictionary(f => f.Name);
            foreach (var prop in doc.RootElement.EnumerateObject())
                if (fields.TryGetValue(prop.Name, out var f)) f.SetValue(objectToOverwrite, prop.Value.Deserialize(f.FieldType, Options));
            (objectToOverwrite as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }
    }

    sealed class AssetReferences : System.Text.Json.Serialization.JsonConverterFactory
    {
        public override bool CanConvert(Type type) => typeof(Object).IsAssignableFrom(type);
        public override System.Text.Json.Serialization.JsonConverter CreateConverter(Type type, JsonSerializerOptions options)
            => (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(Reference<>).MakeGenericType(type));

        sealed class Reference<T> : System.Text.Json.Serialization.JsonConverter<T> where T : Object
        {
            public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
            {
                if (reader.TokenType == JsonTokenType.String)
                {
                    var path = reader.GetString();
                    if (path.StartsWith("#") && Engine.PrefabRoot != null)
                    {
                        var t = path.Length == 1 ? Engine.PrefabRoot.transform : Engine.PrefabRoot.transform.Find(path.Substring(1));
                        return (t == null ? null : type == typeof(GameObject) ? t.gameObject : typeof(Component).IsAssignableFrom(type) ? t.GetComponent(type) : (Object)null) as T;
                    }
                    var asset = Engine.LoadAsset(path, typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
                    return (asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : asset) as T;
                }
                using var doc = JsonDocument.ParseValue(ref reader);
                return Engine.Build(doc.RootElement, type, type.Name) as T;
            }
            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => throw new NotSupportedException();
            // A dictionary keyed by an asset names it by its path.
            public override T ReadAsPropertyName(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => Engine.LoadAsset(reader.GetString(), type) as T;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_Text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text; }
        public string text => m_Text;
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(m_Text);
        public override string ToString() => m_Text;
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) : base(true) { this.asset = asset; }
        public Object asset { get; }
    }

    public static class Resources
    {
        // The engine's one object for assets/<path>.json (a ScriptableObject or a prefab), or a text file as a TextAsset; anything else is not there.
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type) => Engine.LoadAsset(path, type);
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Engine.AssetsPath, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), type)).Where(o => o != null).Distinct().ToArray();
        }
        /// <summary>
        /// Unity starts the load in the background and the request finishes later, but here the
        /// asset is loaded before returning and the request is already done.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(Load(path, type));
        /// <summary>
        /// This does nothing here, where Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// This frees nothing and completes at once, where Unity unloads assets that are no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);
    }
}

namespace UnityEngine.StandIn
{
    public static partial class Engine
    {
        // One object per asset for a launch, as Unity keeps it, whoever asks for it: Addressables, Resources, a field naming it.
        static readonly Dictionary<(string, bool), Object> assetsLoaded = new Dictionary<(string, bool), Object>();
        /// <summary>
        /// The asset at assets/&lt;path&gt;, the same object on every load of the launch (one destroyed loads afresh): a
        /// .txt/.json/.bytes file as a TextAsset, or a .json file as a ScriptableObject (its type: the one asked for, else
        /// "$type" in the file, else the class named like the file) or as a prefab ({"$type":"GameObject","name":..,"active":..,"layer":name or index,"tag":..,"components":[{"$type":..,fields..}],"children":[..]}, a child {"prefab": path} nesting another prefab,
        /// kept out of the scene until instantiated). Null when there is none.
        /// </summary>
        public static Object LoadAsset(string path, Type type)
        {
            bool text = type.IsAssignableFrom(typeof(TextAsset)) && type != typeof(Object) || type == typeof(Object) && Find(path, ".txt", ".bytes") != null;
            if (!assetsLoaded.TryGetValue((path, text), out var asset) || asset == null)
            {
                asset = Read(path, text ? typeof(TextAsset) : typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
                if (asset != null) assetsLoaded[(path, text)] = asset;
            }
            return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : type.IsInstanceOfType(asset) ? asset : null;
        }
        static string Find(string path, params string[] exts) => exts.Select(e => Path.Combine(AssetsPath, path + e)).FirstOrDefault(File.Exists);
        static Object Read(string path, Type type)
        {
            if (type == typeof(TextAsset))
            { var f = Find(path, ".txt", ".json", ".bytes"); return f == null ? null : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) }; }
            var file = Find(path, ".json");
            if (file == null) return null;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            var asset = Build(doc.RootElement, type, Path.GetFileName(path));
            return type.IsInstanceOfType(asset) ? asset : null;
        }
        // A new launch: the assets the last one loaded are gone, so what the game keeps of them loads afresh.
        static void ForgetAssets()
        {
            foreach (var asset in assetsLoaded.Values) if (asset is ScriptableObject so) so.m_Destroyed = true;
            assetsLoaded.Clear();
        }
        // A fresh engine object through its plainest constructor (a material gets an empty shader, a texture size 0 ...).
        static Object Blank(Type type)
        {
            if (type == typeof(Material)) return new Material(Shader.Find(""));
            var ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(c => c.GetParameters().Length).First();
            return (Object)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
        }
        /// <summary>
        /// As Unity's serializer does for a new component or asset: a serialized field of a [Serializable] class of the
        /// game's that is null gets a fresh instance (its own such fields too, 10 levels deep), a list or array an empty one,
        /// a string "". Engine object references and [SerializeReference] fields stay null.
        /// </summary>
        internal static void FillSerialized(object obj, int depth)
        {
            if (depth > 10) return;
            foreach (var f in JsonUtility.SerializedFields(obj.GetType()))
            {
                var ft = f.FieldType;
                if (f.GetValue(obj) != null || f.IsDefined(typeof(SerializeReference), true)) continue;
                if (ft == typeof(string)) f.SetValue(obj, "");
                else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
                else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && ft.Assembly != typeof(object).Assembly && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                { var v = Activator.CreateInstance(ft, true); FillSerialized(v, depth + 1); f.SetValue(obj, v); }
            }
        }
        static readonly Dictionary<(string, Type), Type> named = new Dictionary<(string, Type), Type>();
        static Type TypeNamed(string name, Type baseType)
        {
            lock (named)
                if (named.TryGetValue((name, baseType), out var found)) return found;
            var t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => (t.FullName == name || t.Name == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract);
            lock (named) return named[(name, baseType)] = t;
        }
        internal static Object Build(JsonElement json, Type type, string name)
        {
            if (json.ValueKind == JsonValueKind.Null) return null;
            string declared = json.ValueKind == JsonValueKind.Object && json.TryGetProperty("$type", out var t) ? t.GetString() : null;
            if (declared == "GameObject" || declared == null && type == typeof(GameObject)) { var go = Prefab(json, name); return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go; }
            // Any other engine object (a material, clip, mixer, texture ...) read inline is a fresh one: a blank placeholder for art.
            if (type != typeof(Object) && type != typeof(GameObject) && !typeof(ScriptableObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && declared == null)
            { var o = Blank(type); o.name = name; JsonUtility.FromJsonOverwrite(json.GetRawText(), o); return o; }
            // The class the file declares, when it is one of the type asked for (a field of a base type names a subclass asset).
            var soType = (declared != null ? TypeNamed(declared, type == typeof(Object) ? typeof(ScriptableObject) : type) : null)
                ?? (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract ? type : TypeNamed(declared ?? name, typeof(ScriptableObject)));
            if (soType == null) return null;
            var so = ScriptableObject.CreateInstance(soType);
            so.name = name;
            JsonUtility.FromJsonOverwrite(json.GetRawText(), so);
            return so;
        }
        // The prefab being read: a component field may name another object of it as "#" (its root) or "#child/path".
        [ThreadStatic] internal static GameObject PrefabRoot;
        static GameObject Prefab(JsonElement json, string name)
        {
            var (root, fields) = (PrefabRoot, new List<(Component, string)>());
            var go = Prefab(json, name, fields);
            PrefabRoot = go;
            try { foreach (var (comp, raw) in fields) JsonUtility.FromJsonOverwrite(raw, comp); }
            finally { PrefabRoot = root; }
            return go;
        }
        static GameObject Prefab(JsonElement json, string name, List<(Component, string)> fields)
        {
            // A UI object (a RectTransform or a UI component listed) gets a RectTransform, as Unity gives it.
            bool rect = json.TryGetProperty("components", out var listed) && listed.EnumerateArray().Select(c => TypeNamed(c.GetProperty("$type").GetString(), typeof(Component)))
                .Any(t => t != null && (typeof(RectTransform).IsAssignableFrom(t) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(t)));
            var go = new GameObject(json.TryGetProperty("name", out var n) ? n.GetString() : name, rect);
            if (json.TryGetProperty("active", out var a)) go.m_Active = a.GetBoolean();
            if (json.TryGetProperty("layer", out var l)) go.layer = l.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(l.GetString()) : l.GetInt32();
            if (json.TryGetProperty("tag", out var tg)) go.tag = tg.GetString();
            if (json.TryGetProperty("components", out var cs))
                foreach (var c in cs.EnumerateArray())
                {
                    var ct = TypeNamed(c.GetProperty("$type").GetString(), typeof(Component));
                    if (ct == null) continue;
                    var comp = typeof(Transform).IsAssignableFrom(ct) ? go.transform : (Component)Activator.CreateInstance(ct, true);
                    FillSerialized(comp, 0);
                    if (comp != go.transform) { comp.gameObject = go; go.m_Components.Add(comp); }
                    fields.Add((comp, c.GetRawText()));
                }
            if (json.TryGetProperty("children", out var ch))
                foreach (var c in ch.EnumerateArray())
                    // A nested prefab ({"prefab": path}) is an instance of another prefab, its references read within it.
                    (c.TryGetProperty("prefab", out var nested) ? (GameObject)Read(nested.GetString(), typeof(GameObject)) : Prefab(c, "GameObject", fields)).transform.SetParentQuiet(go.transform);
            return go;
        }
    }
}
