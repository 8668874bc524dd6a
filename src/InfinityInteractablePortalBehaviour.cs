/*
 * Switches input to the UI state, then plays the tower manager's exit animation. The normal portal
 * interaction runs only after that animation completes.
 */
using UnityEngine;

public class InfinityInteractablePortalBehaviour : InstancePortalBehaviour
{
    [SerializeField]
    private InfinityTowerManager manager;
    public override void OnInteract(GameEntity e)
    {
        // go to a new scene (hub), spawn exit
        InputContextExtensions.CreateInputStateCommand(Contexts.sharedInstance.input, InputStateCommand.Set, InputState.UI);
        manager.PlayExitAnimation(() => base.OnInteract(e));
    }
}
