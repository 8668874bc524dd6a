using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//Monster is within the region a Healer is influencing for healing monsters
[Game]
public class InHealRegionComponent : IComponent {
    /// <summary>
    /// EntityIndex (not primary): many monsters can share one healer, so look them up by healer.
    /// </summary>
    [EntityIndex]
    public GameEntity healer;
}
