using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// For guns that reload using a clip size system similar to Binding of Isaac.
/// </summary>
[Game]
public class GunReloadComponent : IComponent
{
    /// <summary>
    /// Holds the durations for reloading bullets and clips and the delay before a reload starts.
    /// </summary>
    public float bulletReloadDuration;
    public float clipReloadDuration;
    public float startDelayDuration;
}
