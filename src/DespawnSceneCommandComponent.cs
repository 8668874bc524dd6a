/// <summary>
/// Unique field-less World component, acting as a single context-wide flag.
/// </summary>
[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class DespawnSceneCommandComponent : Entitas.IComponent
{
}
