/*
 * Holds three groups of monster detector reaction lines and gives them the same key generation,
 * export, clearing and reimport steps the localization tooling calls. Keys are the category, the
 * asset name, a group prefix and the line index. The prefixes incorrectReact, notEnoughReact and
 * correctReact are shorter than the field names. Every method visits the groups in the order
 * incorrect, not enough, correct.
 */
using System.Collections.Generic;
using ProjectStar.Localization;
using UnityEngine;

[System.Serializable]
public class MonsterDetectorDialogueReact : ScriptableObject, ILocalizableData
{
    public ReactDialogueInfo incorrectReactDialogueInfo;
    public ReactDialogueInfo notEnoughReactDialogueInfo;
    public ReactDialogueInfo correctReactDialogueInfo;

    /// <summary>
    /// Only lines whose translateID is null or empty get a key. For example, category "Detector",
    /// asset "Scanner" and index 1 in the second group pass the prefix
    /// "Detector/Scanner_notEnoughReact_" with index 1 to FreeTerm.
    /// </summary>
    public void GenerateLocalizedTerm(string category)
    {
        for (var i = 0; i < incorrectReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = incorrectReactDialogueInfo.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(incorrectReactDialogueInfo.possibleReactions, l => l.translateID, $"{category}/{name}_incorrectReact_", i);
        }
        
        for (var i = 0; i < notEnoughReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = notEnoughReactDialogueInfo.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(notEnoughReactDialogueInfo.possibleReactions, l => l.translateID, $"{category}/{name}_notEnoughReact_", i);
        }
        
        for (var i = 0; i < correctReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = correctReactDialogueInfo.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
                line.translateID = LocalizationTools.FreeTerm(correctReactDialogueInfo.possibleReactions, l => l.translateID, $"{category}/{name}_correctReact_", i);
        }
    }

    /// <summary>
    /// Appends one entry per line to the caller's list, in group order and then index order. It
    /// does not clear the list first, and it includes lines whose key is still empty.
    /// </summary>
    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        for (var i = 0; i < incorrectReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = incorrectReactDialogueInfo.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (var i = 0; i < notEnoughReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = notEnoughReactDialogueInfo.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
        
        for (var i = 0; i < correctReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = correctReactDialogueInfo.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
    }

    /// <summary>
    /// Blanks every key in all three groups, so the next GenerateLocalizedTerm call rebuilds all of
    /// them from the current line positions.
    /// </summary>
    public void RemoveGeneratedTerm()
    {
        for (var i = 0; i < incorrectReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = incorrectReactDialogueInfo.possibleReactions[i];
            line.translateID = string.Empty;
        }
        
        for (var i = 0; i < notEnoughReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = notEnoughReactDialogueInfo.possibleReactions[i];
            line.translateID = string.Empty;;
        }
        
        for (var i = 0; i < correctReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = correctReactDialogueInfo.possibleReactions[i];
            line.translateID =  string.Empty;;
        }
    }

    /// <summary>
    /// Replaces a line's content only when the collection holds its translateID; unmatched lines
    /// keep their text.
    /// </summary>
    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        for (var i = 0; i < incorrectReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = incorrectReactDialogueInfo.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }

        for (var i = 0; i < notEnoughReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = notEnoughReactDialogueInfo.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
        
        for (var i = 0; i < correctReactDialogueInfo.possibleReactions.Count; i++)
        {
            var line = correctReactDialogueInfo.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out var updatedValue))
            {
                line.content = updatedValue;
            }
        }
    }
}
