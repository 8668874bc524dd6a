/*
 * Game component carrying an owner plus the equipped and unequipped Equipment.
 */
using Entitas;

[Game]
public class EquipmentChangedEventComponent : IComponent
{
    public GameEntity owner;
    public Equipment equippedEquipment;
    public Equipment unequippedEquipment;
}
