/*
 * Component declared for both the World and Game contexts, holding a SpawnTableItem.
 */
using UnityEngine;
using Dalnorio.Attributes;
using Entitas;

[World()]
[Game()]
public class SpawnTableItemComponent : IComponent
{
    public SpawnTableItem value;
}
