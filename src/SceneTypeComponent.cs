/*
 * Unique framework component storing a single SceneType value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class SceneTypeComponent : IComponent
{
    public SceneType value;
}
