/*
 * Game-entity component holding reload timing values, the reload status, a callback, a pause
 * duration and the reloading gun's maximum ammo.
 */
using System;
using Entitas;

[Game]
public class GunReloadTimerComponent : IComponent
{
    public float timeElapsed;
    public float startDelay;
    public float timeDestination;
    public GunReloadStatus reloadStatus;
    public Action callback;
    public float pauseDuration;
    public int currReloadingGunMaxAmmo;
}
