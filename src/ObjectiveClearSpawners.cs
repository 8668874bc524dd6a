using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Entitas.Unity;

/// <summary>
/// Complete once all spawners have cleared.
/// </summary>
[ActionCategory("Custom - Objective")]
public class ObjectiveClearSpawners : FsmStateAction, IActionPreprocessFastForwardable
{
	[ArrayEditor(typeof(UnitSpawner))]
	public FsmArray spawners;

	private int counter;
	private int numSpawners;
	
	//===================== Start: FSM Methods =====================
	public override void OnEnter()
	{
		// Both counters are reset on every entry so a re-entered state starts a fresh count
		// instead of carrying over earlier clears.
		this.counter = 0;
		this.numSpawners = spawners.Length;

		for (int i = 0; i < this.spawners.Length; i++)
		{
			UnitSpawner spawner = spawners.Get(i) as UnitSpawner;
			
			// Null entries and spawners already recorded as cleared in the current save slot count
			// at once, so an objective whose spawners were all cleared earlier finishes during
			// OnEnter.
			if (spawner == null || SaveGameManager.Instance.currSaveSlot.clearedSpawnerData.Contains(spawner))
			{
				Increment();
			}
			else
			{
				(spawner.gameObject.GetEntityLink().entity as WorldEntity).spawnerCallback.OnWaveClear.AddOnce(Increment);
			}
		}
	}

	/// <summary>
	/// Takes one finished use of each listed spawner off the fast-forward record for this quest;
	/// spawners with no entry for the quest are skipped.
	/// </summary>
	public void OnPreProcessFastForward(QuestBehaviour quest)
	{
		for (int i = 0; i < this.spawners.Length; i++)
		{
			UnitSpawner spawner = this.spawners.Get(i) as UnitSpawner;

			if (Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData].ContainsKey(spawner))
			{
				int count = Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData][spawner];
				Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData][spawner] = --count;
			}
		}
	}
	//===================== End: FSM Methods =====================

	private void Increment()
	{
		if (!this.Active)
		{
			return;
		}

		this.counter++;

		// Uses >= against the count taken on entry; wave-clear callbacks that arrive once this
		// action is no longer active are ignored above.
		if (counter >= numSpawners)
		{
			// Credits the local player as objective interactor whenever the count is reached,
			// whichever player actually cleared the waves.
			if (AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.TryGet(RuntimeLookupTable.Constants.player, out var player)) // Do this in case in MP the player grief also somehow cleared all the spawners here
			{
				Contexts.sharedInstance.game.ReplaceObjectiveInteractor(UnityEntitasHelper.GetSpecificEntity<GameEntity>(player));
			}

			// On game over the interactor is still set but the action never finishes, so the state
			// does not advance.
			if (GameplayHelper.IsGameOver())
			{
				return;
			}

			this.Finish();
			// Pushes the FSM forward now rather than waiting for its next update, since this runs
			// from a spawner callback.
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		}
	}
}
