/*
 * World component storing one SpawnLocation value on an entity.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class SpawnLocationComponent : IComponent
{
    public SpawnLocation value;
}
