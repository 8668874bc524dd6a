/// <summary>
/// Point of an entity a VFX is placed at.
/// </summary>
public enum VFXSpawnPosition
{
    ObjectOrigin,
    VFXSpawnPoint,
    SpriteMain,
    FiringPoint,
    FireFromProxy,
}
