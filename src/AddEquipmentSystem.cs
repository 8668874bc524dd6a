/*
 * Turns equipment "add" inventory commands into entries in the save file's equipment table and in
 * the game context's unlocked equipment list, and seeds that list with starting and naked
 * equipment. Execute scans entities that carry item data, a level and a command. For an Add
 * command it records the level in the save table only for a new GUID, then passes the item to
 * AddEquipmentToMasterListHelper. That helper either creates an Equipment and runs the achievement
 * callback, or levels up the existing one. New, non-naked items also get one inventory preview
 * entity each, and handled entities are flagged destroyed.
 */
using Entitas;
using System;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using ProjectStar.Data;
using UnityEngine.AddressableAssets;

public class AddEquipmentSystem : IExecuteSystem
{
    IGroup<GameEntity> entities;
    GameContext gameContext;
    GameStateContext gameStateContext;

    public AddEquipmentSystem(Contexts context)
    {
        this.gameContext = context.game;
        this.entities = gameContext.GetGroup(GameMatcher
            .AllOf(GameMatcher.EquipmentItemData, GameMatcher.InventoryLevel, GameMatcher.InventoryCommand));
    }

    public void Execute()
    {
        foreach (var e in this.entities)
        {
            // Entities with any other command are left untouched and not destroyed, so they stay
            // in the group and are looked at again on every Execute.
            if (e.inventoryCommand.value == InventoryCommand.Add)
            {
                // An existing save entry is never overwritten, so a repeated add keeps the first
                // stored level in the save table while the in-memory equipment still levels up.
                if (!SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.ContainsKey(e.equipmentItemData.value.Guid))
                {
                    SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.Add(e.equipmentItemData.value.Guid, e.inventoryLevel.value);
                }

                AddEquipmentToMasterListHelper(e.equipmentItemData.value, e.inventoryLevel.value, IncrementCurrSaveEquipmentAchievement);

                //we're done with the entity
                e.isDestroyed = true;
            }
        }
    }

    /// <summary>
    /// Starting equipment is handled only when the context has no Equipment for its GUID, and goes
    /// in at level 1 in both the save table and the master list. The two naked weapons skip that
    /// presence check, so on a repeated call they take the helper's level-up branch with a level of
    /// 1.
    /// </summary>
    public static void PopulateDefaultMasterList()
    {
        //Populate equipments with statring equipment
        List<EquipmentItemData> initialEquipments = GameConfig.Instance.player.startEquipments;
        foreach (EquipmentItemData equipmentItemData in initialEquipments)
        {
            if (Contexts.sharedInstance.game.GetEquipment(equipmentItemData.Guid) == null)
            {
                //add the guid if it doesnt exist in the save slot equipment data
                if (!SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.ContainsKey(equipmentItemData.Guid))
                {
                    SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.Add(equipmentItemData.Guid, 1);
                }

                AddEquipmentToMasterListHelper(equipmentItemData, 1, IncrementCurrSaveEquipmentAchievement);
            }
        }

        //Populate with naked equipments
        AddEquipmentToMasterListHelper(GameConfig.Instance.player.nakedMeleeWeapon, 1, IncrementCurrSaveEquipmentAchievement);
        AddEquipmentToMasterListHelper(GameConfig.Instance.player.nakedRangeWeapon, 1, IncrementCurrSaveEquipmentAchievement);
    }

    /// <summary>
    /// Adds the item at level 1 only when it is missing. Unlike the helper, it writes no save
    /// entry, invokes no callback and creates no preview.
    /// </summary>
    public static void ValidateAddNewEquipmentToMasterListHelper(EquipmentItemData itemData)
    {
        //this equipment has not been added to unlockedEquipmentList yet for this resave slot, add it with inventoryLevel 1, lowest
        if (Contexts.sharedInstance.game.GetEquipment(itemData.Guid) == null)
        {
            //Add equipment instance to Game Context
            List<Equipment> unlockedEquipmentList = Contexts.sharedInstance.game.unlockedEquipmentList.value;
            unlockedEquipmentList.Add(new Equipment(itemData, 1));
        }
    }

    /// <summary>
    /// Looks the item up by GUID in the unlocked list. A miss creates the Equipment at the given
    /// level, appends it and invokes the optional callback. A hit calls LevelUp with inventoryLevel
    /// and marks didLevelUp, which later suppresses the preview.
    /// </summary>
    public static void AddEquipmentToMasterListHelper(EquipmentItemData itemData, int inventoryLevel, Action<Equipment> onNewEquipAddedDelegate = null)
    {
        Equipment equipment = Contexts.sharedInstance.game.GetEquipment(itemData.Guid);

        bool didLevelUp = false;
        if (equipment == null)
        {
            equipment = new Equipment(itemData, inventoryLevel);
            Contexts.sharedInstance.game.unlockedEquipmentList.value.Add(equipment);

            onNewEquipAddedDelegate?.Invoke(equipment);
        }
        else
        {
            didLevelUp = true;
            equipment.LevelUp(inventoryLevel);
        }

        //Preview in the inventory if this isnt one of the naked equipments
        bool isNakedPartsRun = GameplayHelper.HasMewGameFlag(MewGameFlags.NakedPaws) && itemData.partType != EquipmentPartType.TRINKET;
        // A preview is created only for a newly created item that is not a naked weapon, not
        // excluded by the naked-parts run, and has no preview entity yet for its GUID. That last
        // check keeps one preview per item.
        if (!didLevelUp &&
            itemData.weaponType != WeaponType.NAKED_MELEE &&
            itemData.weaponType != WeaponType.NAKED_RANGED &&
            !isNakedPartsRun &&
            Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(itemData.Guid) == null)
        {
            GenericTabType categoryTab = EquipmentGridController.MapEquipmentTypeToInventoryCategoryTab(itemData.partType);
            Contexts.sharedInstance.gUI.CreateEntity().AddInventoryItemPreviewState(GenericTabType.Equipment, categoryTab, itemData.Guid);
        }
    }

    /// <summary>
    /// Passed as the new-item callback, so the OBTAIN_EQUIPMENT counter rises once per newly
    /// created non-naked Equipment and never on a level-up.
    /// </summary>
    public static void IncrementCurrSaveEquipmentAchievement(Equipment equipment)
    {
        if (!equipment.IsNakedEquipment())
        {
            SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OBTAIN_EQUIPMENT]++;
        }
    }
}
