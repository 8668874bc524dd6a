/*
 * Returns the camera to the current zone's configured framing. Play reads camera settings from the
 * zone's visual data and passes them to PlayCameraEffectWrapper. That method makes the virtual
 * camera follow the target group again and reverts the group, then either snaps or tweens. With a
 * non-positive duration, the offset and FOV stacks are cleared at once and the rotation and follow
 * offset are set directly. Otherwise all three stacks are cleared over the duration and a timer
 * fires the callback.
 */
using System;
using Cinemachine;
using DG.Tweening;
using UnityEngine;

namespace ProjectStar
{
    public class GenericCamRestore : ScreenEffectBase
    {
        public Ease easeType;

        public override void Play(System.Action completionCallback)
        {
            // Unlike FadeAudioEffect, there is no hasCurrentSceneZoneVisual check, so a zone
            // visual must exist.
            SceneZoneVisualsData csvVisual = Contexts.sharedInstance.world.currentSceneZoneVisual.data;
            SceneZoneCameraSettings cameraSettings = new SceneZoneCameraSettings();
            cameraSettings.ExtractCameraSettingsInfo(csvVisual);
            PlayCameraEffectWrapper(cameraSettings, completionCallback);
        }

        /// <summary>
        /// Basically just a wrapper so that it can get called independently by CamAdjustAction
        /// </summary>
        /// <param name="completionCallback"></param>
        protected virtual void PlayCameraEffectWrapper(SceneZoneCameraSettings cameraSettings, System.Action completionCallback)
        {
            DOTween.Kill(ID);
            ID = GetInstanceID();
            CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
            CinemachineTransposer cinemachineTransposer = cameraRootBehaviour.transposer;
            CinemachineVirtualCamera vcam = cameraRootBehaviour.virtualCam;
            vcam.Follow = cameraRootBehaviour.targetGroup.transform;
            ScreenEffectHelper.RevertTargetGroup();
            Vector3 baseRotation = vcam.transform.rotation.eulerAngles;
            // Only the pitch comes from the zone settings plus the current modifier; yaw and roll
            // keep their live values.
            baseRotation.x = cameraSettings.rotX + CameraHelper.GetCurrentCameraRotationModifier().x;
            if (GetDuration() <= 0)
            {
                // The snap path clears the offset and FOV stacks but not the rotation stack; the
                // rotation is assigned directly instead.
                Contexts.sharedInstance.view.cameraStacks.offsetStack.Clear();
                Contexts.sharedInstance.view.cameraStacks.fovStack.Clear();
                vcam.transform.rotation = Quaternion.Euler(baseRotation);
                cinemachineTransposer.m_FollowOffset = cameraSettings.followOffSet + CameraHelper.GetCurrentCameraOffsetModifier();
                // Moves the camera to the new pose immediately rather than letting it travel there
                // over following frames.
                vcam.ForceCameraPosition(vcam.Follow.position + cinemachineTransposer.m_FollowOffset, vcam.transform.rotation);
                completionCallback?.Invoke();
            }
            else
            {
                Contexts.sharedInstance.view.cameraStacks.offsetStack.Clear(GetDuration(), easeType);
                Contexts.sharedInstance.view.cameraStacks.fovStack.Clear(GetDuration(), easeType);
                Contexts.sharedInstance.view.cameraStacks.rotationStack.Clear(GetDuration(), easeType);
                if (completionCallback != null)
                {
                    // The timer waits playDuration while the stacks use GetDuration(). It carries
                    // ID, so the next Kill(ID) cancels it.
                    ScreenEffectHelper.TimerCallback(completionCallback, playDuration).SetId(ID);
                }
            }
        }
    }
}
