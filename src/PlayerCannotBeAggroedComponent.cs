/*
 * Fieldless Game flag; carries no data, only presence.
 */
using Entitas;

[Game]
public class PlayerCannotBeAggroedComponent : IComponent {
}
