/*
 * One modifier type and its value, passed through to the collated modifier aggregate.
 */
using System;
using UnityEngine;

[Serializable]
public class TavernTalesModifierInfo
{
    public TavernTalesModifierType modifierType;
    public int value;
}
