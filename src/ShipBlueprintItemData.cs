/*
 * Equipment item for a ship blueprint, with its own UI icon and ability list, that opts out of the
 * plain equipment inspector view. Its description formats the passive ability text with a value
 * taken from the abilities.
 */
using ProjectStar.Data;
using System.Collections.Generic;
using UnityEngine;

public class ShipBlueprintItemData : EquipmentItemData
{
    // ------------------------------------------------------------------------
    public Sprite UIIcon;

    // ------------------------------------------------------------------------
    /// <summary>
    /// List of abilities, a blueprint could have multiple abilities.
    /// </summary>
    public List<ShipBlueprintAbility> shipBlueprintAbilities = new List<ShipBlueprintAbility>();

    /// <summary>
    /// Stat values are in percentages, and most of the stats are currently using percentages.
    /// So we will need to  show them with divided by 100
    /// </summary>
    public bool showStatsValueDividedBy100;

    // ------------------------
    protected override bool ShowInspectorAsEquipmentItem()
    {
        return false;
    }

    public override (string nameTerm, string desc) GetDescription(int itemLevel, out int parameterValue)
    {
        string achievementDescription = string.Empty;
        string achievementTerm = string.Empty;
        parameterValue = 0;

        // Each pass overwrites the results, so only the last ability's value reaches the text and
        // parameterValue.
        foreach (ShipBlueprintAbility bbAbility in shipBlueprintAbilities)
        {
            int multipliedValue = bbAbility.statAdjustment.value;

            if (multipliedValue == 0)
            {
                // The stat adjustment wins, and the parameter value is used only when the
                // adjustment is zero.
                multipliedValue = bbAbility.parameter.value;
            }

            multipliedValue = Mathf.Abs(multipliedValue);

            if (showStatsValueDividedBy100)
            {
                // The sign is dropped before scaling, and the cast truncates, so -250 becomes 250
                // and then 2.
                multipliedValue = (int)(multipliedValue / 100f);
            }

            achievementDescription = string.Format(passiveAbilityDescription, multipliedValue);
            achievementTerm = itemDescriptionTerm;
            parameterValue = multipliedValue;
        }

        // With no abilities, the raw description text and item term are returned and
        // parameterValue stays 0.
        if (string.IsNullOrEmpty(achievementDescription))
        {
            achievementDescription = passiveAbilityDescription;
        }

        if (string.IsNullOrEmpty(achievementTerm))
        {
            achievementTerm = itemDescriptionTerm;
        }

        return (achievementTerm, achievementDescription);
    }
}
