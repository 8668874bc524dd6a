/*
 * Animates two cinematic bars on the screen-effect canvas. ResetEffect kills running bar tweens
 * and sets both bar heights to initialScreenCoverage of half the screen height. Play then
 * activates the bar root and tweens both heights to finalScreenCoverage in one sequence,
 * optionally fading their alpha, and invokes the callback when the sequence completes. If the
 * canvas has no ScreenEffectCanvasBehaviour, nothing happens, including the callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ProjectStar
{
    public class LetterBox : ScreenEffectBase
    {
        [Tooltip("0 is for no coverage, 1 for full coverage")]
        [Range(0.0f, 1.0f)]
        public float initialScreenCoverage = 0.5f;
        
        [Tooltip("0 is for no coverage, 1 for full coverage")]
        [Range(0.0f, 1.0f)]
        public float finalScreenCoverage = 0.5f;
        public Ease easeType;
        public bool fade;
        public float initialAlpha;
        public float finalAlpha;
        public float fadeDuration;
        public float fadeStartDelay;

        public override void Play(System.Action completionCallback)
        {
            Canvas lbCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value;
            ScreenEffectCanvasBehaviour behaviour = lbCanvas.GetComponent<ScreenEffectCanvasBehaviour>();
            // Without the behaviour, the completion callback is never invoked, so anything waiting
            // on it does not continue.
            if (behaviour)
            {
                ResetEffect();
                float targetHeight = CalculateFinalLetterBoxHeight(finalScreenCoverage);
                // A width delta of 0 leaves the bars at their anchored width; only the height
                // changes.
                Vector2 finalSizeDelta = new Vector2(0f, targetHeight);

                behaviour.letterBoxRoot.gameObject.SetActive(true);
                Image letterBoxTopComponent = behaviour.letterBoxTop;
                Image letterBoxBtmComponent = behaviour.letterBoxBtm;

                Sequence seq = DOTween.Sequence();
                // The sequence always runs on independent update, regardless of the inherited
                // ignoreTimeScale setting.
                seq.SetUpdate(true);
                // This fixed string ID is shared by every LetterBox, so resetting any one of them
                // stops a sequence started by another.
                seq.SetId("letterBoxTweenSeq");

                seq.Join(letterBoxTopComponent.rectTransform.DOSizeDelta(finalSizeDelta, playDuration).SetEase(easeType));
                seq.Join(letterBoxBtmComponent.rectTransform.DOSizeDelta(finalSizeDelta, playDuration).SetEase(easeType));

                if (fade)
                {
                    Color tempColor = letterBoxTopComponent.color;
                    // Alpha is set to initialAlpha before the fade is joined. The fade starts
                    // fadeStartDelay into the sequence and lasts playDuration, which can make the
                    // sequence outlast the height tweens.
                    tempColor.a = initialAlpha;
                    letterBoxTopComponent.color = tempColor;
                    seq.Join(letterBoxTopComponent.DOFade(finalAlpha, playDuration).SetDelay(fadeStartDelay));

                    tempColor = letterBoxBtmComponent.color;
                    tempColor.a = initialAlpha;
                    letterBoxBtmComponent.color = tempColor;
                    seq.Join(letterBoxBtmComponent.DOFade(finalAlpha, playDuration).SetDelay(fadeStartDelay));
                }

                seq.OnComplete(() =>
                {
                    completionCallback?.Invoke();
                });
            }
        }

        float CalculateFinalLetterBoxHeight(float screenCoverage)
        {
            // Example: a 1080-pixel display with coverage 0.5 gives 0.5 × 540 = 270 per bar, so
            // the two bars together cover half the screen. Screen.currentResolution is the
            // display's resolution, not the window size.
            float halfScreenDimensions = Screen.currentResolution.height * 0.5f;
            return screenCoverage * halfScreenDimensions;
        }

        public override void ResetEffect()
        {
            base.ResetEffect();
            ScreenEffectCanvasBehaviour behaviour = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();

            if (behaviour)
            {
                float targetHeight = CalculateFinalLetterBoxHeight(initialScreenCoverage);
                Vector2 finalSizeDelta = new Vector2(0.0f, targetHeight);

                Image letterBoxTopComponent = behaviour.letterBoxTop;
                Image letterBoxBtmComponent = behaviour.letterBoxBtm;
                // Kills the sequence by its ID and every tween on each image and RectTransform, so
                // no stray fade or resize overwrites the heights set below.
                DOTween.Kill("letterBoxTweenSeq");
                letterBoxTopComponent.DOKill();
                letterBoxBtmComponent.DOKill();
                letterBoxTopComponent.rectTransform.DOKill();
                letterBoxBtmComponent.rectTransform.DOKill();
                letterBoxTopComponent.rectTransform.sizeDelta = finalSizeDelta;
                letterBoxBtmComponent.rectTransform.sizeDelta = finalSizeDelta;
            }
        }
    }
}
