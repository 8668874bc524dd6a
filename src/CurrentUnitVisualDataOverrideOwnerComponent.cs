/// <summary>
/// Unique World component holding one GameEntity reference for the whole context.
/// </summary>
[Dalnorio.Attributes.World()]
[Entitas.CodeGeneration.Attributes.Unique()]
public class CurrentUnitVisualDataOverrideOwnerComponent : Entitas.IComponent
{
    public GameEntity value;
}
