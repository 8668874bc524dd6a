/*
 * PlayMaker action that spawns a chest at chestSpawnPos, fills it from the current batch's reward,
 * and stores the chest in a variable.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom - Infinity Tower")]
public class InfinityTowerSpawnBatchReward : InfinityTowerFSMActionBase
{
    public FsmGameObject chestSpawnPos;
    
    [UIHint(UIHint.Variable)]
    public FsmGameObject storeSpawnedChest;

    public override void OnEnter()
    {
        GameObject chest = ProjectStar.GameObjectManager.Instance.Spawn("ChestTrigger", true, false);
        chest.transform.position = chestSpawnPos.Value.transform.position;
        
        InfinityTowerWaveBatch currBatch = spawnerManager.GetCurrentBatch();
        
        ChestData chestData = chest.GetComponent<ChestData>();

        EventRewardDataInstance helmetReward = currBatch.batchReward;
        // The chest draws from the reward's equipment loot table at the reward's fixed equipment
        // level, not from the item loot table.
        chestData.useItemLootTable = false;
        chestData.items = helmetReward.data.equipLootTable;
        chestData.overrideItemLevel = true;
        chestData.newItemLevel = helmetReward.equipmentLevel;
        // Chest level follows the enemy level computed for the current wave.
        chestData.SetChestLevel(GameplayHelper.GetInfinityTowerEnemyLevel(spawnerManager.currWave));
        // The existing loot list is emptied here and refilled from the reward's loot table after
        // the preview update and appear animation.
        chestData.lootTable.list.Clear();
        chestData.isSpawned = true;
        chestData.chestType = currBatch.RewardChestType;
        chestData.UpdatePreview();
        chestData.PlayAppear();
        chestData.lootTable.Copy(helmetReward.data.lootTable);

        storeSpawnedChest.Value = chest;
        
        Finish();
    }
}
