/*
 * Turns its edit flags into camera stack entries. The offset entry takes the transposer's current
 * follow offset with chosen axes replaced, the FOV entry takes targetFOV, and the rotation entry
 * takes the virtual camera's live Euler angles with chosen axes replaced. The out-parameter Play
 * overloads push each enabled entry onto its stack with the duration and ease, and hand the
 * entries back so callers can later clear them; ExtractStackInfo builds the same entries without
 * pushing. Play can also aim at the centre of lookAtTargets or replace the group members, and can
 * schedule a completion timer.
 */
using System;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

namespace ProjectStar
{
    public class GenericCamFocus : ScreenEffectBase
    {
        /// <summary>
        /// If both this and editTargetGroup are set, Play runs only the look-at branch. The flags
        /// themselves are left unchanged.
        /// </summary>
        [Tooltip("This is exclusive from editTargetGroup, enabling this will automatically disable target group")]
        [Space]
        public bool editLookAtPt;
        public GameObject[] lookAtTargets;

        [Space]
        public bool editTargetGroup;
        public GameObject[] newTargets;

        [Space]
        public bool editFOV;
        public float targetFOV;

        /// <summary>
        /// Controls only whether an offset entry is pushed. The X/Y/Z flags still shape the offset
        /// passed to the look-at tween even when this is false.
        /// </summary>
        [Space]
        public bool editTargetOffset;
        [Header("Optional parameters")]
        [Space]
        public bool editTargetOffsetX;
        public float targetOffsetX;
        [Space]
        public bool editTargetOffsetY;
        public float targetOffsetY;
        [Space]
        public bool editTargetOffsetZ;
        public float targetOffsetZ;

        public bool editVCamRotX;
        [Tooltip("determines the leveling of the cam, ie the pitch")]
        public float VCamRotX;
        public bool editVCamRotY;
        public float VCamRotY;

        [Space]
        public Ease easeType;
        
        [Tooltip("Whether the effect is considered \"persistent\" in terms of the camera stack. If so, this effect will remain after doing a basic clear on the camera stacks.")]
        public bool isCamPersistent;
        [Tooltip("Whether the effect is considered to be an override in terms of the camera stack. if so, this effect will disregard all previous camera calculations and will be used directly.")]
        public CameraStackInfoType cameraStackInfoType;
        
        /// <summary>
        /// The pending completion timer is tracked here, separately from ID, so the next Play can
        /// kill it before scheduling a new one.
        /// </summary>
        private Sequence timerSequence;

        /// <summary>
        /// Copies only the FOV, offset and rotation settings. Look-at, target group, ease and
        /// stack-type fields keep their own values.
        /// </summary>
        public void CopyBasicCameraValues(GenericCamFocus other)
        {
            this.editFOV = other.editFOV;
            this.targetFOV = other.targetFOV;
            this.editTargetOffset = other.editTargetOffset;
            this.editTargetOffsetX = other.editTargetOffsetX;
            this.editTargetOffsetY = other.editTargetOffsetY;
            this.editTargetOffsetZ = other.editTargetOffsetZ;
            this.targetOffsetX = other.targetOffsetX;
            this.targetOffsetY = other.targetOffsetY;
            this.targetOffsetZ = other.targetOffsetZ;
            this.editVCamRotX = other.editVCamRotX;
            this.VCamRotX = other.VCamRotX;
            this.editVCamRotY = other.editVCamRotY;
            this.VCamRotY = other.VCamRotY;
        }
        public void ExtractStackInfo(out CameraOffsetStackInfo offsetStackInfo, out CameraFovStackInfo fovStackInfo, out CameraRotationStackInfo rotationStackInfo)
        {
            // Each out value stays null when its flag is off, so callers must null-check before
            // using or removing an entry.
            offsetStackInfo = null;
            fovStackInfo = null;
            rotationStackInfo = null;
            
            CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
            Vector3 camOffsetAfterCalculations = PrepareTargetOffset();
            if (editTargetOffset)
            {
                offsetStackInfo = new CameraOffsetStackInfo(camOffsetAfterCalculations, cameraStackInfoType, isCamPersistent);
            }
            if (editFOV)
            {
                fovStackInfo = new CameraFovStackInfo(targetFOV, cameraStackInfoType, isCamPersistent);
            }
            if (editVCamRotX || editVCamRotY)
            {

                // Example: live angles (20, 45, 0) with only editVCamRotX set to 35 give (35, 45,
                // 0). Axes that are not edited take the camera's value at call time.
                Vector3 rotationAfterCalculations = cameraRootBehaviour.virtualCam.transform.rotation.eulerAngles;
                if (editVCamRotX)
                {
                    rotationAfterCalculations.x = VCamRotX;
                }
                if (editVCamRotY)
                {
                    rotationAfterCalculations.y = VCamRotY;
                }
                rotationStackInfo = new CameraRotationStackInfo(rotationAfterCalculations, CameraStackInfoType.OVERRIDE, isCamPersistent);
            }
        }
        
        /// <summary>
        /// Play the GenericCamFocus effect. This version returns the specific stack info, so that it can be used in conjunction
        /// with the StackController clear to return camera back.
        /// </summary>
        public void Play(out CameraOffsetStackInfo offsetStackInfo, out CameraFovStackInfo fovStackInfo, out CameraRotationStackInfo rotationStackInfo, System.Action completionCallback = null)
        {
            // Uses the inherited playDuration as the tween and timer duration.
            Play(playDuration, out offsetStackInfo, out fovStackInfo, out rotationStackInfo, completionCallback);
        }

