/*
 * Game component mapping each DealCollatedAoeDamageEffect to an integer count.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CollatedAoeAttacksComponent : IComponent
{
    public Dictionary<DealCollatedAoeDamageEffect, int> value;
}
