/*
 * Completes an objective once a player reaches a trigger zone. If the zone already reports a valid
 * player inside on entry, the action finishes at once without recording an interactor. Otherwise a
 * one-shot trigger-enter callback finishes it and records the entering player, or the first player
 * the entering entity references, as the objective interactor. OnExit removes that callback so a
 * later entry cannot fire it.
 */
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Sigtrap.Relays;

/// <summary>
/// For complete conditions, where the player has to go to a certain position in the game.
/// </summary>
[ActionCategory("Custom - Objective")]
public class ObjectiveGoTo : FsmStateAction
{
	[UIHint(UIHint.Variable)]
	public TriggerEventsBehaviour zone;

	private Action<Collider> func;
	
	public override void OnEnter()
	{
		func = delegate(Collider coll)
		{
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);

			if (UnityEntitasHelper.GetSpecificEntity(coll.gameObject, out GameEntity gameEntity))
			{
				if (gameEntity.hasPlayerId)
				{
					Contexts.sharedInstance.game.ReplaceObjectiveInteractor(gameEntity);
				}
				else if (gameEntity.hasPlayerReference && gameEntity.playerReference.players.Count > 0)
				{
					Contexts.sharedInstance.game.ReplaceObjectiveInteractor(gameEntity.playerReference.players[0]);
				}
			}
		};

		if (zone.CurrentlyCollidedWithValidPlayer)
		{
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		}
		else
		{
			zone.triggerEnter.AddOnce(func);
		}
	}

	public override string ErrorCheck()
	{
		if (zone == null)
		{
			return "Zone cannot be null for ObjectiveGoTo script in PlayMaker!";
		}

		return "";
	}

	public override void OnExit()
	{
		zone.triggerEnter.RemoveOnce(func);
	}
}
