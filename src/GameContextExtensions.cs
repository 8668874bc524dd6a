/*
 * Extension methods on the game context that create or fill entities for events, commands, spells,
 * projectiles, area effects, loot drops and screen effects, and that read equipment stats and
 * unlocked content. Most methods create a fresh entity, attach components and return it so the
 * caller can add more. The Populate methods instead fill an entity the caller already made, and
 * they write the source and proxy back into the info object. Several command creators first check
 * save data or the unlocked tables and return null when the item is already owned.
 */
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;
using ProjectStar.Data;

public static class GameContextExtensions
{
    /// <summary>
    /// Sums stats in two passes, equipment then trinkets, on top of the naked agent's stats and max
    /// health. Example: naked strength 10, a sword with +5 attack and a trinket with -20 attack
    /// give -5, which becomes 0 when clampValues is true. healthClampValue is -1 unless some item
    /// reports a clamp ability.
    /// </summary>
    public static void GetPlayerEquippedStats(this GameContext context, int playerID, out int maxHealth, CombatAgent nakedCombatAgent, out CombatAgent.CombatStats stats, out int healthClampValue, bool clampValues = true)
    {
        var entity = context.GetEntityWithPlayerId(playerID);
        var equipList = entity.equippedItems.value.GetEquipmentList();
        var trinkets = entity.equippedItems.value.GetTrinketList();

        healthClampValue = -1;
        stats = new CombatAgent.CombatStats(nakedCombatAgent.stats);
        maxHealth = nakedCombatAgent.health.maxValue;

        foreach (var data in equipList)
        {
            stats.strStat.baseValue += data.attack;
            stats.magicStat.baseValue += data.magic;
            stats.defStat.baseValue += data.defence;
            maxHealth += data.health;

            // -1 means no clamp found yet. Once a call leaves another value, later items are not
            // checked, so the first reporting item wins.
            if (healthClampValue == -1)
            {
                EquipmentHelper.EquipmentHasHealthClampAbility(data, out healthClampValue);
            }
        }

        // Trinkets use the same rules as equipment, but they are checked for a clamp ability only
        // after every equipment item.
        foreach (var data in trinkets)
        {
            stats.strStat.baseValue += data.attack;
            stats.magicStat.baseValue += data.magic;
            stats.defStat.baseValue += data.defence;
            maxHealth += data.health;

            if (healthClampValue == -1)
            {
                EquipmentHelper.EquipmentHasHealthClampAbility(data, out healthClampValue);
            }
        }

        // Values are only floored at zero and have no upper cap. With clampValues false, a
        // negative total is returned as is.
        if (clampValues)
        {
            stats.strStat.baseValue = Mathf.Max(stats.strStat.baseValue, 0);
            stats.magicStat.baseValue = Mathf.Max(stats.magicStat.baseValue, 0);
            stats.defStat.baseValue = Mathf.Max(stats.defStat.baseValue, 0);
            maxHealth = Mathf.Max(maxHealth, 0);
        }
    }

    /// <summary>
    /// Builds a standalone spell entity that holds the level config, a proxy wrapping the casting
    /// agent, and the attack event info. The proxy is registered under the event's source.
    /// </summary>
    public static GameEntity CreateSpell(this GameContext context, CombatAgent sourceAgent, SpellLevelConfig spellLevelConfig, AttackEventInfo attackEventInfo)
    {
        var entity = context.CreateEntity();

        var combatProxy = new CombatProxyAgent(sourceAgent);

        entity.AddSpellLevelConfig(spellLevelConfig);
        entity.AddCombatProxyAgent(attackEventInfo.source, combatProxy);
        entity.AddAttackEventInfo(attackEventInfo);

        return entity;
    }

