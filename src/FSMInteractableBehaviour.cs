using UnityEngine;
using Entitas;
using Entitas.Unity;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Interactable game entity part where the host contains a Playmaker FSM. The FSM will be turned on upon
/// interaction.
/// </summary>
public class FSMInteractableBehaviour : InteractableBehaviour
{
    public PlayMakerFSM fsm;

    /// <summary>
    /// The FSM stays off until the player interacts with the object.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (fsm == null)
        {
            Debug.Log("FSM not assigned in FSMInteractableBehaviour. Trying to get automatically...");
            // Falls back to an FSM on this object or a parent.
            fsm = GetComponentInParent<PlayMakerFSM>();
            if (fsm == null)
                Debug.LogError("Unable to automatically assign PlayMakerFSM.");
            else
                Debug.Log("FSM assigned automatically. It is still recommended to link the FSM manually!");
        }
        fsm.enabled = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        fsm.enabled = false;
    }

    protected override void Link(GameEntity e)
    {
        base.Link(e);
        e.isFSMInteractable = true;
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Inspect;
    }

    public override float GetDowntimeDuration()
    {
        var interactableConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.interactableConfig;

        // After a cutscene a longer downtime is used; in normal world input there is no wait.
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
            return interactableConfig.FSMInteractablePostCutSceneDownTime;
        else
            return interactableConfig.FSMInteractableNoWaitDownTime;
    }

    public override void OnInteract(GameEntity e)
    {
        // A non-player interactor with player references is credited to its first player.
        if(e.hasPlayerId)
            Contexts.sharedInstance.game.ReplaceObjectiveInteractor(e);
        else if (e.hasPlayerReference && e.playerReference.players.Count > 0)
            Contexts.sharedInstance.game.ReplaceObjectiveInteractor(e.playerReference.players[0]);
        fsm.enabled = true;
        FlagSuccessfulInteraction();
    }

    private void LateUpdate()
    {
        // Following makes the assumption that 
        // 1. There is a final "END" state in the FSM
        // 2. All transitions leading to END state are triggered by USER event
        if (!fsm.enabled)
            return;
        // The FSM is treated as done only when it sits in a state with no exits and that state's
        // last action, if it has any, has finished.
        if (fsm.Fsm.ActiveState.Transitions.Length == 0)    // no transition out of current state
        {
            if (fsm.Fsm.ActiveState.Actions.Length == 0 || fsm.Fsm.ActiveState.Actions[fsm.Fsm.ActiveState.Actions.Length-1].Finished)
            {
                fsm.enabled = false;
                // Reinitialized so the next interaction starts the FSM from its start state.
                fsm.Fsm.Reinitialize();
                FlagInteractionOver();
            }
        }
            
    }

    public override bool ReadyForInteractivityReset()
    {
        // No reset while the FSM is still running.
        return base.ReadyForInteractivityReset() && !fsm.enabled;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        fsm.enabled = false;
    }
}
