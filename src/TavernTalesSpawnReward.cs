/*
 * PlayMaker action that spawns a reward chest at the manager's reward point from the selected
 * Tavern Tales data. It stores the chest in an FSM variable and then finishes.
 */
using ProjectStar;
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

[ActionCategory("Custom - Tavern Tales")]
public class TavernTalesSpawnReward : TavernTalesFSMActionBase
{
	[UIHint (UIHint.Variable)]
	public FsmGameObject storeSpawnedChest;

	public override void OnEnter() {
		
		// If no data has been selected, the action returns without calling Finish.
		if (!Contexts.sharedInstance.game.hasSelectedTavernTalesData) {
			return;
		}

		var data = Contexts.sharedInstance.game.selectedTavernTalesData.value;
		var rewardPoint = manager.rewardSpawnPoint;

		Transform point = rewardPoint;

		var rewardData = data.rewardData;

		var spawnedTrigger = Gardaro.SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn ("ChestTrigger", true, false);
		spawnedTrigger.transform.position = point.position;
		var chestData = spawnedTrigger.GetComponent<ChestData> ();
		chestData.useItemLootTable = false;
		// Item loot comes from the reward's equipment table at the reward's equipment level, not
		// from the chest's own item loot table.
		chestData.items = rewardData.data.equipLootTable;
		chestData.overrideItemLevel = true;
		chestData.newItemLevel = rewardData.equipmentLevel;

		chestData.SetChestLevel(1);

		// The loot table stays empty while the preview and appear calls run, and it is filled from
		// the reward only afterwards.
		chestData.lootTable.list.Clear ();
		chestData.isSpawned = true;
		chestData.UpdatePreview ();
		chestData.PlayAppear();

		chestData.lootTable.Copy (rewardData.data.lootTable);
		storeSpawnedChest.Value = spawnedTrigger;
		Finish ();
	}
}
