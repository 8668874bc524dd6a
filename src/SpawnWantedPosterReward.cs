/*
 * Spawns a reward chest for the wanted poster at the target location's ground position and stores
 * it in storeSpawnedChest. The chest drops the reward's equipment loot table at a raised item
 * level, with chest level 1 and level-based loot scaling off. Its chest ID is the poster reward's
 * chest id. Its loot table is then copied from the reward, and every entry's value, min and max is
 * scaled by the New Game Plus level plus one.
 */
using System.Linq;
using Gardaro;
using HutongGames.PlayMaker;
using ProjectStar;
using UnityEngine;

[ActionCategory("Custom - Wanted Posters")]
public class SpawnWantedPosterReward : WantedPosterFSMBase
{
    public FsmGameObject targetSpawnLocation;

    [UIHint(UIHint.Variable)]
    public FsmGameObject storeSpawnedChest;

    public override void OnEnter()
    {
        SpawnChest();

        Finish();
    }

    private void SpawnChest()
    {
        GameObject newChest = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn(
            "ChestTrigger",
            true, false);

        Vector3 spawnPos = targetSpawnLocation.Value.transform.position;
        // Y is forced to 0 so the chest sits on the ground plane whatever the marker's height.
        spawnPos.y = 0;

        newChest.transform.position = spawnPos;

        var chestParams = newChest.GetComponent<ChestData>();

        EventRewardDataInstance rewardData = wantedPosterData.reward.data;
        //Increase item level
        int increasedItemLevel = Mathf.CeilToInt(rewardData.equipmentLevel +
                        GameplayHelper.GetRewardBonusLevels() * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.ItemDropFromChestMultiplier);

        chestParams.useItemLootTable = false;
        chestParams.items = rewardData.data.equipLootTable;
        chestParams.overrideItemLevel = true;
        // Example: equipment level 10, 2 bonus levels and a multiplier of 1.5 give ceil(10 + 3) =
        // 13.
        chestParams.newItemLevel = increasedItemLevel;
        chestParams.SetChestLevel(1);
        // The list is emptied before the preview and appear calls and refilled from the reward
        // after them.
        chestParams.lootTable.list.Clear();
        chestParams.isSpawned = true;
        chestParams.chestID = wantedPosterData.reward.rewardChestId;
        chestParams.dontScaleLootBasedOnLevel = true;

        chestParams.UpdatePreview();
        chestParams.PlayAppear(null, null);

        chestParams.lootTable.Copy(rewardData.data.lootTable);

        var multiplier = GameplayHelper.GetNewGamePlusLevel();
        foreach (var item in chestParams.lootTable.list)
        {
            // Example: at New Game Plus level 2, an entry of 50 becomes 150, with its min and max
            // scaled the same way.
            item.value = item.value * (multiplier + 1);
            item.valueMin = item.valueMin * (multiplier + 1);
            item.valueMax = item.valueMax * (multiplier + 1);
        }

        // Only the first loot entry, if there is one, is exempted from the collectible multiplier.
        var goldExplorerScroll = chestParams.lootTable.list.FirstOrDefault();
        if (goldExplorerScroll != null)
        {
            goldExplorerScroll.ignoreCollectibleMultiplier = true;
        }

        storeSpawnedChest.Value = newChest;

        Finish();
    }
}
