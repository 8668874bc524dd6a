/*
 * Game component holding a SpellConfig reference in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpellConfigComponent : IComponent
{
    public SpellConfig value;
}
