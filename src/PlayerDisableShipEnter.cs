/*
 * Stops players boarding the ship by setting the ship-enter block flag and disabling the first
 * sphere collider under the player ship, on entry and on quest fast-forward.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// Disables the player's ability to get on the ship
/// </summary>
[ActionCategory("Custom - Player")]
public class PlayerDisableShipEnter : FsmStateAction, IActionFastForwardable
{
	public override void OnEnter()
	{
		DisableShip();

		Finish();
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		DisableShip();
	}
	
	private void DisableShip()
	{
		// With the development bypass on, neither the flag nor the collider is changed.
		if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.IgnoreTutorialInputDisables)
		{
			return;
		}
		var playerShip = AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.playerShip);
		Contexts.sharedInstance.game.isShipEnterBlocked = true;
		playerShip.GetComponentInChildren<SphereCollider>().enabled = false;
	}
}
