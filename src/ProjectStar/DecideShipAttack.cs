/*
 * Picks one main attack for a ship's AI by testing each of its attack entries against distance,
 * sight and health conditions, then choosing at random among those that pass. OnUpdate reads the
 * game entity from the shared variable and finds its AI entity, then walks the attack entries
 * linked to that AI entity; CalcDistance and CalcSight test the target's position. On Success the
 * choice has been written through ReplaceSelectedMainAttack. Failure covers recovery time, an
 * attack already under way, and the case where no attack passes.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Entitas;
using ProjectStar.Triggers;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class DecideShipAttack : Action
	{
		public SharedGameEntity entity;

		/// <summary>
		/// Reused on every update to avoid a new allocation, and cleared at the start of each
		/// evaluation.
		/// </summary>
		List<EnemyMainAttack> attacksWithConditionsMet = new List<EnemyMainAttack>();

		public override TaskStatus OnUpdate()
		{
			GameEntity gameEntity = entity.Value;
			// While the entity is still recovering from its last attack, or is already attacking,
			// no new decision is made.
			if (gameEntity.recovery.elapsed < gameEntity.recovery.stat.Value || gameEntity.isAttacking)
			{
				return TaskStatus.Failure;
			}
			bool isMainAttackDecided = false;
			var aiContext = Contexts.sharedInstance.aI;
			AIEntity aiEntity = aiContext.GetEntityWithGameEntity(gameEntity);
			attacksWithConditionsMet.Clear();

			// Each entry linked to this AI entity holds one main attack; entries that have a
			// cooldown component are skipped.
			foreach (var selfAiEntity in aiContext.GetEntitiesWithAIEntity(aiEntity))
			{
				if (selfAiEntity.hasCooldown)
				{
					continue;
				}
				EnemyMainAttack attack = selfAiEntity.monsterMainAttack.value;
				bool conditionsMet = true;
				// Attack types other than these two add no position condition, so conditionsMet
				// stays true for them.
				switch (attack.type)
				{
					case AttackConditions.DistanceToTarget:
						conditionsMet = CalcDistance(attack.op, attack.distance, aiEntity);
						break;
					case AttackConditions.WithinSight:
						conditionsMet = CalcSight(attack.op, attack.angle, aiEntity);
						break;
				}

				if (attack.healthRangeCondition)
				{
					GameEntity entity = aiEntity.gameEntity.value;
					int health = entity.combatAgent.value.health.currValue;
					int maxHealth = entity.combatAgent.value.health.maxValue;
					// Example: 30 of 100 health gives 0.3, which passes a range of min 0.25 and
					// max 0.5. The minimum is exclusive and the maximum inclusive.
					float healthPercent = ((float)health) / maxHealth;
					if (!(healthPercent > attack.minHealthCondition) || !(healthPercent <= attack.maxHealthCondition))
					{
						conditionsMet = false;
					}
				}

				if (attack.DisableAttack)
				{
					conditionsMet = false;
				}

				if (conditionsMet)
				{
					attacksWithConditionsMet.Add(attack);

					// This flag is set as soon as any attack qualifies, before the check below, so
					// it stays set even when this update then returns Failure.
					gameEntity.isAttacking = true;
				}
			}

			if (aiEntity.isExecutingAttackState)
			{
				return TaskStatus.Failure;
			}

			if (attacksWithConditionsMet.Count > 0)
			{
				// Random.Range with int bounds excludes the upper bound, so every index from 0 to
				// Count-1 can be picked.
				EnemyMainAttack attack = attacksWithConditionsMet[UnityEngine.Random.Range(0, attacksWithConditionsMet.Count)];
				aiEntity.ReplaceSelectedMainAttack(attack, 0);
				isMainAttackDecided = true;
			}

			if (!isMainAttackDecided)
			{
				return TaskStatus.Failure;
			}

			return TaskStatus.Success;
		}

		/// <summary>
		/// Compares the straight-line distance from ship to target with the attack's threshold,
		/// using the configured operator; returns false when there is no target.
		/// </summary>
		bool CalcDistance(TriggerValueComparison op, float distance, AIEntity aie)
		{
			if (aie.targetGameEntity.value == null)
			{
				return false;
			}
			var currentPos = aie.gameEntity.value.transform.value.position;
			return TriggerHelper.Compare(Vector3.Distance(aie.targetGameEntity.value.transform.value.position, currentPos), distance, op);
		}

		bool CalcHealth(TriggerValueComparison op, float percentage, AIEntity aie)
		{
			GameEntity gameEntity = aie.gameEntity.value;
			int health = gameEntity.health.value;
			int maxHealth = gameEntity.healthStat.stat.Value;
			return TriggerHelper.Compare(Mathf.InverseLerp(0, maxHealth, health), percentage, op);
		}

		/// <summary>
		/// Compares the angle between the cannon's forward and the direction to the target with
		/// half the configured angle, so angle is the full cone width; for example, a 60 degree
		/// cone passes targets within 30 degrees. A target closer than about 0.22 units (squared
		/// 0.05) counts as in sight.
		/// </summary>
		bool CalcSight(TriggerValueComparison op, float angle, AIEntity aie)
		{
			if (aie.targetGameEntity.value == null)
			{
				return false;
			}
			var forward = aie.gameEntity.value.shipCannon.value.transform.forward;
			var position = aie.gameEntity.value.transform.value.position;
			var target = aie.targetGameEntity.value.transform.value.position - position;
			if (Vector3.SqrMagnitude(target) < 0.05f)
			{
				return true;
			}
			return TriggerHelper.Compare(Vector3.Angle(forward, target), angle / 2, op);
		}
	}
}
