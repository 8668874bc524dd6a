/*
 * Fades a target's CanvasGroup alpha from 0 to 1 on intro and down to 0 on outro. The caller's
 * completion callback is invoked when each tween finishes. If the target has no CanvasGroup, intro
 * and outro invoke the callback immediately so anything waiting on it still continues, and Reset
 * does nothing. Each call kills running tweens on the group first, so only one fade drives alpha
 * at a time.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar.UI
{
    public class UIFadeAnim : UIAnimBase
    {
        /// <summary>
        /// When true, outros use outroDuration instead of animDuration. Intros always use
        /// animDuration.
        /// </summary>
        public bool seperateIntroOutroDuration;
        public float outroDuration;

        public override void PlayIntro(GameObject target, Action animCompleteCalback = null)
        {
            var canvasGroup = target.GetComponent<CanvasGroup>();

            if (canvasGroup == null){
                animCompleteCalback?.Invoke();
                return;
            }

            // Alpha is forced to 0 before tweening, so the intro always starts fully transparent,
            // even after an outro that was interrupted partway.
            canvasGroup.alpha = 0;

            if (canvasGroup)
            {
                canvasGroup.DOKill();
                canvasGroup.DOFade(1, animDuration)
                    .SetUpdate(ignoreTimeScale)
                    .SetEase(introAnimEaseType)
                    .OnComplete(() => animCompleteCalback?.Invoke());
            }
        }

        public override void PlayOutro(GameObject target, Action animCompleteCalback = null)
        {
            var canvasGroup = target.GetComponent<CanvasGroup>();

            if (canvasGroup == null){
                animCompleteCalback?.Invoke();
                return;
            }

            if (canvasGroup)
            {
                // Example: with seperateIntroOutroDuration true, animDuration 0.5 and
                // outroDuration 0.2, the intro takes 0.5 s and the outro takes 0.2 s.
                float duration = seperateIntroOutroDuration ? outroDuration : animDuration;

                canvasGroup.DOKill();
                canvasGroup.DOFade(0, duration)
                    .SetUpdate(ignoreTimeScale)
                    .SetEase(outroAnimEaseType)
                    .OnComplete(() => animCompleteCalback?.Invoke());
            }
        }

        public override void Reset(GameObject target)
        {
            var canvasGroup = target.GetComponent<CanvasGroup>();

            if (canvasGroup == null){
                return;
            }

            if (canvasGroup)
            {
                canvasGroup.DOKill();
                // Leaves the group hidden at the same alpha the intro starts from.
                canvasGroup.alpha = 0;
            }
        }
    }
}
