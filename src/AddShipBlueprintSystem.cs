/*
 * Keeps the unlocked and equipped ship blueprint collections in the game context in step with the
 * save slot, and applies the equipped blueprints' abilities to the player ship. On a save-slot
 * change it rebuilds both collections from the save data and recounts the blueprint achievement.
 * As a reactive system it handles blueprint add commands, raising the counter only when the
 * collection's Add returns true. RefreshShipBlueprintEffects clears and re-derives abilities,
 * combat modifiers, advanced stats, special ammo capacity and health while keeping the health
 * ratio, then dispatches a refreshed event. GetShipStatsWithoutShipEntity repeats the stat
 * calculation on a temporary entity.
 */
using Entitas;
using System;
using System.Collections.Generic;
using Gardaro;
using ProjectStar.Data;

public class AddShipBlueprintSystem : ReactiveSystem<GameEntity>, IInitializeSystem
{
    public AddShipBlueprintSystem(Contexts contexts) : base(contexts.game)
    {
        // The listener is added in the constructor, so every later save-slot change rebuilds the
        // blueprint collections from the new slot's data.
        SaveGameManager.Instance.onCurrSaveSlotChangedEvent.AddListener((newSaveFile) =>
        {
            ReloadAllShipBlueprintsHelper(newSaveFile);
        }, false);
    }

    public void Initialize()
    {
        // Creates the refreshed-event component up front, so code reading
        // shipBlueprintsRefreshedEvent finds it present from initialization on.
        Contexts.sharedInstance.game.ReplaceShipBlueprintsRefreshedEvent(new ShipBlueprintsRefreshedEvent());
    }

    private static void ReloadAllShipBlueprintsHelper(SaveGameData saveGameData)
    {
        // The counter is zeroed before the rebuild and set to the final count at the end, so it
        // matches the loaded slot rather than adding to the previous slot's total.
        SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OBTAIN_SHIP_BLUEPRINTS] = 0;

        // Strips the previous blueprints' effects from the player ship before the collections are
        // swapped out.
        RemoveAllShipBlueprints();
        Contexts.sharedInstance.game.ReplaceUnlockedShipBlueprints(new ShipBlueprintCollection());
        Contexts.sharedInstance.game.ReplaceEquippedShipBlueprints(new ShipBlueprintCollection());

        // The references are taken after the Replace calls, so the adds below go into the
        // collections now stored in the context.
        ShipBlueprintCollection equippedShipBlueprints = Contexts.sharedInstance.game.equippedShipBlueprints.value;
        ShipBlueprintCollection unlockedShipBlueprints = Contexts.sharedInstance.game.unlockedShipBlueprints.value;

        int totalNumberOfShipBlueprints = 0;
        // Fallback for save data without level entries: each blueprint in the plain unlocked list
        // is unlocked at level 1, and nothing is equipped in this branch.
        if (saveGameData.savedGameShipBlueprintLevelData.unlockedShipBlueprintLevelData == null)
        {
            UnityEngine.Debug.Log("unlockedShipBlueprintLevelData is null, using default saveGameData.savedGameShipBlueprintData");
            foreach (ShipBlueprintItemData storedShipBlueprintData in saveGameData.savedGameShipBlueprintData.unlockedShipBlueprintData)
            {
                ShipBlueprint shipBlueprint = new ShipBlueprint(1, storedShipBlueprintData);
                unlockedShipBlueprints.Add(shipBlueprint);
            }

            totalNumberOfShipBlueprints = saveGameData.savedGameShipBlueprintData.unlockedShipBlueprintData.Count;
        }
        else
        {
            // Each key is a blueprint GUID and each value its saved level. The database entry for
            // the key supplies the item data.
            foreach (KeyValuePair<string, int> unlockedShipBlueprintLevelData in saveGameData.savedGameShipBlueprintLevelData.unlockedShipBlueprintLevelData)
            {
                ShipBlueprintItemData shipBlueprintItemData = ShipBlueprintDatabase.Instance.GetEntry(unlockedShipBlueprintLevelData.Key);
                ShipBlueprint shipBlueprint = new ShipBlueprint(unlockedShipBlueprintLevelData.Value, shipBlueprintItemData);

                unlockedShipBlueprints.Add(shipBlueprint);
                // Only blueprints that are also in the unlocked level data can end up equipped,
                // because the equipped list is checked inside this loop. The same ShipBlueprint
                // instance goes into both collections.
                if (saveGameData.savedGameShipBlueprintLevelData.equippedShipBlueprintData.Contains(unlockedShipBlueprintLevelData.Key))
                {
                    equippedShipBlueprints.Add(shipBlueprint);
                }
            }

            // The count is the number of level entries, for example 3 saved blueprints set the
            // counter to 3.
            totalNumberOfShipBlueprints = saveGameData.savedGameShipBlueprintLevelData.unlockedShipBlueprintLevelData.Count;
        }

        SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OBTAIN_SHIP_BLUEPRINTS] = totalNumberOfShipBlueprints;

        // Re-applies the freshly loaded equipped blueprints to the player ship and dispatches the
        // refreshed event.
        RefreshShipBlueprintEffects();
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity e in entities)
        {
            // The new blueprint is added at level 1, and the OBTAIN_SHIP_BLUEPRINTS counter rises
            // only when Add returns true. A false return still refreshes effects and may still
            // create a preview.
            if (Contexts.sharedInstance.game.unlockedShipBlueprints.value.Add(e.shipBlueprintItemData.value, 1))
            {
                SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OBTAIN_SHIP_BLUEPRINTS]++;
            }

            // Effects are recalculated once per handled entity, so a batch of several adds
            // refreshes the ship several times.
            RefreshShipBlueprintEffects();

            ShipBlueprintItemData entryData = e.shipBlueprintItemData.value;

            if (entryData != null)
            {
                // At most one preview entity exists per GUID. Blueprints appear under the Ship tab
                // with no category tab.
                if (Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(entryData.Guid) == null)
                {
                    Contexts.sharedInstance.gUI.CreateEntity().AddInventoryItemPreviewState(GenericTabType.Ship, GenericTabType.None, entryData.Guid);
                }
            }

            // Flags the command entity destroyed so it is handled only once.
            e.isDestroyed = true;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Re-checks at execute time, because an entity collected for having both components may
        // hold a command other than Add.
        return entity.inventoryCommand.value == InventoryCommand.Add;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        // The collector picks up entities once they carry both an inventory command and blueprint
        // item data.
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.InventoryCommand, GameMatcher.ShipBlueprintItemData));
    }



    public static void ReloadAllShipBlueprints()
    {
        ReloadAllShipBlueprintsHelper(SaveGameManager.Instance.currSaveSlot);
    }

    /// <summary>
    /// Removes the effects from the player ship first, then replaces both collections with empty
    /// ones.
    /// </summary>
    public static void RemoveAllShipBlueprints()
    {
        //Remove from player ship equipped ship blueprint
        RemoveShipBlueprintEffects();

        //Remove from unlocked
        GameContext gameContext = Contexts.sharedInstance.game;
        gameContext.ReplaceUnlockedShipBlueprints(new ShipBlueprintCollection());
        gameContext.ReplaceEquippedShipBlueprints(new ShipBlueprintCollection());
    }



    /*
     * 
     * Combat-related stat recalculation
     * 
     * */

    public static void RefreshShipBlueprintEffects()
    {
        // Rebuilds all blueprint-derived state from scratch on every call instead of applying
        // differences, so it can be called repeatedly without stacking modifiers.
        IEnumerable<ShipBlueprint> equippedShipBlueprints = Contexts.sharedInstance.game.equippedShipBlueprints.value.GetCollection();

        // With no equipped collection or no player ship there is nothing to apply, but the event
        // is still created if missing and dispatched so listeners run either way.
        if (equippedShipBlueprints == null || Contexts.sharedInstance.game.playerShipEntity == null)
        {
            if (!Contexts.sharedInstance.game.hasShipBlueprintsRefreshedEvent)
            {
                Contexts.sharedInstance.game.ReplaceShipBlueprintsRefreshedEvent(new ShipBlueprintsRefreshedEvent());
            }

            Contexts.sharedInstance.game.shipBlueprintsRefreshedEvent.value.eventRelay?.Dispatch();
            return;
        }


        //Calculate new stats and update player's combat agent.
        GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        CombatAgent combatAgent = playerShipEntity.combatAgent.value;
        int playerLevel = Contexts.sharedInstance.gameState.level.value;

        // Stats change only when the ship has the ShipBlueprintEffects component. Without it, the
        // call just dispatches the event at the end.
        if (playerShipEntity.hasShipBlueprintEffects)
        {
            // Clearing first drops abilities from blueprints that are no longer equipped and keeps
            // repeated calls from adding the same modifier twice.
            playerShipEntity.shipBlueprintEffects.value.abilities.Clear();
            combatAgent.modifiers.Clear();
            playerShipEntity.advancedStatModifiers.value.ClearModifiers();

            int additionalAdjustmentToSpecialAmmoCapacity = 0;
            foreach (ShipBlueprint shipBlueprint in equippedShipBlueprints)
            {
                foreach (ShipBlueprintAbility ability in shipBlueprint.itemData.shipBlueprintAbilities)
                {
                    if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.EFFECT_BASED)
                    {
                        playerShipEntity.shipBlueprintEffects.value.abilities.Add(ability);
                    }
                    

                    // A stat-adjustment ability reaches the advanced modifiers only when
                    // GetStatType reports it as supported. The flat special-ammo adjustment is
                    // summed separately whether supported or not.
                    if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.ADVANCED_STAT_ADJUSTMENT)
                    {
                        ShipAbilityStatAdjustmentInfo stat = ability.statAdjustment;
                        AdvancedStatType statType = stat.GetStatType(out var isSupported);
                        if (isSupported)
                        {
                            playerShipEntity.advancedStatModifiers.value.AddModifier(statType, stat.value);
                        }

                        if (ability.statAdjustment.shipStatType == ShipAdvancedStatType.SPECIALAMMO_CAPACITY_ADDITIONAL_FLAT_ADJUSTMENT)
                        {
                            additionalAdjustmentToSpecialAmmoCapacity += ability.statAdjustment.value;
                        }
                    }

                    // Damage-parameter abilities are added straight to the combat agent's
                    // modifiers, which were cleared above.
                    if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.DAMAGE_PARAMETER_ADJUSTMENT)
                    {
                        combatAgent.modifiers.Add(ability.parameter);
                    }
                }
            }


            //Refresh gun ammo capacity if a capacity modifier exists
            PlayerShipBehaviour playerShipBehaviour = playerShipEntity.transform.value.GetComponent<PlayerShipBehaviour>();
            if (playerShipBehaviour != null)
            {
                // The capacity is the configured base plus the summed flat adjustments, for
                // example a base of 3 with adjustments of 1 and 2 gives 6.
                int newSpecialAmmoCapacity = GameConfig.Instance.player.shipConfig.specialAmmoCapcity + additionalAdjustmentToSpecialAmmoCapacity;
                playerShipBehaviour.RefreshGunAmmoCapacity(newSpecialAmmoCapacity, true);

                // A separate entity flagged with the capacity-updated event tells other systems
                // that the ammo capacity changed.
                Contexts.sharedInstance.game.CreateEntity().isShipSpecialAmmoCapacityUpdatedEvent = true;
            }


            //Save original/current player Health/Max Health Ratio
            float playerHpRatio = combatAgent.health.currValue / (float)combatAgent.health.maxValue;

            //Recalculate and save default Health and Strength values
            CombatHelper.UpdateShipCombatAgentStats(playerShipEntity, playerLevel);

            //Update player's model size based on health gain
            GameplayHelper.UpdatePlayerModelSize(playerShipEntity);

            //Restore player's Health/Max Health Ratio staying consistent
            combatAgent.health.currValue = (int)(playerHpRatio * combatAgent.health.maxValue);

            //Update player ammo cooldown time based on the new advanced stat
            GameplayHelper.UpdatePlayerShipAmmoCooldown();
        }



        // Runs on the normal path too, after the stats update, so listeners hear the refresh
        // however the method returns.
        if (!Contexts.sharedInstance.game.hasShipBlueprintsRefreshedEvent)
        {
            Contexts.sharedInstance.game.ReplaceShipBlueprintsRefreshedEvent(new ShipBlueprintsRefreshedEvent());
        }

        Contexts.sharedInstance.game.shipBlueprintsRefreshedEvent.value.eventRelay?.Dispatch();
    }

    /// <summary>
    /// Computes the health and strength the ship would have at the current level with the equipped
    /// blueprints, without touching the player ship. It builds a fresh CombatAgent from the player
    /// config, applies the same ability rules to a temporary entity and reads back the recomputed
    /// values. Special ammo capacity and model size are left out.
    /// </summary>
    public static void GetShipStatsWithoutShipEntity(out int health, out int strength)
    {
        //Calculate new stats and update player's combat agent.
        int playerLevel = Contexts.sharedInstance.gameState.level.value;

        //Create a new game entity charter just to calculate ship health and strength considering existing ship blueprints and player levels
        PlayerConfig player = GameConfig.Instance.player;
        // The temporary entity lives in the game context until it is destroyed at the end of this
        // method.
        GameEntity quickCheckShipEntity = Contexts.sharedInstance.game.CreateEntity();

        CombatAgent combatAgent = new CombatAgent();
        // Base health and strength come from the player config's stat curves at the current player
        // level.
        combatAgent.Init(player.shipHealth.GetStatValue(playerLevel), 0, player.shipStrength.GetStatValue(playerLevel), 0, 0);


        quickCheckShipEntity.AddCombatAgent(combatAgent);
        quickCheckShipEntity.AddAdvancedStatModifiers(new AdvancedStats());
        quickCheckShipEntity.AddShipBlueprintEffects(new ShipBlueprintEffects());

        foreach (ShipBlueprint shipBlueprint in Contexts.sharedInstance.game.equippedShipBlueprints.value.GetCollection())
        {
            foreach (ShipBlueprintAbility ability in shipBlueprint.itemData.shipBlueprintAbilities)
            {
                if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.EFFECT_BASED)
                {
                    quickCheckShipEntity.shipBlueprintEffects.value.abilities.Add(ability);
                }

                if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.ADVANCED_STAT_ADJUSTMENT)
                {
                    ShipAbilityStatAdjustmentInfo stat = ability.statAdjustment;
                    AdvancedStatType statType = stat.GetStatType(out var isSupported);
                    if (isSupported)
                    {
                        quickCheckShipEntity.advancedStatModifiers.value.AddModifier(statType, stat.value);
                    }
                }

                if (ability.abilityType == ShipBlueprintAbility.ShipAbilityType.DAMAGE_PARAMETER_ADJUSTMENT)
                {
                    combatAgent.modifiers.Add(ability.parameter);
                }
            }
        }


        //Save original/current player Health/Max Health Ratio
        float playerHpRatio = combatAgent.health.currValue / (float)combatAgent.health.maxValue;

        //Recalculate and save default Health and Strength values
        CombatHelper.UpdateShipCombatAgentStats(quickCheckShipEntity, playerLevel);

        //Restore player's Health/Max Health Ratio staying consistent
        combatAgent.health.currValue = (int)(playerHpRatio * combatAgent.health.maxValue);

        // The returned health is the current value after the ratio is restored, not the maximum.
        health = combatAgent.health.currValue;
        strength = combatAgent.stats.strStat.value;

        quickCheckShipEntity.Destroy();
    }

    /// <summary>
    /// Undoes blueprint effects on the player ship. It clears abilities, combat modifiers and
    /// advanced stats, recomputes the base stats and model size while keeping the health ratio, and
    /// resets the special ammo capacity to the configured base. It does nothing when the equipped
    /// collection or the player ship is missing, or when the ship lacks the effects component.
    /// </summary>
    private static void RemoveShipBlueprintEffects()
    {
        if (Contexts.sharedInstance.game.equippedShipBlueprints.value.GetCollection() == null || Contexts.sharedInstance.game.playerShipEntity == null)
        {
            return;
        }

        GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        CombatAgent combatAgent = playerShipEntity.combatAgent.value;
        int playerLevel = Contexts.sharedInstance.gameState.level.value;

        if (playerShipEntity.hasShipBlueprintEffects)
        {
            playerShipEntity.shipBlueprintEffects.value.abilities.Clear();

            combatAgent.modifiers.Clear();
            playerShipEntity.advancedStatModifiers.value.ClearModifiers();

            //Save original/current player Health/Max Health Ratio
            float playerHpRatio = combatAgent.health.currValue / (float)combatAgent.health.maxValue;

            //Recalculate and save default Health and Strength values
            CombatHelper.UpdateShipCombatAgentStats(playerShipEntity, playerLevel);
            GameplayHelper.UpdatePlayerModelSize(playerShipEntity);

            //Restore player's Health/Max Health Ratio staying consistent
            combatAgent.health.currValue = (int)(playerHpRatio * combatAgent.health.maxValue);

            //Refresh gun ammo capacity if a capacity modifier exists
            PlayerShipBehaviour playerShipBehaviour = playerShipEntity.transform.value.GetComponent<PlayerShipBehaviour>();
            if (playerShipBehaviour != null)
            {
                ShipConfig shipConfig = GameConfig.Instance.player.shipConfig;
                // The plain configured capacity is restored with no blueprint adjustment, and the
                // flag passed is false, unlike the refresh path.
                playerShipBehaviour.RefreshGunAmmoCapacity(shipConfig.specialAmmoCapcity, false);

                Contexts.sharedInstance.game.CreateEntity().isShipSpecialAmmoCapacityUpdatedEvent = true;
            }

            //Update player ammo cooldown time based on the new advanced stat
            GameplayHelper.UpdatePlayerShipAmmoCooldown();
        }
    }
}
