// Stand-in for PrimeTween (Tween, PrimeTweenConfig): tweens kept by target, run on the DOTween stand-in's engine.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace PrimeTween
{
    public struct Tween
    {
        static readonly List<(object target, DG.Tweening.Tween tween)> running = new List<(object, DG.Tweening.Tween)>();
        readonly DG.Tweening.Tween inner;

        Tween(object target, DG.Tweening.Tween inner)
        {
            this.inner = inner;
            running.Add((target, inner));
            inner.onKill = () => running.Remove((target, inner));
        }

        internal static void Reserve(int capacity) { if (running.Capacity < capacity) running.Capacity = capacity; }

        public float timeScale
        {
            get => inner?.timeScale ?? 1;
            set { if (inner != null) inner.timeScale = value; }
        }

        public Tween OnComplete<T>(T target, Action<T> onComplete) where T : class
        {
            if (inner != null) inner.onComplete += () => onComplete(target);
            return this;
        }

        public static Tween Alpha(SpriteRenderer target, float endValue, float duration)
            => new Tween(target, DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration));

        public static Tween MaterialProperty(Material target, int propertyId, float endValue, float duration)
            => new Tween(target, DOTween.To(() => target.GetFloat(propertyId), x => target.SetFloat(propertyId, x), endValue, duration));

        public static Tween MaterialProperty(Material target, int propertyId, Vector4 endValue, float duration)
            => new Tween(target, DOTween.To(() => target.GetVector(propertyId), x => target.SetVector(propertyId, x), endValue, duration));

        // Stops the tweens on onTarget (all of them when null) where they stand; returns how many.
        public static int StopAll(object onTarget = null)
        {
            int count = 0;
            foreach (var (target, tween) in running.ToArray())
                if (onTarget == null || Equals(target, onTarget)) { tween.Kill(); count++; }
            return count;
        }
    }

    public static class PrimeTweenConfig
    {
        public static void SetTweensCapacity(int capacity) => Tween.Reserve(capacity);
    }
}
