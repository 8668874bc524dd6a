using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Sigtrap.Relays;

/// <summary>
/// Similar to <see cref="ObjectiveInteract"/>, but for chests.
///
/// Only completes after the item panel finishes displaying.
/// </summary>
[NoteAttribute("Similar to Objective Interact, but for chests. \n\nOnly completes after the item panel finishes displaying.")]
[ActionCategory("Custom - Objective")]
public class ObjectiveInteractChest : FsmStateAction
{
	public bool useFsmReference = false;

	[HideIf("IsUsingReference")]
	[UIHint(UIHint.Variable)]
	public ChestBehaviour chestInteractable;

	[HideIf("IsNotUsingReference")]
	[UIHint(UIHint.Variable)]
	public FsmGameObject interactableRef;

	private Action<GameEntity> func;
	
	//===================== Start: FSM Methods =====================
	public bool IsUsingReference() => useFsmReference;
	public bool IsNotUsingReference() => !useFsmReference;
	
	//===================== End: FSM Methods =====================
	
	private ChestBehaviour chestBehaviour
	{
		get
		{
			if (!useFsmReference)
			{
				return chestInteractable;
			}

			// Searches the children of the referenced object, unlike ObjectiveInteract, so the
			// ChestBehaviour can sit below the root.
			return interactableRef.Value.GetComponentInChildren<ChestBehaviour>();
		}
	}

	public override void OnEnter()
	{
		// Interacting only records the interactor; completion waits for the item panel to finish
		// displaying.
		func = delegate(GameEntity e)
		{
			if (e.hasPlayerId)
			{
				Contexts.sharedInstance.game.ReplaceObjectiveInteractor(e);
			}
			else if (e.hasPlayerReference && e.playerReference.players.Count > 0)
			{
				Contexts.sharedInstance.game.ReplaceObjectiveInteractor(e.playerReference.players[0]);
			}
		};

		// The getter runs again for each subscription, so both resolve the chest from the
		// reference at that moment.
		chestBehaviour.onInteractEvent.AddOnce(func);

		// The panel callback is an anonymous delegate that is never stored, so it is never
		// unsubscribed on exit.
		chestBehaviour.onItemPanelComplete.AddOnce(delegate()
		{
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		});
	}

	public override string ErrorCheck()
	{
		//------ chest checking
		if (!useFsmReference && chestInteractable == null)
		{
			return "Chest Interactable cannot be null!";
		}
		
		if (useFsmReference && interactableRef.IsNone)
		{
			return "InteractableRef has to be assigned!";
		}
		
		return "";
	}
}
