/*
 * Attaches a MagicMirrorEquippedItems value to a Game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class MagicMirrorEquippedItemsComponent : IComponent {
    public MagicMirrorEquippedItems value;
}
