/*
 * World component storing one SpawnType value on an entity.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class SpawnTypeComponent : IComponent
{
    public SpawnType value;
}
