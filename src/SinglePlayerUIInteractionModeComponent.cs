/*
 * Empty unique GUI flag component; at most one entity carries it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class SinglePlayerUIInteractionModeComponent : IComponent
{
}
