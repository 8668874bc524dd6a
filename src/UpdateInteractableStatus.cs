/*
 * Each frame, while input is in the World state, recomputes every interactable's accept/deny state
 * and creates event entities when that state changes. An entity that fails CanValidate is marked
 * Inactive with state Unset; otherwise CanInteract chooses Accept or Deny.
 */
using Entitas;
using UnityEngine;
using ProjectStar;

public class UpdateInteractableStatus : IExecuteSystem {
	private IGroup<GameEntity> interactableEntities;

	public UpdateInteractableStatus(Contexts contexts){
		interactableEntities = contexts.game.GetGroup(GameMatcher.AllOf(
			GameMatcher.Interactable,
			GameMatcher.InteractableStatus,
			GameMatcher.TriggerableInteractableType
		));
	}

	public void Execute(){
		foreach (var e in interactableEntities) {
			if (e.hasTransform == false || e.transform.value == null) {
				continue;
			}

			var inputCtx = Contexts.sharedInstance.input;
			// Outside the World input state, statuses stay frozen at their last values.
			if (inputCtx.GetCurrentInputState() != InputState.World) {
				continue;
			}

			BaseInteractionCondition validateConditionAssertObject = null;
			BaseInteractionCondition interactConditionAssertObject = null;

			var behaviour = e.transform.value.GetComponent<InteractableBehaviour>();
			var oldState = e.interactableStatus.state;
			e.isInactive = !behaviour.CanValidate(Contexts.sharedInstance, out validateConditionAssertObject) ;
			if (e.isInactive) {
				e.interactableStatus.state = InteractableAcceptDenyState.Unset;
				// The failed-validation event fires only on the transition into Unset, and only if
				// a failing condition was reported.
				if (oldState != e.interactableStatus.state && validateConditionAssertObject != null) {
					Contexts.sharedInstance.game.CreateEntity().AddInteractableFailValidateEvent(e, validateConditionAssertObject);	
				}
			} else {
				e.interactableStatus.state = behaviour.CanInteract(Contexts.sharedInstance, out interactConditionAssertObject)
					? InteractableAcceptDenyState.Accept
					: InteractableAcceptDenyState.Deny;
			}
		
			// Steady states emit nothing. A change always emits a status-updated event with the
			// old and new states, and a change into Deny also reports the failing condition when
			// there is one.
			if (oldState != e.interactableStatus.state) {
				if (e.interactableStatus.state == InteractableAcceptDenyState.Deny && interactConditionAssertObject != null) {
					Contexts.sharedInstance.game.CreateEntity().AddInteractableFailInteractableEvent(e, interactConditionAssertObject);
				}
				Contexts.sharedInstance.game.CreateEntity().AddInteractableStatusUpdatedEvent(e, oldState, e.interactableStatus.state);
			}
		}
	}
}
