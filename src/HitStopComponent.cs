/*
 * A float value per entity, plus an event whose target GameObject is a primary index key, so only
 * one event entity per target.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class HitStopComponent : IComponent {
    public float value;
}

[Game]
public class HitStopEventComponent : IComponent {
    [PrimaryEntityIndex]
    public UnityEngine.GameObject target;
}
