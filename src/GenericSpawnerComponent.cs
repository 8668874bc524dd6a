/// <summary>
/// World component attaching a GenericSpawner reference to an individual entity.
/// </summary>
[Dalnorio.Attributes.World]
public class GenericSpawnerComponent : Entitas.IComponent
{
    public GenericSpawner spawner;
}
