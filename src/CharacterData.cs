/*
 * Dialogue character asset that also takes part in localization. GenerateLocalizedTerm assigns a
 * term only once, GetLocalizedData exports that term with the current name, and
 * UpdateLocalizedContents writes a translated name back. RemoveGeneratedTerm clears the term so a
 * later GenerateLocalizedTerm can rebuild it.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;

public class CharacterData : ScriptableObject, ILocalizableData
{
    public string characterName;
    public string characterNameTerm;
    public Sprite basePortrait;
    public Color nameColor;
    public SoundData dialogBeepVoice;

    public float belowDialoguePanelAttachedHeight;
    public float aboveDialoguePanelAttachedHeight = 1f;
    //Features that can be modified to create different expressions.
    public ExpressionSet[] expressionFeatures = new ExpressionSet[0];

    [System.Serializable]
    public class ExpressionSet
    {
        public string expressionName = "default";
        public Sprite eyes;
        public Sprite mouth;
    }

    public void GenerateLocalizedTerm(string category)
    {
        if (!string.IsNullOrEmpty(characterNameTerm)) return;

        if (!string.IsNullOrEmpty(characterName))
        {
            // The term is built from the asset's name, not from characterName. For category
            // "Characters" and an asset named "Hero", the term is "Characters/Hero".
            characterNameTerm = category + "/" + name;
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        if (!string.IsNullOrEmpty(characterNameTerm))
        {
            localizedStrings.Add(new LocalizedString(characterNameTerm, characterName));
        }
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        // If the collection has no entry for the term, characterName stays unchanged.
        if (!string.IsNullOrEmpty(characterNameTerm) && collection.TryGetValue(characterNameTerm, out var updatedName))
        {
            this.characterName = updatedName;
        }
    }

    public void RemoveGeneratedTerm()
    {
        characterNameTerm = string.Empty;
    }
}
