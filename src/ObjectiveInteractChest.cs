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
	private Action panelFunc;
	private ChestBehaviour subscribedChest;
	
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

		// The chest is resolved once, so both subscriptions and their removal use the same chest.
		subscribedChest = chestBehaviour;
		subscribedChest.onInteractEvent.AddOnce(func);

		// The panel callback is stored so it can be unsubscribed on exit.
		panelFunc = delegate()
		{
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		};
		subscribedChest.onItemPanelComplete.AddOnce(panelFunc);
	}

	public override void OnExit()
	{
		if (subscribedChest != null)
		{
			subscribedChest.onInteractEvent.RemoveOnce(func);
			subscribedChest.onItemPanelComplete.RemoveOnce(panelFunc);
		}
		subscribedChest = null;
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
