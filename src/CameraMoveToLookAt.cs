/*
 * PlayMaker action that moves the camera to a target GameObject's position plus the offset stack's
 * current value and addedOffset. It waits in OnUpdate while another FSM owns the cutscene. It then
 * detaches Follow, takes UI input and the override camera, optionally claims the cutscene, and
 * tweens toward the target.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Camera")]
[Note("Note that the added offset does not stack, and will reset with every Move to Look At.")]
public class CameraMoveToLookAt : FsmStateAction
{
    public Ease ease = Ease.InOutQuad;
    public FsmGameObject targetObj;
    /// <summary>
    /// Older Transform reference. ErrorCheck copies it into targetObj, and StartCameraMove does the
    /// same at runtime if targetObj is still empty.
    /// </summary>
    [HideInInspector] public Transform target;
    public Vector3 addedOffset;
    [UIHint(UIHint.Variable)] public float duration;
    public bool noWait;
    public bool dontRaiseCutsceneFlag;

    private bool waiting;

    public override void OnEnter()
    {
        Fsm.UpdateFsmUpdateStatus(true);

        base.OnEnter();

        var owner = Contexts.sharedInstance.game.cutsceneOwner.value;
        if (owner == null || owner == Fsm.GameObject)
        {
            waiting = false;
            StartCameraMove();
        }
        else
        {
            waiting = true;
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (!waiting) return;

        var owner = Contexts.sharedInstance.game.cutsceneOwner.value;
        if (owner == null || owner == Fsm.GameObject)
        {
            StartCameraMove();
            waiting = false;
        }
    }

    public override void OnExit()
    {
        Fsm.UpdateFsmUpdateStatus(false);
        Fsm.UpdateFsmThisFrame();
    }
    
    void StartCameraMove()
    {
        if (target != null)
        {
            if (targetObj == null || targetObj.Value == null)
            {
                targetObj.Value = target.gameObject;
            }
        }

        // From here on targetObj.Value must be non-null, because the ship exit effect and the
        // tween both read its position.
        var vcam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
        var cameraStacks = Contexts.sharedInstance.view.cameraStacks;
        

        CameraHelper.SetCameraZoneVisualDataToInteractor(duration, ease);
        DOTween.Kill("CameraMovement");

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        Contexts.sharedInstance.view.EnableOverrideCamera();

        if (!dontRaiseCutsceneFlag)
        {
            Contexts.sharedInstance.game.isInCutscene = true;
            Contexts.sharedInstance.game.cutsceneOwner.value = Fsm.GameObject;
            CameraHelper.PlayShipExitCameraEffect(targetObj.Value.transform.position);
        }

        vcam.Follow = null;

        var offset = cameraStacks.offsetStack.GetOffset();
        // The offset is computed fresh from the stack each time, so addedOffset does not build up
        // across calls.
        offset += addedOffset;

        // With noWait the action finishes before the tween is created, and the tween still runs.
        if (noWait)
        {
            OnComplete();
        }

        var tweener = vcam.transform.DOMove(targetObj.Value.transform.position + offset, duration)
            .SetEase(ease)
            .SetId("CameraMovement"); ;

        if (!noWait)
        {
            tweener.OnComplete(() =>
            {
                OnComplete();
            });
        }
    }
    
    void OnComplete()
    {
        Finish();
    }

    public override string ErrorCheck()
    {
        // The copy happens only when targetObj is not bound to an FSM variable. Clearing target
        // afterwards makes it happen once.
        if (target != null && !targetObj.UsesVariable)
        {
            if (targetObj == null || targetObj.Value == null)
            {
                targetObj.Value = target.gameObject;
                target = null;
            }
        }
        return "";
    }
}
