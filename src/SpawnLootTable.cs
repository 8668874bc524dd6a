/*
 * Drops the contents of a loot table at a target's position. The table comes either from the
 * LootTableReference lookup by identifier or from a directly assigned ScriptableLootTable, as
 * chosen by useLootTableData. The quantity and value multipliers are the inspector values when
 * overriding and 1 otherwise. The value multiplier is scaled further when the effective level
 * exceeds 1. With noWait the state finishes at once; otherwise it finishes when the table's
 * drop-complete callback fires.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;
using Gardaro;

[ActionCategory("Custom - Spawner")]
public class SpawnLootTable : FsmStateAction {
	[Tooltip("Check LootTableReferences to get the correct identifiers!")]
	[HideIf("IsNotUsingLootTableRef")] public LootTableHashEnum lootTableIdentifier;
	public FsmGameObject target;
	public Vector3 offset;
	public int level = 1;

	public bool noWait;

	public bool overrideMultipliers = true;
	[HideIf("IsNotOverrideMultipliers")] public int quantityMultiplier = 1;
	[HideIf("IsNotOverrideMultipliers")] public int valueMultiplier = 1;

	public bool useLootTableData;
	[HideIf("IsUsingLootTableRef")] public ScriptableLootTable scriptableLootTable;

	private LootTable lootTable;

	/// <summary>
	/// The effective level adds reward bonus levels to the configured level, so level 1 with 2
	/// bonus levels gives 3.
	/// </summary>
	public int Level { get { return level + GameplayHelper.GetRewardBonusLevels(); } }
	public bool IsOverrideMultipliers() { return overrideMultipliers; }
	public bool IsNotOverrideMultipliers() { return !IsOverrideMultipliers(); }
	public bool IsUsingLootTableRef() { return !useLootTableData; }
	public bool IsNotUsingLootTableRef() { return useLootTableData; }

	public override void OnEnter() {
		lootTable = IsUsingLootTableRef() ? AddressableSingletonScriptableObject<LootTableReference>.Instance.GetLootTable(lootTableIdentifier) : scriptableLootTable.lootTable;

		if (!noWait) {
			// The callback is hooked before the drop event is created, so it is in place whenever
			// completion fires.
			lootTable.onLootDropCompleteCallback.AddOnce(OnComplete);
		}

		int quantityMult = IsOverrideMultipliers() ? quantityMultiplier : 1;
		int valueMult = IsOverrideMultipliers() ? valueMultiplier : 1;

		if (Level > 1) {
			// Example: Level 3 with a multiplier of 1.5 gives ceil(4.5) = 5, so a valueMultiplier
			// of 2 becomes 10.
			valueMult *= Mathf.CeilToInt(Level * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.CollectibleDropMultiplier);
		}

		Contexts.sharedInstance.game.CreateLootDropEvent(target.Value.transform.position + offset, lootTable, quantityMult, valueMult);

		if (noWait) {
			OnComplete();
		}
	}

	private void OnComplete() {
		Finish();
		PlayMakerUtils.UpdateFsmThisFrame(Fsm);
	}
}