    public static GameEntity PopulateProjectileEntity(this GameContext context, GameEntity projectileEntity, ProjectileInfo projectileInfo, GameEntity sourceEntity)
    {
        // Needs sourceEntity to carry a combat agent. The area-effect version below tolerates a
        // missing one.
        var combatProxy = new CombatProxyAgent(sourceEntity.combatAgent.value);
        projectileEntity.AddProjectileInfo(projectileInfo);
        projectileEntity.AddCombatProxyAgent(sourceEntity, combatProxy);

        // Only ticking hit behaviours get hit-tracking lists: two parallel lists, entities and
        // floats, that start empty.
        if (projectileInfo.hitBehavior is IProjectileTick)
        {
            projectileEntity.AddCurrentProjectileHitEntities(new List<GameEntity>(), new List<float>());
        }

        // Links the info back to both entities, so code holding only the info can reach the
        // shooter and the projectile.
        projectileInfo.source = sourceEntity;
        projectileInfo.proxy = projectileEntity;

        // The three target flags are tested independently, so a combined mask such as enemies plus
        // self sets several flags.
        if (projectileInfo.validTargets.HasFlag(CombatTargets.ENEMIES))
        {
            projectileEntity.isProxyTargetEnemies = true;
        }

        if (projectileInfo.validTargets.HasFlag(CombatTargets.ALLIES))
        {
            projectileEntity.isProxyTargetAllies = true;
        }

        if (projectileInfo.validTargets.HasFlag(CombatTargets.SELF))
        {
            projectileEntity.isProxyTargetSelf = true;
        }

        return projectileEntity;
    }

    public static GameEntity PopulateAoeEntity(this GameContext context, GameEntity aoeEntity, GameEntity sourceEntity, AoeInfo aoeInfo)
    {
        // A source without a combat agent still gets a proxy, built from null.
        var combatProxy = new CombatProxyAgent(sourceEntity.hasCombatAgent ? sourceEntity.combatAgent.value : null);
        aoeEntity.AddAoeInfo(aoeInfo);
        aoeEntity.AddCombatProxyAgent(sourceEntity, combatProxy);

        // Same back-links as for projectiles: the info points to the source and to this entity.
        aoeInfo.source = sourceEntity;
        aoeInfo.proxy = aoeEntity;

        if (aoeInfo.validTargets.HasFlag(CombatTargets.ENEMIES))
        {
            aoeEntity.isProxyTargetEnemies = true;
        }

        if (aoeInfo.validTargets.HasFlag(CombatTargets.ALLIES))
        {
            aoeEntity.isProxyTargetAllies = true;
        }

        if (aoeInfo.validTargets.HasFlag(CombatTargets.SELF))
        {
            aoeEntity.isProxyTargetSelf = true;
        }

        return aoeEntity;
    }

    /// <summary>
    /// The enter event points from player to ship: the player is the source and the ship is the
    /// target.
    /// </summary>
    public static GameEntity CreateShipEnterEvent(this GameContext context, GameEntity player, GameEntity ship)
    {
        var entity = context.CreateEntity();
        entity.isShipEnterEvent = true;
        entity.AddSource(player);
        entity.AddTarget(ship);

        return entity;
    }

    /// <summary>
    /// The direction is reversed from the enter event: the ship is the source and the player is the
    /// target.
    /// </summary>
    public static GameEntity CreateShipExitEvent(this GameContext context, GameEntity player, GameEntity ship)
    {
        var entity = context.CreateEntity();
        entity.isShipExitEvent = true;
        entity.AddSource(ship);
        entity.AddTarget(player);

        return entity;
    }

    public static void CreateShipEnterInteriorEvent(this GameContext context, GameEntity player, PlayerShipBehaviour shipBehaviour = null)
    {
        // When no behaviour is passed, it is looked up on the player's ship transform. Each link
        // in the chain is null-checked, so a missing ship reference just leaves it null.
        if (shipBehaviour == null && player != null && player.shipReference != null && player.shipReference.entity != null)
        {
            shipBehaviour = player.shipReference.entity.transform.value.GetComponent<PlayerShipBehaviour>();
        }

        // Unity object truthiness is false for null or destroyed objects, so no event is created
        // without a live ship behaviour. The event entity carries only the flag, not the player or
        // ship.
        if (shipBehaviour)
        {
            var entity = context.CreateEntity();
            entity.isShipInteriorEnterEvent = true;
        }
    }

