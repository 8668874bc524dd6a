/*
 * Defines a serializable database entry for a reward tied to a level and a required mew modifier
 * count, wrapping a list of equipment items. Its sprite, name, description and their localization
 * terms come from the first equipment reference unless the matching override flag is set, in which
 * case the stored replacement is returned. The localization methods generate terms for override
 * text, export term and text pairs, import translated text by term, and clear the terms.
 */
using System.Collections.Generic;
using ProjectStar.Data;
using ProjectStar.Localization;
using UnityEngine;

[System.Serializable]
public class MewGameRewardData : GenericDatabaseEntry, ILocalizableData, IOverrideLocalizableDataCategory
{
    /// <summary>
    /// Passed to the base equipment's GetDescription to pick the description for this level.
    /// </summary>
    public int rewardLevel;

    [Tooltip("this reflects the number of mew game modifiers required to unlock this reward")]
    public int mewModifierCount = 1;

    /// <summary>
    /// Only the first entry feeds the display properties; the whole list is available through
    /// GetEquipmentItemDataList.
    /// </summary>
    [SerializeField] private List<EquipmentItemData> equipmentReferences;
    /// <summary>
    /// Each override flag swaps the derived value for the stored replacement; the sprite override
    /// has no term, while the name and description each keep both text and a localization term.
    /// </summary>
    [SerializeField] private bool spriteOverride;
    [SerializeField] private Sprite newSprite;
    [SerializeField] private bool rewardNameOverride;
    [SerializeField] private string newRewardName;
    [SerializeField] private string newRewardNameTerm;
    [SerializeField] private bool rewardDescriptionOverride;
    [SerializeField][TextArea] private string newRewardDescription;
    [SerializeField] private string newRewardDescriptionTerm;

    /// <summary>
    /// Recomputed on every read, so edits to the overrides or to the first equipment item show up
    /// at once.
    /// </summary>
    public Sprite sprite => GetSprite();
    public string rewardName => GetRewardName();
    public string rewardNameTerm => GetRewardNameTerm();
    public string rewardDescription => GetRewardDescription();
    public string rewardDescriptionTerm => GetRewardDescriptionTerm();

    public EquipmentItemData baseEquipReference => GetFirstEquipmentItemData();

    /// <summary>
    /// With no equipment reference and no override, this and the other getters return null through
    /// the ?. operator.
    /// </summary>
    private Sprite GetSprite()
    {
        //intentionally uses the first equipment reference's value.
        return spriteOverride ? newSprite : baseEquipReference?.icon;
    }

    private string GetRewardName()
    {
        return rewardNameOverride ? newRewardName : baseEquipReference?.itemName;
    }

    private string GetRewardNameTerm()
    {
        return rewardNameOverride ? newRewardNameTerm : baseEquipReference?.itemNameTerm;
    }

    private string GetRewardDescription()
    {
        if (rewardDescriptionOverride)
        {
            return newRewardDescription;
        }

        // GetDescription gives a pair read as the term in Item1 and the text in Item2; its out
        // value is discarded.
        return baseEquipReference?.GetDescription(rewardLevel, out int dummy).Item2;
    }

    private string GetRewardDescriptionTerm()
    {
        if (rewardDescriptionOverride)
        {
            return newRewardDescriptionTerm;
        }
        return baseEquipReference?.GetDescription(rewardLevel, out int dummy).Item1;
    }

    public EquipmentItemData GetEquipmentItemData()
    {
        return baseEquipReference;
    }

    private EquipmentItemData GetFirstEquipmentItemData()
    {
        // An empty list yields null instead of an index error.
        if (equipmentReferences.Count <= 0)
        {
            return null;
        }

        return equipmentReferences[0];
    }

    public List<EquipmentItemData> GetEquipmentItemDataList()
    {
        return equipmentReferences;
    }

    /// <summary>
    /// Fills a term only when its override is on, the term is empty and text exists, so existing
    /// terms are kept. Example: category MewGameConfig and an entry named Reward01 give
    /// MewGameConfig/Reward01_NewRewardName.
    /// </summary>
    public void GenerateLocalizedTerm(string category)
    {
        if (rewardNameOverride)
        {
            //we do not have a way to detect if it is an automatically generated term, so we treat anything that doesn't have a term as an auto-generation.

            if (string.IsNullOrEmpty(newRewardNameTerm) && !string.IsNullOrEmpty(newRewardName))
                newRewardNameTerm = category + "/" + name + "_NewRewardName";
        }

        if (rewardDescriptionOverride)
        {
            if (string.IsNullOrEmpty(newRewardDescriptionTerm) && !string.IsNullOrEmpty(newRewardDescription))
                newRewardDescriptionTerm = category + "/" + name + "_NewRewardDescription";
        }
    }

    /// <summary>
    /// Exports a pair for every term that is set, whether or not its override flag is on.
    /// </summary>
    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (!string.IsNullOrEmpty(newRewardNameTerm))
            localizedStrings.Add(new LocalizedString(newRewardNameTerm, newRewardName));

        if (!string.IsNullOrEmpty(newRewardDescriptionTerm))
            localizedStrings.Add(new LocalizedString(newRewardDescriptionTerm, newRewardDescription));
    }

    /// <summary>
    /// Replaces override text with the collection's value for its term; a missing or empty term
    /// leaves the text as it is.
    /// </summary>
    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        if (!string.IsNullOrEmpty(newRewardNameTerm) && collection.ContainsKey(newRewardNameTerm))
            newRewardName = collection[newRewardNameTerm];

        if (!string.IsNullOrEmpty(newRewardDescriptionTerm) && collection.ContainsKey(newRewardDescriptionTerm))
            newRewardDescription = collection[newRewardDescriptionTerm];
    }

    /// <summary>
    /// Clears both terms unconditionally, including hand-typed ones; a later GenerateLocalizedTerm
    /// call rebuilds them from the current text.
    /// </summary>
    public void RemoveGeneratedTerm()
    {
        newRewardNameTerm = string.Empty;
        newRewardDescriptionTerm = string.Empty;
    }

    /// <summary>
    /// Fixed category returned for the override-category interface.
    /// </summary>
    public string GetOverrideCategory()
    {
        return "MewGameConfig";
    }
}
