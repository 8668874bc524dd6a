/*
 * Attack angle and duration floats, read through GameEntity.attackEventInfo.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AttackEventInfoComponent : IComponent {
    public float attackAngle;
    public float attackDuration;
}
