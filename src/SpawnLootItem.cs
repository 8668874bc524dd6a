/*
 * Spawns a single collectible of the chosen type at a target's position by raising a loot drop
 * event with a one-entry loot table. The prefab comes from the collectible reference database. If
 * the type is missing there, an error is logged and the action returns without calling Finish. The
 * per-unit value is scaled by reward bonus levels and by the collectible drop multiplier.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using Gardaro;
using UnityEngine;

[ActionCategory("Custom - Spawner")]
public class SpawnLootItem : FsmStateAction {
	public FsmGameObject target;
	public Vector3 offset;
	public CollectibleType collectibleType;

	public int quantity;
	public int value;

	public override void OnEnter() {
		var lt = new LootTable();
		var ltItem = new LootTableItem();
		
		if (!AddressableSingletonScriptableObject<CollectibleReferenceDatabase>.Instance.dictionary.TryGetValue(collectibleType, out var itemPrefab)) {
			Debug.LogError("SpawnLootItem: Collectible type not found in database. No loot has been spawned.");
			return;
		}

		// Example: with 0 bonus levels and a multiplier of 1.2, scaledValue is ceil(1.2) = 2, so a
		// value of 10 drops as 20.
		int scaledValue = Mathf.CeilToInt((1 + GameplayHelper.GetRewardBonusLevels()) * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.CollectibleDropMultiplier);

		ltItem.dropType = LootTableItem.DropType.Collectible;
		ltItem.prefab = itemPrefab;
		ltItem.probability = 1.0f;
		ltItem.quantity = quantity;
		ltItem.value = value * scaledValue;
		ltItem.randomQuantity = false;
		ltItem.randomValue = false;
		ltItem.useItemLootTable = false;
		lt.list = new List<LootTableItem> { ltItem };

		Contexts.sharedInstance.game.CreateLootDropEvent(target.Value.transform.position + offset, lt);

		Finish();
	}
}
