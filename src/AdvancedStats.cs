/*
 * Integer modifier totals keyed by AdvancedStatType. Every add or remove dispatches
 * onModifierChanged with that type, and helpers turn totals into percentage multipliers.
 */
using System;
using Sigtrap.Relays;
using System.Collections.Generic;
using ProjectStar;
using UnityEngine;


[System.Serializable]
public class AdvancedStats : ModifierAggregateInt<AdvancedStatType>
{
	public Relay<AdvancedStatType> onModifierChanged = new Relay<AdvancedStatType>();

	public override void AddModifier(AdvancedStatType modifier, int value)
	{
		base.AddModifier(modifier, value);
		onModifierChanged.Dispatch(modifier);
	}

	public override void RemoveModifier(AdvancedStatType modifier, int value)
	{
		base.RemoveModifier(modifier, value);
		onModifierChanged.Dispatch(modifier);
	}

	/// <summary>
	/// Shared static buffer. Entries are copied out first, so the RemoveModifier calls never run
	/// while this.dictionary is being enumerated.
	/// </summary>
	static List<KeyValuePair<AdvancedStatType, int>> buf = new List<KeyValuePair<AdvancedStatType, int>>();
	public void ClearModifiers()
	{
		buf.Clear();
		foreach (var item in this.dictionary)
		{
			buf.Add(item);
		}

		foreach (var item in buf)
		{
			RemoveModifier(item.Key, item.Value);
		}
	}

	/// <summary>
	/// For example, 25 gives 1.25 and -50 gives 0.5; -100 or lower clamps to 0.
	/// </summary>
	public float GetStatAsMultiplier(AdvancedStatType statType)
	{
		// percentage multiplier.
		return Math.Max(0, 1 + GetModifier(statType) * 0.01f);
	}
	/// <summary>
	/// For example, 30 gives 0.7; totals above 100 are capped, so the result never drops below 0.
	/// </summary>
	public float GetResistanceAsMultiplier(AdvancedStatType statType)
	{
		// percentage multiplier.
		return 1 - Mathf.Min(GetModifier(statType), 100) * 0.01f;
	}

	public static void InitStaticFields()
	{
	}
}
