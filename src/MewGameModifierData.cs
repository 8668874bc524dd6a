/*
 * Describes one mew game modifier (its icon, flag, and display name and description) and hands its
 * texts to localization under the fixed MewGameConfig category. Terms are generated only for texts
 * that have content but no term yet. Strings are gathered or updated only for texts whose term is
 * set. Clearing the terms therefore takes both texts out of localization until they are generated
 * again.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;

public class MewGameModifierData : ScriptableObject, ILocalizableData, IOverrideLocalizableDataCategory
{
    public const string MODIFIER_NAME_LOC_EXTENSION = "_ModiferName";
    public const string MODIFIER_DESC_LOC_EXTENSION = "_ModiferDescription";

    public Sprite sprite;

    public string modifierName;
    public string modifierNameTerm;

    public string modifierDescription;
    public string modifierDescriptionTerm;

    public MewGameFlags modifierFlag;

    public void GenerateLocalizedTerm(string category)
    {
        if (string.IsNullOrEmpty(modifierNameTerm) && !string.IsNullOrEmpty(modifierName))
        {
            // Category "MewGameConfig" and an asset named X give "MewGameConfig/X_ModiferName";
            // the description term uses the other suffix.
            modifierNameTerm = $"{category}/{name}{MODIFIER_NAME_LOC_EXTENSION}";
        }

        if (string.IsNullOrEmpty(modifierDescriptionTerm) && !string.IsNullOrEmpty(modifierDescription))
        {
            modifierDescriptionTerm = $"{category}/{name}{MODIFIER_DESC_LOC_EXTENSION}";
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (!string.IsNullOrEmpty(modifierNameTerm))
        {
            localizedStrings.Add(new LocalizedString(modifierNameTerm, modifierName));
        }

        if (!string.IsNullOrEmpty(modifierDescriptionTerm))
        {
            localizedStrings.Add(new LocalizedString(modifierDescriptionTerm, modifierDescription));
        }
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        // The term check keeps empty terms from being looked up, and a missing term leaves the
        // text unchanged.
        if (!string.IsNullOrEmpty(modifierNameTerm) && collection.TryGetValue(modifierNameTerm, out string localizedName))
            modifierName = localizedName;

        if (!string.IsNullOrEmpty(modifierDescriptionTerm) && collection.TryGetValue(modifierDescriptionTerm, out string localizedDescription))
            modifierDescription = localizedDescription;
    }

    public void RemoveGeneratedTerm()
    {
        modifierNameTerm = string.Empty;
        modifierDescriptionTerm = string.Empty;
    }

    public string GetOverrideCategory()
    {
        return "MewGameConfig";
    }
}
