// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, ScriptableObject (real hierarchy and state).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum FindObjectsSortMode { None, InstanceID }
    public enum FindObjectsInactive { Exclude, Include }

    public class Object
    {
        static int nextId;
        int id = System.Threading.Interlocked.Increment(ref nextId);
        internal bool m_Destroyed;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => id;
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && m_Destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, (position, rotation));
        public static Object Instantiate(Object original) => Engine.Clone(original, null, false, null);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, null);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Engine.Clone(original, parent, worldPositionStays, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, false, (position, rotation));
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Engine.Clone(original, parent, false, (position, rotation));
        internal Object CloneShallow() { var o = (Object)MemberwiseClone(); o.id = System.Threading.Interlocked.Increment(ref nextId); o.m_Destroyed = false; return o; }
        public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        /// <summary>
        /// allowDestroyingAssets is ignored, so an asset goes like any other object. Unity refuses
        /// to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);
        public static Object FindObjectOfType(Type type, bool includeInactive) => Engine.Find(type, includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find(typeof(T), false).Cast<T>().ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Engine.Find(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) => Engine.Find(type, false).ToArray();
        public static Object[] FindObjectsOfType(Type type, bool includeInactive) => Engine.Find(type, includeInactive).ToArray();
        public static T FindFirstObjectByType<T>() where T : Object => FindObjectOfType<T>();
        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();
        /// <summary>
        /// sortMode is ignored, and the results keep the order of the plain search. Unity sorts
        /// them by instance id when asked for InstanceID.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object => FindObjectsOfType<T>();
        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sortMode) where T : Object => FindObjectsOfType<T>(inactive == FindObjectsInactive.Include);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true, m_DontDestroyOnLoad;
        public Transform transform { get; internal set; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Engine.Register(this); }
        public GameObject(string name, params Type[] components) : this(name, typeof(RectTransform).IsAssignableFrom(components.FirstOrDefault() ?? typeof(object)))
        {
            Engine.Register(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            base.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            m_Components.Add(transform);
        }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public SceneManagement.Scene scene => SceneManagement.SceneManager.SceneOf(this);
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform)) { if (type == typeof(RectTransform) && !(transform is RectTransform)) Engine.SwapTransform(this); return transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.FillSerialized(c, 0);
            c.gameObject = this;
            m_Components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 }) if (t != null && GetComponent(t) == null) AddComponent(t);
            if (c is MonoBehaviour mb) Engine.Attach(mb);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) { foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c; return null; }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public bool TryGetComponent(Type type, out Component component) { component = GetComponent(type); return component != null; }
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents(typeof(T)).Cast<T>()); }
        public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.m_Children.ToArray()) foreach (var g in ch.gameObject.Subtree(includeInactive)) yield return g;
        }
        internal IEnumerable<GameObject> Ancestry() { for (var t = transform; t != null; t = t.parent) yield return t.gameObject; }
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Subtree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>(false).FirstOrDefault();
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInParent(Type type) => GetComponentsInParent(type, false).FirstOrDefault();
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInParent<T>(includeInactive)); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) => Ancestry().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in m_Components.ToArray()) if (c is MonoBehaviour mb && !mb.m_Destroyed) any |= Engine.Send(mb, method, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {method} has no receiver!");
        }
        public void BroadcastMessage(string method) => BroadcastMessage(method, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string method, object value) => BroadcastMessage(method, value, SendMessageOptions.RequireReceiver);
        /// <summary>
        /// options is ignored, and each object is sent DontRequireReceiver, so a broadcast that
        /// reaches no receiver stays silent. Unity logs an error for RequireReceiver, the default.
        /// </summary>
        public void BroadcastMessage(string method, object value, SendMessageOptions options) { foreach (var g in Subtree(false)) g.SendMessage(method, value, SendMessageOptions.DontRequireReceiver); }
        /// <summary>
        /// options is ignored here as well, so no receiver anywhere up the chain gives no error.
        /// Unity logs one for RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { foreach (var g in Ancestry()) g.SendMessage(method, value, SendMessageOptions.DontRequireReceiver); }
        public static GameObject Find(string name)
        {
            if (name.Contains('/')) { var parts = name.TrimStart('/').Split(new[] { '/' }, 2); var root = Engine.Live.FirstOrDefault(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]); return root?.transform.Find(parts[1])?.gameObject; }
            return Engine.Live.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined simply matches nothing here (null here, an empty array below).
        /// Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        GameObject m_GameObject;
        public GameObject gameObject { get => m_GameObject; internal set => m_GameObject = value; }
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject?.name; set { if (m_GameObject != null) m_GameObject.name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.tag == t;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public bool TryGetComponent(Type type, out Component component) => m_GameObject.TryGetComponent(type, out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => m_GameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInParent(includeInactive, results);
        public void SendMessage(string method) => m_GameObject.SendMessage(method);
        public void SendMessage(string method, object value) => m_GameObject.SendMessage(method, value);
        public void SendMessage(string method, object value, SendMessageOptions options) => m_GameObject.SendMessage(method, value, options);
        public void SendMessage(string method, SendMessageOptions options) => m_GameObject.SendMessage(method, options);
        public void BroadcastMessage(string method) => m_GameObject.BroadcastMessage(method);
        public void BroadcastMessage(string method, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(method, value, options);
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.SendMessageUpwards(method, value, options);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour mb) Engine.Refresh(mb); }
        }
        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy && !m_Destroyed;
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject() { }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.FillSerialized(so, 0);
            Engine.Call(so, "Awake"); Engine.Call(so, "OnEnable");
            return so;
        }
        /// <summary>
        /// A class name that no loaded assembly defines makes First throw here. Unity logs a
        /// message and returns null.
        /// </summary>
        public static ScriptableObject CreateInstance(string className) => CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
        public void SetDirty() { }
    }
}
