/// <summary>
/// Unique World component holding a single float duration for the whole context.
/// </summary>
[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class OverrideSceneZoneVisualBlendDurationComponent : Entitas.IComponent
{
    public float duration;
}
