/*
 * Game component linking an owner GameEntity with a SpellLevelConfig.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpellReferenceComponent : IComponent
{
    public GameEntity owner;
    public SpellLevelConfig spell;
}
