/*
 * Holds a float knockback multiplier per Game entity; nothing here clamps it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class KnockbackMultiplierComponent : IComponent {
    public float multiplier;
}
