/*
 * Collects integer parameter modifiers grouped by AbilityParameterType, keeping duplicates as
 * separate entries. GetModifierValue combines the entries of one type: multiplicatively for types
 * mapped to the multiplicative damage stage, and by summing for all others.
 * ApplyCombatDamageCalculations passes those combined values to the damage delegates of one
 * calculation stage; CombatEvent calls it once per stage.
 */
using System.Collections.Generic;
using System.Linq;

public class CombatParameterModifiers
{
    /// <summary>
    /// A list is created on the first Add for its type and stays in place even once emptied.
    /// </summary>
    private Dictionary<AbilityParameterType, LinkedList<int>> modifiers = new Dictionary<AbilityParameterType, LinkedList<int>>();

    public int Count()
    {
        var result = 0;
        foreach (var kvp in modifiers)
        {
            result += kvp.Value.Count;
        }

        return result;
    }

    public void Add(AbilityParameterModifier modifier)
    {
        Add(modifier.parameter, modifier.value);
    }

    public void Add(AbilityParameterType paramType, int value)
    {
       GetModifierListOfType(paramType).AddLast(value);
    }

    public bool Remove(AbilityParameterModifier modifier)
    {
        return Remove(modifier.parameter, modifier.value);
    }

    /// <summary>
    /// Removes only the first entry equal to value; it returns false if the type has no list or no
    /// such entry.
    /// </summary>
    public bool Remove(AbilityParameterType paramType, int value)
    {
        return modifiers.TryGetValue(paramType, out var list) && list.Remove(value);
    }

    public void Clear()
    {
        modifiers.Clear();
    }

    public int GetModifierValue(AbilityParameterType paramType)
    {
        if (!modifiers.TryGetValue(paramType, out var list))
            return 0;

        // Entries of multiplicative types combine as a product of percentage factors, expressed
        // again as a percentage change.
        if (AbilityParameterUtility.parameterCalculationDictionary[paramType] == AbilityParameterCalculationType.PERCENTAGE_DAMAGE_MULTIPLICATIVE_CALCULATION)
        {
            float val = 1f;
            foreach (var v in list)
            {
                var multiplier = (1f + v * 0.01f);
                // An entry below -100 would make the factor negative, so the factor is floored at
                // 0.
                if (multiplier < 0) multiplier = 0;
                val *= multiplier;
            }
            // Example: entries 20 and 50 give 1.2 × 1.5 = 1.8, returned as 80; a single -150 gives
            // a factor of 0 and returns -100.
            return (int)(val * 100f) - 100;
        }
        
        // All other types sum their entries, so 10 and -4 give 6, and an empty list gives 0.
        int result = 0;
        foreach (var v in list)
        {
            result += v;
        }

        return result;
    }

    public LinkedList<int> GetModifierListOfType(AbilityParameterType paramType)
    {
        if (!modifiers.ContainsKey(paramType))
        {
            modifiers.Add(paramType, new LinkedList<int>());
        }

        return modifiers[paramType];
    }

    /// <summary>
    /// Visits every stored type, including those with empty lists, and applies the delegate for
    /// each type belonging to the given stage, in dictionary enumeration order.
    /// </summary>
    public void ApplyCombatDamageCalculations(AbilityParameterCalculationType calculationType, ref float damage, CombatEvent combatEvent)
    {
        foreach (var kvp in modifiers)
        {
            if (AbilityParameterUtility.abilityParamCalculationMap[calculationType].Contains(kvp.Key))
            {
                AbilityParameterUtility.damageDictionary[kvp.Key].Invoke(ref damage, combatEvent, GetModifierValue(kvp.Key));
            }
        }
    }

    /// <summary>
    /// Appends the other object's entries to this one without replacing anything, so combining the
    /// same source twice doubles its entries.
    /// </summary>
    public void CombineParameters(CombatParameterModifiers other)
    {
        foreach (var kvp in other.modifiers)
        {
            foreach (var v in kvp.Value)
            {
                Add(kvp.Key, v);
            }
        }
    }

    /// <summary>
    /// Clearing first makes this an exact replacement rather than a merge.
    /// </summary>
    public void Copy(CombatParameterModifiers other)
    {
        Clear();
        CombineParameters(other);
    }

    public string GetDebugModifierInfo(bool getDetailedParamValues = false)
    {
        var s = $"Modifiers: \n";
        foreach (var kvp in modifiers)
        {
            s += $"{kvp.Key}: {GetModifierValue(kvp.Key)}";

            if (getDetailedParamValues)
            {
                foreach(var v in kvp.Value)
                {
                    s += $" ~ {v}";
                }
            }

            s += "\n";
        }

        return s;
    }
}
