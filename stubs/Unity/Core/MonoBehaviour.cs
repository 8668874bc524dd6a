// Stand-in for the Unity engine: MonoBehaviour, coroutines and yield instructions (run by UnityEngine.StandIn.Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Live, m_Started, m_Registered;
        public bool useGUILayout { get; set; } = true;
        public bool runInEditMode { get; set; }
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value) => Engine.Start(this, (IEnumerator)Engine.Invoke(this, methodName, value), methodName);
        public void StopCoroutine(Coroutine routine) => Engine.Stop(this, c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.Stop(this, c => c.Root == routine);
        public void StopCoroutine(string methodName) => Engine.Stop(this, c => c.Method == methodName);
        public void StopAllCoroutines() => Engine.Stop(this, c => true);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Routine, Operation }
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly string Method;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal Wait Kind;
        internal float Until;
        internal object On;
        internal int SteppedFrame;
        internal bool Done;
        internal Coroutine(MonoBehaviour owner, IEnumerator root, string method) { Owner = owner; Root = root; Method = method; Stack.Push(root); }
        internal bool Due(Wait phase)
        {
            var p = Kind == Wait.Fixed || Kind == Wait.EndOfFrame ? Kind : Wait.Frame;
            if (Done || p != phase || phase == Wait.Frame && SteppedFrame == Time.frameCount) return false;
            switch (Kind)
            {
                case Wait.Seconds: return Time.time >= Until;
                case Wait.Routine: return ((Coroutine)On).Done;
                case Wait.Operation: return ((AsyncOperation)On).isDone;
                default: return true;
            }
        }
        // Runs the routine to its next wait; nested routines run at once.
        internal void Step()
        {
            SteppedFrame = Time.frameCount;
            while (!Done)
            {
                var top = Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Done = true; Debug.LogException(e, Owner); return; }
                if (!moved) { Stack.Pop(); if (Stack.Count == 0) Done = true; continue; }
                var y = top.Current;
                On = y;
                switch (y)
                {
                    case WaitForSeconds w: Kind = Wait.Seconds; Until = Time.time + w.m_Seconds; return;
                    case WaitForFixedUpdate _: Kind = Wait.Fixed; return;
                    case WaitForEndOfFrame _: Kind = Wait.EndOfFrame; return;
                    case Coroutine c: Kind = Wait.Routine; if (c.Done) continue; return;
                    case AsyncOperation op: Kind = Wait.Operation; if (op.isDone) continue; return;
                    case IEnumerator e: Stack.Push(e); continue;
                    default: Kind = Wait.Frame; return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction { internal readonly float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f; return false;
            }
        }
        public override void Reset() { until = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        Action<AsyncOperation> completed_;
        public bool isDone { get => done; internal set { done = value; if (value) { var c = completed_; completed_ = null; c?.Invoke(this); } } }
        /// <summary>
        /// Progress here is only 0 or 1. Unity reports fractions along the way, and a scene load
        /// with allowSceneActivation false holds at 0.9.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed { add { if (done) value(this); else completed_ += value; } remove => completed_ -= value; }
        public AsyncOperation() { }
        internal AsyncOperation(bool done) { this.done = done; }
    }
}
