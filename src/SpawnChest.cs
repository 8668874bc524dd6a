/*
 * Builds a one-entry loot table describing a single chest and raises a loot drop event at a
 * target's position. It does this when the state is entered and again when a quest is
 * fast-forwarded. The inspector fields are copied one by one onto a LootTableItem whose drop type
 * is Chest with probability 1, so the chest always drops. Fast-forward spawns nothing if the chest
 * ID is already in the current save data, or if a scene change is pending to a scene other than
 * the one holding this FSM. The Check methods drive HideIf attributes so that only the fields that
 * apply are shown.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;
using Gardaro;
using ProjectStar.Data;

[ActionCategory("Custom - Spawner")]
public class SpawnChest : FsmStateAction, IActionFastForwardable {
	public LootTable.LootDropType lootDropType = LootTable.LootDropType.CHEST_GROUP;
	public FsmGameObject targetSpawnLocation;
	public Vector3 offset;
	public ChestID chestID;
	[SerializeField] public ChestData.ChestType chestType;
	[SerializeField] public ChestData.Orientation chestOrientation;
	[Space]
	[SerializeField] public bool useItemLootTable;
	/// <summary>
	/// HideIf hides this while CheckUseItemLootTable returns true, so the explicit items array
	/// shows only when the item loot table is off.
	/// </summary>
	[HideIf("CheckUseItemLootTable")] public ProjectStar.Data.EquipmentLootTableItem[] items;
	[HideIf("InverseCheckUseItemLootTable")] public ProjectStar.Data.EquipmentLootTable itemsTable;
	[SerializeField] public ChestData.ChestSize chestSize = ChestData.ChestSize.Normal;
	/// <summary>
	/// Shown only for ChestSize.Custom, because CheckChestSize returns true for every other size.
	/// </summary>
	[HideIf("CheckChestSize")] public Vector2 scale = Vector2.zero;
	public int chestLevel = 1;
	public ScriptableLootTable chestLootTable;

	[Space]
	[UIHint(UIHint.Description)] public string descriptionArea = "Chest Loot Table is optional.  Use it to spawn collectibles/keys/chest when player opens the chest";

	public override void OnEnter() {
		SpawnChestObj();
		// Finish follows the event call directly; nothing here waits on a completion callback.
		Finish();
	}

	private void SpawnChestObj() {
		var lt = new LootTable();
		var ltItem = new LootTableItem();
		lt.lootDropType = lootDropType;
		ltItem.dropType = LootTableItem.DropType.Chest;
		ltItem.probability = 1;
		ltItem.useItemLootTable = useItemLootTable;
		ltItem.items = items;
		ltItem.itemsTable = itemsTable;
		ltItem.chestLootTable = chestLootTable;
		ltItem.chestSize = chestSize;
		ltItem.chestType = chestType;
		ltItem.chestOrientation = chestOrientation;
		ltItem.scale = scale;
		ltItem.chestID = chestID;
		ltItem.itemLevel = chestLevel;
		lt.list = new List<LootTableItem> { ltItem };

		// The spawn point is the target's world position plus offset, so targetSpawnLocation must
		// hold an object.
		Contexts.sharedInstance.game.CreateLootDropEvent(targetSpawnLocation.Value.transform.position + offset, lt);
	}

	public bool CheckChestSize() {
		if (chestSize != ChestData.ChestSize.Custom) {
			return true;
		}
		return false;
	}

	public void OnFastForward(QuestBehaviour quest) {
		// A chest ID that is already in the current save data makes fast-forward a no-op.
		if (SaveGameChestID.currSaveFileInstance.ContainsKey(chestID)) {
			return;
		}

		bool instantiate = true;
		if (Contexts.sharedInstance.framework.hasChangeSceneCommand) {
			var currentScene = Fsm.GameObject.gameObject.scene.name;
			var targetScene = Contexts.sharedInstance.framework.changeSceneCommand.info.targetSceneData.GetSceneName();
			// A pending change to another scene suppresses the spawn, so the chest is not placed
			// in the scene being left.
			if (currentScene != targetScene) {
				instantiate = false;
			}
		}

		if (instantiate) {
			SpawnChestObj();
		}
	}

	public bool CheckUseItemLootTable() {
		if (useItemLootTable) {
			return true;
		}
		return false;
	}

	public bool InverseCheckUseItemLootTable() {
		return !CheckUseItemLootTable();
	}
}
