/*
 * Moves the scene's Cinemachine virtual camera by a fixed offset, either at once or through a
 * DOTween move tagged with this object's instance ID. Because of that tag, a later Play or
 * ResetEffect can kill the move. Play records the start position, which ResetEffect puts back.
 * PlayComplete hands the camera's final transform position to Cinemachine's state.
 */
using System;
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class CameraMoveByOffsetScreenEffect : ScreenEffectBase
{
    public Vector3 offset;
    public Ease ease;
    public bool useTargetGroupPosAsStartPos;

    private Vector3 originalPos = new Vector3();

    public override void Play(Action completionCallback)
    {
        // Stop existing tween first 

        DG.Tweening.DOTween.Kill(ID);

        ID = GetInstanceID();

        CameraRootBehaviour root = Contexts.sharedInstance.view.cameraRoot.value;
        CinemachineVirtualCamera vc = root.virtualCam;
        Vector3 startPos = vc.transform.position;

        if (useTargetGroupPosAsStartPos)
        {
            CinemachineTargetGroup group = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
            group.DoUpdate();
            // The start is the target group's freshly updated position plus the transposer's
            // follow offset. For example, a group at (0,0,0), a follow offset of (0,5,-10) and an
            // offset field of (2,0,0) give an end of (2,5,-10).
            startPos = group.transform.position + root.transposer.m_FollowOffset;
        }

        originalPos = startPos;

        Vector3 endPos = startPos + offset;

        // Follow is cleared so the virtual camera stops tracking a target while its transform is
        // moved directly.
        vc.Follow = null;

        // With a zero or negative duration the camera jumps to the end, the callback runs at once
        // and no tween is created.
        if (GetDuration() <= 0)
        {
            vc.transform.position = endPos;
            vc.ForceCameraPosition(endPos, vc.transform.rotation);
            completionCallback?.Invoke();
            return;
        }

        vc.transform.DOMove(endPos, playDuration).SetEase(ease).SetUpdate(ignoreTimeScale).OnComplete(() =>
        {
            completionCallback?.Invoke();
        }).SetId(ID);
    }

    public override void PlayComplete()
    {
        base.PlayComplete();

        CinemachineVirtualCamera vc = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;

        vc.ForceCameraPosition(vc.transform.position, vc.transform.rotation);
    }

    public override void ResetEffect()
    {
        DOTween.Kill(ID);

        CinemachineVirtualCamera vc = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
        vc.transform.position = originalPos;
    }
}
