/*
 * Gives tavern-tales actions a reference to the TavernTalesEncounterManager found on the FSM's
 * GameObject or one of its parents.
 */
using HutongGames.PlayMaker;
using UnityEngine;

public abstract class TavernTalesFSMActionBase : FsmStateAction {
	public TavernTalesEncounterManager manager;

	public override void Reset() {
		// Reset can run without an owning FSM, and the lookup is skipped in that case.
		if (Fsm == null || Fsm.GameObject == null) {
			return;
		}
		manager = Fsm.GameObject.GetComponentInParent<TavernTalesEncounterManager>();
	}

	public override string ErrorCheck() {
		// ReferenceEquals catches a true null, while the later == also catches a destroyed Unity
		// object; an empty string means no error.
		if (ReferenceEquals(manager, null)) {
			manager = Fsm.GameObject.GetComponentInParent<TavernTalesEncounterManager>();
		}
		if (manager == null) {
			return Constants.ErrorCodes.errorParameterIsNull;
		}
		return "";
	}
}
