/*
 * Gathers dialogue reaction data for shops, the save stone, NPC hits and monster detectors in one
 * asset. A lookup picks the per-NPC on-hit reaction for a given unit or falls back to the default
 * one. The localization methods cover only the default and per-NPC on-hit lines. Missing keys are
 * filled in, then either exported with their text or used to write translated text back, and they
 * can all be cleared again. Keys must exist before export or update for lines to match
 * translations.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogueReactTable : ScriptableObject, ILocalizableData
{
    [Space]
    public EquipmentUpgradeShopDialogueReact equipmentUpgradeShopDialogueReact;
    public EquipmentUpgradeShopDialogueReact magicUpgradeShopDialogueReact;

    [Space]
    public SaveStoneDialogueReact saveStoneDialogueReact;

    [Space]
    public ReactDialogueInfo NPCOnHitDefaultDialogueReact;
    [Space]
    public List<NPCReactDialogueInfo> specificNPCOnHitDialogueReactTable;

    [Space]
    public MonsterDetectorDialogueReact monsterResearcherReactDialogueInfo;
    public MonsterDetectorDialogueReact monsterDetectorFishReactDialogueInfo;

    /// <summary>
    /// A null config or no matching entry returns the default. The first entry listing the config
    /// wins, and if that entry has no lines the default is used, not a later entry.
    /// </summary>
    public ReactDialogueInfo GetNPCOnHitReactDialogueInfo(GameObject targetConfig)
    {
        if (targetConfig != null)
        {
            NPCReactDialogueInfo info = specificNPCOnHitDialogueReactTable.Find(item => item.specificUnits.Contains(targetConfig));
            if (info != null && info.onHitReaction.possibleReactions.Count > 0)
            {
                return info.onHitReaction;
            }
        }

        return NPCOnHitDefaultDialogueReact;
    }


    #region Localization
    public void GenerateLocalizedTerm(string category)
    {
        for (int i = 0; i < NPCOnHitDefaultDialogueReact.possibleReactions.Count; i++)
        {
            Line line = NPCOnHitDefaultDialogueReact.possibleReactions[i];
            if (string.IsNullOrEmpty(line.translateID))
            {
                // With category "Dialogue" and an asset named "Table", the key starts with
                // "Dialogue/Table_NPCOnHitDefault_" and ends in the number FreeTerm picks.
                line.translateID = LocalizationTools.FreeTerm(NPCOnHitDefaultDialogueReact.possibleReactions, l => l.translateID, $"{category}/{name}_NPCOnHitDefault_", i);
            }
        }

        foreach (var info in specificNPCOnHitDialogueReactTable)
        {
            var dialogue = info.onHitReaction;
            // Keys use the first listed unit's name, so every entry needs at least one unit or
            // this line throws.
            var target = info.specificUnits[0];

            for (int i = 0; i < dialogue.possibleReactions.Count; i++)
            {
                Line line = dialogue.possibleReactions[i];
                if (string.IsNullOrEmpty(line.translateID))
                {
                    line.translateID = LocalizationTools.FreeTerm(dialogue.possibleReactions, l => l.translateID, $"{category}/{name}_specificNPCOnHit_{target.name}_", i);
                }
            }
        }
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        for (int i = 0; i < NPCOnHitDefaultDialogueReact.possibleReactions.Count; i++)
        {
            Line line = NPCOnHitDefaultDialogueReact.possibleReactions[i];
            // A line whose key is missing from the collection keeps its current text.
            if (collection.TryGetValue(line.translateID, out string content))
            {
                line.content = content;
            }
        }

        foreach (var info in specificNPCOnHitDialogueReactTable)
        {
            var dialogue = info.onHitReaction;

            for (int i = 0; i < dialogue.possibleReactions.Count; i++)
            {
                Line line = dialogue.possibleReactions[i];
                if (collection.TryGetValue(line.translateID, out string content))
                {
                    line.content = content;
                }
            }
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        for (int i = 0; i < NPCOnHitDefaultDialogueReact.possibleReactions.Count; i++)
        {
            Line line = NPCOnHitDefaultDialogueReact.possibleReactions[i];
            // Every line is exported, including any whose key is still empty.
            localizedStrings.Add(new LocalizedString(line.translateID, line.content));
        }

        foreach (var dialogue in specificNPCOnHitDialogueReactTable)
        {
            var onHitReaction = dialogue.onHitReaction;
            for (int i = 0; i < onHitReaction.possibleReactions.Count; i++)
            {
                Line line = onHitReaction.possibleReactions[i];
                localizedStrings.Add(new LocalizedString(line.translateID, line.content));
            }
        }
    }

    public void RemoveGeneratedTerm()
    {
        for (int i = 0; i < NPCOnHitDefaultDialogueReact.possibleReactions.Count; i++)
        {
            Line line = NPCOnHitDefaultDialogueReact.possibleReactions[i];
            // Every key is cleared, whatever set it, so the next GenerateLocalizedTerm assigns
            // fresh keys to all lines.
            line.translateID = string.Empty;
        }

        foreach (var dialogue in specificNPCOnHitDialogueReactTable)
        {
            var onHitReaction = dialogue.onHitReaction;
            for (int i = 0; i < onHitReaction.possibleReactions.Count; i++)
            {
                Line line = onHitReaction.possibleReactions[i];
                line.translateID = string.Empty;
            }
        }
    }
    #endregion
}
