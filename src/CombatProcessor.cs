/*
 * Resolves queued combat events into combat logs. Each entity with a combat event, a source and a
 * target is first checked for a dead or invincible target and adjusted for shield blocks and
 * reflection. It is then run through pre-effects and invoked, and the result is tagged for death
 * and invincibility frames and run through post-effects. A new entity holds the resulting log for
 * the post-combat-log systems. Execute flags the event entity destroyed, and Cleanup hands the
 * event object back to the pool.
 */
using Entitas;
using DG.Tweening;
using UnityEngine;
using ProjectStar;

public class CombatProcessor: IExecuteSystem, ICleanupSystem
{
    private CombatContext context;
    private IGroup<CombatEntity> targetEntities;
    private PlayerConfig playerConfig;
    public CombatProcessor (Contexts contexts)
    {
        context = contexts.combat;
        targetEntities = context.GetGroup(CombatMatcher.AllOf(
            CombatMatcher.CombatEvent,  
            CombatMatcher.Source, 
            CombatMatcher.Target
        ));
        playerConfig = GameConfig.Instance.player;
    }

    public void Execute()
    {
        foreach (var e in targetEntities)
        {
            var combatEvent = e.combatEvent.value;
            var target = e.target.value;
            var source = e.source.value;
            
            // A killed player character drops the event unprocessed; an invincible target does
            // too, unless the attack ignores invincibility frames.
            if (target.isKilled && target.isPlayerCharacter) {e.isDestroyed = true; continue;}
            if (!combatEvent.combatEventInfo.attackInfo.IgnoresIFrames() && target.IsInvincible()) {e.isDestroyed = true; continue; }

            // Handle Block
            if (combatEvent.combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK && 
            target.isShieldBlocking && 
            !combatEvent.combatEventInfo.attackInfo.eventFlags.HasFlag (CombatEventFlags.ATTACK_IS_UNBLOCKABLE))
            {
                // A blocked attack is not cancelled: it still goes through invocation, only with
                // HIT_SHIELD set.
                combatEvent.combatEventInfo.attackInfo.eventFlags |= CombatEventFlags.HIT_SHIELD;
                if (e.hasProjectileReference && target.isShieldReflective)
                {
                    var projectile = e.projectileReference.value;
                    projectile.isProxyTargetAllies = true; // Reflected arrows will be able to hurt their original sender
                    // The query mask follows the target's side: player character targets query
                    // PlayerAttackables, all other targets query EnemyAttackables.
                    var Attackables = target.isPlayerCharacter ? Constants.LayerMask.PlayerAttackables : Constants.LayerMask.EnemyAttackables;
                    var dir = - projectile.projectileMovement.direction;
                    var numResults = PhysicsUtility.PerformSectorQuery(target.transform.value.position, dir, 5f, 90f, 2f, PhysicsUtility.TemporaryResults, Attackables);
                    // Each result overwrites dir with the unit direction to that result, so the
                    // last result wins; with no results the projectile flies back along its
                    // reversed path.
                    for (int i = 0; i < numResults; ++i)
                    {
                        dir = PhysicsUtility.TemporaryResults[i].transform.position - target.transform.value.position;
                        dir.Normalize();
                    }
                    projectile.projectileMovement.direction = dir;
                }

                target.ReplaceBlockFreezeDuration(GameConfig.Instance.player.shieldBlockPauseDuration);
            }
            // Process PreEffects
            combatEvent.attackEventInfo.effects.ProcessPreCombatEffects(context, source, target, combatEvent);

            // Invoke
            var newCombatLog = combatEvent.Invoke();

            // Handle Does target die?
            if (target.combatAgent.value.health.currValue <= 0)
            {
                // Death is judged from health after Invoke, so a hit that leaves exactly 0 health
                // counts; the flag travels on the new log to later systems such as
                // CreateDeathKnockback.
                newCombatLog.combatEventInfo.attackInfo.eventFlags |= CombatEventFlags.TARGET_DEAD;
            }
            // iframes
            HandleIFrames(newCombatLog, target);
            // Process PostEffects
            combatEvent.attackEventInfo.effects.ProcessPostCombatEffects(context, source, target, newCombatLog);
			
            // The log goes on a fresh entity because the event entity is destroyed below; the
            // projectile reference is carried over when present.
            var combatEntity = context.CreateEntity();
            combatEntity.AddCombatLog(newCombatLog);
            combatEntity.AddTarget(target);
            combatEntity.AddSource(source);
            if(e.hasProjectileReference)
            {
                combatEntity.ReplaceProjectileReference(e.projectileReference.value);
            }
            
            e.isDestroyed = true;
        }
    }

    public void Cleanup() {
        foreach(var e in targetEntities){
            // Runs in the cleanup phase, after Execute has read every event, and returns each
            // event object to the generic pool.
            GenericPoolHandler.Instance.ReturnObjToPool(e.combatEvent.value);
        }
    }

    /// <summary>
    /// Grants the target its on-hit invincibility duration after a successful hit, unless the
    /// attack ignores invincibility frames; Execute calls it after the death check and before
    /// post-effects.
    /// </summary>
    public static void HandleIFrames (CombatLog log, GameEntity target)
    {
        if (!log.IsSuccessfulAttack()) return; // only do this if it hits the target
        if (target.hasOnHitIFrameData && !log.combatEventInfo.attackInfo.IgnoresIFrames())
        {
            target.ReplaceIFrame(target.onHitIFrameData.iFrameDuration);
        }
    }
}
