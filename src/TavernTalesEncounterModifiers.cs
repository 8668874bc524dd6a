/*
 * Integer modifier aggregate keyed by TavernTalesModifierType, used as the collated modifier set.
 */
using UnityEngine;

public class TavernTalesEncounterModifiers : ModifierAggregateInt<TavernTalesModifierType>
{
}
