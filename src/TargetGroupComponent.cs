/*
 * Unique Game flag component with no fields; presence alone matters.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class TargetGroupComponent : IComponent {}
