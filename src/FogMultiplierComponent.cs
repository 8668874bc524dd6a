/// <summary>
/// Unique World component holding a single float for the whole context.
/// </summary>
[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class FogMultiplierComponent : Entitas.IComponent
{
    public float value;
}
