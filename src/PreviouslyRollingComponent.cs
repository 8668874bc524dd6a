/*
 * Fieldless Game flag; only its presence on an entity matters.
 */
using Entitas;

[Game]
public class PreviouslyRollingComponent : IComponent { }
