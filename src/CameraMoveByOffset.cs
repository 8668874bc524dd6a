/*
 * PlayMaker action that moves the camera by a relative offset from its current position. If
 * another FSM owns the cutscene, OnUpdate polls each frame until the owner is cleared or is this
 * FSM. StartCameraMove then detaches Follow, takes the override camera and UI input, optionally
 * claims the cutscene, and tweens or snaps the camera.
 */
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Camera")]
[Note("Note that this stacks with each other, so e.g. moving by 1 unit left 3 times will have you end up 3 units to the left.")]
public class CameraMoveByOffset : FsmStateAction
{
    public Ease ease = Ease.InOutQuad;
    [HutongGames.PlayMaker.TooltipAttribute("The duration of the movement. Set at 0 for instantaneous movement.")]
    public FsmFloat duration;
    public FsmVector3 offset;
    public bool noWait;
    public bool dontRaiseCutsceneFlag;

    /// <summary>
    /// True while another FSM's cutscene blocks the move.
    /// </summary>
    private bool waiting;

    public override void OnEnter()
    {
        Fsm.UpdateFsmUpdateStatus(true);
        
        var owner = Contexts.sharedInstance.game.cutsceneOwner.value;
        if(owner == null || owner == Fsm.GameObject)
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
        if(!waiting) return;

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
        var vcam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
        // Relative to the current camera position: at (0,2,-10), an offset of (1,0,0) targets
        // (1,2,-10).
        var targetPos = CameraHelper.GetCameraPos() + offset.Value;

        vcam.Follow = null;
        // Stops any tween already tagged "CameraMovement", so two tweens never fight over the
        // transform.
        DOTween.Kill("CameraMovement");

        CameraHelper.SetCameraZoneVisualDataToInteractor(duration.Value, ease);

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        Contexts.sharedInstance.view.EnableOverrideCamera();

        if (!dontRaiseCutsceneFlag)
        {
            Contexts.sharedInstance.game.isInCutscene = true;
            Contexts.sharedInstance.game.cutsceneOwner.value = Fsm.GameObject;
            CameraHelper.PlayShipExitCameraEffect(targetPos);
        }

        // Durations below Mathf.Epsilon, including zero or negative values, snap the camera and
        // finish in the same frame.
        if (duration.Value < Mathf.Epsilon)
        {
            vcam.transform.position = targetPos;
            OnComplete();
            return;
        }

        var tweener = vcam.transform.DOMove(targetPos, duration.Value)
            .SetEase(ease)
            .SetId("CameraMovement");

        // The tween keeps running after the action has finished.
        if (noWait)
        {
            OnComplete();
            return;
        }

        tweener.OnComplete(() =>
        {
            OnComplete();
        });
    }

    void OnComplete()
    {
        Finish();
        Fsm.UpdateFsmThisFrame();
    }
}