    public static GameEntity CreateCollectibleMagnetEvent(this GameContext context, Transform collectible, Transform target, CollectibleBase collectibleRef)
    {
        // Same as the full overload, with a zero initial direction.
        return CreateCollectibleMagnetEvent(context, collectible, target, collectibleRef, Vector3.zero);
    }

    public static GameEntity CreateCollectibleMagnetEvent(this GameContext context, Transform collectible, Transform target, CollectibleBase collectibleRef, Vector3 initialDirection )
    {
        var entity = context.CreateEntity();
        entity.isCollectibleMagnetEvent = true;
        entity.AddSourceTransform(collectible);
        entity.AddTargetTransform(target);
        entity.AddDirection(initialDirection);
        entity.AddCollectibleReference(collectibleRef);
        // The timer starts at 0 and counts up from there.
        entity.AddTimer(0);

        return entity;
    }

    public static GameEntity CreateLootDropEvent(this GameContext context, Vector3 worldPos, LootTable lootTable, int lootLevel)
    {
        var entity = CreateLootDropEvent(context, worldPos, lootTable);
        // The first multiplier is fixed at 1. The second grows linearly with loot level: with a
        // configured multiplier of 0.25, level 1 gives 1.0 and level 3 gives 1 + 2 × 0.25 = 1.5.
        entity.AddLootMultiplier(1, 1f + (lootLevel - 1) * AddressableSingletonScriptableObject<GameConfig>.Instance.lootDropConfig.CollectibleDropMultiplier);
        entity.AddLootDropLevel(lootLevel);
        return entity;
    }

    public static GameEntity CreateLootDropEvent(this GameContext context, Vector3 worldPos, LootTable lootTable, int quantityMultiplier, int valueMultiplier)
    {
        var entity = CreateLootDropEvent(context, worldPos, lootTable);
        entity.AddLootMultiplier(quantityMultiplier, valueMultiplier);
        return entity;
    }

    /// <summary>
    /// Creates the loot drop entity and picks its first item by rolling down the table. The timer
    /// starts at index 0 with zero values.
    /// </summary>
    public static GameEntity CreateLootDropEvent(this GameContext context, Vector3 worldPos, LootTable lootTable)
    {
        var entity = context.CreateEntity();
        entity.isLootDropEvent = true;
        entity.AddPosition(worldPos);
        entity.AddLootTable(lootTable);
        entity.AddLootTimer(0, 0, 0);

        // Scans from currIndex for the first item that drops. Key items always drop; others drop
        // when a roll in [0,1] is below their probability, so probability 0 never drops. The
        // dropping item's delay becomes the timer goal. If nothing drops, currIndex ends at the
        // list count.
        while (entity.lootTimer.currIndex < lootTable.list.Count)
        {
            var item = lootTable.list[entity.lootTimer.currIndex];
            if (item.dropType == LootTableItem.DropType.Key || UnityEngine.Random.Range(0f, 1f) < item.probability)
            {
                entity.lootTimer.goal = item.delayAfterPrev;
                break;
            }
            entity.lootTimer.currIndex++;
        }
        return entity;
    }

    public static GameEntity CreateScreenEffectEntity(this GameContext context, string effectName, System.Action callback = null)
    {
        var entity = context.CreateEntity();
        // The effect data is looked up by name in the screen effect database.
        var effectData = AddressableSingletonScriptableObject<ScreenEffectDatabase>.Instance.GetEntry(effectName);
        entity.AddScreenEffect(effectData, callback);
        return entity;
    }

    public static GameEntity CreateScreenEffectPlayerEntity(this GameContext context, string effectPlayerName, System.Action callback = null)
    {
        var entity = context.CreateEntity();
        var data = AddressableSingletonScriptableObject<ScreenEffectPlayerDatabase>.Instance.GetEntry(effectPlayerName);
        // The third argument starts as null, and the player's own prestart effect is passed as the
        // fourth.
        entity.AddScreenEffectPlayer(data, callback, null, data.prestartEffect);
        return entity;
    }

