/*
 * Lets players board the ship again by clearing the ship-enter block flag and re-enabling the
 * first sphere collider under the player ship, on entry and on quest fast-forward, with no
 * development bypass.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Enables the player's ability to get on the ship
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerEnableShipEnter : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		EnableShip();
		
		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		EnableShip();
	}

	private void EnableShip()
	{
		var playerShip = AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.playerShip);
		Contexts.sharedInstance.game.isShipEnterBlocked = false;
		playerShip.GetComponentInChildren<SphereCollider>().enabled = true;
	}
}
