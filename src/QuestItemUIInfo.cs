/*
 * Serializable quest item payload holding a sprite, name and description lines, and an optional
 * chime sound. The parameterless constructor chains to the full one with new empty lines, so a
 * default-built instance has empty lines rather than null.
 */
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using UnityEngine;

[System.Serializable]
public class QuestItemUIInfo
{
    public Sprite displaySprite;

    public SoundData customChimeSFX;

    public QuestItemUIInfo() : this(null, new BasicLine(), new BasicLine(), null)
    {

    }

    public QuestItemUIInfo(Sprite displaySpriteValue, BasicLine itemNameValue, BasicLine descriptionValue, SoundData customChimeSFXValue = null)
    {
        this.displaySprite = displaySpriteValue;
        this.itemName = itemNameValue;
        this.description = descriptionValue;
        this.customChimeSFX = customChimeSFXValue;
    }

    /// <summary>
    /// These initializers run before either constructor body, which then overwrites them with the
    /// passed values.
    /// </summary>
    public BasicLine itemName = new BasicLine();
    public BasicLine description = new BasicLine();
}
