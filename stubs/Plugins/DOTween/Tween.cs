// Stand-in for DOTween's tween model (DG.Tweening.Tween, Tweener, Sequence): timing, loops, eases and callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Normal, Late, Fixed, Manual }

    public abstract class Tween
    {
        public object id;
        public object target;
        public float timeScale = 1;
        public TweenCallback onStart, onUpdate, onComplete, onKill;

        internal float duration, delay, elapsedDelay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.Unset;
        internal EaseFunction customEase;
        internal UpdateType updateType;
        internal bool isIndependentUpdate, autoKill = true, isPlaying = true, active = true;
        internal bool isSpeedBased, isRelative;
        internal Sequence sequenceParent;
        internal float fullPosition;
        internal int completedLoops;
        internal bool isComplete, startupDone, startFired;

        protected Tween() { DOTween.Add(this); }

        internal float LoopsDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Reads the start values; speed-based tweens turn their speed into a duration here.
        internal virtual void Startup() { }

        // Sets the target to where it stands at pos (0..duration) of loop number loop.
        internal abstract void Apply(float pos, int loop, bool forward);

        internal float EasedProgress(float pos, int loop)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) pos = duration - pos;
            return EaseManager.Evaluate(ease, customEase, pos, duration);
        }

        // Advances by dt seconds, delay first.
        internal void Advance(float dt)
        {
            dt *= timeScale;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            Goto(fullPosition + dt, true);
        }

        // Moves to time 'to' on the tween's own timeline (loops included, delay excluded).
        internal void Goto(float to, bool withCallbacks)
        {
            if (!startupDone) { startupDone = true; Startup(); }
            if (withCallbacks && !startFired) { startFired = true; onStart?.Invoke(); }
            bool forward = to >= fullPosition;
            bool complete = loops >= 0 && to >= LoopsDuration;
            if (to < 0) to = 0;
            int loop;
            float pos;
            if (complete) { to = LoopsDuration; loop = Math.Max(loops - 1, 0); pos = duration; }
            else if (duration <= 0) { loop = 0; pos = 0; }
            else { loop = (int)(to / duration); pos = to - loop * duration; }
            fullPosition = to;
            completedLoops = complete ? loops : loop;
            Apply(pos, loop, forward);
            if (!active) return;
            if (withCallbacks) onUpdate?.Invoke();
            bool wasComplete = isComplete;
            isComplete = complete;
            if (complete && !wasComplete && withCallbacks)
            {
                onComplete?.Invoke();
                if (autoKill && sequenceParent == null) DoKill();
            }
        }

        internal void DoKill()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            DOTween.Remove(this);
            (this as Sequence)?.KillChildren();
            onKill?.Invoke();
        }
    }

    public abstract class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<(float time, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float lastAppendTime, lastPos = -1;
        int lastLoop;

        internal Sequence() { }

        public Sequence Append(Tween t) { lastAppendTime = duration; return Insert(duration, t); }
        public Sequence Join(Tween t) => Insert(lastAppendTime, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence PrependInterval(float interval) { Shift(interval); return this; }
        public Sequence AppendCallback(TweenCallback callback) { items.Add((duration, null, callback)); return this; }

        public Sequence Insert(float atPosition, Tween t)
        {
            // A null, inactive or already nested tween is skipped silently here; DOTween logs an
            // error for it.
            if (t == null || t.sequenceParent != null || !t.active) return this;
            DOTween.Remove(t);
            t.sequenceParent = this;
            items.Add((atPosition, t, null));
            // A child with infinite loops makes this duration infinite here; DOTween changes such
            // a child's loops to one inside a Sequence.
            duration = Math.Max(duration, atPosition + t.delay + t.LoopsDuration);
            return this;
        }

        void Shift(float by)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].time + by, items[i].tween, items[i].callback);
            duration += by;
            lastAppendTime += by;
        }

        internal override void Apply(float pos, int loop, bool forward)
        {
            bool backward = IsBackward(loop);
            if (loop != lastLoop)
            {
                // The loop left behind is played to its end first, then a forward loop starts from a silent rewind.
                if (forward && loop > lastLoop && !IsBackward(lastLoop)) Run(duration, true);
                if (!backward)
                {
                    for (int i = items.Count - 1; i >= 0; i--)
                        if (items[i].tween != null && items[i].tween.startupDone) Rewind(items[i].tween);
                    lastPos = -1;
                }
                lastLoop = loop;
            }
            if (backward) pos = duration - pos;
            // A sequence's own ease (linear when unset) bends its timeline.
            if (ease != Ease.Unset || customEase != null) pos = Math.Clamp(duration * EaseManager.Evaluate(ease, customEase, pos, duration), 0, duration);
            Run(pos, forward && !backward);
        }

        bool IsBackward(int loop) => loopType == LoopType.Yoyo && loop % 2 == 1;

        // Puts every child where it stands at pos; callbacks passed since the last run fire when fire is set.
        void Run(float pos, bool fire)
        {
            foreach (var (time, tween, callback) in items.ToArray())
            {
                if (!active) return;
                if (callback != null)
                {
                    if (fire && lastPos < time && time <= pos) callback();
                    continue;
                }
                if (!tween.active) continue;
                float local = pos - time - tween.delay;
                if (local < 0 && !tween.startupDone) continue;
                tween.Goto(Math.Min(Math.Max(local, 0), tween.LoopsDuration), fire);
            }
            lastPos = pos;
        }

        internal void ResetPlayhead() { lastPos = -1; lastLoop = 0; }

        static void Rewind(Tween t)
        {
            t.fullPosition = 0;
            t.isComplete = false;
            t.Apply(0, 0, false);
        }

        internal void KillChildren()
        {
            foreach (var item in items) item.tween?.DoKill();
        }
    }
}
