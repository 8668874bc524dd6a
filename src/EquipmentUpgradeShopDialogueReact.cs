/*
 * Stores six groups of shop dialogue reactions and lets the localization tooling key, export,
 * clear and reimport their lines. GenerateLocalizedTerm fills empty translateIDs. GetLocalizedData
 * copies each line's key and text into an export list. UpdateLocalizedContents writes translated
 * text back by key. RemoveGeneratedTerm blanks every key. Every method visits the groups in the
 * same order: onInteract, cannotAfford, equipmentLevelUpSuccess, equipmentLockBreak,
 * shopPanelClose, equipmentAtMaxLevel. Keys should be generated before exporting, because lines
 * still lacking a key are exported with an empty key.
 */
using System.Collections.Generic;
using ProjectStar.Localization;
using UnityEngine;

[System.Serializable]
public class EquipmentUpgradeShopDialogueReact : ScriptableObject, ILocalizableData
{
    /// <summary>
    /// Defaults to 3; this class only stores it and never reads it.
    /// </summary>
    public float dialogueOffset = 3f;
    /// <summary>
    /// Each group holds a possibleReactions list whose lines carry a translateID key and a content
    /// text; the methods below touch only those two members.
    /// </summary>
    public ReactDialogueInfo onInteract;
    public ReactDialogueInfo cannotAfford;
    public ReactDialogueInfo equipmentLevelUpSuccess;
    public ReactDialogueInfo equipmentLockBreak;
    public ReactDialogueInfo shopPanelClose;
    public ReactDialogueInfo equipmentAtMaxLevel;

    /// <summary>
    /// Gives each line without a key one built from the category, asset name, reaction group and
    /// index, e.g. category "Shop", asset "Smith", index 2 gives "Shop/Smith_cannotAfford_2", or
    /// the next free number when another line holds that key. Existing keys are kept, so
    /// reordering lines leaves old keys on moved lines.
    /// </summary>
    public void GenerateLocalizedTerm(string category)
    {
        // Each group has its own prefix, so the same index in two groups still yields different
        // keys, e.g. "_onInteract_0" and "_cannotAfford_0".
        for (var i = 0; i < onInteract.possibleReactions.Count; i++)
        {
            var line = onInteract.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(onInteract.possibleReactions, l => l.translateID, $"{category}/{name}_onInteract_", i);
        }
        
        for (var i = 0; i < cannotAfford.possibleReactions.Count; i++)
        {
            var line = cannotAfford.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(cannotAfford.possibleReactions, l => l.translateID, $"{category}/{name}_cannotAfford_", i);
        }
        
        for (var i = 0; i < equipmentLevelUpSuccess.possibleReactions.Count; i++)
        {
            var line = equipmentLevelUpSuccess.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(equipmentLevelUpSuccess.possibleReactions, l => l.translateID, $"{category}/{name}_equipmentLevelUpSuccess_", i);
        }
        
        for (var i = 0; i < equipmentLockBreak.possibleReactions.Count; i++)
        {
            var line = equipmentLockBreak.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(equipmentLockBreak.possibleReactions, l => l.translateID, $"{category}/{name}_equipmentLockBreak_", i);
        }
        
        for (var i = 0; i < shopPanelClose.possibleReactions.Count; i++)
        {
            var line = shopPanelClose.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(shopPanelClose.possibleReactions, l => l.translateID, $"{category}/{name}_shopPanelClose_", i);
        }
        
        for (var i = 0; i < equipmentAtMaxLevel.possibleReactions.Count; i++)
        {
            var line = equipmentAtMaxLevel.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(equipmentAtMaxLevel.possibleReactions, l => l.translateID, $"{category}/{name}_equipmentAtMaxLevel_", i);
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        // Appends without clearing, so entries already in the caller's list, for example from
        // other assets, stay. Entries follow group order, then index order within a group.
        for (var i = 0; i < onInteract.possibleReactions.Count; i++)
        {
            var line = onInteract.possibleReactions[i];
            // The key is passed as it is, even when empty, and nothing here filters duplicate
            // keys.
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (var i = 0; i < cannotAfford.possibleReactions.Count; i++)
        {
            var line = cannotAfford.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
        
        for (var i = 0; i < equipmentLevelUpSuccess.possibleReactions.Count; i++)
        {
            var line = equipmentLevelUpSuccess.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
        
        for (var i = 0; i < equipmentLockBreak.possibleReactions.Count; i++)
        {
            var line = equipmentLockBreak.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
        
        for (var i = 0; i < shopPanelClose.possibleReactions.Count; i++)
        {
            var line = shopPanelClose.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (var i = 0; i < equipmentAtMaxLevel.possibleReactions.Count; i++)
        {
            var line = equipmentAtMaxLevel.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
    }

    /// <summary>
    /// Blanks every key, hand-written ones included, so the next GenerateLocalizedTerm call rekeys
    /// all lines from their current positions. For example, the first shopPanelClose line then
    /// starts from "category/name_shopPanelClose_0".
    /// </summary>
    public void RemoveGeneratedTerm()
    {
        for (var i = 0; i < onInteract.possibleReactions.Count; i++)
        {
            var line = onInteract.possibleReactions[i];
            line.translateID = string.Empty;
        }
        
        for (var i = 0; i < cannotAfford.possibleReactions.Count; i++)
        {
            var line = cannotAfford.possibleReactions[i];
            line.translateID = string.Empty;;
        }
        
        for (var i = 0; i < equipmentLevelUpSuccess.possibleReactions.Count; i++)
        {
            var line = equipmentLevelUpSuccess.possibleReactions[i];
            line.translateID =  string.Empty;
        }
        
        for (var i = 0; i < equipmentLockBreak.possibleReactions.Count; i++)
        {
            var line = equipmentLockBreak.possibleReactions[i];
            line.translateID =  string.Empty;
        }
        
        for (var i = 0; i < shopPanelClose.possibleReactions.Count; i++)
        {
            var line = shopPanelClose.possibleReactions[i];
            line.translateID =  string.Empty;
        }
        
        for (var i = 0; i < equipmentAtMaxLevel.possibleReactions.Count; i++)
        {
            var line = equipmentAtMaxLevel.possibleReactions[i];
            line.translateID =  string.Empty;
        }
    }

    /// <summary>
    /// Looks up each line by its translateID and overwrites its content only on a match. Lines
    /// whose key is not in the collection keep their current text.
    /// </summary>
    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        for (var i = 0; i < onInteract.possibleReactions.Count; i++)
        {
            var line = onInteract.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }

        for (var i = 0; i < cannotAfford.possibleReactions.Count; i++)
        {
            var line = cannotAfford.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
        
        for (var i = 0; i < equipmentLevelUpSuccess.possibleReactions.Count; i++)
        {
            var line = equipmentLevelUpSuccess.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
        
        for (var i = 0; i < equipmentLockBreak.possibleReactions.Count; i++)
        {
            var line = equipmentLockBreak.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
        
        for (var i = 0; i < shopPanelClose.possibleReactions.Count; i++)
        {
            var line = shopPanelClose.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
        
        for (var i = 0; i < equipmentAtMaxLevel.possibleReactions.Count; i++)
        {
            var line = equipmentAtMaxLevel.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
    }
}
