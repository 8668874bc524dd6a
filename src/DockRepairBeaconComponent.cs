/*
 * Game component, looked up uniquely by owner entity, holding a ReviveBeaconBehaviour.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class DockRepairBeaconComponent : IComponent
{
    [PrimaryEntityIndex]
    public GameEntity owner;
    public ReviveBeaconBehaviour value;
}
