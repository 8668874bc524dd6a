/*
 * Fills one stat row: icons drawn from a pool of DynamicStatsIconColor slots, plus a value text
 * formatted by display type. Both Populate overloads first reset the row: they hide the attachment
 * and rollup and vacate every icon. They then claim icons through GetAvailableIcon and finally
 * format the value. Both return this for chaining. The elemental overload returns null when there
 * is nothing to show.
 */
using System.Collections.Generic;
using System.Text;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;

public class StatsUIDisplay : MonoBehaviour
{
    public enum StatsDisplayType
    {
        BonusValueDiff,
        Percentage,
        Damage,
        None,
        ClampEqual,
    }

    public GameObject displayRoot;
    public List<DynamicStatsIconColor> dynamicStatsIconColorRefTable = new List<DynamicStatsIconColor>();
    
    public TextMeshProUGUI value;

    [Header(" [Optional] ")]
    public LevelStatChangeAttachment levelStatChangeAttachment;

    public SimpleRollup statsRollup;
    
    public void Vacate()
    {
        displayRoot.gameObject.SetActive(false);
    }

    public StatsUIDisplay Populate(int bonusValue, ElementalType elementalTypeInput, StatsDisplayType statsDisplayType = StatsDisplayType.Damage, bool treatNoneAsPhysical = true, bool isDamagePlayerSpell = false)
    {
        // won't display if there is no element and None is not treated as Physical
        if (elementalTypeInput == ElementalType.None && !treatNoneAsPhysical)
        {
            // The return comes before PopulateHelper, so whatever the row showed before is left
            // untouched.
            return null;
        }

        PopulateHelper();

        if (elementalTypeInput == ElementalType.None)
        {
            if (treatNoneAsPhysical)
            {
                GetAvailableIcon().UpdateSprite(StatsIconType.PhysicalDMG);
            }
        }
        else
        {
            // An explicit Physical flag only matters when the input is not None. None itself gets
            // the physical icon only through treatNoneAsPhysical.
            if (elementalTypeInput.HasFlag(ElementalType.Physical))
            {
                GetAvailableIcon().UpdateSprite(StatsIconType.PhysicalDMG);
            }
        }

        // Each flag that is set asks for a free slot, checked in the order Physical, Fire, Ice,
        // Thunder, Arcane. A Fire|Ice input therefore requests two slots.
        if (elementalTypeInput.HasFlag(ElementalType.Fire))
        {
            GetAvailableIcon().UpdateSprite(StatsIconType.FireDMG);
        }
        if (elementalTypeInput.HasFlag(ElementalType.Ice))
        {
            GetAvailableIcon().UpdateSprite(StatsIconType.IceDMG);
        }
        if (elementalTypeInput.HasFlag(ElementalType.Thunder))
        {
            GetAvailableIcon().UpdateSprite(StatsIconType.ThunderDMG);
        }
        if (elementalTypeInput.HasFlag(ElementalType.Arcane))
        {
            GetAvailableIcon().UpdateSprite(StatsIconType.ArcaneDMG);
        }

        UpdateValue(bonusValue, statsDisplayType, isDamagePlayerSpell);

        return this;
    }

    public StatsUIDisplay Populate(int bonusValue, StatsIconType iconType, StatsDisplayType statsDisplayType, bool isDamagePlayerSpell = false)
    {
        PopulateHelper();

        GetAvailableIcon().UpdateSprite(iconType);

        UpdateValue(bonusValue, statsDisplayType, isDamagePlayerSpell);

        return this;
    }

    private void PopulateHelper()
    {
        if (levelStatChangeAttachment != null)
        {
            levelStatChangeAttachment.gameObject.SetActive(false);
        }
        if (statsRollup != null)
        {
            statsRollup.gameObject.SetActive(false);
        }

        dynamicStatsIconColorRefTable.ForEach(item => {item.Vacate();});       
    }
    public DynamicStatsIconColor GetAvailableIcon()
    {
        // Returns the first unoccupied entry in list order. List.Find returns null when none is
        // free.
        return dynamicStatsIconColorRefTable.Find(item => !item.occupied);
    }
    public void ShowLevelStatChange(int currValue, int nextValue)
    {
        // Nothing is shown when the attachment is missing or the two values are equal.
        if (levelStatChangeAttachment != null && currValue != nextValue)
        {
            levelStatChangeAttachment.gameObject.SetActive(true);
            levelStatChangeAttachment.Show(currValue, nextValue);
        }
    }

    private void UpdateValue(int bonusValue, StatsDisplayType statsDisplayType, bool isDamagePlayerSpell)
    {
        // A zero value hides the whole row and the value text, whatever the display type.
        displayRoot.SetActive(bonusValue != 0);
        value.gameObject.SetActive(bonusValue != 0);
        var displayStr = new StringBuilder();
        switch (statsDisplayType)
        {
            // 5 becomes "+5" and -3 stays "-3".
            case StatsDisplayType.BonusValueDiff:
                if (bonusValue > 0)
                {
                    displayStr.Append("+");
                }
                displayStr.Append(bonusValue);
                break;
            
            // 25 becomes "25%"; there is no sign prefix, unlike BonusValueDiff.
            case StatsDisplayType.Percentage:
                displayStr.Append(bonusValue);
                displayStr.Append("%");
                break;
            
            // 12 becomes "12 " followed by the translated damage term.
            case StatsDisplayType.Damage:
                displayStr.Append(bonusValue);
                displayStr.Append(" ");
                ScriptLocalizedTerms localizedTerm = ScriptLocalizedTerms.EQUIPMENT_STATS_DAMAGE;
                displayStr.Append(LocalizationTools.TranslateOrDefault(localizedTerm));
                break;
            // 7 becomes "=7".
            case StatsDisplayType.ClampEqual:
                displayStr.Append("=");
                displayStr.Append(bonusValue);
                break;
            
            // The string stays empty and the value text is hidden, while displayRoot may still be
            // shown with its icons.
            case StatsDisplayType.None:
                value.gameObject.SetActive(false);
                break;
        }

        if (isDamagePlayerSpell)
        {
            // Uses the first description entry linked to the Magic tab and appends its translated
            // content after a space.
            UIInventoryTabDescriptionInfo infoConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig
                .UIInventoryTabDescriptionInfoTable.Find(item => item.tabLink == GenericTabType.Magic);

            displayStr.Append(" ");
            displayStr.Append(LocalizationTools.TranslateOrDefault(infoConfig.content.translateID));
        }

        value.text = displayStr.ToString();
    }
}
