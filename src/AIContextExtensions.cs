using Entitas;
using UnityEngine;
using ProjectStar;
using ProjectStar.Data;

public static class AIContextExtensions
{
    /// <summary>
    /// One AI state per game entity; the target starts null and CanAttack refuses until one is set.
    /// </summary>
    public static AIEntity CreateAIState(this AIContext context, GameEntity gameEntity)
    {
        AIEntity retVal = context.CreateEntity();
        retVal.isAIState = true;
        retVal.AddGameEntity(gameEntity);
        retVal.AddTargetGameEntity(null);

        return retVal;
    }

    /// <summary>
    /// Attack entities link to their owning AI state, and a cooldown of 0 is added at creation.
    /// </summary>
    public static AIEntity CreateAttackState(this AIContext context, AIEntity aIEntity, EnemyMainAttack attackConfig)
    {
        AIEntity retVal = context.CreateEntity();
        retVal.AddAIEntity(aIEntity);
        retVal.AddMonsterMainAttack(attackConfig);
        retVal.AddCooldown(0);

        return retVal;
    }

    /// <summary>
    /// Finds the attack entity whose config equals attackConfig field by field; returns null if
    /// none matches.
    /// </summary>
    public static AIEntity GetAttackState(this AIContext context, GameEntity gameEntity, EnemyMainAttack attackConfig)
    {
        AIEntity aiEntity = context.GetEntityWithGameEntity(gameEntity);
        foreach (AIEntity attack in context.GetEntitiesWithAIEntity(aiEntity))
        {
            if (IfAttackStateEquals(attack.monsterMainAttack.value, attackConfig))
            {
                return attack;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares fields by value rather than by reference; attack configs are not compared, so two
    /// attacks differing only there match.
    /// </summary>
    static bool IfAttackStateEquals(EnemyMainAttack attack1, EnemyMainAttack attack2)
    {
        if (attack1.attackName != attack2.attackName) return false;
        if (attack1.cooldown != attack2.cooldown) return false;
        if (attack1.healthRangeCondition != attack2.healthRangeCondition) return false;
        if (attack1.minHealthCondition != attack2.minHealthCondition) return false;
        if (attack1.maxHealthCondition != attack2.maxHealthCondition) return false;
        if (attack1.type != attack2.type) return false;
        if (attack1.op != attack2.op) return false;
        if (attack1.distance != attack2.distance) return false;
        if (attack1.angle != attack2.angle) return false;

        return true;
    }
}
