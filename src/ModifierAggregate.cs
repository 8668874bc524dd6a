/*
 * Specializes ModifierAggregate for int and float sums: each modifier key keeps a running total
 * that adding either extends or starts, and removing subtracts only from an existing key.
 */
using UnityEngine;

[System.Serializable]
public class ModifierAggregateInt <TModifier> : ModifierAggregate <TModifier, int>
{
    
    
    public override void AddModifier (TModifier modifier, int value)
    {
        if (dictionary.TryGetValue (modifier, out int oldValue))
        {
            dictionary [modifier] = oldValue + value;
        }
        else
        {
            dictionary [modifier] = value;
        }
    }
    
    public override void RemoveModifier (TModifier modifier, int value)
    {
        if (dictionary.TryGetValue (modifier, out int oldValue))
        {
            // The key stays even at zero: add 5 then remove 5 leaves 0. Removing from an absent
            // key is ignored rather than stored as negative.
            dictionary [modifier] = oldValue - value;
        }
    }
}

[System.Serializable]
public class ModifierAggregateFloat <TModifier> : ModifierAggregate <TModifier, float>
{
    public override void AddModifier (TModifier modifier, float value)
    {
        if (dictionary.TryGetValue (modifier, out float oldValue))
        {
            dictionary [modifier] = oldValue + value;
        }
        else
        {
            dictionary [modifier] = value;
        }
    }
    
    public override void RemoveModifier (TModifier modifier, float value)
    {
        if (dictionary.TryGetValue (modifier, out float oldValue))
        {
            dictionary [modifier] = oldValue - value;
        }
    }
}
