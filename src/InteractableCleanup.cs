/*
 * Keeps interactable game entities in step with the input state and with finished interactions.
 * Initialize stores the input state. Each Execute compares the current state with that stored
 * value: on the frame input leaves World for another state, it strips any in-progress interaction
 * status from every interactable on an active object and disables it. Cleanup runs after the
 * execute pass and handles entities whose interaction succeeded. One-time interactables lose the
 * Interactable component and the rest are reset. Both passes refill the same list buffer from the
 * group.
 */
using Entitas;
using System.Collections.Generic;

public class InteractableCleanup : IInitializeSystem, IExecuteSystem, ICleanupSystem {
    private IGroup<GameEntity> entities;
    /// <summary>
    /// Input state seen on the previous Execute. The transition test depends on it, so Initialize
    /// must run before the first Execute.
    /// </summary>
    private InputState cachedInputState;

    /// <summary>
    /// Reused snapshot of the group. Looping over this copy lets components be removed mid-loop
    /// without changing the collection being walked.
    /// </summary>
    List<GameEntity> buffer = new List<GameEntity>(8);

    public InteractableCleanup(Contexts contexts) {
        entities = contexts.game.GetGroup(GameMatcher.Interactable);
    }

    public void Initialize() {
        cachedInputState = Contexts.sharedInstance.input.GetCurrentInputState();
    }

    public void Execute() {
        // These early returns leave cachedInputState untouched. A World-to-UI change that happens
        // while the stack is empty, or while the inventory panel is showing or animating, is then
        // judged against the older stored value on a later frame.
        if (entities.count == 0) return;
        if (Contexts.sharedInstance.input.inputStack.value.Count == 0) return;
        if (Contexts.sharedInstance.gUI.inventoryPanel.value.isShowing || Contexts.sharedInstance.gUI.inventoryPanel.value.isAnimating) return;
        var currrentState = Contexts.sharedInstance.input.GetCurrentInputState();
        // currentState changed.
        if (currrentState != cachedInputState && cachedInputState == InputState.World && currrentState != InputState.World) {
            ToggleInteractivity(false);
        }

        cachedInputState = currrentState;
    }

    // Toggle off interactivity when entering UI inputState
    // Toggle on interactivity when exiting UI inputState
    private void ToggleInteractivity(bool flag) {
        if (entities.count == 0) return;

        entities.GetEntities(buffer);
        for (var i = buffer.Count - 1; i >= 0; --i) {
            GameEntity entity = buffer[i];
            // Entities without a live transform on an object active in the hierarchy are skipped,
            // so they keep their status and enabled flag.
            if (entity.hasTransform && entity.transform.value != null && entity.transform.value.gameObject.activeInHierarchy) {                
                // Flag is back on, but doesn't have interactableStatus --> not interacting.
                // Else if flag false, have interactableStatus --> force remove.
                if (!flag && entity.hasInteractableStatus) {
                    entity.RemoveInteractableStatus();
                }
                entity.interactable.enabledState = flag;
                if (!flag) {
                    // The GameObject is expected to carry an InteractableBehaviour at this point.
                    var interactableBehaviour = entity.transform.value.GetComponent<InteractableBehaviour>();
                    interactableBehaviour.ResetInteractivity();
                }
            }
        }
    }

    public void Cleanup() {
        if (entities.count == 0) return;

        entities.GetEntities(buffer);
        foreach (var entity in buffer) {
            // Only successful interactions are handled here. Statuses still in progress stay on
            // the entity.
            if (entity.hasInteractableStatus && entity.interactableStatus.successfulInteraction) {
                entity.RemoveInteractableStatus();
                // Disabled before the branch, so an entity that keeps its Interactable component
                // is left with enabledState false after the reset.
                entity.interactable.enabledState = false;
                var interactableBehaviour = entity.transform.value.GetComponent<InteractableBehaviour>();
                // Removing Interactable also drops the entity from this group. Other entities keep
                // the component and have their behaviour reset.
                if (interactableBehaviour.IsOneTimeInteractable()) {
                    entity.RemoveInteractable();
                }
                else {
                    interactableBehaviour.ResetInteractivity();
                }
            }
        }
    }
}
