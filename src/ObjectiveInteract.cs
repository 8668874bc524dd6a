/*
 * Completes an objective when a player interacts with a chosen interactable. The interactable
 * comes from the inspector field or from a GameObject in an FSM variable, depending on
 * useFsmReference. OnEnter adds a one-shot callback to the interactable's interact event. That
 * callback finishes the action and records the interacting player, or the first player the entity
 * references, as the objective interactor. OnExit removes the callback, and fast-forwarding hides
 * the interactable instead.
 */
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Sigtrap.Relays;

/// <summary>
/// For interact conditions, where the player has to interact with a certain object in the game.
/// </summary>
[ActionCategory("Custom - Objective")]
public class ObjectiveInteract : FsmStateAction, IActionFastForwardable
{
	public bool useFsmReference = false;

	[HideIf("IsUsingReference")]
	[UIHint(UIHint.Variable)]
	public InteractableBehaviour interactable;

	[HideIf("IsNotUsingReference")]
	[UIHint(UIHint.Variable)]
	public FsmGameObject interactableRef;

	private Action<GameEntity> func;
	
	//===================== Start: FSM Methods =====================
	public bool IsUsingReference() => useFsmReference;
	public bool IsNotUsingReference() => !useFsmReference;

	//===================== End: FSM Methods =====================
	
	private InteractableBehaviour interactableBehaviour
	{
		// The interactable is resolved again on every access, and in reference mode that means a
		// GetComponent call on the FSM GameObject each time, so OnEnter, OnExit and OnFastForward
		// each resolve it separately.
		get
		{
			if (!useFsmReference)
			{
				return interactable;
			}

			return interactableRef.Value.GetComponent<InteractableBehaviour>();
		}
	}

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

		InteractableBehaviour interactableComponent = interactableBehaviour;

		// Only trigger-style interactables are activated here; any other interactable keeps
		// whatever active state it already has.
		if (interactableComponent is InteractableTriggerBehaviour)
		{
			interactableComponent.gameObject.SetActive(true);
		}

		interactableComponent.onInteractEvent.AddOnce(func);
	}

	public override string ErrorCheck()
	{
		if (!useFsmReference && interactable == null)
		{
			return "Interactable cannot be null for ObjectiveInteract script in PlayMaker!";
		}
		
		if (useFsmReference && interactableRef.IsNone)
		{
			return "InteractableRef has to be assigned!";
		}
		
		return "";
	}

	public override void OnExit()
	{
		// Unsubscribes from whichever interactable the action is configured to use.
		InteractableBehaviour interactableComponent = interactableBehaviour;
		if (interactableComponent != null)
		{
			interactableComponent.onInteractEvent.RemoveOnce(func);
		}
	}

	public void OnFastForward(QuestBehaviour quest)
	{
		GameObject playerShip = AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.Get(RuntimeLookupTable.Constants.playerShip);

		InteractableBehaviour interactableComponent = interactableBehaviour;
		// Fast-forward hides the interactable's object unless that object is the player ship
		// itself, which stays active.
		if (interactableComponent.gameObject != playerShip)
		{
			interactableComponent.gameObject.SetActive(false);
		}
	}
}
