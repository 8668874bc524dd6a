// Stand-in for the Unity engine: UnityEvent, the serialization callback, and the small Assertions, Profiling, Pool and PlayerLoop namespaces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }
    public sealed class GraphicsBuffer { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) calls.Add(d); }
        protected void Remove(Delegate d) { int i = calls.LastIndexOf(d); if (i >= 0) calls.RemoveAt(i); }
        public void RemoveAllListeners() => calls.Clear();
        /// <summary>
        /// Always 0 in this stub, unlike Unity, where this counts the listeners saved with the
        /// event.
        /// </summary>
        public int GetPersistentEventCount() => 0;
    }
    [Serializable] public class UnityEvent : UnityEventBase { public void AddListener(UnityAction call) => Add(call); public void RemoveListener(UnityAction call) => Remove(call); public void Invoke() { foreach (UnityAction d in calls.ToArray()) d(); } }
    [Serializable] public class UnityEvent<T0> : UnityEventBase { public void AddListener(UnityAction<T0> call) => Add(call); public void RemoveListener(UnityAction<T0> call) => Remove(call); public void Invoke(T0 a) { foreach (UnityAction<T0> d in calls.ToArray()) d(a); } }
    [Serializable] public class UnityEvent<T0, T1> : UnityEventBase { public void AddListener(UnityAction<T0, T1> call) => Add(call); public void RemoveListener(UnityAction<T0, T1> call) => Remove(call); public void Invoke(T0 a, T1 b) { foreach (UnityAction<T0, T1> d in calls.ToArray()) d(a, b); } }
    [Serializable] public class UnityEvent<T0, T1, T2> : UnityEventBase { public void AddListener(UnityAction<T0, T1, T2> call) => Add(call); public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call); public void Invoke(T0 a, T1 b, T2 c) { foreach (UnityAction<T0, T1, T2> d in calls.ToArray()) d(a, b, c); } }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception { public AssertionException(string message, string userMessage) : base(userMessage ?? message) { } }
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) throw new AssertionException("Value was False", message); }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.Pool
{
    public class ObjectPool<T> where T : class
    {
        readonly Stack<T> free = new Stack<T>();
        readonly Func<T> create; readonly Action<T> onGet, onRelease;
        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null) { create = createFunc; onGet = actionOnGet; onRelease = actionOnRelease; }
        public int CountInactive => free.Count;
        public T Get() { var t = free.Count > 0 ? free.Pop() : create(); onGet?.Invoke(t); return t; }
        /// <summary>
        /// This stub does not check for an element already in the pool, unlike Unity, whose default
        /// collection check throws on a second release.
        /// </summary>
        public void Release(T element) { onRelease?.Invoke(element); free.Push(element); }
    }
}

namespace UnityEngine.PlayerLoop
{
    public struct TimeUpdate { }
}
