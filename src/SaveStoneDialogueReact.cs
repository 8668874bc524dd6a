/*
 * Stores five save-stone reaction groups and localizes them. Every localization method runs one
 * loop per group in the same fixed order: savePrompt, onhit, onkilled, inDanger, interactSuccess.
 * Keys are built from the category, the asset name and the group name, and are given only to lines
 * that lack one. Export appends key and text pairs, update copies translated text back by key, and
 * clearing empties every key. All five groups and their line lists must be non-null, since each
 * loop reads possibleReactions directly.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SaveStoneDialogueReact : ScriptableObject, ILocalizableData
{
    public ReactDialogueInfo savePrompt;
    public ReactDialogueInfo onhit;
    public ReactDialogueInfo onkilled;
    public ReactDialogueInfo inDanger;
    public ReactDialogueInfo interactSuccess;

    /// <summary>
    /// Each group has its own prefix, so the same number can appear in two groups without clashing:
    /// category "Dialogue" and asset "Stone" give keys beginning "Dialogue/Stone_savePrompt_" and
    /// "Dialogue/Stone_onhit_".
    /// </summary>
    public void GenerateLocalizedTerm(string category)
    {
        // The key holds the line's index, or the next free number when another line holds that
        // key; existing keys are kept and do not move.
        for (int i = 0; i < savePrompt.possibleReactions.Count; i++)
        {
            Line line = savePrompt.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
            {
                // FreeTerm gets the whole group list so it can see the keys the other lines in it
                // already use.
                line.translateID = LocalizationTools.FreeTerm(savePrompt.possibleReactions, l => l.translateID, $"{category}/{name}_savePrompt_", i);
            }
        }

        for (int i = 0; i < onhit.possibleReactions.Count; i++)
        {
            Line line = onhit.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
            {
                // An onhit line added after an earlier run gets a key on the next run, while older
                // lines keep theirs.
                line.translateID = LocalizationTools.FreeTerm(onhit.possibleReactions, l => l.translateID, $"{category}/{name}_onhit_", i);
            }
        }

        for (int i = 0; i < onkilled.possibleReactions.Count; i++)
        {
            Line line = onkilled.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
            {
                line.translateID = LocalizationTools.FreeTerm(onkilled.possibleReactions, l => l.translateID, $"{category}/{name}_onkilled_", i);
            }
        }

        for (int i = 0; i < inDanger.possibleReactions.Count; i++)
        {
            Line line = inDanger.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
            {
                line.translateID = LocalizationTools.FreeTerm(inDanger.possibleReactions, l => l.translateID, $"{category}/{name}_inDanger_", i);
            }
        }
        
        for (int i = 0; i < interactSuccess.possibleReactions.Count; i++)
        {
            Line line = interactSuccess.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
            {
                line.translateID = LocalizationTools.FreeTerm(interactSuccess.possibleReactions, l => l.translateID, $"{category}/{name}_interactSuccess_", i);
            }
        }
    }

    /// <summary>
    /// Exports in group order and then list order; a line whose key is still empty is exported with
    /// it, so keys should be generated first.
    /// </summary>
    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        for (int i = 0; i < savePrompt.possibleReactions.Count; i++)
        {
            Line line = savePrompt.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (int i = 0; i < onhit.possibleReactions.Count; i++)
        {
            Line line = onhit.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (int i = 0; i < onkilled.possibleReactions.Count; i++)
        {
            Line line = onkilled.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (int i = 0; i < inDanger.possibleReactions.Count; i++)
        {
            Line line = inDanger.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        for (int i = 0; i < interactSuccess.possibleReactions.Count; i++)
        {
            Line line = interactSuccess.possibleReactions[i];
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }
    }

    /// <summary>
    /// Clears every key in all five groups, not only generated ones; a following
    /// GenerateLocalizedTerm then keys every line afresh.
    /// </summary>
    public void RemoveGeneratedTerm()
    {
        for (int i = 0; i < savePrompt.possibleReactions.Count; i++)
        {
            Line line = savePrompt.possibleReactions[i];
            line.translateID = string.Empty;
        }

        for (int i = 0; i < onhit.possibleReactions.Count; i++)
        {
            Line line = onhit.possibleReactions[i];
            line.translateID = string.Empty;
        }

        for (int i = 0; i < onkilled.possibleReactions.Count; i++)
        {
            Line line = onkilled.possibleReactions[i];
            line.translateID = string.Empty;
        }

        for (int i = 0; i < inDanger.possibleReactions.Count; i++)
        {
            Line line = inDanger.possibleReactions[i];
            line.translateID = string.Empty;
        }

        for (int i = 0; i < interactSuccess.possibleReactions.Count; i++)
        {
            Line line = interactSuccess.possibleReactions[i];
            line.translateID = string.Empty;
        }
    }

    /// <summary>
    /// Only lines whose key is in the collection get new content; the others keep their text, and
    /// no lines are added or removed.
    /// </summary>
    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        for (int i = 0; i < savePrompt.possibleReactions.Count; i++)
        {
            Line line = savePrompt.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out string content))
            {
                line.content = content;
            }
        }

        for (int i = 0; i < onhit.possibleReactions.Count; i++)
        {
            Line line = onhit.possibleReactions[i];
            // Because prefixes differ per group, an onhit translation cannot land on a savePrompt
            // line with the same index.
            if (collection.TryGetValue(line.translateID, out string content))
            {
                line.content = content;
            }
        }

        for (int i = 0; i < onkilled.possibleReactions.Count; i++)
        {
            Line line = onkilled.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out string content))
            {
                line.content = content;
            }
        }

        for (int i = 0; i < inDanger.possibleReactions.Count; i++)
        {
            Line line = inDanger.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out string content))
            {
                line.content = content;
            }
        }

        for (int i = 0; i < interactSuccess.possibleReactions.Count; i++)
        {
            Line line = interactSuccess.possibleReactions[i];
            if (collection.TryGetValue(line.translateID, out string content))
            {
                line.content = content;
            }
        }
    }
}
