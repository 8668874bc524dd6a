/*
 * Chooses the animation, size multiplier and colour for floating combat text from combat event
 * flags and an element. Player text picks one of three fixed animations, while enemy text goes
 * through GetCombatText, which scans overrideList for the animation and colour. Both paths read
 * the font size from sizeMultiplierList. In both lists the first entry whose flag matches wins, so
 * the list order is the priority order and later entries are not consulted.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Serializable]
public class CombatTextSizeMultiplierEntry
{
    public CombatEventFlags flag;
    public float sizeMultiplier;

}
[Serializable]
public class CombatTextOverrideEntry
{
    public CombatEventFlags flag;
    public CombatTextAnimation combatText;
    public bool useElementColor = false;
}
public class CombatTextDatabase : AddressableSingletonScriptableObject<CombatTextDatabase>
{
    [Serializable]
    public class ElementCombatTextColorDatabase : UnitySerializedDictionary<ElementalType, TMP_ColorGradient> { }
    [SerializeField]
    private ElementCombatTextColorDatabase dictionary;

    public List<CombatTextSizeMultiplierEntry> sizeMultiplierList;
    public List<CombatTextOverrideEntry> overrideList;

    public CombatTextAnimation defaultHitCombatText;
    public TMP_ColorGradient defaultHitColor;

    [Header("Player-Hit Text Animations")]
    public CombatTextAnimation shieldDamageTakenTextAnimation;
    public CombatTextAnimation damageTakenTextAnimation;

    [Header("Other Text Animations")]
    public CombatTextAnimation healText;
    public CombatTextAnimation manaText;
    public CombatTextAnimation saveStoneHealText;
    public CombatTextAnimation saveStoneManaText;

    public CombatTextAnimation GetPlayerCombatTextAnimation(CombatEventFlags eventFlags, out float fontSizeMultiplier)
    {
        CombatTextAnimation combatText;
        // default to regular damage taken
        if (eventFlags.HasFlag(CombatEventFlags.IS_HEALING))
            combatText = healText;
        else if (eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
            combatText = shieldDamageTakenTextAnimation;
        else
            combatText = damageTakenTextAnimation;

        fontSizeMultiplier = GetHighestPriorityMultiplier(eventFlags);
        return combatText;
    }

    public CombatTextAnimation GetEnemyCombatTextAnimation(ElementalType elementType, CombatEventFlags eventFlags, out float fontSizeMultiplier, out TMP_ColorGradient color)
    {
        return GetCombatText(elementType, eventFlags, out fontSizeMultiplier, out color);
    }

    public CombatTextAnimation GetCombatText(ElementalType elementType, CombatEventFlags combatFlags, out float fontSizeMultiplier, out TMP_ColorGradient color)
    {
        fontSizeMultiplier = GetHighestPriorityMultiplier(combatFlags);
        return GetHighestPriorityOverride(elementType, combatFlags, out color);
    }

    /// <summary>
    /// Elements with no entry in the dictionary get defaultHitColor.
    /// </summary>
    public TMP_ColorGradient GetColor(ElementalType elementType)
    {
        if (dictionary.TryGetValue(elementType, out TMP_ColorGradient value))
            return value;
        
        return defaultHitColor;
    }
    
    CombatTextAnimation GetHighestPriorityOverride(ElementalType elementType, CombatEventFlags flags, out TMP_ColorGradient color)
    {
        foreach (var entry in overrideList)
        {
            // HasFlag needs every bit of entry.flag to be set in flags, so an entry whose flag is
            // zero matches any event.
            if (flags.HasFlag(entry.flag))
            {
                // With useElementColor off, the colour comes from the chosen animation itself
                // rather than from the element.
                color = entry.useElementColor ? GetColor(elementType) : entry.combatText.color;
                return entry.combatText;
            }
        }
        
        // No override matched, so the default animation is paired with the element's colour.
        color = GetColor(elementType);
        return defaultHitCombatText;
    }

    float GetHighestPriorityMultiplier(CombatEventFlags flags)
    {
        foreach (var entry in sizeMultiplierList)
        {
            if (flags.HasFlag(entry.flag))
            {
                return entry.sizeMultiplier;
            }
        }
        // With no matching entry, the text keeps its normal size.
        return 1;
    }
}
