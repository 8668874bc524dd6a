/*
 * PlayMaker action that hands the camera back to following the player's target group. OnEnter
 * drops the override camera and restores zone visuals. It tweens the offset, FOV and rotation
 * stacks back to empty, switches input to UI, stops sprinting, then tweens the virtual camera onto
 * the target group. With noWait the action finishes immediately and reattaches Follow when the
 * tween ends. Otherwise the tween's completion does that in Complete before finishing. Cutscene
 * ownership is released only after the tween, and only if this FSM still owns it.
 */
using DG.Tweening;
using Entitas;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Camera")]
public class CameraFollowRestoreDefault : FsmStateAction, IActionFastForwardable
{
    public override void OnEnter()
    {
        var cameraRoot = Contexts.sharedInstance.view.cameraRoot.value;
        var vcam = cameraRoot.virtualCam;
        var cameraZoneVisualData = Contexts.sharedInstance.world.currentSceneZoneVisual.data;
        var playerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerControlled);

        Contexts.sharedInstance.view.DisableOverrideCamera();
        CameraHelper.SetCameraZoneVisualData(cameraRoot.targetGroup.transform.position, duration, ease);

        Contexts.sharedInstance.view.cameraStacks.offsetStack.Clear(duration, ease);
        Contexts.sharedInstance.view.cameraStacks.fovStack.Clear(duration, ease);
        Contexts.sharedInstance.view.cameraStacks.rotationStack.Clear(duration, ease);

        // Input stays in UI during the move. It goes back to World later unless dontEnableInput is
        // set.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        foreach (var playerEntity in playerEntities)
        {
            playerEntity.isSprinting = false;
        }

        // The flag is cleared unless both options are set. dontRestoreCutsceneFlag alone still
        // clears it when input is being re-enabled.
        if (!dontRestoreCutsceneFlag || !dontEnableInput)
        {
            Contexts.sharedInstance.game.isInCutscene = false;
        }

        var offset = Contexts.sharedInstance.view.cameraStacks.offsetStack.GetOffset();

        // Aims at the target group plus whatever offset the stack reports right after its Clear
        // was started.
        var tweener = vcam.transform.DOMove(cameraRoot.targetGroup.transform.position + offset, duration).SetEase(ease);

        if (restoreSpiritToDefault)
        {
            SpiritRestoreDefault.RestoreSpirit(out _, out _);
        }
        
        if (noWait)
        {
            if (!dontEnableInput)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            }
            
            tweener.OnComplete(() =>
            {
                // Syncs Cinemachine's internal state to where the tween left the transform before
                // Follow takes over again.
                vcam.ForceCameraPosition(vcam.transform.position, vcam.transform.rotation);
                vcam.m_Follow = cameraRoot.targetGroup.transform;
                Contexts.sharedInstance.view.DisableOverrideCamera();
                CameraHelper.PlayShipEnterCameraEffectIfShipOccupied(duration);
                if (!dontRestoreCutsceneFlag || !dontEnableInput)
                {
                    // Leaves ownership alone if another FSM holds it or the cutscene flag was
                    // raised again in the meantime.
                    if (!Contexts.sharedInstance.game.isInCutscene && Contexts.sharedInstance.game.cutsceneOwner.value == Fsm.GameObject)
                    {
                        Contexts.sharedInstance.game.cutsceneOwner.value = null;
                    }
                }
            });

            Finish();
        }
        else
        {
            if(!noWait)
            {
                tweener.OnComplete(() =>
                {
                    if (!dontRestoreCutsceneFlag || !dontEnableInput)
                    {
                        if (!Contexts.sharedInstance.game.isInCutscene && Contexts.sharedInstance.game.cutsceneOwner.value == Fsm.GameObject)
                        {
                            Contexts.sharedInstance.game.cutsceneOwner.value = null;
                        }
                    }
                    Complete(cameraRoot);
                });
            }
        }
    }

    private void Complete(CameraRootBehaviour camRoot)
    {
        var vcam = camRoot.virtualCam;
        vcam.ForceCameraPosition(vcam.transform.position, vcam.transform.rotation);
        vcam.m_Follow = camRoot.targetGroup.transform;
        // On this path DisableOverrideCamera is repeated only together with restoring World input.
        if (!dontEnableInput)
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            Contexts.sharedInstance.view.DisableOverrideCamera();
        }
        CameraHelper.PlayShipEnterCameraEffectIfShipOccupied(duration);
        Finish();
        Fsm.UpdateFsmThisFrame();
    }

    public Ease ease = Ease.InOutQuad;
    
    [UIHint(UIHint.Variable)] public float duration;
    public bool noWait;
    [Title("Don't Enable Input")]
    public bool dontEnableInput;
    public bool dontRestoreCutsceneFlag;
    public bool restoreSpiritToDefault = true;
    /// <summary>
    /// On fast-forward only the spirit restore is replayed; the camera tween and input changes are
    /// not.
    /// </summary>
    public void OnFastForward(QuestBehaviour quest)
    {
        if (restoreSpiritToDefault)
        {
            SpiritRestoreDefault.FastForward();
        }
    }
}
