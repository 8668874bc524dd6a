/*
 * Animates a button's RectTransform for selection states. Select scales up to finalScale and
 * deselect scales back to 1. A confirm plays a scale-up pulse that can return to 1. Holding a
 * confirm scales up, and releasing scales back down, each reporting completion. A denied confirm
 * shakes the anchored position. Every tween here uses SetUpdate(true), so it runs on unscaled time
 * while the game is paused, whatever ignoreTimeScale holds. Each method kills existing tweens on
 * the transform first, so the newest state replaces the previous one instead of blending with it.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar.UI
{
    public class UIIBtnTextAnim : UISelectableBtnAnim
    {
        /// <summary>
        /// Uniform target scale for select, confirm and hold. 1 is the resting scale that deselect,
        /// release and Reset return to.
        /// </summary>
        public float finalScale = 1;

        public float scaleAnimDuration = 0.3f;
        public Ease selectedAnimEaseType = Ease.Linear;
        /// <summary>
        /// Passed to DOKill as its complete flag in PlayDeselect and Reset. When true, a running
        /// tween jumps to its end value before it is killed.
        /// </summary>
        public bool returnToDefaultWhenReset;
        public bool returnToDefaultScale = true;

        [Header("[ Deny Shake Animation ]")]
        public Vector2 shakeDirection;

        public int shakeStrength = 10;
        public int vibrationStrength = 20;
        public float shakeAngle;
        public Ease denyShakeTween;

        public override void PlaySelect(GameObject target, Action animCompleteCalback = null)
        {
            // Reset snaps the scale to 1, so the select tween always grows from the resting size
            // rather than from wherever an earlier tween stopped.
            Reset(target);

            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                rectTransform.DOKill();
                rectTransform.DOScale(finalScale, scaleAnimDuration)
                    .SetEase(selectedAnimEaseType)
                    .SetUpdate(true);
            }
        }

        public override void PlaySelectConfirm(GameObject target, Action animCompleteCalback = null)
        {
            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                rectTransform.DOKill();
                // Snapping to 1 gives the pulse a fixed start. Example: with finalScale 1.2 and
                // scaleAnimDuration 0.3, the sequence grows to 1.2 over 0.3 s and, if
                // returnToDefaultScale is set, shrinks back to 1 over another 0.3 s.
                rectTransform.localScale = new Vector3(1, 1, 1);

                var sequence = DOTween.Sequence();
                sequence.Append(rectTransform.DOScale(finalScale, scaleAnimDuration).SetEase(selectedAnimEaseType));

                if (returnToDefaultScale)
                {
                    sequence.Append(rectTransform.DOScale(1, scaleAnimDuration).SetEase(selectedAnimEaseType));
                }

                // The sequence's update setting governs its nested tweens, so the whole pulse runs
                // on unscaled time.
                sequence.SetUpdate(true);
            }
        }

        public override void PlayDeselect(GameObject target, Action animCompleteCalback = null)
        {
            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                rectTransform.DOKill(returnToDefaultWhenReset);
                rectTransform.DOScale(1, scaleAnimDuration)
                    .SetEase(selectedAnimEaseType)
                    .SetUpdate(true);
            }
        }

        /// <summary>
        /// Confirming a deselection leaves the current scale as it is, and the callback is not
        /// invoked.
        /// </summary>
        public override void PlayDeselectConfirm(GameObject target, Action animCompleteCalback = null)
        {
        }

        public override void Reset(GameObject target)
        {
            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                rectTransform.DOKill(returnToDefaultWhenReset);
                rectTransform.localScale = new Vector3(1, 1, 1);
            }
        }

        public override void PlaySelectConfirmHeld(GameObject target,
            Action animCompleteCalback = null)
        {
            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                rectTransform.DOKill();
                // The callback fires only when the scale-up completes. A later plain DOKill from
                // another state kills the tween without completing it, so an interrupted hold
                // never reports.
                rectTransform.DOScale(finalScale, scaleAnimDuration)
                    .SetEase(selectedAnimEaseType)
                    .SetUpdate(true)
                    .OnComplete(() =>
                    {
                        animCompleteCalback?.Invoke();
                    });
            }
        }

        public override void PlaySelectConfirmHeldReleased(GameObject target,
            Action animCompleteCalback = null)
        {
            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                rectTransform.DOKill();
                rectTransform.DOScale(1, scaleAnimDuration)
                    .SetEase(selectedAnimEaseType)
                    .SetUpdate(true)
                    .OnComplete(() =>
                    {
                        animCompleteCalback?.Invoke();
                    });
            }
        }

        public override void PlaySelectConfirmedDenied(GameObject target,
            Action animCompleteCalback = null)
        {
            var rectTransform = target.GetComponent<RectTransform>();

            if (rectTransform)
            {
                // Completing rather than just killing pushes any in-progress scale or shake to its
                // end value before the new shake starts.
                rectTransform.DOKill(true);

                // Example: shakeDirection (1, 0) with shakeStrength 10 gives a 10-unit horizontal
                // shake with no vertical movement. shakeAngle is passed as DOTween's randomness
                // argument.
                Vector2 directionAndStrength = shakeDirection * shakeStrength;
                rectTransform.DOShakeAnchorPos(animDuration, new Vector3(directionAndStrength.x, directionAndStrength.y, 0),
                        vibrationStrength, shakeAngle)
                    .SetEase(denyShakeTween)
                    .SetUpdate(true)
                    .OnKill(() =>
                    {
                        // Hooked to OnKill, so the callback fires when the shake finishes and
                        // auto-kills, and also when another call's DOKill cuts it short.
                        animCompleteCalback?.Invoke();
                    });
            }
        }
    }
}
