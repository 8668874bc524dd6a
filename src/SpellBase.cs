/*
 * Shared level logic for spells. The level gauge's maximum comes from the spell config, and the
 * per-level config is looked up from the current level on each access. Levels change through
 * SetSpellLevel, which refuses a level that has no config; LevelUp and ProcessUpgradeConfirmation
 * both go through it. Upgrades cost only the secondary currency, computed by UpgradeCostFormula
 * from the current level, base cost, level difference and multiplier.
 */
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;
using ProjectStar.Localization;
//----------------------------------------------------------------------
public abstract class SpellBase : InventoryItemBase
{    
    //----------------------------------------------------------------------
    public SpellConfigBase      spellConfig;
    //----------------------------------------------------------------------
    public SpellLevelConfigBase spellLevelConfig
    {
        get
        {
            // Not cached, so it follows level changes. It is null when the config has no entry for
            // the current level.
            return spellConfig.GetConfigAtLevel((int) level);
        }
    }
    //----------------------------------------------------------------------
    public SpellBase(int levelValue, SpellConfigBase spellConfigValue)
    {
        spellConfig                 = spellConfigValue;
        // The level gauge is capped at the config's maximum level.
        int maxLevel                = spellConfigValue.GetMaxLevel();
        level                       = new LevelValueGauge(levelValue, maxValue: maxLevel);
    }
    //----------------------------------------------------------------------
    public bool LevelUp()
    {
        // Short-circuits: at the maximum, no set is tried and false is returned; otherwise the
        // result of setting level + 1 is returned. With a maximum of 5, level 4 tries 5 and level
        // 5 returns false.
        return (int) level < spellConfig.GetMaxLevel() && SetSpellLevel((int) level + 1);
    }
    //----------------------------------------------------------------------
    public bool SetSpellLevel(int spellLevel)
    {
        // The only check here is that the config has an entry for the requested level.
        if (spellConfig.GetConfigAtLevel(spellLevel) == null)
        {
            return false;
        }

        level.currValue             = spellLevel;
        return true;
    }
    //----------------------------------------------------------------------
    public float GetCurrLevelAttackStatMultiplier(AttackStatFlags attackStatFlag)
    {
        // Passes the gauge's raw current level to the formula.
        return SpellFormula.GetSpellAttackStatMultiplier(spellConfig, attackStatFlag, level.currValue);
    }
    //----------------------------------------------------------------------
    public override void GetItemUpgradeCost(out int goldCost, out int secondaryCost, int levelDiff = 1)
    {
        // levelDiff defaults to 1 when the caller omits it.
        secondaryCost               = UpgradeCostFormula.GetSpellUpgradeCost((int) level, spellConfig.baseUpgradeCost, levelDiff, spellConfig.incrementBaseUpgradeCostMultiplier);

        // Gold portion always spend 0
        goldCost                    = 0;
    }
    //----------------------------------------------------------------------
    public override void ProcessUpgradeConfirmation(int targetLevel)
    {
        // onUpgradedEvent is dispatched first, and the level is set afterwards.
        base.ProcessUpgradeConfirmation(targetLevel);
        SetSpellLevel(targetLevel);
    }
    //----------------------------------------------------------------------
    public override Sprite GetPreviewItemUIIcon(int previewLevel)
    {
        // Ignores previewLevel and returns the icon for the current level.
        return GetItemUIIcon();
    }
    //----------------------------------------------------------------------
    public override Sprite GetItemUIIcon()
    {
        return spellConfig.GetConfigAtLevel((int) level).UISprite;
    }
    //----------------------------------------------------------------------
    public override string GetItemName()
    {
        var configAtLevel           = spellConfig.GetConfigAtLevel((int) level);
        return LocalizationTools.TranslateOrDefault(configAtLevel.spellNameTerm, configAtLevel.spellName);
    }
    //----------------------------------------------------------------------
    public override string GetItemDescription(int previewLevel)
    {
        var configAtLevel           = spellConfig.GetConfigAtLevel(previewLevel);
        if (configAtLevel == null)
        {
            // Returns an empty string when the preview level has no config.
            return "";
        }

        string localizeString       = LocalizationTools.TranslateOrDefault(configAtLevel.spellDescriptionTerm, configAtLevel.spellDescription);
        return localizeString;
    }
    //----------------------------------------------------------------------
    public override bool CanBeUpgradedTo(int previewLevel)
    {
        // Only the upper bound is checked, so any level up to maxValue returns true, including the
        // current level or a lower one.
        if (previewLevel > level.maxValue)
        {
            return false;
        }

        return true;
    }
    //----------------------------------------------------------------------
    public abstract GameEntity GetSpellOwner();
    //----------------------------------------------------------------------
    public abstract Dictionary<string, int> GetSpellSaveData();
}
