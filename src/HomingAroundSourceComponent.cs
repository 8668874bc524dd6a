/*
 * Fieldless Game flag component; presence on an entity is its only state.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class HomingAroundSourceComponent : IComponent { }
