using System;
using System.Collections.Generic;
using System.Collections;
using ProjectStar.Localization;
using ProjectStar;
using UnityEngine;


#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class TavernWantedPosterRewardData
{
    public EventRewardDataInstance data;
    public ChestID rewardChestId;
    public KeyData rewardedKey;

    public int baseGoldReward => data.data == null ? 0 : data.data.lootTable.GetTotalRewardValue(CollectibleType.GOLD);

    public int goldReward
    {
        get
        {
            if (data.data == null)
                return 0;

            var goldReward = data.data.lootTable.GetTotalRewardValue(CollectibleType.GOLD);
            return goldReward * (GameplayHelper.GetNewGamePlusLevel() + 1);
        }
    }

    public int expReward
    {
        get
        {
            if (data.data == null)
                return 0;

            var expReward = data.data.lootTable.GetTotalRewardValue(CollectibleType.EXP);
            return expReward * (GameplayHelper.GetNewGamePlusLevel() + 1);
        }
    }
}

public class TavernWantedPosterData : GenericDatabaseEntry, ILocalizableData
{
    public KeyData requiredKeyToComplete;

    [TextArea]
    [SerializeField] private string posterTargetName;
    public string posterTargetNameTerm;

    public TavernWantedPosterRewardData reward;

    [TextArea]
    [SerializeField] private string targetWorldLocationDescription;
    public string targetWorldLocationDescriptionTerm;

    public string PosterTargetName => posterTargetNameTerm.TranslateOrDefault(posterTargetName);
    public string TargetWorldLocationDescription => targetWorldLocationDescriptionTerm.TranslateOrDefault(targetWorldLocationDescription);

    public void GenerateLocalizedTerm(string category)
    {
        // add translation term based on category generated
        if (!string.IsNullOrEmpty(posterTargetName) && string.IsNullOrEmpty(posterTargetNameTerm))
        {
            posterTargetNameTerm = $"{category}/{this.name}";
        }

        if (!string.IsNullOrEmpty(targetWorldLocationDescription) && string.IsNullOrEmpty(targetWorldLocationDescriptionTerm))
        {
            targetWorldLocationDescriptionTerm = $"{category}/{this.name}_Description";
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (!string.IsNullOrEmpty(posterTargetNameTerm))
        {
            localizedStrings.Add(new LocalizedString(posterTargetNameTerm, posterTargetName));
        }

        if (!string.IsNullOrEmpty(targetWorldLocationDescriptionTerm))
        {
            localizedStrings.Add(new LocalizedString(targetWorldLocationDescriptionTerm, targetWorldLocationDescription));
        }
    }

    public void RemoveGeneratedTerm()
    {
        posterTargetNameTerm = string.Empty;
        targetWorldLocationDescriptionTerm = string.Empty;
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        // retreive translation string
        string translationString;
        if (!string.IsNullOrEmpty(posterTargetNameTerm))
        {
            if(collection.TryGetValue(posterTargetNameTerm, out translationString))
            {
                posterTargetName = translationString;
            }
        }

        if (!string.IsNullOrEmpty(targetWorldLocationDescriptionTerm))
        {
            if (collection.TryGetValue(targetWorldLocationDescriptionTerm, out translationString))
            {
                targetWorldLocationDescription = translationString;
            }
        }
    }
}
