/*
 * Prices equipment upgrades, levels equipment up and raises its level cap, keeping any player who
 * has it equipped in sync. Gold cost comes from the shared upgrade formula scaled by a global
 * multiplier, while a one-time secondary cost applies when the current level sits just below an
 * ability threshold. Leveling goes LevelUp, then LevelUpTo, then SetNewLevel. After the level
 * changes, the equipped owner is found by scanning player ids, its combat stats are updated, and
 * the item is unequipped and re-equipped when its abilities change. The new level is then written
 * into the current save data.
 */
using DG.Tweening;
using Gardaro;
using ProjectStar.Data;
using UnityEngine;

using Entitas;
using ProjectStar;

public static class EquipmentExtensions
{
    public static void GetUpgradeCostAtLevel(this Equipment equipment, out int goldCost, out int secondaryCost, int previewLevel)
    {
        // Levels between the current level and the preview, so current 3 with preview 5 prices 2
        // levels.
        int upgradeLevels = previewLevel - equipment.level.currValue;
        // Set before any exit so the out parameter always has a value.
        secondaryCost = 0;
   
        goldCost = UpgradeCostFormula.GetEquipmentUpgradeCost(
            equipment.level.currValue,
            equipment.itemData.baseUpgradeCost,
            upgradeLevels,
            equipment.itemData.incrementBaseUpgradeCostMultiplier
         );
        // Rounds down after scaling, so a formula result of 101 with a 1.5 multiplier gives
        // floor(151.5) = 151.
        goldCost = Mathf.FloorToInt(goldCost * GameplayHelper.MewGameGetUpgradeMultiplier());

        foreach (var ability in equipment.GetAllAbilityLevels())
        {
            // Uses the current capped level rather than previewLevel, so the secondary cost is the
            // same for every preview of one item; the first ability whose threshold is one above
            // that level wins.
            if (equipment.level.CappedCurrLevel == ability.levelThreshold - 1)
            {
                secondaryCost = ability.abilityUnlockResourceCost;
                return;   // since one-time cost will only pop up once, we can directly return here
            }
        }
    }

    /// <summary>
    /// Same pricing as GetUpgradeCostAtLevel, but it takes a level count instead of a target level.
    /// </summary>
    public static void GetUpgradeCost(this Equipment equipment, out int goldCost, out int secondaryCost, int levelsToUpgrade)
    {
        secondaryCost = 0;
        goldCost = UpgradeCostFormula.GetEquipmentUpgradeCost(
                equipment.level.currValue,
                equipment.itemData.baseUpgradeCost,
                levelsToUpgrade,
                equipment.itemData.incrementBaseUpgradeCostMultiplier
             );
        goldCost = Mathf.FloorToInt(goldCost * GameplayHelper.MewGameGetUpgradeMultiplier());

        foreach (var ability in equipment.GetAllAbilityLevels())
        {
            if (equipment.level.CappedCurrLevel == ability.levelThreshold - 1)
            {
                secondaryCost = ability.abilityUnlockResourceCost;
                return;   // since one-time cost will only pop up once, we can directly return here
            }
        }
    }

    public static bool CanAffordUpgradeAtLevel(this Equipment equipment, int previewLevel)
    {
        int currGold = Contexts.sharedInstance.gameState.gold.value.currValue;
        equipment.GetUpgradeCostAtLevel(out int goldCost, out int secondaryCost, previewLevel);
        // Only gold decides affordability; the secondary cost is computed but not compared.
        return currGold >= goldCost;
    }

    public static bool CanAffordUpgrade(this Equipment equipment, int levelsToUpgrade = 1)
    {
        int currGold = Contexts.sharedInstance.gameState.gold.value.currValue;
        equipment.GetUpgradeCost(out int goldCost, out int secondaryCost, levelsToUpgrade);
        return currGold >= goldCost;
    }

    public static GameEntity GetEquippedOwner(this Equipment equipment)
    {
        // Returns the first player, by ascending id, whose equipped items contain this equipment,
        // or null when none do.
        for (int i = 0; i < SingletonMonoBehaviour<ControllerManager>.Instance.playerNum; i++)
        {
            var gameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
            if (gameEntity != null && gameEntity.equippedItems.value.Contains(equipment))
                return gameEntity;
        }
        return null;
    }

