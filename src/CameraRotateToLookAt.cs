/*
 * PlayMaker action that turns the camera to face a target GameObject. After taking UI input and
 * the override camera, it pushes an absolute override rotation onto the rotation stack.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Camera")]
public class CameraRotateToLookAt : FsmStateAction
{
    public Ease ease = Ease.InOutQuad;
    public FsmGameObject target;
    public FsmFloat duration;
    public bool noWait;
    public bool dontRaiseCutsceneFlag;

    public override void OnEnter()
    {
        var vcam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
        var vcamPos = CameraHelper.GetCameraPos();


        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        Contexts.sharedInstance.view.EnableOverrideCamera();

        if (!dontRaiseCutsceneFlag)
        {
            Contexts.sharedInstance.game.isInCutscene = true;
        }

        // The direction runs from the camera's current position to the target, so the result
        // ignores any earlier stacked rotation. target.Value must be set.
        var rot = Quaternion.LookRotation(target.Value.transform.position - vcamPos);
        var rotationStack = Contexts.sharedInstance.view.cameraStacks.rotationStack;
        System.Action onComplete = null;
        if (!noWait)
        {
            onComplete = OnComplete;
        }
        // Finish comes from the push's callback, or immediately with noWait.
        rotationStack.Push(new CameraRotationStackInfo(rot.eulerAngles, CameraStackInfoType.OVERRIDE), duration.Value, ease, onComplete);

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
