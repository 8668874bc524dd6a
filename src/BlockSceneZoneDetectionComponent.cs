/// <summary>
/// Unique field-less World component: a flag that at most one entity holds.
/// </summary>
[Dalnorio.Attributes.WorldAttribute]
[Entitas.CodeGeneration.Attributes.Unique]
public class BlockSceneZoneDetectionComponent : Entitas.IComponent
{
}