    public static GameEntity CreateScreenEffectPlayerEntity(this GameContext context, ScreenEffectPlayer effectPlayer, System.Action callback = null)
    {
        var entity = context.CreateEntity();
        // Same as the name-based overload, but uses a player the caller already holds.
        entity.AddScreenEffectPlayer(effectPlayer, callback, null, effectPlayer.prestartEffect);
        return entity;
    }

    public static void PopulateReviveBeaconEntity(this GameContext context, GameEntity reviveBeaconEntity, GameEntity targetEntity)
    {
        // Does nothing if there is no beacon entity or if it already has a beacon component.
        if (reviveBeaconEntity == null || reviveBeaconEntity.hasReviveBeacon)
            return;

        // At most one beacon per target. The check uses the shared game context rather than the
        // context argument.
        if (Contexts.sharedInstance.game.GetEntityWithReviveBeacon(targetEntity) != null)
            return;

        // The beacon is added with fixed start values.
        reviveBeaconEntity.AddReviveBeacon(targetEntity, 0f, 1f, 0f, false, false);

        var beaconBehaviour = reviveBeaconEntity.transform.value.GetComponent<ReviveBeaconBehaviour>();
        if (beaconBehaviour != null)
        {
            beaconBehaviour.SetInitialScale();
        }

        // Attaches the beacon to the target's transform with no offset, so the beacon follows the
        // target.
        reviveBeaconEntity.AddPositionAttach(targetEntity.transform.value, Vector3.zero);
    }

    public static GameEntity CreateReviveEvent(this GameContext context, GameEntity reviveTarget)
    {
        var entity = context.CreateEntity();
        entity.AddReviveEvent(reviveTarget, false);

        // The target's revive callback is dispatched right away, before any system has processed
        // the new revive event.
        if (reviveTarget.hasOnReviveCallback)
        {
            reviveTarget.onReviveCallback.value.Dispatch();
        }

        return entity;
    }

    public static void UpdateMonsterDetected(this GameContext context, GameEntity monsterDetector, IEnumerable<GameEntity> newResults)
    {
        // Shifts the current results into the previous list, then refills the current list. Both
        // lists are changed in place on the existing component, not replaced. A null newResults
        // leaves the current list empty.
        MonsterDetectorResultInfoComponent info = monsterDetector.monsterDetectorResultInfo;
        info.prevDetectedMonsters.Clear();
        foreach (var result in info.detectedMonsters)
        {
            info.prevDetectedMonsters.Add(result);
        }
        info.detectedMonsters.Clear();

        if (newResults != null)
        {
            foreach (var result in newResults)
            {
                info.detectedMonsters.Add(result);
            }
        }
    }

    public static GameEntity CreateInputStateCommand(this GameContext context, InputStateCommand command, InputState? state = null)
    {
        var entity = context.CreateEntity();
        // A null state is passed through as is for commands that need no state.
        entity.AddInputStateCommand(command, state);
        return entity;
    }

    public static GameEntity CreateAddShipBlueprintCommand(this GameContext context, ShipBlueprintItemData data, out bool success)
    {
        // If the unlocked blueprint component is absent, the blueprint is treated as new. A
        // duplicate yields null with success false.
        if (Contexts.sharedInstance.game.hasUnlockedShipBlueprints && Contexts.sharedInstance.game.unlockedShipBlueprints.value.Contains(data))
        {
            success = false;
            return null;
        }

        var entity = context.CreateEntity();
        entity.AddShipBlueprintItemData(data);
        // Blueprints are always added at inventory level 1.
        entity.AddInventoryLevel(1);
        entity.AddInventoryCommand(InventoryCommand.Add);

        success = true;
        return entity;
    }

