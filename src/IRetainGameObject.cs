/// <summary>
/// Marks an object that, when despawned without a pool, is unlinked from its entity but not
/// destroyed.
/// </summary>
public interface IRetainGameObject
{
}
