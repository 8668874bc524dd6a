/*
 * Game component storing three float timings: before, during and after attack.
 */
using Entitas;

[Game]
public class AttackAnimationComponent : IComponent
{
	public float preAttackDuration;
	public float duringAttack;
	public float postAttackDuration;
}
