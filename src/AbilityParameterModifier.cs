/*
 * Serializable pairing of an ability parameter type with an integer value.
 */
using System;

[Serializable]
public class AbilityParameterModifier
{
    public AbilityParameterType parameter;
    public int value;
}
