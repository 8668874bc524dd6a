/*
 * Spawns the loot described by a LootTableItem: chests through ChestFactory, or collectibles
 * through CollectibleFactory, and for key drops it records the key in the current save.
 * Collectibles are scattered with a two-bounce DOTween jump. Their count and value come from the
 * item, are optionally randomized, and are scaled by a LootMultiplierComponent. Collectibles and
 * bag chests get a lifetime entity so they expire after the configured time.
 */
using DG.Tweening;
using UnityEngine;
using ProjectStar;

public static class LootDropHelper
{
    public static void SpawnLootTableItem(LootTableItem item, Vector3 pos, float spread)
    {
        // Defaults to no multiplier and level 1.
        SpawnLootTableItem(item, pos, spread, null, 1);
    }

    public static void SpawnLootTableItem(LootTableItem item, Vector3 pos, float spread, LootMultiplierComponent multiplier, int level)
    {
        SpawnLootTableItemWithoutKey(item, pos, spread, multiplier, level);

        // For a Key drop type, neither spawn branch matches, so recording the key is the only
        // effect.
        if (item.dropType == LootTableItem.DropType.Key)
        {
            DropKey(item.dropKeyOnOpen);
        }
    }

    public static void SpawnLootTableItemWithoutKey(LootTableItem item, Vector3 pos, float spread, LootMultiplierComponent multiplier, int level)
    {
        if (item.dropType == LootTableItem.DropType.Chest)
        {
            // Only bags take the caller's level as their item level.
            if (item.chestType == ChestData.ChestType.Bag)
                item.itemLevel = level;
            
            SpawnChests(item, pos, level);
        }
        else if (item.dropType == LootTableItem.DropType.Collectible)
        {
            if (item.useDataFile)
            {
                // With useDataFile, the first entry of the referenced loot table replaces the item
                // for every setting read below.
                item = item.lootTable.lootTable.list[0];
            }
            SpawnCollectible(item, pos, spread, multiplier);
        }
    }

    static void SpawnCollectible(LootTableItem item, Vector3 pos, float spread, LootMultiplierComponent multiplier = null)
    {
        LootDropConfig config = AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig;
        
        int amount = item.quantity;
        if (item.randomQuantity)
            amount = Random.Range(item.quantityMin, item.quantityMax + 1);

        if (multiplier != null)
        {
            amount *= multiplier.quantityMultiplier;
        }
        
        // An amount of zero spawns nothing.
        for (int i = 0; i < amount; i++)
        {
            // Value is rolled anew for each pickup, so random values differ between pickups from
            // one drop.
            int value = item.value;
            if(item.randomValue)
                value = Random.Range(item.valueMin, item.valueMax + 1);

            if (multiplier != null && !item.ignoreCollectibleMultiplier)
            {
                value = Mathf.CeilToInt(value * multiplier.valueMultiplier);
            }
            //Redistribute value inside pickups
            value = Mathf.CeilToInt((float) value / amount);
            
            GameObject newCollectible = CollectibleFactory.CreateCollectible(item.prefab.name, pos, value);

            Collider coll = newCollectible.GetComponent<Collider>();
            // The collider stays disabled until the jump sequence completes and re-enables it.
            coll.enabled = false;

            Vector2 finalPos = Random.insideUnitCircle * spread;
            // The first bounce lands at the random offset scaled by tweenFirstBounceOffset, and
            // the second lands at the full offset within the spread radius.
            Vector3 firstJumpToPos = pos + new Vector3(finalPos.x * config.tweenFirstBounceOffset, 0, finalPos.y * config.tweenFirstBounceOffset); 
            Vector3 secondJumpToPos = pos + new Vector3(finalPos.x, 0, finalPos.y);

            // The duration is split between the two bounces by tweenFirstBounceDurationWeight; for
            // example, 1 second with a weight of 0.6 gives 0.6 s then 0.4 s.
            float baseDuration = Random.Range(config.baseTweenDurationMin, config.baseTweenDurationMax);
            
            Sequence jumpSequence = DOTween.Sequence();
            jumpSequence.Append(
                newCollectible.transform.DOJump(firstJumpToPos, config.tweenFirstBounceHeight, 1, baseDuration * config.tweenFirstBounceDurationWeight)
                );
            jumpSequence.Append(
                newCollectible.transform.DOJump(secondJumpToPos, config.tweenSecondBounceHeight, 1, baseDuration * (1 - config.tweenFirstBounceDurationWeight)));
            jumpSequence.SetEase(config.dropTweenEase);
            jumpSequence.Play().OnComplete(() =>
            {
                coll.enabled = true;
            });
            
            AddLootDropLifeTime(newCollectible, AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.lootCollectibleLifetime);
        }
    }

    static void SpawnChests(LootTableItem item, Vector3 pos, int level)
    {
        GameObject newChest = ChestFactory.CreateChest(item, pos);

        // Only bag chests expire; other chest types persist.
        if (item.chestType == ChestData.ChestType.Bag)
        {
            AddLootDropLifeTime(newChest, AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.lootChestsLifetime);
        }
    }

    static void AddLootDropLifeTime(GameObject obj, float lifeTimeDuration)
    {
        // Any lifetime entity already targeting this object is destroyed first, so the object
        // never runs two timers.
        GameEntity existingEntity = Contexts.sharedInstance.game.GetEntityWithLifetimeTarget(obj);
        if (existingEntity != null)
        {
            existingEntity.isDestroyed = true;
            existingEntity.Destroy();
        }
        
        GameEntity entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddLifetime(lifeTimeDuration, 0);
        entity.AddLifetimeTarget(obj, 0f, AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.lootLifetimeExpireFlickerInitialInterval);
        entity.AddTimer(0f);
    }
    
    public static void DropKey(KeyData key)
    {
        // The key is added only if the save does not already contain it.
        if (!SaveGameKeyData.currSaveFileInstance.ContainsKey(key))
        {
            SaveGameKeyData.currSaveFileInstance.AddKey(key);
        }
    }
}
