/*
 * Sets the manager's return portal to be owned by the manager's GameObject, triggers the portal's
 * interaction, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Tavern Tales")]
public class TavernTalesReturnToTavern : TavernTalesFSMActionBase {
	public override void OnEnter() {
		var portal = manager.returnPortal;
		(portal.portal as DynamicPortalID).dynamicOwner = manager.gameObject;
		portal.OnInteract();

		Finish();
	}
}
