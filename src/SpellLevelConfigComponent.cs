/*
 * Game component holding a SpellLevelConfig reference in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpellLevelConfigComponent : IComponent
{
    public SpellLevelConfig value;
}
