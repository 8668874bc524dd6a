/*
 * Game component holding an EquipmentEffects value for an entity.
 */
using Entitas;

[Game]
public class EquipmentEffectsComponent : IComponent
{
    public EquipmentEffects value;
}
