/*
 * Three float timings per entity, all set together by AddAttackAnimation.
 */
using Entitas;

[Game]
public class AttackAnimationComponent : IComponent {
	
	public float preAttackDuration;

	public float duringAttack;

	public float postAttackDuration;

}
