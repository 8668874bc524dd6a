/*
 * Tells a unit spawner's world entity to deactivate and despawn its units, then finishes the state
 * when the spawner's despawn-complete callback fires. The despawn duration is the override value
 * if one is set, and 0.5 seconds otherwise. A near-zero override also moves each spawned unit to
 * the off-camera position at once. During fast-forward preprocessing the action only counts, per
 * quest, how many despawns target this spawner. That count lives in the shared finishedSpawners
 * table, which TriggerUnitSpawn decrements.
 */
using HutongGames.PlayMaker;
using Gardaro;
using ProjectStar;

[ActionCategory("Custom - Spawner")]
public class SpawnerDespawnUnits : FsmStateAction, IActionPreprocessFastForwardable {
	public UnitSpawner spawner;
	public bool overrideDespawnDuration;
	[HideIf("NotOverridingDespawnDuration")] public FsmFloat despawnDuration;

	public bool NotOverridingDespawnDuration() {
		return !overrideDespawnDuration;
	}

	public override void OnEnter() {
		DeactivateSpawner();
	}

	public void OnPreProcessFastForward(QuestBehaviour quest) {
		// The count starts at 1 the first time a spawner is seen and rises by one for each later
		// despawn action on the same spawner in the quest.
		if (Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData].ContainsKey(spawner)) {
			int currValue = Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData][spawner];
			Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData][spawner] = currValue + 1;
		} else {
			Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners[quest.questData].Add(spawner, 1);
		}
	}

	private void DeactivateSpawner(bool instant = false) {
		WorldEntity e = spawner.gameObject.GetSpecificEntity<WorldEntity>();
		e.isToDeactivate = true;
		e.isActivateSpawner = false;

		// Either instant or an override below EPSILON counts as immediate: units are parked off
		// camera with their nav agents disabled.
		if (instant || (overrideDespawnDuration && despawnDuration.Value < Constants.EPSILON)) {
			foreach(var unit in e.spawnedEnemies.value) {
				unit.transform.position = GameObjectManager.Instance.offCameraPos;
				unit.GetSpecificEntity<GameEntity>().navMeshAgent.value.enabled = false;
				// Force a one frame update on the animator
				unit.GetSpecificEntity<GameEntity>().animator.value.Update(0);
			}
		}

		// The completion handler is registered before the duration is written and runs once, then
		// finishes the state.
		e.spawnerCallback.OnDespawnComplete.AddOnce( () => {
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		});
		if (instant) {
			e.ReplaceSpawnerOverrideDuration(0f);
		} else if (overrideDespawnDuration) {
			e.ReplaceSpawnerOverrideDuration(despawnDuration.Value);
		} else {
			e.ReplaceSpawnerOverrideDuration(0.5f);
		}
	}
}
