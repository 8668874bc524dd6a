using Entitas;

public sealed class GameCleanupSystems : Feature
{
    #region Constructors

    /// <summary>
    /// Systems run in the order they are added, so changing the order changes which cleanup sees
    /// which entities.
    /// </summary>
    public GameCleanupSystems(Contexts contexts)
    {
        Add(new RemoveNotEnoughGunAmmoEventGameSystem(contexts));

        Add(new DestroyInputStateCommandGameSystem(contexts)); // Keep this on Top !     This Is For New Input State System. Keep It On TOP !

        // Entities flagged as destroyed are removed here, after the commands above have been
        // cleared.
        Add(new DestroyDestroyedGameSystem(contexts));

        // DESTROY
        Add(new DestroyRespawnPlayersEventGameSystem(contexts));
    }
    #endregion Constructors
}
