using Entitas;
using Gardaro;
using ProjectStar;

/// <summary>
/// Spawns the world map marker that map handlers look up by index 0; it stays across scene
/// changes and starts parked off camera.
/// </summary>
public class InitializeMapMarkerWorld : IInitializeSystem
{
    public InitializeMapMarkerWorld(Contexts contexts)
    {
    }

    public void Initialize()
    {
        var marker = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn(GameObjectsNames.MapMarkerWorld, true, true);
        marker.GetComponent<MapMarkerWorldBehaviour>().GetLinkedEntity().AddMapMarkerWorldIndex(0);
    }
}
