/*
 * Pushes entities back. When played, the source moves opposite its facing. On a hit, the target's
 * push direction comes from the two positions, an optional hit-direction override, the source's
 * facing, the target's own movement and an angle offset. The target is turned against the push,
 * and the knockback event's distance is scaled for shield hits and for ships.
 */
using UnityEngine;

[System.Serializable]
public class KnockbackConfig : EffectConfigBase, ICombatEffect, IPlayableEffect
{
    public float distance;
    public float duration;
    public EasingFunction.Ease ease;
    public bool followAttackDirection;
    public float AngleOffset;

    public bool reflectTargetVelocity;

    [Tooltip("Note that this is only applied for ships due to their strong inertia.")]
    public float reflectMultiplier;

    public void Play(AttackEventInfo attackEventInfo)
    {
        GameEntity src = attackEventInfo.source;

        if (!src.hasFacing)
        {
            return;
        }

        Contexts.sharedInstance.combat.CreateKnockbackEvent(src, -src.facing.value, this);
    }

    public void ProcessCombatEffect(CombatContext context, GameEntity src, GameEntity target, CombatLog combatLog)
    {
        // An NPC is skipped only when it also has animation flags; targets that cannot change
        // facing or whose facing is frozen are never knocked back.
        if (target.hasAnimationFlags)
        {
            if (target.animationFlags.value.HasFlag(AnimationFlags.CannotChangeFacing) || target.isNPC)
            {
                return;
            }
        }

        if (target.isFreezeFacing)
        {
            return;
        }

        GameEntity source = combatLog.attackEventInfo.GetSourceOrProxy();

        Vector3 knockbackDirection = target.transform.value.position - source.transform.value.position;

        if (combatLog.combatEventInfo.overrideHitDirection)
        {
            knockbackDirection = combatLog.combatEventInfo.hitDirection;
        }

        // Flattened after the override, so an overriding hit direction also loses its height; the
        // facing-based direction set below is not flattened.
        knockbackDirection.y = 0;

        if (followAttackDirection && target.hasFacing && source.hasFacing)
        {
            knockbackDirection = source.facing.value;
        }

        if (reflectTargetVelocity && target.hasDirection)
        {
            knockbackDirection -= target.direction.value;
        }

        float directionAngle = 0;
        // Only a monster source with facing gets a nonzero angle; every other source keeps 0 and
        // so takes the -AngleOffset branch.
        if (source.isMonster && source.hasFacing)
        {
            directionAngle = Vector3.SignedAngle(source.facing.value, knockbackDirection, Vector3.up);
        }

        // A near-zero direction falls back to the target's facing, then to the reverse of the
        // source's facing.
        if (knockbackDirection.sqrMagnitude < Constants.EPSILON)
        {
            if (target.hasFacing)
            {
                knockbackDirection = target.facing.value;
            }
            else if (source.hasFacing)
            {
                knockbackDirection = -source.facing.value;
            }
        }

        if (directionAngle > 0)
        {
            knockbackDirection = Quaternion.Euler(0, AngleOffset, 0) * knockbackDirection;
        }
        else
        {
            knockbackDirection = Quaternion.Euler(0, -AngleOffset, 0) * knockbackDirection;
        }

        if (target.hasFacing)
        {
            target.facing.value = -knockbackDirection;
        }

        CombatEntity combatEntity = context.CreateKnockbackEvent(target, knockbackDirection, this);
        if (combatLog.attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
        {
            combatEntity.knockback.distance *= AddressableSingletonScriptableObject<GameConfig>.Instance.player.shieldBlockKnockbackDistanceMultiplier;
        }


        // For example, distance 2, move speed 5 and reflectMultiplier 0.5 give 2 × 5 × 0.5 = 5;
        // speeds below 1 count as 1.
        if (reflectTargetVelocity && target.isShip)
        {
            if (target.hasMoveSpeed)
            {
                combatEntity.knockback.distance *= Mathf.Max(target.moveSpeed.value, 1f);
            }

            combatEntity.knockback.distance *= reflectMultiplier;
        }
    }
}