    public static bool IsWeapon(this Equipment equipment)
    {
        return equipment.itemData.partType == EquipmentPartType.WEAPON_MELEE || equipment.itemData.partType == EquipmentPartType.WEAPON_RANGED;
    }

    public static bool IsSameTypeAsActiveWeapon(this Equipment equipment, GameEntity entity)
    {
        // Compares two different enums by their integer values, so this holds only while their
        // numeric values line up.
        if ((int)entity.equippedItems.value.activeWeaponType == (int)equipment.itemData.partType)
            return true;
        else
            return false;
    }

    public static bool IsNakedEquipment(this Equipment equipment)
    {
        return equipment.itemData.IsNakedEquipment();
    }

    public static bool IsNakedEquipment(this EquipmentItemData equipData)
    {
        // Only weapons can count as naked; non-weapons always return false.
        if (equipData.IsWeapon())
        {
            return equipData.weaponType == WeaponType.NAKED_MELEE || equipData.weaponType == WeaponType.NAKED_RANGED;
        }
        return false;
    }

    public static void UncapLevelAndLevelUp(this Equipment equipment)
    {
        // If the cap can't be raised, the level is left untouched.
        if (!equipment.TryUncapLevel())
            return;

        equipment.LevelUp(1);

        var gameEntity = equipment.GetEquippedOwner();
        if (gameEntity == null)
            return;

        EquippedItems equippedItems = gameEntity.equippedItems.value;
        // Unequip then re-equip so the owner picks up the item's new level and cap.
        equippedItems.UnequipItem(gameEntity, equipment);
        equippedItems.EquipItem(gameEntity, equipment, true);
    }

    public static void LevelUpTo(this Equipment equipment, int newLevel)
    {
        var equipData = equipment.itemData;
       
        equipment.SetNewLevel(newLevel);

        var gameEntity = equipment.GetEquippedOwner();
        if(gameEntity != null)
        {
            // Update entity stats
            CombatHelper.UpdatePlayerCombatAgentStats(gameEntity);

            // Refresh entity's abilities if special abilities were unlocked
            if (equipment.CheckForAbilityChanges(newLevel))
            {
                EquippedItems equippedItems = gameEntity.equippedItems.value;
                equippedItems.UnequipItem(gameEntity, equipment);
                equippedItems.EquipItem(gameEntity, equipment, true);
            }

        }

        // Save to file
        if (SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot != null)
        {
            // Save data is keyed by the item data's Guid and is written only while a save slot is
            // active.
            SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData[equipData.Guid] = newLevel;
        }
    }

    public static void LevelUp(this Equipment equipment, int levelsToAdd = 1)
    {
        int newLevel = 0;
        int _;
        // Turns levelsToAdd into a validated target level; the first out value is discarded.
        equipment.itemData.ValidateAwardedEquipmentItemLevel(levelsToAdd, out _, out newLevel);

        equipment.LevelUpTo(newLevel);
    }

    private static void SetNewLevel(this Equipment equipment, int newLevel)
    {
        equipment.level.currValue = newLevel;
    }

    /// <summary>
    /// Uncap item to its next (if any) ability unlock level
    /// </summary>
    private static bool TryUncapLevel(this Equipment equipment)
    {
        if (!equipment.CanUncapLevel())
            return false;

        int currLevelCap = equipment.level.maxValue;
        var levelThresholds = equipment.itemData.GetAbilityThresholdLevels();

        // The current cap must appear in the threshold list; otherwise nothing changes and false
        // is returned.
        int indexOfCurrentLevelCap = levelThresholds.FindIndex(i => currLevelCap == i);
        if (indexOfCurrentLevelCap < 0)
            return false;

        // With thresholds [5, 10, 20], a cap of 10 (index 1) becomes 20, while a cap of 20 (the
        // last index) becomes -1.
        if (indexOfCurrentLevelCap < levelThresholds.Count - 1)
            equipment.level.maxValue = levelThresholds[indexOfCurrentLevelCap+1];
        else
            equipment.level.maxValue = -1;

        return true;
    }
}
