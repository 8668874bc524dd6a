/*
 * Maintains the unlocked spell and ship-spell tables in the game context. On a save-slot change it
 * rebuilds both tables from the saved per-spell counts, adds the configured starting spells and
 * unequips equipped spells that are no longer unlocked. It then stores a recount of obtained
 * spells in the achievement tracker. As a reactive system it handles add commands carrying spell
 * info, adding a spell at level 1 or levelling up an existing one. Whether the config is a
 * ShipSpellConfig picks the table, the preview tab, and whether the spell counts toward the
 * achievement.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Gardaro;

public class AddSpellSystem : ReactiveSystem<GameEntity>
{
    public AddSpellSystem(Contexts contexts) : base(contexts.game)
    {
        SaveGameManager.Instance.onCurrSaveSlotChangedEvent.AddListener((newSaveFile) =>
        {
            ReloadAllUnlockedSpells(newSaveFile);
        }, false);
    }

    private void ReloadAllUnlockedSpells(SaveGameData saveGameData)
    {
        Contexts.sharedInstance.game.ReplaceUnlockedSpellTable(new SpellCollection());
        Contexts.sharedInstance.game.ReplaceUnlockedShipSpellTable(new ShipSpellCollection());

        //Zero out and recount the number of spells
        saveGameData.achievementTracker[AchievementCondition.OBTAIN_SPELLS_COUNT] = 0;
		// The local count includes each saved regular spell with a positive value, plus each
		// starting regular spell that was newly added. Ship spells are never counted.
		int numberOfSpellsObtained = 0;

        if (saveGameData.savedGameSpellData != null && saveGameData.savedGameSpellData.spellSaveData != null)
        {
            foreach (KeyValuePair<string, int> spellPair in saveGameData.savedGameSpellData.spellSaveData)
            {
                SpellConfigBase spellConfigBase = SpellConfigDatabase.Instance.GetEntry(spellPair.Key);
                // Saved GUIDs with no database entry are skipped.
                if (spellConfigBase == null)
                {
                    continue;
                }

                if (spellPair.Value > 0)
                {
                    numberOfSpellsObtained++;
                }

                // The saved value is replayed as a number of add calls. A value of 3 creates the
                // spell at level 1 and then levels it up twice, while 0 neither adds nor counts
                // the spell.
                for (int i = 0; i < spellPair.Value; i++)
                {
                    AddOrLevelUpSpell(spellConfigBase);
                }
            }

        }

        if (saveGameData.saveGameShipSpellData != null && saveGameData.saveGameShipSpellData.shipSpellSaveData != null)
        {
            foreach (KeyValuePair<string, int> shipSpellPair in saveGameData.saveGameShipSpellData.shipSpellSaveData)
            {
                SpellConfigBase spellConfigBase = SpellConfigDatabase.Instance.GetEntry(shipSpellPair.Key);
                if (spellConfigBase == null)
                {
                    continue;
                }

                // Ship spells are rebuilt the same way but do not change numberOfSpellsObtained.
                for (int i = 0; i < shipSpellPair.Value; i++)
                {
                    AddOrLevelUpSpell(spellConfigBase);
                }
            }

        }

        List<SpellConfig> defaultStartingSpells = GameConfig.Instance.player.startingSpells;
        foreach(var defaultSpell in defaultStartingSpells)
        {
            // AddSpellIfNotAddedYet returns 1 only for a newly added regular spell. Ship spells
            // always return 0, so the result is ignored for them below.
            int spellAdded = AddSpellIfNotAddedYet(defaultSpell);
            numberOfSpellsObtained += spellAdded;
        }
        ShipSpellConfig[] defaultStartingShipSpells = GameConfig.Instance.player.shipConfig.startingShipSpells;
        foreach(var defaultShipSpell in defaultStartingShipSpells)
        {
            AddSpellIfNotAddedYet(defaultShipSpell);
        }

        // Reconciliation runs after the starting spells are added, so an equipped starting spell
        // stays equipped.
        ReconcileLoadedSpellsWithPlayerEquippedSpells();
        ReconcileLoadedShipSpellsWithEquippedShipSpells();

        //Update obtain spell count achievement before hand since it can be obtained not from add spell command
        AchievementManager.Instance?.UpdateAchievementsWithCondition(AchievementCondition.OBTAIN_SPELLS_COUNT);

        //Save the count of spells
        saveGameData.achievementTracker[AchievementCondition.OBTAIN_SPELLS_COUNT] = numberOfSpellsObtained;
    }

    /// <summary>
    /// For every entity with a PlayerId and equipped spells, unequips any equipped spell that the
    /// rebuilt unlocked table does not contain.
    /// </summary>
    private void ReconcileLoadedSpellsWithPlayerEquippedSpells()
    {
        if (!Contexts.sharedInstance.game.hasUnlockedSpellTable)
        {
            return;
        }

        var unlockedSpellTable = Contexts.sharedInstance.game.unlockedSpellTable.value;

        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            if (player.hasEquippedSpells)
            {
                var equippedSpells = player.equippedSpells.value;
                foreach (var spellBase in equippedSpells.GetEquippedSpells())
                {
                    var spell = spellBase as Spell;
                    if (!unlockedSpellTable.Contains(spell))
                    {
                        equippedSpells.UnequipSpell(spell);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Does the same for the context's equipped player ship spells against the unlocked ship spell
    /// table.
    /// </summary>
    private void ReconcileLoadedShipSpellsWithEquippedShipSpells()
    {
        if (!Contexts.sharedInstance.game.hasUnlockedShipSpellTable)
        {
            return;
        }

        var unlockedShipSpellTable = Contexts.sharedInstance.game.unlockedShipSpellTable.value;
        var equippedSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells.value;

        foreach (var spellBase in equippedSpells.GetEquippedSpells())
        {
            var shipSpell = spellBase as ShipSpell;
            if (!unlockedShipSpellTable.Contains(shipSpell))
            {
                equippedSpells.UnequipSpell(shipSpell);
            }
        }
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            // The command entity's spell config decides which table the spell goes into.
            SpellConfigBase spellConfigBase = e.inventorySpellInfo.spellConfig;

            AddOrLevelUpSpell(spellConfigBase);

            //we're done with the entity
            e.isDestroyed = true;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Re-checks at execute time, because collected entities may hold a command other than Add.
        return entity.inventoryCommand.value == InventoryCommand.Add;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.InventoryCommand, GameMatcher.InventorySpellInfo));
    }

    /// <summary>
    /// Creates the spell at level 1 when neither table has it. Otherwise it levels up the existing
    /// entry once, in the table chosen by the config type.
    /// </summary>
    private void AddOrLevelUpSpell(SpellConfigBase spellConfig)
    {
        SpellBase spell = GetSpellFromUnlockedSpellTable(spellConfig);
        if (spell == null)
        {
            AddNewSpellHelper(spellConfig);
        }
        else
        {
            if (spellConfig as ShipSpellConfig != null)
            {
                Contexts.sharedInstance.game.unlockedShipSpellTable.value[spellConfig.Guid].LevelUp();
            }
            else
            {
                Contexts.sharedInstance.game.unlockedSpellTable.value[spellConfig.Guid].LevelUp();
            }
        }
    }

    /// <summary>
    /// Adds the spell only when it is missing, returning 1 for a newly added regular spell and 0
    /// otherwise. Existing spells are not levelled up.
    /// </summary>
    public static int AddSpellIfNotAddedYet(SpellConfigBase spellConfig)
    {
        return AddNewSpellHelper(spellConfig);
    }

    //1 if a spell was added, 0 if not
    private static int AddNewSpellHelper(SpellConfigBase spellConfigBase)
    {
        SpellBase spellBase = GetSpellFromUnlockedSpellTable(spellConfigBase);
        GenericTabType previewCategoryType = GenericTabType.Magic;

        var spellAdded = 0;

        if (spellBase == null)
        {
            if (spellConfigBase as ShipSpellConfig != null)
            {
                ShipSpellConfig spellConfig = (ShipSpellConfig)spellConfigBase;

                ShipSpellCollection newSpellTable = Contexts.sharedInstance.game.unlockedShipSpellTable.value;
                newSpellTable.Add(new ShipSpell(1, spellConfig));

                previewCategoryType = GenericTabType.Ship;
            }
            else
            {
                SpellConfig spellConfig = spellConfigBase as SpellConfig;

                SpellCollection newSpellTable = Contexts.sharedInstance.game.unlockedSpellTable.value;
                newSpellTable.Add(new Spell(1, spellConfig));


                //User added a new spell, increment the number of spells user has seen!
                SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OBTAIN_SPELLS_COUNT]++;
				spellAdded++;
                previewCategoryType = GenericTabType.Magic;
            }

            // At most one preview entity exists per GUID, and no preview is made when the spell
            // already existed.
            if (Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(spellConfigBase.Guid) == null)
            {
                Contexts.sharedInstance.gUI.CreateEntity().AddInventoryItemPreviewState(previewCategoryType, GenericTabType.None, spellConfigBase.Guid);
            }
        }

        return spellAdded;
    }

    /// <summary>
    /// Looks the GUID up in the table for the config's type. A miss leaves the out value null, so
    /// callers treat null as not unlocked.
    /// </summary>
    private static SpellBase GetSpellFromUnlockedSpellTable(SpellConfigBase spellConfig)
    {
        SpellBase spellBase;
        if (spellConfig as ShipSpellConfig != null)
        {
            ShipSpellCollection unlockedSpells = Contexts.sharedInstance.game.unlockedShipSpellTable.value;

            unlockedSpells.TryGetValue(spellConfig.Guid, out var unlockedShipSpell);
            spellBase = unlockedShipSpell;
        }
        else
        {

            SpellCollection unlockedSpells = Contexts.sharedInstance.game.unlockedSpellTable.value;

            unlockedSpells.TryGetValue(spellConfig.Guid, out var unlockedSpell);
            spellBase = unlockedSpell;
        }

        return spellBase;
    }

}
