/*
 * Game component holding a UnitConfig reference in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class UnitConfigComponent : IComponent
{
    public UnitConfig value;
}
