/*
 * Entitas Game-context component holding an integer quantity multiplier and a float value
 * multiplier.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
//----------------------------------------------------------------------
[Game]
public class LootMultiplierComponent : IComponent
{
    public int quantityMultiplier;
    public float valueMultiplier;
}
