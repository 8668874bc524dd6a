/*
 * Serializable equipment award payload: sprite, name and level texts, the change from currLevel to
 * newLevel, item and spell data, and an optional rollup sound.
 */
using ProjectStar.Data;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class EquipmentAwardUIInfo
{
    public Sprite displaySprite;
    public Line name;
    public Line levelHeader;
    public Line passiveAbilityDescription;

    public int currLevel;
    public int newLevel;

    public EquipmentItemData targetEquipmentItemData;
    public SpellConfigBase targetSpellConfig;

    public SoundData overrideLevelRollupSound;
}
