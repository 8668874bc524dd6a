/*
 * Fills one reward card for an equipment item at a given level with its icon, level number,
 * translated name, passive description and stat rows. genericBonusStatsTable works as a pool.
 * PopulateContent first hides every row, and each stat then claims the first row whose root is
 * still inactive, so rows fill in list order. The horizontal divisor is shown at the end of each
 * fill.
 */
using System;
using System.Collections.Generic;
using ProjectStar.Data;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class UIMewGameModifiersReward : MonoBehaviour
{
    public Image equipmentDisplay;
    public TextMeshProUGUI equipmentLevel;
    public TextMeshProUGUI equipmentName;
    public TextMeshProUGUI equipmentPassiveDescription;
    public GameObject horizontalDivisor;

    public List<StatsUIDisplay> genericBonusStatsTable = new List<StatsUIDisplay>();

    public void PopulateContent(EquipmentItemData equipmentItemData, int rewardLevel)
    {
        // GetAvailableStatDisplay picks rows by an inactive root, so hiding them all resets the
        // pool for this card.
        genericBonusStatsTable.ForEach(item => item.displayRoot.SetActive(false));

        equipmentDisplay.sprite = equipmentItemData.GetUIIconSprite(rewardLevel);
        equipmentLevel.text = rewardLevel.ToString();
        equipmentName.text = equipmentItemData.itemNameTerm.TranslateOrDefault(equipmentItemData.itemName);

        int _;
        // Only the second element of the returned pair is used, as fallback text when the
        // description term has no translation. The out value is discarded.
        var _equipmentDescriptions = equipmentItemData.GetDescription(rewardLevel, out _);
        equipmentPassiveDescription.text = equipmentItemData.itemDescriptionTerm.TranslateOrDefault(_equipmentDescriptions.Item2);

        UpdateEquipmentStatsBonus(equipmentItemData, rewardLevel);

        DisplayHorizontalDivisor(true);
    }

    void UpdateEquipmentStatsBonus(EquipmentItemData itemData, int itemLevel)
    {
        int _;
        // The damage row exists only for items with damage data. With damage, rows fill as damage,
        // health, strength, magic, defence; without it, health comes first.
        if (itemData.damage != null)
        {
            int _dmg = itemData.damage.GetStatValue(itemLevel);
            GetAvailableStatDisplay().Populate(_dmg, itemData.elementalDmgType, StatsUIDisplay.StatsDisplayType.Damage, true, false);
        }

        // With a health clamp ability, the health row shows the clamp value from the out parameter
        // with the clamp icon and ClampEqual style. Otherwise it shows the item's health bonus at
        // this level as a bonus difference.
        bool _hasHealthClamp = EquipmentHelper.EquipmentHasHealthClampAbility(itemData, out _);
        StatsUIDisplay.StatsDisplayType _healthStatsDisplayType = _hasHealthClamp ? StatsUIDisplay.StatsDisplayType.ClampEqual : StatsUIDisplay.StatsDisplayType.BonusValueDiff;
        int _healthValue = _hasHealthClamp ? _ : itemData.health.GetStatValue(itemLevel);
        StatsIconType _healthIconType = _hasHealthClamp ? StatsIconType.HealthClamp : StatsIconType.Health;

        GetAvailableStatDisplay().Populate(_healthValue, _healthIconType, _healthStatsDisplayType, false);

        GetAvailableStatDisplay().Populate(itemData.attack.GetStatValue(itemLevel), StatsIconType.Strength, StatsUIDisplay.StatsDisplayType.BonusValueDiff, false);
        GetAvailableStatDisplay().Populate(itemData.magic.GetStatValue(itemLevel), StatsIconType.Magic, StatsUIDisplay.StatsDisplayType.BonusValueDiff, false);
        GetAvailableStatDisplay().Populate(itemData.defence.GetStatValue(itemLevel), StatsIconType.Defence, StatsUIDisplay.StatsDisplayType.BonusValueDiff, false);
    }

    StatsUIDisplay GetAvailableStatDisplay()
    {
        // Returns the first row in list order whose root is inactive, or null when every row is
        // active, as List.Find does.
        return genericBonusStatsTable.Find(item => !item.displayRoot.activeSelf);
    }

    public void DisplayHorizontalDivisor(bool display)
    {
        horizontalDivisor.SetActive(display);
    }
}
