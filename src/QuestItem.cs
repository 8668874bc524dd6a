/*
 * Describes a collectible quest item with its sprite, key, localized name and description. It
 * keeps its category limited to names listed in the game config's category table.
 */
using System;
using UnityEngine;
using ProjectStar.Localization;

[Serializable]
public class QuestItem : GenericDatabaseEntry, ILocalizableData
{
    public Sprite UISprite;
    public KeyData key;
    public string questItemName;
    public string questItemNameTerm;
    [TextArea]
    public string description;
    public string descriptionTerm;
    public SoundData customChime;

    public string questItemCategory;

#pragma warning disable 0414
    [HideInInspector]string infoBoxMessage = "When Quest Item Category is emptied or cleared using the provided button, a default category will be chosen based on the category's index in the CategoryTable. Ensure any uncategorized quest items are explicitly assigned a category. Uncheck Show Location Info in the Game Config to hide this message.\n";

    public void ClearQuestItemCategory() => questItemCategory = string.Empty;

    /// <summary>
    /// Empties the category when GameConfig's questItemCategoryTable does not list it, so an
    /// unknown name is treated the same as a cleared one.
    /// </summary>
    private void ValidateQuestItemCategory()
    {
        if (!AddressableSingletonScriptableObject<GameConfig>.Instance.questItemCategoryTable.contentTable.Contains(questItemCategory))
        {
            questItemCategory = string.Empty;
        }
    }
#pragma warning restore 0414
}
