/*
 * Revive beacon state keyed by the revivable entity, so one beacon per entity, with current and
 * max progress, an interval timer and decaying and reviving flags.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ReviveBeaconComponent : IComponent { 
    [PrimaryEntityIndex]
    public GameEntity revivableEntity;
    public float currentReviveProgress;
    public float maxReviveProgress;
    public float intervalTimer;
    public bool decaying;
    public bool reviving;
}
