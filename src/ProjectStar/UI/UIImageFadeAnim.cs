/*
 * Fades a UI Image's alpha between initialAlpha and finalAlpha while keeping its RGB colour. Intro
 * sets initialAlpha, then tweens to finalAlpha after preshowIntroDelay. Outro tweens from the
 * current alpha back to initialAlpha after preshowOutroDelay. SnapIntro jumps straight to
 * finalAlpha, and Reset returns to initialAlpha, both killing running fades first. If the target
 * has no Image, intro and outro invoke the callback at once so waiting callers proceed, while
 * SnapIntro and Reset simply return.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ProjectStar.UI
{
    [Serializable]
    public class UIImageFadeAnim : UIAnimBase
    {
        #region property

        public float initialAlpha;
        public float finalAlpha = 1;

        /// <summary>
        /// Seconds DOTween waits before the fade starts. With ignoreTimeScale set, the delay also
        /// counts unscaled time.
        /// </summary>
        public float preshowIntroDelay;
        public float preshowOutroDelay;

        #endregion
        #region constructor

        #endregion
        #region method
        public override void PlayIntro(GameObject target, Action animCompleteCalback = null)
        {
            var targetImage = target.GetComponent<Image>();

            if (targetImage == null){
                animCompleteCalback?.Invoke();
                return;
            }

            // The start alpha is set before the delayed tween, so the image sits at initialAlpha
            // during preshowIntroDelay instead of showing its previous value.
            SetImageAlpha(targetImage, initialAlpha);

            if (targetImage)
            {
                targetImage.DOKill();
                targetImage.DOFade(finalAlpha, animDuration)
                    .SetUpdate(ignoreTimeScale)
                    .SetEase(introAnimEaseType)
                    .SetDelay(preshowIntroDelay)
                    .OnComplete(() =>{
                        animCompleteCalback?.Invoke();
                    });
            }
        }

        /// <summary>
        /// Applies the intro's end state with no tween. The callback is not invoked on any path.
        /// </summary>
        public override void SnapIntro(GameObject target, Action animCompleteCalback = null)
        {
            var targetImage = target.GetComponent<Image>();

            if (targetImage == null){
                return;
            }

            if (targetImage)
            {
                targetImage.DOKill();
                SetImageAlpha(targetImage, finalAlpha);
            }
        }

        public override void PlayOutro(GameObject target, Action animCompleteCalback = null)
        {
            var targetImage = target.GetComponent<Image>();

            if (targetImage == null){
                animCompleteCalback?.Invoke();
                return;
            }

            if (targetImage)
            {
                targetImage.DOKill();
                // No starting alpha is set, so an intro interrupted partway fades out from
                // wherever it stopped.
                targetImage.DOFade(initialAlpha, animDuration)
                    .SetUpdate(ignoreTimeScale)
                    .SetEase(outroAnimEaseType)
                    .SetDelay(preshowOutroDelay)
                    .OnComplete(() => animCompleteCalback?.Invoke());

            }
        }

        public override void Reset(GameObject target)
        {
            var targetImage = target.GetComponent<Image>();

            if (targetImage == null){
                return;
            }

            if (targetImage)
            {
                targetImage.DOKill();
                SetImageAlpha(targetImage, initialAlpha);
            }
        }

        /// <summary>
        /// Color is a struct, so a new Color is built from the old RGB and the new alpha and
        /// assigned back. Changing only the alpha on the copy returned by the getter would not
        /// update the image.
        /// </summary>
        private void SetImageAlpha(Image targetImage, float value)
        {
            targetImage.color = new Color(targetImage.color.r,
                targetImage.color.g,
                targetImage.color.b,
                value);
        }
        #endregion
    }
}
