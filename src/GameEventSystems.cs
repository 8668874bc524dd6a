public sealed class GameEventSystems : Feature {

    /// <summary>
    /// Systems execute in the order they are added, so these event callbacks fire in this sequence
    /// on each execute pass.
    /// </summary>
    public GameEventSystems(Contexts contexts) {
        Add(new AnyActiveWeaponChangedEventEventSystem(contexts));
        Add(new AnyShipEnterBlockedEventSystem(contexts));
        Add(new AnyShipEnterBlockedRemovedEventSystem(contexts));
        Add(new GameDestroyedEventSystem(contexts));
        Add(new GunReloadProgressEventSystem(contexts));
        Add(new KilledEventSystem(contexts));
        Add(new NotEnoughGunAmmoEventEventSystem(contexts));
        Add(new PlayerIdRemovedEventSystem(contexts));
        Add(new UpdatedGunAmmoEventSystem(contexts));
        Add(new PlayerIdEventSystem(contexts));
    }
}