    public static GameEntity CreateAddEquipmentCommand(this GameContext context, ProjectStar.Data.EquipmentItemData data, int level, out int prevLevel, out int newLevel)
    {
        // Validation runs before the type check, so prevLevel and newLevel are set even when null
        // is returned.
        EquipmentHelper.ValidateAwardedEquipmentItemLevel(data, level, out prevLevel, out newLevel);

        // Only the exact equipment type is accepted. Any subclass returns null without creating an
        // entity.
        if (data.GetType() != typeof(ProjectStar.Data.EquipmentItemData))
            return null;

        var entity = context.CreateEntity();
        entity.AddEquipmentItemData(data);
        entity.AddInventoryLevel(level);
        entity.AddInventoryCommand(InventoryCommand.Add);

        return entity;
    }

    public static GameEntity CreateAddNewSpellCommand(this GameContext context, SpellConfig data, out SpellLevelConfigBase newSpellConfig, out bool success)
    {
        // A spell counts as owned if it appears in either the save data or the unlocked spell
        // table.
        bool spellFound = SaveGameSpellData.currSaveFileInstance.spellSaveData.ContainsKey(data.Guid);
        if (!spellFound)
        {
            if(Contexts.sharedInstance.game.unlockedSpellTable.value.TryGetValue(data.Guid, out var spell))
            {
                spellFound = true;
            }
        }

        newSpellConfig = null;
        success = false;
        if (spellFound)
        {
            return null;
        }

        // Only unowned spells reach the add or level-up path. The level outputs are discarded
        // here.
        return CreateAddOrLevelUpSpellCommand(context, data, out _, out _, out newSpellConfig, out success);
    }

    public static GameEntity CreateAddNewShipSpellCommand(this GameContext context, ShipSpellConfig data, out SpellLevelConfigBase newSpellConfig, out int prevLevel, out int newLevel, out bool success)
    {
        // Ship spells are checked against save data only, not against any unlocked table.
        bool spellFound = SaveGameShipSpellData.currSaveFileInstance.shipSpellSaveData.ContainsKey(data.Guid);

        prevLevel = 0;
        newLevel = 0;
        newSpellConfig = null;
        success = false;
        if (spellFound)
        {
            return null;
        }

        return CreateAddOrLevelUpSpellCommand(context, data, out prevLevel, out newLevel, out newSpellConfig, out success);
    }

    public static GameEntity CreateAddOrLevelUpSpellCommand(this GameContext context, SpellConfigBase data, out int prevLevel, out int newLevel, out SpellLevelConfigBase newSpellConfig, out bool success)
    {
        // The helper decides success and fills the level outputs. A failed check creates no
        // entity.
        SpellHelper.CheckDataAfterLevelUp(data, out prevLevel, out newLevel, out newSpellConfig, out success);
        if (!success)
            return null;

        var entity = context.CreateEntity();
        // The entity carries only the spell config. The levels reported through the outputs are
        // not stored on it.
        entity.AddInventorySpellInfo(data);
        entity.AddInventoryCommand(InventoryCommand.Add);

        return entity;
    }

    public static GameEntity CreateGameOverEvent(this GameContext context)
    {
        // Only the first call acts, so the UI input state is pushed once. Later calls return null.
        if (!context.hasGameOverEvent)
        {
            Contexts.sharedInstance.input.inputStack.value.Push(InputState.UI); // prevent the player from continuing to move

            var gameOverEvent = context.CreateEntity();
            gameOverEvent.ReplaceGameOverEvent(0);
            return gameOverEvent;
        }

        return null;
    }

    public static GameEntity CreatePromptAddPlayerEvent(this GameContext context)
    {
        var entity = context.CreateEntity();
        entity.isPromptAddPlayerEvent = true;

        return entity;
    }

    public static GameEntity CreatePromptRemovePlayerEvent(this GameContext context, int initiatorPlayerID)
    {
        var entity = context.CreateEntity();
        entity.AddPromptRemovePlayerEvent(initiatorPlayerID);

        return entity;
    }

    public static SpellBase GetPlayerShipSpell(this GameContext context, string guid)
    {
        // Linear search by Guid. Returns the first match, or null when none matches.
        foreach (var spell in context.unlockedShipSpellTable.value)
        {
            if (spell.spellConfig.Guid == guid)
                return spell;
        }

        return null;
    }

