/*
 * Opens an upgrade panel for the interacting player and frames it with camera pans. On interaction
 * it blocks UI input, assigns the player to the panel, tweens the virtual camera to a focus target
 * and shows the panel. The block lifts when the pan ends, unless the panel is still animating.
 * When the panel hides, the camera tweens back to the target group and resumes following it. It
 * then pops leftover None and UI input states and resets the optional PlayMaker machine. The hide
 * and pan callbacks share camAnimDone to decide whether a None input state must be pushed while
 * the outro is still running.
 */
using UnityEngine.Playables;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening.Plugins.Options;
using Cinemachine;

public class ShopInteractableBehaviour : InteractableBehaviour, IDialogueSpeaker
{
    public UpgradePanel.UpgradePanelType upgradePanelType;
    public Vector2 worldIconOffSet = new Vector2(85, 200);
    public Transform cameraPanFocusTarget;
    public float cameraPanDuration = 0.5f;
    public DG.Tweening.Ease cameraPanEaseType;
    public PlayMakerFSM fsm;

    public bool camAnimDone = false;

    protected override void Link(GameEntity entity)
    {
        base.Link(entity);
        entity.AddWorldUIButtonAnchorPosOffset(worldIconOffSet, Vector2.zero);
        entity.AddShopInteractable(this);

        // Every panel type except the magic mirror marks the entity as an equipment upgrade shop.
        if(upgradePanelType != UpgradePanel.UpgradePanelType.MagicMirror)
        {
            entity.isEquipmentUpgradeShopInteractable = true;
        }
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        // Equipment and Magic panels get their own icons; every other type falls back to Inspect.
        if (upgradePanelType == UpgradePanel.UpgradePanelType.Equipment)
        {
            return WorldUIButton.ButtonIcon.EquipmentUpgrade;
        }
        else if (upgradePanelType == UpgradePanel.UpgradePanelType.Magic)
        {
            return WorldUIButton.ButtonIcon.MagicUpgrade;
        }
        return WorldUIButton.ButtonIcon.Inspect;
    }

    public override void OnInteract(GameEntity e)
    {
        // While UI input is blocked, for instance during a pan started here, the interaction is
        // ignored entirely.
        if(Contexts.sharedInstance.gUI.isUIInputBlocked)
        {
            return;
        }
        base.OnInteract(e);
        camAnimDone = false;
        // Only player characters with a player id open the panel. Other interactors still reach
        // the base call and the fsm enable below.
        if (e.isPlayerCharacter && e.hasPlayerId)
        {
            UpgradePanel equipmentUpgradePanel = Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(upgradePanelType)
                .upgradePanel.value;
            equipmentUpgradePanel.activePlayerUserID = e.playerId.value;
            Contexts.sharedInstance.gUI.isUIInputBlocked = true;
            PlayCameraPanIntro(() => {
                camAnimDone = true;
                // If the panel is still animating, the input block is left in place.
                if (!equipmentUpgradePanel.isAnimating)
                {
                    Contexts.sharedInstance.gUI.isUIInputBlocked = false;
                }
            });
            equipmentUpgradePanel.Show();
            // Registered with AddOnce, so each interaction adds one outro for the next hide.
            equipmentUpgradePanel.onPanelHide.AddOnce(() =>
            {
                camAnimDone = false;
                PlayCameraPanOutro(() =>
                {
                    camAnimDone = true;
                    // Each command pops one input state. A None state on top is popped first, then
                    // a UI state if one is now on top.
                    if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.None)
                    {
                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
                    }
                    if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.UI)
                    {
                        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
                    }

                    if (fsm != null)
                    {
                        fsm.enabled = false;

                        // The machine is disabled and reinitialized before spirit and player
                        // movement are restored.
                        fsm.Fsm.Reinitialize();

                        SpiritRestoreDefault.RestoreSpirit(out _, out _);
                        PlayerMove.StopAllPlayerMoveImmediately();
                    }
                });
            });
            equipmentUpgradePanel.onPanelHideCompleted.AddOnce(() =>
            {
                // If the outro pan is still running when the hide completes, a None input state is
                // pushed; the outro callback pops it afterwards.
                if (!camAnimDone)
                {
                    Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                }
            });
        }

        if (fsm != null)
        {
            fsm.enabled = true;
        }
    }

    public override float GetDowntimeDuration()
    {
        var config = AddressableSingletonScriptableObject<GameConfig>.Instance.interactableConfig;
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
        {
            // Which configured downtime applies depends on whether input is in the world state.
            return config.FSMInteractablePostCutSceneDownTime;
        }
        return config.FSMInteractableNoWaitDownTime;
    }

    public override bool ReadyForInteractivityReset()
    {
        // Interactivity resets only once input has returned to the world state.
        return Contexts.sharedInstance.input.GetCurrentInputState() == InputState.World;
    }

    void PlayCameraPanIntro(System.Action animCompleted)
    {
        // Kills any running tween with this object's id, so an intro and an outro never move the
        // camera at the same time.
        DOTween.Kill(GetInstanceID());

        var cameraRootBehaviour = Contexts.sharedInstance.view.cameraRoot.value;
        var virtualCam = cameraRootBehaviour.virtualCam;
        // Follow is cleared so the tween, rather than the follow target, positions the camera.
        virtualCam.Follow = null;

        Vector3 camPos = cameraRootBehaviour.virtualCam.transform.position;
        if (cameraPanFocusTarget != null)
        {
            camPos = cameraPanFocusTarget.position;
            // The camera keeps its depth; only x and y move to the focus target.
            camPos.z = cameraRootBehaviour.virtualCam.transform.position.z;
        }

        virtualCam.transform.DOMove(camPos, cameraPanDuration)
            .SetEase(cameraPanEaseType)
            .SetId(GetInstanceID())
            .OnComplete(() => { animCompleted?.Invoke(); });
    }

    void PlayCameraPanOutro(System.Action animCompleted)
    {
        DOTween.Kill(GetInstanceID());

        CameraRootBehaviour cameraRoot = Contexts.sharedInstance.view.cameraRoot.value;
        CinemachineVirtualCamera virtualCam = cameraRoot.virtualCam;
        Vector3 pos = Contexts.sharedInstance.view.cameraStacks.offsetStack.GetOffset();
        // The target is the target group's position plus the offset from the offset stack.
        var targetPos = cameraRoot.targetGroup.transform.position + pos;

        virtualCam.transform.DOMove(targetPos, cameraPanDuration)
            .SetEase(cameraPanEaseType)
            .SetId(GetInstanceID())
            .OnComplete(() => {
                // Syncs the virtual camera's internal state to where the tween left it before
                // following resumes.
                virtualCam.ForceCameraPosition(virtualCam.transform.position, virtualCam.transform.rotation);
                virtualCam.Follow = cameraRoot.targetGroup.transform;
                animCompleted?.Invoke();
            });
    }
}
