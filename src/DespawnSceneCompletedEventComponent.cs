/// <summary>
/// Unique field-less World component, acting as one flag for the context.
/// </summary>
[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class DespawnSceneCompletedEventComponent : Entitas.IComponent
{
}
