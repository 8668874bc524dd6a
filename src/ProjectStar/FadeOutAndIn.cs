/*
 * Chains two passes of the inherited fade on the shared fadeBlack image. FadeOut plays over
 * fadeOutDuration, and its callback calls FadeIn, which swaps initialColor and finalColor and
 * replays the fade after a delay. When that reverse fade ends, the virtual camera is tweened to
 * the target group's position plus the follow offset. The camera is then pinned there and made to
 * follow the group, the UI input state is popped, the cutscene owner is cleared if it is the
 * GameObjectManager, the sequence callback runs, and the component destroys itself.
 */
using System;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ProjectStar
{
    public class FadeOutAndIn : FadeOverlay
    {
        public void FadeOut(float fadeOutDuration, float delay, float fadeInDuration, Action onSequenceCompleteCallback)
        {
            // Play reads playDuration, so it has to be set before Play is called.
            playDuration = fadeOutDuration;
            ScreenEffectCanvasBehaviour cineCutsceneBehaiour = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();

            Action fadeOutCallback = () =>
            {
                FadeIn(delay, fadeInDuration, onSequenceCompleteCallback);
            };
            Play(fadeOutCallback);
        }
        
        private void FadeIn(float delay, float fadeInDuration, Action onSequenceCompleteCallback)
        {
            playDuration = fadeInDuration;

            // Swap colors so the same effect can be played in reverse
            Color temp = initialColor;
            // Example: a first pass from clear to black makes the second pass run from black to
            // clear.
            initialColor = finalColor;
            finalColor = temp;
        
            Action fadeInCallback = () =>
            {
                CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
                CinemachineVirtualCamera vcam = cameraRootBehaviour.virtualCam;
                SceneZoneVisualsData zoneEntryData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;
                Vector3 camFollowOffset = vcam.GetCinemachineComponent<CinemachineTransposer>().m_FollowOffset;
                // The camera move starts only after the reverse fade has finished, and it lasts
                // the same fadeInDuration.
                vcam.transform.DOMove(cameraRootBehaviour.targetGroup.transform.position + camFollowOffset, fadeInDuration)
                .SetEase(Ease.InOutQuad)
                    .OnComplete(() =>
                    {
                        // Entire effect done
                        vcam.ForceCameraPosition(vcam.transform.position, vcam.transform.rotation);
                        // The tweened pose is pinned first, then the group becomes the follow
                        // target again, so following resumes from where the tween ended.
                        vcam.m_Follow = cameraRootBehaviour.targetGroup.transform;
                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);

                        if (Contexts.sharedInstance.game.cutsceneOwner.value == GameObjectManager.Instance.gameObject)
                        {
                            Contexts.sharedInstance.game.cutsceneOwner.value = null;
                        }
                        // Invoked without a null check, so FadeOut requires a non-null
                        // onSequenceCompleteCallback.
                        onSequenceCompleteCallback.Invoke();
                        // Removes this component at the end of the sequence, so an instance runs
                        // the fade-out and fade-in chain only once.
                        Destroy(this);
                    });
            };
            PlayWithDelay(fadeInCallback, delay);
        }

        /// <summary>
        /// Unlike the inherited Play, this always starts from initialColor and sets no time-scale
        /// mode. It ignores skipIfAtFinalColor, and the colour tween starts only after delay
        /// seconds.
        /// </summary>
        public void PlayWithDelay(Action completionCallback, float delay)
        {
            DOTween.Kill(ID);
            ID = GetInstanceID();
            ScreenEffectCanvasBehaviour cineCutsceneBehaiour = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
            cineCutsceneBehaiour.fadeBlack.SetActive(true);
            Image image = cineCutsceneBehaiour.fadeBlack.GetComponent<Image>();
            image.color = initialColor;
            image.DOColor(finalColor, playDuration)
                .OnComplete(() =>
                {
                    completionCallback?.Invoke();
                }).SetId(ID)
                .SetDelay(delay);
        }
    }
}
