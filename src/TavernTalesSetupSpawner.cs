/*
 * Adds one spawn-table entry to each spawner in the chosen difficulty batch, pairing spawner i
 * with unitConfig i, then rebuilds each spawner's entity.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Tavern Tales")]
public class TavernTalesSetupSpawner : TavernTalesFSMActionBase {
	public override void OnEnter() {
		var tavernTalesData = Contexts.sharedInstance.game.selectedTavernTalesData.value;
		// Batch 0 is used unless the tale overrides its unit config.
		var batchLevel = tavernTalesData.overrideUnitConfig ? tavernTalesData.difficultyBatchLevelOverride : 0;
		var spawners = manager.GetDifficultyBatch(batchLevel).spawners;
		var unitConfigs = tavernTalesData.unitConfig;

		// Setup up the spawner according to the unitConfigs given
		for (int i = 0; i < spawners.Count; ++i) {
			// unitConfig needs at least as many entries as the batch has spawners; any extra
			// configs are ignored.
			spawners[i].spawner.spawnList.Add(new SpawnTableItem(unitConfigs[i], 1));
			spawners[i].spawner.PopulateSpawnerEntity();
		}

		Finish();
	}
}
