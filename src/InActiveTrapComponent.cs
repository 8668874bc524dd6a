/*
 * Fieldless Game flag; Entitas generates an is-property to toggle it.
 */
using Entitas;

[Game]
public class InActiveTrapComponent : IComponent { }
