/*
 * Game event component for listeners on any entity, carrying an owner and weapon.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Any)]
public class ActiveWeaponChangedEventComponent : IComponent
{
    public GameEntity owner;
    public Equipment weapon;
}