        /// <summary>
        /// Play the GenericCamFocus effect. This version returns the specific stack info, so that it can be used in conjunction
        /// with the StackController clear to return camera back.
        /// </summary>
        public void Play(float duration, out CameraOffsetStackInfo offsetStackInfo, out CameraFovStackInfo fovStackInfo,
            out CameraRotationStackInfo rotationStackInfo, System.Action completionCallback = null)
        {
            offsetStackInfo = null;
            fovStackInfo = null;
            rotationStackInfo = null;

            // Kills the tweens and pending timer of a previous play, so overlapping plays cannot
            // fire two completions.
            DOTween.Kill(ID);
            if (timerSequence != null)
            {
                timerSequence.Kill();
                timerSequence = null;
            }

            ID = GetInstanceID();
            CameraRootBehaviour cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;

            // Computed even when editTargetOffset is false, because the look-at tween below also
            // uses it.
            Vector3 camOffsetAfterCalculations = PrepareTargetOffset();
            if (editTargetOffset)
            {
                offsetStackInfo = new CameraOffsetStackInfo(camOffsetAfterCalculations, cameraStackInfoType, isCamPersistent);
                Contexts.sharedInstance.view.cameraStacks.offsetStack.Push(offsetStackInfo, duration, easeType);
            }
            if (editFOV)
            {
                fovStackInfo = new CameraFovStackInfo(targetFOV, cameraStackInfoType, isCamPersistent);
                Contexts.sharedInstance.view.cameraStacks.fovStack.Push(fovStackInfo, duration, easeType);
            }
            if (editVCamRotX || editVCamRotY)
            {
                Vector3 rotationAfterCalculations = cameraRootBehaviour.virtualCam.transform.rotation.eulerAngles;
                if (editVCamRotX)
                {
                    rotationAfterCalculations.x = VCamRotX;
                }
                if (editVCamRotY)
                {
                    rotationAfterCalculations.y = VCamRotY;
                }
                rotationStackInfo = new CameraRotationStackInfo(rotationAfterCalculations, CameraStackInfoType.OVERRIDE, isCamPersistent);
                Contexts.sharedInstance.view.cameraStacks.rotationStack.Push(rotationStackInfo, duration, easeType);
            }
            
            if (editLookAtPt)
            {
                // The group stays disabled afterwards. Within this class, only a later play that
                // takes the editTargetGroup branch re-enables it.
                cameraRootBehaviour.targetGroup.enabled = false;
                ScreenEffectHelper.TweenLookAtPt(ScreenEffectHelper.GetCenter(lookAtTargets), duration, camOffsetAfterCalculations);
            }
            else if (editTargetGroup)
            {
                cameraRootBehaviour.targetGroup.enabled = true;
                ScreenEffectHelper.EditTargetGroup(newTargets);
            }
            

            // With no callback no timer is created, and timerSequence stays null after the kill
            // above.
            if (completionCallback != null)
            {
                timerSequence = ScreenEffectHelper.TimerCallback(completionCallback, duration);
            }
        }

        /// <summary>
        /// Only turns flags on and never clears them, so settings from earlier calls persist.
        /// editTargetOffset is not set here, so adjusted offsets are pushed as an entry only if it
        /// is already true.
        /// </summary>
        public void ApplyCameraAdjustInfo(CameraAdjustInfo info)
        {
            if (info.adjustFOV)
            {
                editFOV = info.adjustFOV;
                targetFOV = info.FOV;
            }

            if (info.adjustFollowOffsetX)
            {
                editTargetOffsetX = true;
                targetOffsetX = info.followOffsetX;
            }

            if (info.adjustFollowOffsetY)
            {
                editTargetOffsetY = true;
                targetOffsetY = info.followOffsetY;
            }

            if (info.adjustFollowOffsetZ)
            {
                editTargetOffsetZ = true;
                targetOffsetZ = info.followOffsetZ;
            }

            if (info.adjustRotX)
            {
                editVCamRotX = true;
                VCamRotX = info.rotX;
            }

            if (info.adjustRotY)
            {
                editVCamRotY = true;
                VCamRotY = info.rotY;
            }
        }

        public override void Play(System.Action completionCallback)
        {
            CameraOffsetStackInfo offsetStackInfo;
            CameraFovStackInfo fovStackInfo;
            CameraRotationStackInfo rotationStackInfo;
            // The returned entries are discarded, so callers of this overload have no handle to
            // remove them individually.
            Play(out offsetStackInfo, out fovStackInfo, out rotationStackInfo, completionCallback);
        }

        private Vector3 PrepareTargetOffset()
        {
            // Example: a current follow offset of (0, 10, -15) with only editTargetOffsetY set to
            // 6 yields (0, 6, -15).
            Vector3 targetOffset = Contexts.sharedInstance.view.cameraRoot.value.transposer.m_FollowOffset;
            if (editTargetOffsetX)
            {
                targetOffset.x = targetOffsetX;
            }
            if (editTargetOffsetY)
            {
                targetOffset.y = targetOffsetY;
            }
            if (editTargetOffsetZ)
            {
                targetOffset.z = targetOffsetZ;
            }

            return targetOffset;
        }
    }
}
