using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//Monster is within the region a Healer WILL potentially be influencing for healing monsters
[Game]
public class InPotentialHealRegionComponent : IComponent {
    /// <summary>
    /// Non-unique index, as with InHealRegion; one healer can map to many monsters.
    /// </summary>
    [EntityIndex]
    public GameEntity healer;
}
