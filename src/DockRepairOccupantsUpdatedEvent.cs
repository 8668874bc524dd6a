/*
 * Unique Game component carrying one dockRepair GameEntity for occupant updates.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class DockRepairOccupantsUpdatedEvent : IComponent
{
    public GameEntity dockRepair;
}
