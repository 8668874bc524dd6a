/*
 * Game-context components for gun ammunition: a gauge plus a special ammo count, and self-targeted
 * event components for ammo changes, reload progress and running out of ammo.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class GunAmmoComponent : IComponent
{
    public ValueGauge value;
    public int specialAmmoCount;
}

[Game, Event(EventTarget.Self)]
public class UpdatedGunAmmoComponent : IComponent
{
    public int prevValue;
    public int newValue;
    public int maxValue;
}

[Game, Event(EventTarget.Self)]
public class GunReloadProgressComponent : IComponent
{
    public float progress;
}

/// <summary>
/// Removed by Entitas cleanup after each pass, so the notice lasts only one cycle.
/// </summary>
[Game, Event(EventTarget.Self), Cleanup(CleanupMode.RemoveComponent)]
public class NotEnoughGunAmmoEventComponent : IComponent
{
}
