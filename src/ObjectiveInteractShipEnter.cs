/*
 * Completes an objective when a player boards the ship. OnEnter looks up the player ship in the
 * runtime lookup table and adds a one-shot ship-enter callback. That callback finishes the action
 * and records the boarding player, or the first player the entity references, as the objective
 * interactor. OnExit looks the ship up again and removes the callback only if the ship still
 * exists.
 */
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Sigtrap.Relays;

/// <summary>
/// Checks if the player got on the ship
/// </summary>
[ActionCategory("Custom - Objective")]
public class ObjectiveInteractShipEnter : FsmStateAction
{
	private Action<GameEntity> func;
	private GameEntity ship;

	public override void OnEnter()
	{
		func = delegate(GameEntity e)
		{
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			Finish();

			if (e.hasPlayerId)
			{
				Contexts.sharedInstance.game.ReplaceObjectiveInteractor(e);
			}
			else if (e.hasPlayerReference && e.playerReference.players.Count > 0)
			{
				Contexts.sharedInstance.game.ReplaceObjectiveInteractor(e.playerReference.players[0]);
			}
		};

		AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.playerShip).GetComponent<PlayerShipBehaviour>().onShipEnterEvent.AddOnce(func);
	}

	public override void OnExit()
	{
		GameObject playerShip = AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.playerShip);

		if (playerShip != null)
		{
			playerShip.GetComponent<PlayerShipBehaviour>().onShipEnterEvent.RemoveOnce(func);
		}
	}
}
