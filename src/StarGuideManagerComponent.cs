/*
 * Unique Game component referencing one StarGuideManagerBehaviour per context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class StarGuideManagerComponent : IComponent
{
    public StarGuideManagerBehaviour value;
}
