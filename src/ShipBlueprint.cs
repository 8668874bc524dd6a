/*
 * Inventory item for a ship blueprint, with a fixed maximum level of 1, zero upgrade cost and no
 * upgrade path. Name and description are localized, with the item data's own text as fallback.
 * Equipped state is membership in the game context's equipped blueprint list.
 */
using System;

using System.Linq;
using UnityEngine;

using ProjectStar;
using ProjectStar.Localization;
//----------------------------------------------------------------------
public class ShipBlueprint : InventoryItemBase
{
    public ShipBlueprintItemData itemData;
    //----------------------------------------------------------------------
    public ShipBlueprint(int level, ShipBlueprintItemData itemData)
    {
        // The gauge maximum is 1 whatever level is passed in.
        int maxLevel            = 1;
        this.level              = new LevelValueGauge(level, maxValue: maxLevel);
        this.itemData           = itemData;
    }
    //----------------------------------------------------------------------
    public override void GetItemUpgradeCost(out int goldCost, out int secondaryCost, int levelDiff)
    {
        // Blueprint upgrade is not permitted
        goldCost                = 0;
        // With both costs zero, CanAffordUpgradeAtLevel passes whenever gold and crystal are not
        // negative.
        secondaryCost           = 0;
    }
    //----------------------------------------------------------------------
    public override Sprite GetItemUIIcon()
    {
        return itemData.icon;
    }
    //----------------------------------------------------------------------
    public override string GetItemName()
    {        
        return LocalizationTools.TranslateOrDefault(itemData.itemNameTerm, itemData.itemName);
    }
    //----------------------------------------------------------------------
    public override string GetItemDescription(int previewLevel)
    {
        // The description is always taken at level 1; previewLevel is not used.
        var (descriptionTerm, descriptionContent)    = itemData.GetDescription(1, out int adjustmentValue);
        string localizeString       = LocalizationTools.TranslateOrDefault(descriptionTerm, descriptionContent);
        // The absolute value fills the format placeholder, so an adjustment of -15 is shown as 15.
        return string.Format(localizeString, Mathf.Abs(adjustmentValue));
    }
    //----------------------------------------------------------------------
    public override bool CanBeUpgradedTo(int previewLevel)
    {
        // Always false, matching the maximum level of 1.
        return false;
    }
    //----------------------------------------------------------------------
    public override bool IsEquipped()
    {
        return Contexts.sharedInstance.game.equippedShipBlueprints.value.Contains(this);
    }
    //----------------------------------------------------------------------
    public override string GetGUID()
    {
        return itemData.Guid;
    }
}
