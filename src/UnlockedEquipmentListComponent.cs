/*
 * Unique Game component holding a List of Equipment, left null until assigned.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class UnlockedEquipmentListComponent : IComponent
{
    public List<Equipment> value;
}
