/*
 * Fieldless Game flag; presence on an entity is its only data.
 */
using Entitas;

[Game]
public class RevivableComponent : IComponent { }
