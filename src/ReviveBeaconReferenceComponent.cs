/*
 * Entity reference as a primary index key, so one holder per referenced entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ReviveBeaconReferenceComponent : IComponent {
    [PrimaryEntityIndex]
    public GameEntity value;
}
