/*
 * Unique Game flag; at most one entity in the context carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class InCutsceneComponent : IComponent {
}
