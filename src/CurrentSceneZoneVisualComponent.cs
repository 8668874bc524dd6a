/// <summary>
/// Unique World component holding one SceneZoneVisualsData value for the whole context.
/// </summary>
[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class CurrentSceneZoneVisualComponent : Entitas.IComponent
{
    public SceneZoneVisualsData data;
}
