/*
 * Behavior tree condition that succeeds only when the monster is free to attack and
 * MonsterAttackHelper.CanAttack agrees for its matching AI entity.
 */
using BehaviorDesigner.Runtime.Tasks;
using SharedVector3 = BehaviorDesigner.Runtime.SharedVector3;
using SharedFloat = BehaviorDesigner.Runtime.SharedFloat;
using UnityEngine.AI;
using UnityEngine;
using Entitas;

namespace ProjectStar
{
    [TaskCategory("Project Star/Entity")]
    public class DecideMonsterAttack : Action
    {
        public SharedGameEntity entity;
        private System.Collections.Generic.List<EnemyMainAttack> attacksWithConditionsMet = new System.Collections.Generic.List<EnemyMainAttack>();

        public override TaskStatus OnUpdate()
        {
            var entityEntity = entity.Value;

            // All three conditions must hold: no CannotAttack animation flag, recovery elapsed
            // time at least the recovery stat, and no attack in progress. The && chain means
            // CanAttack is not consulted unless all three pass.
            bool mayAttack = !entityEntity.animationFlags.value.HasFlag(AnimationFlags.CannotAttack) && entityEntity.recovery.elapsed >= entityEntity.recovery.stat.Value && !entityEntity.isAttacking;
            bool shouldAttack = false;
            if (mayAttack)
            {
                shouldAttack = MonsterAttackHelper.CanAttack(Contexts.sharedInstance.aI.GetEntityWithGameEntity(entityEntity), entityEntity, false);
            }

            if (!shouldAttack)
            {
                return TaskStatus.Failure;
            }

            return TaskStatus.Success;
        }
    }
}
