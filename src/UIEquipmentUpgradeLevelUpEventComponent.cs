/*
 * Empty unique GUI flag component; at most one entity carries it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
[Unique]
public class UIEquipmentUpgradeLevelUpEventComponent : IComponent
{
}
