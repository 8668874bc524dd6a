/*
 * Tweens the shared fadeBlack image from initialColor to finalColor over playDuration. Options let
 * the fade start from the current colour, skip when the image already matches, or finish instantly
 * when the duration is zero. ResetEffect hides the image and Play shows it again.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ProjectStar
{
    public class FadeOverlay : ScreenEffectBase
    {
        /// <summary>
        /// When true, the fade starts from whatever colour the image already has, and ResetEffect
        /// leaves that colour unchanged.
        /// </summary>
        public bool fadeFromCurrColor;

        public override void ResetEffect()
        {
            DOTween.Kill(ID);
            ScreenEffectCanvasBehaviour behaviour = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
            behaviour.fadeBlack.SetActive(false);
            Image image = behaviour.fadeBlack.GetComponent<Image>();
            if (!fadeFromCurrColor)
            {
                image.color = initialColor;
            }
        }
        
        [Tooltip("if true, this will not fade it it's already at the final color")]
        public bool skipIfAtFinalColor;
        public Color initialColor;
        public Color finalColor;

        public override void Play(System.Action completionCallback)
        {
            DOTween.Kill(ID);
            ID = GetInstanceID();
            ScreenEffectCanvasBehaviour cineCutsceneBehaiour = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
            cineCutsceneBehaiour.fadeBlack.SetActive(true);
            Image image = cineCutsceneBehaiour.fadeBlack.GetComponent<Image>();

            // Don't do anything and auto complete if it's already the color we want to be
            if (skipIfAtFinalColor && image.color == finalColor)
            {
                completionCallback?.Invoke();
                return;
            }
            if (!fadeFromCurrColor)
            {
                image.color = initialColor;
            }
            // If duration is zero, just set the color directly and return
            if (playDuration == 0f)
            {
                image.color = finalColor;
                completionCallback?.Invoke();
                return;
            }
            image.DOColor(finalColor, playDuration)
                .SetUpdate(ignoreTimeScale)
                .OnComplete(() =>
                {
                    completionCallback?.Invoke();
                }).SetId(ID);
        }
    }
}
