/*
 * Turns combat logs flagged TARGET_DEAD into death knockback events. For each log whose source and
 * target both have live transforms, it picks a knockback config by target kind. It then creates a
 * knockback event, marked as a death knockback, that pushes the target away from the source.
 */
using Entitas;
using UnityEngine;
using DG.Tweening;
public class CreateDeathKnockback : IExecuteSystem {

    ConfigContext configContext;
    CombatContext combatContext;

	IGroup<CombatEntity> entities;

	public CreateDeathKnockback(Contexts contexts)
	{
		configContext = contexts.config;
		combatContext = contexts.combat;

		entities = combatContext.GetGroup(CombatMatcher.CombatLog);
	}

	public void Execute()
	{
		foreach(var e in entities)
		{
			var log = e.combatLog.value;
			var source = e.source.value;
			var target = e.target.value;


			// Ships never receive a death knockback.
			if (target.isShip) continue;


			if (source != null 
				&& source.hasTransform 
				&& source.transform != null 
				&& source.transform.value != null
				&& target != null
				&& target.hasTransform
				&& target.transform != null
				&& target.transform.value != null
				&& e.combatLog.value.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.TARGET_DEAD))
			{
				// The direction is not normalized, so it also carries the distance from source to
				// target.
				var damageDirection = target.transform.value.position - source.transform.value.position;
				KnockbackConfig deathKnockback = null;

				if(target.isPlayerControlled) {
					deathKnockback = GameConfig.Instance.player.deathKnockback;
				} else if (target.isMonster) {
					deathKnockback = target.unitConfig.value.knockbackWhenKilled;
					// Monsters use their unit config, and their transform tweens are stopped
					// without jumping to end values; targets that are neither player-controlled
					// nor monsters get nothing.
					target.transform.value.DOKill(complete: false);
				} else
				{
					continue;
				}

				var deathKnockbackEvent = combatContext.CreateKnockbackEvent(target, damageDirection, deathKnockback);
				deathKnockbackEvent.isDeathKnockback = true;
			}
		}
	}
}
