/*
 * Activates a unit spawner through its world entity. When the spawner reports completion, it can
 * put each unit in NPC mode and store the units in an FSM array or a single GameObject variable.
 * In normal play the state finishes from the spawn-complete callback. During fast-forward it
 * consumes the per-quest despawn count that SpawnerDespawnUnits recorded. A spawner that a later
 * despawn covers, or a quest spawner the save marks as cleared, is not spawned, and its stored
 * variables are cleared. IsFastForwardComplete reports when the delayed fast-forward is done.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using HutongGames.PlayMaker;
using Gardaro;

[ActionCategory("Custom - Spawner")]
[Note("Note that this action takes at least 1 frame, since it depends on the Entitas side to actually complete the spawning. \nRefrain from using TriggerUnitSpawn on a Quest Spawner that has already been cleared, since it might mess with saving/loading.")]
public class TriggerUnitSpawn : FsmStateAction, IActionFastForwardable, IActionDelayedFastForwardable {
	public enum StoreType {
		StoreAsList,
		StoreFirstSpawnedUnit,
	}

	[UIHint(UIHint.Variable)] public UnitSpawner spawner;
	public StoreType storeType;
	[ArrayEditor(VariableType.GameObject), UIHint(UIHint.Variable)] [HideIf("IsNotStoreList")] public FsmArray storeSpawnedUnits;
	[UIHint(UIHint.Variable)] [HideIf("IsNotStoreSingleUnit")] public FsmGameObject storeSpawnedUnit;

	public bool spawnAsDeactivated = true;
	public bool overrideSpawnDuration;
	[HideIf("NotOverridingSpawnDuration")] public FsmFloat spawnDuration;

	/// <summary>
	/// Set by the fast-forward skip paths and by the spawn callback, and read by
	/// IsFastForwardComplete.
	/// </summary>
	private bool spawnComplete;

	public bool IsStoreList() { return storeType == StoreType.StoreAsList; }
	public bool IsStoreSingleUnit() { return storeType == StoreType.StoreFirstSpawnedUnit; }

	public bool IsNotStoreList() { return !IsStoreList(); }
	public bool IsNotStoreSingleUnit() { return !IsStoreSingleUnit(); }

	public bool NotOverridingSpawnDuration() {
		return !overrideSpawnDuration;
	}

	public override void OnEnter() {
		TriggerSpawn(true);
	}

	public void OnFastForward(QuestBehaviour quest) {
		// Reset first so that a previous run's completion is not reported for this one.
		spawnComplete = false;
		if (Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData].ContainsKey(spawner)) {
			int currValue = Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData][spawner];
			currValue--;
			Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData][spawner] = currValue;
			// Example: one later despawn leaves a count of 1, which this decrement turns into 0,
			// so the spawn is skipped; a second TriggerUnitSpawn on the same spawner drops the
			// count to -1 and spawns.
			if (currValue >= 0) {
				spawnComplete = true;
				ClearStoredSpawnUnits();
				return;
			}
		}

		// player already cleared this spawner
		if (spawner.spawnType == SpawnType.QUEST_SPAWN && SaveGameClearedSpawnerData.currSaveFileInstance.Contains(spawner)) {
			spawnComplete = true;
			ClearStoredSpawnUnits();
			return;
		}

		// With false the spawn still runs, but the callback only sets spawnComplete and does not
		// finish the state.
		TriggerSpawn(false);
	}

	private void ClearStoredSpawnUnits() {
		if (IsStoreList()) {
			storeSpawnedUnits.Clear();
		}
		if (IsStoreSingleUnit()) {
			storeSpawnedUnit.Clear();
		}
	}

	public bool IsFastForwardComplete() {
		return spawnComplete;
	}

	private void TriggerSpawn(bool callFinish) {
		var e = spawner.gameObject.GetEntityLink().entity as WorldEntity;
		e.isActivateSpawner = true;
		// The duration is the override value if one is set, and otherwise 0.5 seconds, the same
		// default SpawnerDespawnUnits uses.
		if (overrideSpawnDuration) {
			e.ReplaceSpawnerOverrideDuration(spawnDuration.Value);
		} else {
			e.ReplaceSpawnerOverrideDuration(0.5f);
		}
		// The callback runs once for this trigger and receives the spawned units.
		e.spawnerCallback.OnSpawnComplete.AddOnce(spawnedUnits => {
			foreach(var unit in spawnedUnits) {
				if (spawnAsDeactivated) {
					unit.GetComponent<BaseEnemyBehaviour>().ActivateNPCMode();
				}

				if (IsStoreList()) {
					if (storeSpawnedUnits != null && !storeSpawnedUnits.IsNone) {
						// The array grows by one per unit, appending after any existing entries,
						// so units from earlier triggers are kept.
						storeSpawnedUnits.Resize(storeSpawnedUnits.Length+1);
						storeSpawnedUnits.Set(storeSpawnedUnits.Length-1, unit);
					}
				}
			}

			if (IsStoreSingleUnit()) {
				// When no units spawned, the stored variable keeps its previous value.
				if (spawnedUnits.Count > 0) {
					storeSpawnedUnit.Value = spawnedUnits[0];
				}
			}

			spawnComplete = true;
			if (callFinish) {
				Finish();
				PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			}
		});
	}
}
