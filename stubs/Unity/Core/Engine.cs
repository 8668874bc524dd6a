// Stand-in for the Unity engine: the player loop that the host drives (UnityEngine.StandIn.Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static partial class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string persistent, assets, consoleLog;

        /// <summary>Length of one frame in seconds (unscaled); 1/60 unless set.</summary>
        public static float FrameSeconds { get; set; } = 1f / 60f;
        /// <summary>Folder behind Application.persistentDataPath (default ./run/persistent under the working directory).</summary>
        public static string PersistentDataPath { get => persistent ?? Path.Combine(Directory.GetCurrentDirectory(), "run", "persistent"); set => persistent = value; }
        /// <summary>Folder that Resources.Load reads (default ./assets under the working directory).</summary>
        public static string AssetsPath { get => assets ?? Path.Combine(Directory.GetCurrentDirectory(), "assets"); set => assets = value; }
        /// <summary>File that Debug.Log writes to, fresh each run (Application.consoleLogPath; default ./run/Player.log).</summary>
        public static string ConsoleLogPath { get => consoleLog ?? Path.Combine(Directory.GetCurrentDirectory(), "run", "Player.log"); set => consoleLog = value; }
        /// <summary>True once Application.Quit was called or Quit ran.</summary>
        public static bool QuitRequested { get; internal set; }
        public static bool HasQuit { get; private set; }
        internal static bool InFixedStep;
        internal static IEnumerable<GameObject> Live => objects.ToArray().Where(g => !g.m_Destroyed);

        /// <summary>One frame: fixed steps as due, Start for new behaviours, Update, invokes and coroutines, Start for the behaviours enabled
        /// since (as Unity runs its delayed calls after Update), the navmesh agents' moves, the legacy animations' advance, LateUpdate, end-of-frame coroutines, the destroy queue.</summary>
        public static void RunFrame()
        {
            if (!initialized) RunInitializers();
            Time.Advance(FrameSeconds);
            StartNew();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                InFixedStep = true;
                try { Message("FixedUpdate"); Physics.Simulate(); Resume(Coroutine.Wait.Fixed); }
                finally { InFixedStep = false; }
            }
            Message("Update");
            RunInvokes();
            Resume(Coroutine.Wait.Frame);
            StartNew();
            AI.NavMeshAgent.Simulate(Time.deltaTime);
            Animation.Simulate(Time.deltaTime);
            Message("LateUpdate");
            CullingGroup.Cull();
            Resume(Coroutine.Wait.EndOfFrame);
            foreach (var d in doomed.ToArray()) if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
            if (QuitRequested && !HasQuit) Quit();
        }

        /// <summary>Application.quitting, OnApplicationQuit on all live behaviours, then OnDisable/OnDestroy on every object; PlayerPrefs saved.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            QuitRequested = HasQuit = true;
            Application.OnQuitting();
            foreach (var mb in behaviours.ToArray()) if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, "OnApplicationQuit");
            foreach (var g in Live.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            PlayerPrefs.Save();
        }

        /// <summary>Raised by Reset, for the other stand-ins to drop their own state.</summary>
        public static event Action Resetting;
        /// <summary>A new launch of the player (the host's tests start the game more than once): what is left is destroyed, the clock,
        /// scenes, PlayerPrefs and the stand-ins' state start anew, and the [RuntimeInitializeOnLoadMethod] methods run again.</summary>
        public static void Reset()
        {
            foreach (var g in Live.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            QuitRequested = HasQuit = initialized = false;
            Time.Reset(); PlayerPrefs.Reset(); SceneManagement.SceneManager.Reset(); ForgetAssets();
            Resetting?.Invoke();
        }

        // A behaviour that an earlier one disables or destroys in the same pass gets no call.
        static void Message(string name)
        {
            // Behaviours run in the order they were attached. [DefaultExecutionOrder] and script
            // execution order are not applied, unlike in Unity, which sorts by them.
            foreach (var mb in behaviours.Where(mb => mb.m_Live && mb.m_Started && !mb.m_Destroyed).ToArray())
                if (mb.m_Live && !mb.m_Destroyed) Call(mb, name);
        }
        static bool initialized;
        // [RuntimeInitializeOnLoadMethod] methods of the game's assemblies, once, in Unity's load order, before the first frame.
        static void RunInitializers()
        {
            initialized = true;
            var order = new[] { RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded, RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad, RuntimeInitializeLoadType.AfterSceneLoad };
            var calls = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>())).Where(x => x.a != null && x.m.GetParameters().Length == 0)
                .OrderBy(x => Array.IndexOf(order, x.a.loadType)).ToArray();
            foreach (var (m, _) in calls)
                try { m.Invoke(null, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        static MonoBehaviour[] Unstarted() => behaviours.Where(mb => mb.m_Live && !mb.m_Started && !mb.m_Destroyed).ToArray();
        static void StartNew()
        {
            // Behaviours that a Start creates start in the same frame.
            for (var due = Unstarted(); due.Length > 0; due = Unstarted())
                foreach (var mb in due)
                    if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; if (Call(mb, "Start") is IEnumerator e) Start(mb, e); }
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Attach(MonoBehaviour mb) { behaviours.Add(mb); mb.m_Registered = true; Refresh(mb); }
        internal static void Refresh(GameObject go)
        {
            foreach (var g in go.Subtree(true).ToArray())
                foreach (var c in g.m_Components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
        }
        // Brings a behaviour's messages in line with its state: Awake once active, OnEnable/OnDisable as it goes live or not.
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_Registered) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); if (mb.m_Destroyed) return; active = mb.gameObject.activeInHierarchy; }
            bool live = active && mb.enabled;
            if (live != mb.m_Live) { mb.m_Live = live; Call(mb, live ? "OnEnable" : "OnDisable"); }
            if (!mb.gameObject.activeInHierarchy) Stop(mb, c => true);
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name + args), out var m)) return m;
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
                return methods[(type, name + args)] = m;
            }
        }
        // Calls a Unity message by name if the object's class has it (any visibility); exceptions are logged as Unity does.
        internal static object Call(object target, string name)
        {
            var m = Method(target.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target as Object); return null; }
        }
        internal static object Invoke(MonoBehaviour target, string name, object arg)
        {
            var m = Method(target.GetType(), name, arg == null ? 0 : 1) ?? Method(target.GetType(), name, arg == null ? 1 : 0);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target); return null; }
        }
        internal static bool Send(MonoBehaviour target, string name, object arg)
        {
            if (Method(target.GetType(), name, 0) == null && Method(target.GetType(), name, 1) == null) return false;
            Invoke(target, name, arg); return true;
        }
        /// <summary>Sends a message with one argument (OnApplicationPause/OnApplicationFocus ...) to every live behaviour.</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.m_Destroyed && mb.m_Awoken && Method(mb.GetType(), message, 1) != null) Invoke(mb, message, arg);
        }

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method = null)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine(mb, routine, method);
            if (!mb.gameObject.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!"); c.Done = true; return c; }
            routines.Add(c);
            c.Step();
            if (c.Done) routines.Remove(c);
            return c;
        }
        internal static void Stop(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in routines.ToArray()) if (c.Owner == (object)mb && which(c)) { c.Done = true; routines.Remove(c); }
        }
        static void Resume(Coroutine.Wait phase)
        {
            foreach (var c in routines.Where(c => c.Due(phase)).ToArray()) if (!c.Done) c.Step();
            routines.RemoveAll(c => c.Done);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) => invokes.Add((mb, method, Time.time + time, rate));
        internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(i => i.mb == (object)mb && (method == null || i.method == method));
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.mb.m_Destroyed) continue;
                if (i.rate >= 0f) invokes.Add((i.mb, i.method, i.at + Mathf.Max(i.rate, 1e-5f), i.rate));
                if (i.mb.gameObject.activeInHierarchy) Invoke(i.mb, i.method, null);
            }
        }

        internal static IEnumerable<Object> Find(Type type, bool includeInactive) =>
            Live.Where(g => includeInactive || g.activeInHierarchy).SelectMany<GameObject, Object>(g => type.IsInstanceOfType(g) ? new Object[] { g } : g.GetComponents(type).Where(c => includeInactive || !(c is Behaviour b) || b.enabled));

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            doomed.Add((obj, Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            // This stub makes no RequireComponent check. Unity refuses to destroy a component that
            // another component on the object requires.
            switch (obj)
            {
                case GameObject go:
                    var tree = go.Subtree(true).ToArray();
                    var mbs = tree.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(m => !m.m_Destroyed).ToArray();
                    foreach (var mb in mbs) if (mb.m_Live) { mb.m_Live = false; Call(mb, "OnDisable"); }
                    foreach (var mb in mbs) Finish(mb);
                    go.transform.SetParentQuiet(null);
                    foreach (var g in tree) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; objects.Remove(g); }
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case MonoBehaviour mb:
                    if (mb.m_Live) { mb.m_Live = false; Call(mb, "OnDisable"); }
                    Finish(mb);
                    mb.m_Destroyed = true; mb.gameObject.m_Components.Remove(mb);
                    break;
                case Component c:
                    c.m_Destroyed = true; c.gameObject.m_Components.Remove(c);
                    break;
                case ScriptableObject so:
                    Call(so, "OnDisable"); Call(so, "OnDestroy"); so.m_Destroyed = true;
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }
        static void Finish(MonoBehaviour mb)
        {
            Stop(mb, c => true);
            CancelInvoke(mb, null);
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            behaviours.Remove(mb); mb.m_Registered = false;
        }

        internal static void SwapTransform(GameObject go)
        {
            var old = go.transform; var rt = new RectTransform { gameObject = go };
            rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (var ch in old.m_Children) { ch.m_Parent = rt; rt.m_Children.Add(ch); }
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.transform = rt;
            old.m_Destroyed = true;
        }

        // Instantiate: copies the GameObject tree with its components' serialized fields (all of an engine component's state);
        // references into the copied tree point at the copies.
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3 p, Quaternion r)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A ScriptableObject gets its serialized fields copied, a material its properties, any other asset a shallow copy.
                Object copy = original is Material m ? new Material(m) : original is ScriptableObject ? (Object)Activator.CreateInstance(original.GetType(), true) : original.CloneShallow();
                if (copy is ScriptableObject) CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { Call(copy, "Awake"); Call(copy, "OnEnable"); }
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map) if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, 0);
            var t = root.transform;
            if (at.HasValue) { t.SetParentQuiet(parent); t.position = at.Value.p; t.rotation = at.Value.r; }
            else if (parent != null) { t.SetParentQuiet(parent); if (worldPositionStays) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; } }
            foreach (var mb in root.Subtree(true).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToArray()) Attach(mb);
            return original is GameObject ? root : map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
            go.m_Active = src.m_Active;
            objects.Add(go);
            map[src] = go;
            var st = src.transform; var t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform r) { r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.sizeDelta = sr.sizeDelta; r.pivot = sr.pivot; }
            map[st] = t;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go; go.m_Components.Add(copy); map[c] = copy;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            }
            foreach (var ch in st.m_Children) { var cc = CopyTree(ch.gameObject, map); cc.transform.SetParentQuiet(t); }
            return go;
        }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var type = src.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(ScriptableObject) && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && !Unserializable(f.FieldType) || !f.IsInitOnly && type.Assembly == typeof(Object).Assembly) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }
        // Unity serializes no field of a class that is not [Serializable] (an event relay ...): the copy keeps its own.
        static bool Unserializable(Type t) => t.IsClass && !t.IsSerializable && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        internal static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true)) && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false);
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a when depth < 10:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                    return arr;
                case IList l when depth < 10 && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CopyValue(e, map, depth + 1));
                    return list;
            }
            var type = v.GetType();
            // A serialized Dictionary or other generic class field comes back as the same object,
            // so the original and the clone share it. Unity does not serialize a Dictionary, so
            // its clone keeps its own.
            if (type.IsPrimitive || type.IsEnum || depth >= 10 || !type.IsSerializable || type.IsGenericType && !type.IsValueType) return v;
            var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
            if (!type.IsValueType || type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => !f.FieldType.IsPrimitive))
            { CopyFields(v, copy, map, depth + 1); }
            return copy;
        }
    }
}
