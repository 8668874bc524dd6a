/*
 * Field-less Game-context flag; GameEntity toggles it through isAddPlayerEvent.
 */
using Entitas;

[Game]
public class AddPlayerEventComponent : IComponent {
}
