/*
 * Game component holding a DockRepair reference for an entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class DockRepairComponent : IComponent
{
    public DockRepair value;
}
