/*
 * Fieldless Game-context flag; Entitas generates a boolean property to set or clear it.
 */
using Entitas;

[Game]
public class FSMInteractableComponent : IComponent {
}
