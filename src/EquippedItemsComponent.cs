/*
 * Game component holding an EquippedItems value for an entity.
 */
using Entitas;

[Game]
public class EquippedItemsComponent : IComponent
{
    public EquippedItems value;
}
