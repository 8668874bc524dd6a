/*
 * Unique Game flag: at most one entity in the context can carry it at a time.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class FloatBlockedComponent : IComponent { }