    public static SpellBase GetSpell(this GameContext context, string guid)
    {
        foreach (var spell in context.unlockedSpellTable.value)
        {
            if (spell.spellConfig.Guid == guid)
                return spell;
        }

        return null;
    }

    public static Equipment GetEquipment(this GameContext context, string guid)
    {
        // Linear search by item Guid. Returns null when no unlocked equipment matches.
        for (int i = 0; i < context.unlockedEquipmentList.value.Count; i++)
        {
            if (context.unlockedEquipmentList.value[i].itemData.Guid == guid)
            {
                return context.unlockedEquipmentList.value[i];
            }
        }
        return null;
    }

    public static GameEntity CreateSpawnTextEvent(this GameContext context, Vector3 position, string text, CombatTextAnimation animation)
    {
        var entity = context.CreateEntity();
        entity.AddSpawnTextEvent(position, text, animation);

        return entity;
    }

    public static GameEntity CreateHitStopEvent(this GameContext context, GameObject obj, float duration, Animation anim)
    {
        // One hit stop entity per object. A repeat call only refreshes the duration and ignores
        // the new animation.
        var entity = context.GetEntityWithHitStopEvent(obj);
        if (entity != null)
        {
            entity.ReplaceHitStop(duration);
            return entity;
        }

        entity = context.CreateEntity();
        entity.AddHitStopEvent(obj);
        entity.AddHitStop(duration);
        entity.AddAnimation(anim);
        return entity;
    }

    public static GameEntity CreateCollectibleCollectedEvent(this GameContext context, Transform target, int value, DamageTextAnimation textData)
    {
        var entity = context.CreateEntity();
        entity.AddCollectibleCollectedEvent(target, value, textData);
        return entity;
    }
    public static GameEntity CreateVFXFollowParent(this GameContext context, GameObject go, ProjectStar.VFXBehaviour behaviour, VFXSpawnPosition refPoint, GameEntity source, bool offsetByLocalForward = false, float localDirectionOffsetDistance = 0f)
    {
        var entity = context.CreateEntity();
        entity.AddVFXFollowParent(behaviour, go, refPoint, source, offsetByLocalForward, localDirectionOffsetDistance);

        return entity;
    }

    public static void ModifyGameDifficulty(this GameContext context, SaveGameDifficulty difficultyMode)
    {
        // One table entry for the chosen mode supplies both the health and the damage modifier.
        var difficultyInfos = AddressableSingletonScriptableObject<GameConfig>.Instance.gameDifficultyTable.difficultyInfos;

        context.ReplaceGameDifficulty(difficultyMode);
        context.ReplaceGameDifficultyHeathModifier(difficultyInfos[difficultyMode].healthModifier);
        context.ReplaceGameDifficultyDamageModifier(difficultyInfos[difficultyMode].damageModifier);
    }

    public static void AddScreenEffectPlayerParamCompletionCallback(this GameEntity targetEntity, System.Action callback, float param)
    {
        // No-op unless the entity has a screen effect player.
        if (!targetEntity.hasScreenEffectPlayer)
            return;

        // The callback list is created lazily on first use.
        if (targetEntity.screenEffectPlayer.paramCompletionCallbacks == null)
            targetEntity.screenEffectPlayer.paramCompletionCallbacks = new List<System.Tuple<System.Action, float>>();

        targetEntity.screenEffectPlayer.paramCompletionCallbacks.Add(new System.Tuple<System.Action, float>(callback, param));
    }

    public static bool IsPlayerAligned(this GameEntity entity)
    {
        // True if any one of the player-side flags is set. These checks do not exclude each other,
        // so an entity can be both player-aligned and enemy-aligned.
        return entity.isPlayerAllegiance || entity.isPlayerCharacter || entity.isPlayerControlled || entity.isPlayerOwnedProxy;
    }

    public static bool IsEnemyAligned(this GameEntity entity)
    {
        // True if any one of the enemy-side flags is set.
        return entity.isEnemyAllegiance || entity.isEnemy || entity.isEnemyOwnedProxy;
    }
}
