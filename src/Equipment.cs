/*
 * Represents one levelled equipment instance in the inventory by pairing shared item data with its
 * own level gauge. Stats and ability lists are computed on each call from the item data at the
 * current level, so nothing needs refreshing after a level change. Upgrades go through
 * ProcessUpgradeConfirmation, which runs the base handling, levels the item up and then signals an
 * Upgrade inventory command. Icon, name and description lookups feed the inventory UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProjectStar.Data;
using UnityEngine;
using ProjectStar.Localization;

[Serializable]
public class Equipment : InventoryItemBase
{
    /// <summary>
    /// Shared definition behind every getter here: stat curves, abilities, icons, name and
    /// description. The constructor sets it, and the getters read through it.
    /// </summary>
    public EquipmentItemData itemData;

    /// <summary>
    /// Each stat is recomputed on every read at level.CappedCurrLevel, whereas the current icon is
    /// chosen by level.currValue.
    /// </summary>
    public int health
    {
        get
        {
            return itemData.health.GetStatValue(level.CappedCurrLevel);
        }
    }

    public int attack
    {
        get
        {
            return itemData.attack.GetStatValue(level.CappedCurrLevel);
        }
    }

    public int magic
    {
        get
        {
            return itemData.magic.GetStatValue(level.CappedCurrLevel);
        }
    }

    public int defence
    {
        get
        {
            return itemData.defence.GetStatValue(level.CappedCurrLevel);
        }
    }

    public Equipment(EquipmentItemData itemData, int level = 1)
    {
        this.itemData = itemData;
        // The upper bound comes from the global development config, so all equipment shares one
        // maximum level. The level argument defaults to 1.
        int maxValue = GameConfig.Instance.development.EquipmentMaxLevel;
        this.level = new LevelValueGauge(level, maxValue);
    }

    //Abilities
    public IList<LevelableEquipmentAbilityData> GetAbilities()
    {
        List<LevelableEquipmentAbilityData> abilities = new List<LevelableEquipmentAbilityData>();

        // Gives at most one entry per ability, and only when data exists for the current level. An
        // item with nothing unlocked yields an empty list.
        foreach (LevelableEquipmentAbility levelableEquipmentAbility in itemData.abilities.abilityList)
        {
            if (levelableEquipmentAbility.TryGetEquipmentAbilityAtLevel(level, out LevelableEquipmentAbilityData abilityData))
            {
                abilities.Add(abilityData);
            }
        }

        return abilities;
    }

    /// <summary>
    /// Unlike GetAbilities, this walks every level entry of every ability regardless of the current
    /// level. The two wrappers below pass a flag test and an always-true test.
    /// </summary>
    public IList<LevelableEquipmentAbilityData> GetAbilitiesWhere(Predicate<LevelableEquipmentAbilityData> predicate)
    {
        List<LevelableEquipmentAbilityData> abilities = new List<LevelableEquipmentAbilityData>();

        foreach (LevelableEquipmentAbility levelableEquipmentAbility in itemData.abilities.abilityList)
        {
            foreach (var abilityData in levelableEquipmentAbility.abilityLevels)
            {
                if (predicate(abilityData))
                {
                    abilities.Add(abilityData);
                }
            }
        }

        return abilities;
    }

    public IList<LevelableEquipmentAbilityData> GetCurrentlyEquippedAbilities()
    {
        return GetAbilitiesWhere(a => a.equipped);
    }

    public IList<LevelableEquipmentAbilityData> GetAllAbilityLevels()
    {
        return GetAbilitiesWhere(a => true);
    }

    /// <summary>
    /// Returns false when no threshold remains. The comparison is strict: with a threshold of 5,
    /// newLevel 5 gives false and newLevel 6 gives true.
    /// </summary>
    public bool CheckForAbilityChanges(int newLevel)
    {                
        if (!TryGetNextAbilityThresholdLevel(out int nextThreshold))
        {
            //No new abilities remaining to activate
            return false;
        }

        //We've crossed the threshold for the new ability
        if (nextThreshold < newLevel)
        {
            return true;
        }

        return false;
    }

    public bool TryGetNextAbilityThresholdLevel(out int nextThreshold)
    {
        return itemData.TryGetNearestAbilityThresholdLevel(level, out nextThreshold);
    }

    public bool CanUncapLevel()
    {
        return level.capped;
    }

    public override void GetItemUpgradeCost(out int goldCost, out int secondaryCost, int levelDiff)
    {
        this.GetUpgradeCost(out goldCost, out secondaryCost, levelDiff);
    }

    public override void ProcessUpgradeConfirmation(int targetLevel)
    {
        base.ProcessUpgradeConfirmation(targetLevel);

        // The Upgrade command is replaced only after LevelUpTo has run, so systems reacting to it
        // run after the level-up call.
        this.LevelUpTo(targetLevel);

        //Represents a player hitting upgrade button - Passives can react to this event in the animation to upgrade sequencing
        Contexts.sharedInstance.game.ReplaceInventoryCommand(InventoryCommand.Upgrade);
    }

    public override Sprite GetItemUIIcon()
    {
        return itemData.GetUIIconSprite(level.currValue);
    }

    public override Sprite GetPreviewItemUIIcon(int previewLevel)
    {
        return itemData.GetUIIconSprite(previewLevel);
    }

    public override string GetItemName()
    {
        return LocalizationTools.TranslateOrDefault(itemData.itemNameTerm, itemData.itemName);
    }

    public override string GetItemDescription(int previewLevel)
    {
        string template;
        string defaultText;
        (template, defaultText) = itemData.GetDescription(previewLevel, out int result);
        
        // The value is inserted as its absolute value, so a result of -15 appears as 15. The
        // translated template falls back to the default text.
        return string.Format(LocalizationTools.TranslateOrDefault(template, defaultText), Mathf.Abs(result));
    }

    public override bool CanBeUpgradedTo(int previewLevel)
    {
        // Only the upper bound is checked: with a maximum of 30, a preview of 30 passes and 31
        // fails.
        return previewLevel <= this.level.maxValue;
    }

    public override bool IsEquipped()
    {
        return this.GetEquippedOwner() != null;
    }

    public override string GetGUID()
    {
        return itemData.Guid;
    }
}
