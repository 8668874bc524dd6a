/*
 * Animates a circular cutout on the screen-effect canvas and keeps it centred on a chosen point.
 * Play kills any earlier tween under this effect's ID and calls ResetEffect, which hides the
 * canvas display objects and sets the mask and underlay to oversized starting sizes. Play then
 * enables both cutout objects, places the mask, and tweens the mask's size toward a fraction of
 * the screen. For every target type except ScreenCenter, the mask is placed again on each tween
 * update by projecting a world point through the main camera, so a moving target stays inside the
 * circle. The completion callback runs when the size tween ends.
 */
using System;
using Cinemachine;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class CircleFocus : ScreenEffectBase
    {
        /// <summary>
        /// Selects how CalculateFocusWorldPos finds the world point. ScreenCenter skips projection
        /// entirely, and Play anchors the mask at the canvas origin instead.
        /// </summary>
        public enum CircleFocusTargetType
        {
            Position, // Takes in a target world position
            Transform, // Takes in a target transform, will follow that target
            PlayerCharacters, // Target, follow and look at leader
            ScreenCenter,
        }
        
        [Header("[Effect Config]")]
        [Tooltip("start of the effect, factor of the screen size")]
        [Range(0.0f, 1.0f)]
        public float initialSizeFactor = 1.0f;
        [Tooltip("End of the effect, factor of the screen size")]
        [Range(0.0f, 1.0f)]
        public float finalSizeFactor = 1.0f;
        [Tooltip("Ensure that circle is truly out of screen")]
        public float outOfScreenFactor = 4.0f;
        [Tooltip("Offset world y before converting to screen pos, for example player center is at bottom of sprite")]
        public float yWorldOffset = 5.0f;
        public CircleFocusTargetType circleFocusTargetType;
        public Ease cricleScaleEaseType;
        /// <summary>
        /// Used for the Position type, and also as the fallback when the Transform type has no
        /// targetTransform assigned.
        /// </summary>
        public Vector3 targetWorldPos;
        public Transform targetTransform;

        private bool TargetPosition()
        {
            return circleFocusTargetType == CircleFocusTargetType.Position;
        }
        
        private bool TargetTransform()
        {
            return circleFocusTargetType == CircleFocusTargetType.Transform;
        }
        
        private bool TargetPlayerCharacters()
        {
            return circleFocusTargetType == CircleFocusTargetType.PlayerCharacters;
        }

        public override void ResetEffect()
        {
            // The running size tween is stopped first; otherwise its next update would overwrite
            // the sizes set below.
            DOTween.Kill(ID);
            ScreenEffectCanvasBehaviour screenEffectCanvasBehaviour = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();

            screenEffectCanvasBehaviour.ToggleDisplayObjects(false);
            Vector3 screenSize = new Vector2(Screen.width, Screen.height);
            Vector2 finalSize = new Vector2(screenSize.x, screenSize.y) * GetFinalOutOfScreenFactor();
            // Example: a 1920x1080 screen with canvas scale 0.5 and outOfScreenFactor 4 gives a
            // factor of 1/0.5 + 4 = 6. The underlay becomes 11520x6480, and with initialSizeFactor
            // 0.5 the mask becomes 5760x3240.
            screenEffectCanvasBehaviour.cutoutMask.GetComponent<RectTransform>().sizeDelta = finalSize * initialSizeFactor;
            screenEffectCanvasBehaviour.cutoutUnderlay.GetComponent<RectTransform>().sizeDelta = finalSize;
        }
        
        public override void Play(Action completionCallback)
        {
            DOTween.Kill(ID);
            // After killing the tween under the old ID, this object's instance ID is adopted so
            // ResetEffect and later plays can kill the new tween.
            ID = GetInstanceID();
            Canvas screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value;
            Camera camera = Contexts.sharedInstance.view.mainCameraEntity.camera.value;
            ScreenEffectCanvasBehaviour behaviour = screenEffectCanvas.GetComponent<ScreenEffectCanvasBehaviour>();

            ResetEffect();
            behaviour.cutoutMask.SetActive(true);
            behaviour.cutoutUnderlay.SetActive(true);

            if (circleFocusTargetType != CircleFocusTargetType.ScreenCenter)
            {
                // Positions the mask once before the tween starts, so the first frame is already
                // centred on the target.
                UpdateNonScreenCenterCutoutMaskTransform();
            }
            else if (circleFocusTargetType == CircleFocusTargetType.ScreenCenter)
            {
                behaviour.cutoutMask.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            }

            Vector3 screenSize = new Vector2(Screen.width, Screen.height);
            Vector2 finalSize = new Vector2(screenSize.x, screenSize.y) * finalSizeFactor;
            // Example: initial 0.2 and final 1.0 on 1920x1080 with factor 6 tweens to 11520x6480,
            // opening past the edges. When closing, for example with final 0.3, the target is
            // simply 576x324.
            if (finalSizeFactor > initialSizeFactor)
            {
                finalSize *= GetFinalOutOfScreenFactor();
            }
            
            
            
            // When ignoreTimeScale is set, the tween runs on independent update and keeps going
            // while the time scale is zero.
            behaviour.cutoutMask.GetComponent<RectTransform>().DOSizeDelta(finalSize, playDuration)
                .SetEase(cricleScaleEaseType)
                .SetUpdate(ignoreTimeScale)
                .SetId(ID)
                .OnComplete(() => { completionCallback?.Invoke(); }).OnUpdate(() =>
                {
                    if (circleFocusTargetType != CircleFocusTargetType.ScreenCenter)
                    {
                        // Re-projects every update so a moving Transform target or the camera
                        // look-at point is tracked during the whole tween.
                        UpdateNonScreenCenterCutoutMaskTransform();
                    }
                });
            
            
        }

        // Part of the circle is cut off, so we can't just take the screen size and multiply it
        // to get a perfectly extended circle
        float GetFinalOutOfScreenFactor()
        {
            Canvas cutSceneCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value;
            // Dividing by the canvas x scale converts screen pixels into canvas units, and
            // outOfScreenFactor adds margin on top. A canvas x scale of 0 would give an infinite
            // factor.
            return 1.0f / cutSceneCanvas.transform.localScale.x + outOfScreenFactor;
        }
        
        void UpdateNonScreenCenterCutoutMaskTransform()
        {
            Canvas screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value;
            Camera camera = Contexts.sharedInstance.view.mainCameraEntity.camera.value;
            ScreenEffectCanvasBehaviour behaviour = screenEffectCanvas.GetComponent<ScreenEffectCanvasBehaviour>();

            if (circleFocusTargetType != CircleFocusTargetType.ScreenCenter)
            {
                // Requires the main camera to have a parent transform, because the target group is
                // searched for under that parent.
                CinemachineTargetGroup targetGroup = camera.transform.parent.GetComponentInChildren<CinemachineTargetGroup>();
                Vector3 focalWorldPos = CalculateFocusWorldPos(targetGroup);
                focalWorldPos.y += yWorldOffset;
                // Example: a target at y 0 with yWorldOffset 5 projects the world point (x, 5, z),
                // and that screen point becomes the mask's position.
                Vector3 focusScreenPos = camera.WorldToScreenPoint(focalWorldPos);
                behaviour.cutoutMask.transform.position = focusScreenPos;
            }
        }
        
        Vector3 CalculateFocusWorldPos(CinemachineTargetGroup cinemachineTargetGroup)
        {
            // A Transform type with a null targetTransform does not throw; it falls through to
            // targetWorldPos.
            if (circleFocusTargetType == CircleFocusTargetType.Transform && targetTransform != null)
            {
                return targetTransform.position;
            }
            if (circleFocusTargetType == CircleFocusTargetType.PlayerCharacters)
            {
                return CameraHelper.GetCamLookAtTargetPos();
            }
            return targetWorldPos;
        }
    }
}
