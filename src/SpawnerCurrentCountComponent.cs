/*
 * World component storing one integer count on an entity.
 */
using Dalnorio.Attributes;
using Entitas;
using UnityEngine;

[World()]
public class SpawnerCurrentCountComponent : IComponent
{
    public int value;
}
