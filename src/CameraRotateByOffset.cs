/*
 * PlayMaker action that rotates the camera by an Euler offset relative to its current stacked
 * rotation, after taking UI input and the override camera.
 */
using System;
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Camera")]
[Note("Note that the rotation stacks, so e.g. rotating by 30 degrees, 3 times, is equivalent to rotating 90 degrees.")]
public class CameraRotateByOffset : FsmStateAction
{
    public Ease ease = Ease.InOutQuad;
    public FsmFloat duration;
    public FsmVector3 offset;
    public bool noWait;
    public bool dontRaiseCutsceneFlag;

    public override void OnEnter()
    {
        var vcam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        Contexts.sharedInstance.view.EnableOverrideCamera();

        // Only the flag is raised; cutsceneOwner is not set here.
        if (!dontRaiseCutsceneFlag)
        {
            Contexts.sharedInstance.game.isInCutscene = true;
        }

        var rotationStack = Contexts.sharedInstance.view.cameraStacks.rotationStack;
        var rotation = rotationStack.GetRotation();
        // For example, a current rotation of (0,30,0) plus offset (0,30,0) pushes (0,60,0) as an
        // override entry.
        rotation += offset.Value;
        System.Action onComplete = null;
        if(!noWait)
        {
            onComplete = OnComplete;
        }
        rotationStack.Push(new CameraRotationStackInfo(rotation, CameraStackInfoType.OVERRIDE), duration.Value, ease, onComplete);

        // With noWait no callback was passed, so finishing here happens only once.
        if (noWait)
        {
            OnComplete();
        }
    }

    void OnComplete()
    {
        Finish();
        Fsm.UpdateFsmThisFrame();
    }
}
