/*
 * Defines a ScriptableObject base for reusable UI animation assets that act on a target GameObject
 * passed in on each call. Subclasses must implement Reset. Intro, outro, loop and snap-intro are
 * optional overrides that do nothing here. The shared fields hold durations, DOTween ease types,
 * the yoyo flag and the time-scale choice that subclasses read.
 */
using System;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;

namespace ProjectStar.UI
{
    [Serializable]
    public abstract class UIAnimBase : ScriptableObject
    {
        #region property

        public bool yoyo;
        public float animDuration = 0.5f;

        public float animLoopDuration = 0.5f;
        public float animLoopInterval = 0.5f;

        /// <summary>
        /// Subclasses pass this to DOTween SetUpdate. When true, tweens run on unscaled time, so
        /// they still play while Time.timeScale is 0.
        /// </summary>
        public bool ignoreTimeScale;

        public Ease introAnimEaseType;
        public Ease outroAnimEaseType;
        public Ease loopAnimEaseType;

        protected Relay animCompleteCallback = new Relay();

        #endregion
        #region constructor

        #endregion
        #region method

        public abstract void Reset(GameObject target);

        public virtual void PlayIntro(GameObject target, Action animCompleteCalback = null)
        {
        }

        public virtual void PlayOutro(GameObject target, Action animCompleteCalback = null)
        {
        }

        public virtual void PlayLoop(GameObject target)
        {
        }

        public virtual void SnapIntro(GameObject target, Action animCompleteCalback = null)
        {
        }
        #endregion
    }
}
