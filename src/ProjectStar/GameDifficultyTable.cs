/*
 * Difficulty descriptions keyed by SaveGameDifficulty, each with an icon, a name, a description,
 * and health and damage modifiers that default to 1. The table implements ILocalizableData.
 * GenerateLocalizedTerm gives each entry a name term and a description term. GetLocalizedData
 * exports the current texts under those terms, UpdateLocalizedContents writes translations back,
 * and RemoveGeneratedTerm clears the terms.
 */
using System;
using System.Collections.Generic;
using ProjectStar.Localization;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class DifficultyInfo
    {
        public Sprite modeIcon;
        public string modeName;
        [TextArea] public string description;

        public string modeTerm;
        public string descriptionTerm;

        public float healthModifier = 1f;
        public float damageModifier = 1f;
    }

    public class GameDifficultyTable : ScriptableObject, ILocalizableData
    {
        [Serializable]
        public class DifficultyDict : UnitySerializedDictionary<SaveGameDifficulty, DifficultyInfo> { }

        public DifficultyDict difficultyInfos;

        public void GenerateLocalizedTerm(string category)
        {
            // Only blank terms are filled, so existing ones survive regeneration. Example:
            // category C, asset name T and key K give "C/T_K" and "C/T_K_Description".
            foreach (var difficultyInfo in difficultyInfos)
            {
                if (string.IsNullOrEmpty(difficultyInfo.Value.modeTerm))
                {
                    difficultyInfo.Value.modeTerm =
                        $"{category}/{name}_{difficultyInfo.Key}";
                }
                if (string.IsNullOrEmpty(difficultyInfo.Value.descriptionTerm))
                {
                    difficultyInfo.Value.descriptionTerm =
                        $"{category}/{name}_{difficultyInfo.Key}_Description";
                }
            }
        }

        public void GetLocalizedData(IList<LocalizedString> localizedStrings)
        {
            foreach (var difficultyInfo in difficultyInfos.Values)
            {
                // Two strings are added per entry, the name first and then the description.
                localizedStrings.Add(new LocalizedString(difficultyInfo.modeTerm, difficultyInfo.modeName));
                localizedStrings.Add(new LocalizedString(difficultyInfo.descriptionTerm, difficultyInfo.description));
            }
        }

        public void RemoveGeneratedTerm()
        {
            foreach (var difficultyInfo in difficultyInfos.Values)
            {
                difficultyInfo.modeTerm = string.Empty;
                difficultyInfo.descriptionTerm = string.Empty;
            }
        }

        public void UpdateLocalizedContents(IDictionary<string, string> collection)
        {
            foreach (var difficultyInfo in difficultyInfos.Values)
            {
                // Name and description are looked up separately, so a missing key leaves only that
                // text as it was.
                if (collection.TryGetValue(difficultyInfo.modeTerm, out var modeName))
                {
                    difficultyInfo.modeName = modeName;
                }
                if (collection.TryGetValue(difficultyInfo.descriptionTerm, out var description))
                {
                    difficultyInfo.description = description;
                }
            }
        }
    }
}
