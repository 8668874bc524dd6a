/*
 * Fieldless Game flag; Entitas exposes it as a boolean on each entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class FreezeFacing : IComponent { }
