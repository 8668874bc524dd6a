/*
 * Pans the Cinemachine world camera from a pan input axis, either by sliding it off its follow
 * point or by rotating it away from its starting angle, as chosen by the preset's pan mode.
 * Initialize caches the virtual camera and target group from the camera root and records the
 * starting position and rotation, so the camera root must already be linked. Execute runs each
 * frame in the world input state. It turns each entity's axis into a displacement and drives
 * half-second DOTween moves or rotations of the camera transform.
 */
using Cinemachine;
using DG.Tweening;
using Entitas;
using UnityEngine;
using ProjectStar;

public class CameraPanSystem : IInitializeSystem, ISystem, IExecuteSystem
{
    private InputContext inputContext;
    private ViewContext viewContext;

    private IGroup<InputEntity> entities;

    private CameraPresetConfig cameraConfig;
    private CinemachineVirtualCamera vCamera;
    private CinemachineTargetGroup vCamTargetGroup;

    private Vector3 currentPosition;
    private Vector3 previousPosition;

    private Vector3 currentRotation;
    private Vector3 previousRotation;
    /// <summary>
    /// Base for every rotation pan: each target is this angle plus the scaled input, so rotations
    /// never add up across frames.
    /// </summary>
    private Vector3 originalRotation;

    private bool isReturnToDefault;

    public CameraPanSystem(Contexts contexts)
    {
        inputContext = contexts.input;
        viewContext = contexts.view;
        // Every input entity that has a pan axis is in this group, and Execute handles each one in
        // turn.
        entities = inputContext.GetGroup(InputMatcher.CameraPanInputAxis);

        cameraConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.cameraPresets;
    }

    public void Initialize()
    {
        vCamera = viewContext.cameraRoot.value.virtualCam;
        vCamTargetGroup = viewContext.cameraRoot.value.targetGroup;

        //Position
        currentPosition = vCamera.transform.position;
        previousPosition = currentPosition;

        //Rotation
        currentRotation = vCamera.transform.eulerAngles; 
        previousRotation = currentRotation;
        originalRotation = currentRotation;

        isReturnToDefault = false;
    }

    public void Execute()
    {
        // prevent jank world camera effect from being handled by core camera manager.
        if (inputContext.GetCurrentInputState() != InputState.World || viewContext.isOverrideCameraEffect)
        {
            Debug.Log("The camera should be handled over to the overriding effect.");
            return;
        }

        foreach (var e in entities)
        {
            // The displacement's x ends up holding the axis's yaw value and its y the pitch value,
            // and both pan modes below scale them in that order.
            float yawDegrees = e.cameraPanInputAxis.pitch ;
            float pitchDegrees = e.cameraPanInputAxis.yaw;

            //Value input
            Vector3 displacementVector = new Vector3(pitchDegrees, yawDegrees, 0);
            // Inputs whose squared length is not above Constants.EPSILON count as idle.
            bool isCamPan = displacementVector.sqrMagnitude > Constants.EPSILON;

            Debug.Log("displacementVector: " + displacementVector.sqrMagnitude);

            switch (cameraConfig.panMode)
            {
                case CameraPresetConfig.PanMode.Offset:
                    {
                        // Follow return easing
                        if (vCamera.Follow == null && !isCamPan)
                        {
                            // With no pan and Follow detached, the camera eases back to where the
                            // transposer would place it (target group plus follow offset). Follow
                            // is restored only on arrival, and ForceCameraPosition first syncs
                            // Cinemachine to the tweened pose so it does not snap.
                            Vector3 followOffset = viewContext.cameraRoot.value.transposer.m_FollowOffset;
                            Vector3 offsetPosition = vCamTargetGroup.transform.position + followOffset;
                            // Resetting previousPosition keeps the next pan target from being
                            // taken as a repeat of the last one.
                            previousPosition = offsetPosition;
                            vCamera.transform.DOMove(offsetPosition, 0.5f).onComplete += () =>
                            {
                                vCamera.ForceCameraPosition(vCamera.transform.position, vCamera.transform.rotation);
                                vCamera.Follow = vCamTargetGroup.transform;
                            };
                        }

                        if (isCamPan)
                        {
                            Debug.Log("Panning camera ... should trigger only when values are changed to allow movement easing.");
                            Vector3 followOffset = viewContext.cameraRoot.value.transposer.m_FollowOffset;
                            Vector3 offsetPosition = vCamTargetGroup.transform.position + followOffset;
                            // The target is the follow point shifted by the input times
                            // maxPanOffset in x and y; e.g. displacement (0.5, -1) with
                            // maxPanOffset (4, 2) shifts it by (2, -2, 0).
                            currentPosition = offsetPosition + new Vector3(
                                displacementVector.x * cameraConfig.maxPanOffset.x,
                                displacementVector.y * cameraConfig.maxPanOffset.y,
                                0f);
                            // An unchanged target leaves the running tween alone, so its easing
                            // finishes instead of restarting every frame.
                            if (currentPosition == previousPosition)
                            {
                                break;
                            }
                            previousPosition = currentPosition;
                            // Follow is cleared so Cinemachine stops placing the camera over the
                            // tween, and DOKill stops any earlier move so that two tweens don't
                            // fight.
                            vCamera.Follow = null;
                            vCamera.transform.DOKill();
                            vCamera.transform.DOMove(currentPosition, 0.5f);
                        }
                        break;
                    }
                case CameraPresetConfig.PanMode.Rotation:
                    {
                        Debug.Log("isCamPan: " + isCamPan.ToString());
                        // Only a non-zero input starts a rotation tween, and idle input leaves the
                        // camera at its last angle.
                        if (isCamPan)
                        {
                            Debug.Log("Panning camera ... should trigger only when values are changed to allow movement easing.");
                            // Pitch comes from the negated y and yaw from x; e.g. displacement (1,
                            // 0.5) with maxPanRotation (10, 20) gives (-5, 20, 0) added to the
                            // original angles.
                            Vector3 eulerRotation = new Vector3(
                                -displacementVector.y * cameraConfig.maxPanRotation.x,
                                displacementVector.x * cameraConfig.maxPanRotation.y,
                                0f);
                            currentRotation = originalRotation + eulerRotation;
                            previousRotation = currentRotation;
                            vCamera.transform.DOKill();
                            vCamera.transform.DORotate(currentRotation, 0.5f);

                            isReturnToDefault = true;
                        }
                        break;
                    }
            }
        }
    }
}
