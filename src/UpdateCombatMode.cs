/*
 * Decides every frame which enemies are in combat mode, and sets the same flag on every
 * player-controlled character: true when at least one retaliating enemy is in combat. Execute
 * clears everything during a cutscene; otherwise it updates enemies within 55 units of the camera
 * through UpdateEntity, then gathers the ones in combat. UpdateEntity finds players inside an
 * aggro sphere, checks line of sight with a sphere cast, tracks time out of sight and fills the AI
 * entity's targets in range. Sensor radius, last-seen time and aggro duration persist on the enemy
 * between frames.
 */
using Entitas;
using UnityEngine;
using Entitas.Unity;
using UnityEngine.Rendering;
using System.Collections.Generic;

public class UpdateCombatMode : IExecuteSystem {
    private GameContext GameContext;
    private AIContext aIContext;
    private int currentCount;

    /// <summary>
    /// Rebuilt every frame; only its count is used to set the players' flag.
    /// </summary>
    private HashSet<GameEntity> inCombatEntities;
    
    private List<GameEntity> buffer = new List<GameEntity>(8);

    readonly IGroup<GameEntity> entities;
    readonly IGroup<GameEntity> playerEntities;

    /// <summary>
    /// Each buffer has three slots, so one enemy sees at most three players per frame.
    /// </summary>
    private Collider[] results;
    private RaycastHit[] sphereResults;

    /// <summary>
    /// Subtracted from the sphere cast distance along with the sight radius.
    /// </summary>
    private float playerRadius = 0.18f;

    public UpdateCombatMode(Contexts contexts) {
        GameContext = contexts.game;
        aIContext = contexts.aI;

        entities = GameContext.GetGroup(GameMatcher
            .AllOf(
                GameMatcher.Enemy, GameMatcher.UnitConfig)
            .NoneOf(GameMatcher.NPC, GameMatcher.Culled));

        playerEntities = GameContext.GetGroup(GameMatcher
            .AllOf(
                GameMatcher.PlayerCharacter,
                GameMatcher.PlayerControlled));

        inCombatEntities = new HashSet<GameEntity>();

        results = new Collider[3];
        sphereResults = new RaycastHit[3];
    }

    public void Execute()
    {
        bool anyCombat = false;

        // With no enemies, players leave combat at once.
        if (entities.count <= 0)
        {
            foreach (var p in playerEntities)
            {
                p.isInCombatMode = anyCombat;
            }

            return;
        }
        inCombatEntities.Clear();

        entities.GetEntities(buffer);

        // During a cutscene, all enemies drop combat and their sensor radius is zeroed, and
        // players are set out of combat.
        if (Contexts.sharedInstance.game.cutsceneOwner.value != null)
        {
            foreach (var e in entities)
            {
                e.isInCombatMode = false;

                if (e.hasCurrentSensorRadius)
                {
                    e.currentSensorRadius.value = 0;
                }
            }

            foreach (var p in playerEntities)
            {
                p.isInCombatMode = anyCombat;
            }

            return;
        }

        // While a scene change is pending, no enemy is updated and the set stays empty, so players
        // are set out of combat below.
        if (Contexts.sharedInstance.framework.hasChangeSceneCommand)
        {

        } else
        {
            var cameraPos = GameplayHelper.GetCamPosition();
            foreach (var e in entities)
            {
                // 3025 is 55 squared. Enemies farther than 55 units from the camera keep the state
                // they already had.
                if ((cameraPos - e.transform.value.position).sqrMagnitude < 3025f)
                {
                    UpdateEntity(e);
                }
            }

            foreach (var e in entities)
            {
                // Enemies whose config is non-retaliate do not count toward the players' combat
                // flag, even when they are in combat themselves.
                if (!e.hasUnitConfig || !e.unitConfig.value.isNonRetaliate)
                {
                    if (e.isInCombatMode) inCombatEntities.Add(e);
                } 
            }
        }

        if (inCombatEntities.Count > 0)
        {
            anyCombat = true;
        }

        foreach (var p in playerEntities)
        {
            p.isInCombatMode = anyCombat;
        }
    }

    void UpdateEntity(GameEntity e)
    {
        // Without an AI entity, the hit loop below does nothing, so the enemy is reset out of
        // combat whenever players are in range.
        var aIEntity = aIContext.GetEntityWithGameEntity(e);

        var radius = e.unitConfig.value.sensorRadius;

        if (aIEntity != null)
        {
            if (aIEntity.hasTargetGameEntity)
            {
                var target = aIEntity.targetGameEntity.value;

                if (target != null)
                {
                    // A target on or in a ship doubles the radius; otherwise, a target's
                    // ShipExitSensorRange multiplies it.
                    if (target.isShip || target.isInShip)
                    {
                        radius *= 2;
                    } else if (target.hasShipExitSensorRange)
                    {
                        radius *= target.shipExitSensorRange.value;
                    }

                    // The stored radius only grows while a target exists. For example, with a
                    // config radius of 5, a target in a ship stores 10. After the target leaves
                    // the ship, 5 is below 10, so 10 stays in use until the enemy leaves combat
                    // and the radius is reset to 0.
                    if (!e.hasCurrentSensorRadius)
                    {
                        e.AddCurrentSensorRadius(radius);
                    }
                    else
                    {
                        if (radius > e.currentSensorRadius.value)
                        {
                            e.currentSensorRadius.value = radius;
                        } else
                        {
                            radius = e.currentSensorRadius.value;
                        }
                    }
                }
            }
        }
        
        // The buffer is cleared because OverlapSphereNonAlloc writes only the first hitCount slots, and
        // stale colliders from the previous enemy would otherwise be read.
        results[0] = null;
        results[1] = null;
        results[2] = null;
        
        // Out of combat, the config aggro radius decides detection; in combat, the sensor radius
        // is used instead.
        float aggroRadius = e.isInCombatMode ? radius : e.unitConfig.value.aggroRadius;

        // Infinity enemies detect players within 50 units, whatever their state.
        if (e.isInfinity)
        {
            aggroRadius = 50f;
        }

        // Only colliders on the player layer count, and triggers are ignored. hitCount is at most
        // 3.
        int hitCount = Physics.OverlapSphereNonAlloc(e.transform.value.position, aggroRadius, results,
            Constants.LayerMask.Player,
            QueryTriggerInteraction.Ignore);

        // Total distance = playerRadius + constantRadius + spherecastDistance
        float constantRadius = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.AggroDetectionRadius;

        // A unit can override the global line-of-sight radius. A value of 0 or less turns off the
        // sight checks below.
        if (e.unitConfig.value.overrideAggroLineOfSight)
        {
            constantRadius = e.unitConfig.value.LineOfSightRadius;
        }

        // The aggro duration counts down only while the enemy is in combat, and stops once it is
        // at or below EPSILON. While time remains, the enemy is not dropped for losing sight or
        // for players leaving range.
        if (e.isInCombatMode && e.hasCombatAggroDuration)
        {
            if (e.combatAggroDuration.value > Constants.EPSILON)
            {
                e.combatAggroDuration.value -= Time.deltaTime;
            }
        }
        
        int index = 0;

        if (hitCount > 0)
        {
            bool areAnyPlayerNotls = false;

            // All three slots are visited, not just hitCount, so every slot of targetsInRange is
            // cleared each frame. Empty slots are skipped after they are cleared.
            for (int i = 0; i < results.Length; i++)
            {
                if (aIEntity != null)
                {
                    aIEntity.targetsInRange.value[i] = null;
                    
                    if (results[i] == null)
                    {
                        continue;
                    }

                    // A killed enemy is reset out of combat on every hit and never aggroes.
                    if (e.isKilled)
                    {
                        e.isInCombatMode = false;
                        if (e.hasCurrentSensorRadius)
                        {
                            e.currentSensorRadius.value = 0;
                        }
                        if (e.hasCombatAggroDuration)
                        {
                            e.combatAggroDuration.value = 0;
                        }
                        continue;
                    }

                    if (results[i] != null)
                    {
                        var entityLink = results[i].gameObject.GetEntityLink();
                        var playerEntity = entityLink.entity as GameEntity;

                        // Killed players, and players flagged PlayerCannotBeAggroed, are ignored
                        // as if they were absent.
                        if (playerEntity.isKilled)
                        {
                            continue;
                        }
                        
                        if (playerEntity.isPlayerCannotBeAggroed)
                        {
                            continue;
                        }

                        // index counts accepted players, and index - 1 is the slot each target is
                        // written to, so targets are packed at the front. Since index - 1 never
                        // exceeds i, later passes never clear a slot that has already been
                        // written.
                        index++;
                        
                        // This is set before the sleep and sight checks, so a sleeping or hidden
                        // player still prevents the reset after the loop.
                        areAnyPlayerNotls = true;

                        if (!e.isInCombatMode)
                        {
                            if (playerEntity != null && playerEntity.isPlayerSleeping)
                            {
                                continue;
                            }

                            // The sight check for a new aggro casts a sphere of radius
                            // constantRadius. It starts constantRadius along the direction to the
                            // player and travels the player's distance minus both radii. For
                            // example, a player 6 units away with a radius of 0.5 gives a cast of
                            // 6 - 0.5 - 0.18 = 5.32.
                            if (constantRadius > 0)
                            {
                                Vector3 dir = results[i].transform.position - e.transform.value.position;
                                float dist = dir.magnitude - constantRadius - playerRadius;

                                // The direction's height is replaced with 60% of the unit height
                                // before normalizing, so the cast's tilt does not depend on the
                                // real height difference to the player.
                                dir.y = e.unitConfig.value.height * 0.6f;

                                Vector3 normal = Vector3.Normalize(dir);

                                var number = Physics.SphereCastNonAlloc(e.transform.value.position + normal * constantRadius, constantRadius, normal,
                                    sphereResults, dist, Constants.LayerMask.Default, QueryTriggerInteraction.Ignore);

                                bool foundCollider = false;

                                for (int j = 0; j < number; j++)
                                {
                                    var hitCollider = sphereResults[j].collider;

                                    // Any hit whose collider is not tagged Enemy blocks sight, and
                                    // that player is not aggroed. Hits on colliders tagged Enemy
                                    // do not block.
                                    if (!hitCollider.CompareTag("Enemy"))
                                    {
                                        foundCollider = true;
                                        break;
                                    }
                                }

                                if (foundCollider)
                                {
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // Already in combat: with no sight radius, the player counts as seen.
                            // Otherwise, any cast hit, including enemies, adds to the time out of
                            // sight, and a clear cast resets it.
                            if (constantRadius <= 0)
                            {
                                e.lastSeenDuration.value = 0;
                            } else
                            {
                                Vector3 dir = results[i].transform.position - e.transform.value.position;
                                float dist = dir.magnitude - constantRadius - playerRadius;

                                dir.y = e.unitConfig.value.height * 0.6f;

                                Vector3 normal = Vector3.Normalize(dir);
                                
                                if (Physics.SphereCastNonAlloc(e.transform.value.position + normal * constantRadius, constantRadius,
                                    normal, sphereResults, dist, Constants.LayerMask.Default,
                                    QueryTriggerInteraction.Ignore) > 0)
                                {
                                    e.lastSeenDuration.value += Time.deltaTime;
                                } else
                                {
                                    e.lastSeenDuration.value = 0;
                                }
                            }
                        }
                        
                        // With out-of-sight deaggro on, the enemy stays in combat and targets the
                        // player until lastSeenDuration exceeds OutOfSightDuration. After that, it
                        // drops combat unless aggro duration remains.
                        if (AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.DeaggroByOutOfSight)
                        {
                            if (e.lastSeenDuration.value <= AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.OutOfSightDuration)
                            {
                                e.isInCombatMode = true;
                                aIEntity.targetsInRange.value[index - 1] =
                                    results[i].gameObject.GetEntityLink().entity as GameEntity;
                            }
                            else
                            {
                                if (!(e.isInCombatMode && e.hasCombatAggroDuration &&
                                      e.combatAggroDuration.value > Constants.EPSILON))
                                {
                                    e.lastSeenDuration.value = 0;
                                    e.isInCombatMode = false;
                                    if (e.hasCurrentSensorRadius)
                                    {
                                        e.currentSensorRadius.value = 0;
                                    }

                                    if (e.hasCombatAggroDuration)
                                    {
                                        e.combatAggroDuration.value = 0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With that setting off, any accepted player keeps the enemy in
                            // combat.
                            e.isInCombatMode = true;
                            aIEntity.targetsInRange.value[index - 1] =
                                results[i].gameObject.GetEntityLink().entity as GameEntity;
                        }

                        
                    }
                }
            }

            // If no player passed the killed and cannot-be-aggroed filters, the enemy leaves
            // combat and its timers and radius are cleared.
            if (!areAnyPlayerNotls)
            {
                e.lastSeenDuration.value = 0;
                e.isInCombatMode = false;

                if (e.hasCurrentSensorRadius)
                {
                    e.currentSensorRadius.value = 0;
                }

                if (e.hasCombatAggroDuration)
                {
                    e.combatAggroDuration.value = 0;
                }
            }

        }
        else
        {
            // No players in range: an enemy in combat with aggro duration left stays in combat,
            // and any other enemy is reset.
            if (e.isInCombatMode && e.hasCombatAggroDuration)
            {
                if (e.combatAggroDuration.value > Constants.EPSILON)
                {

                } else
                {
                    e.lastSeenDuration.value = 0;
                    e.isInCombatMode = false;
                    if (e.hasCurrentSensorRadius)
                    {
                        e.currentSensorRadius.value = 0;
                    }

                    if (e.hasCombatAggroDuration)
                    {
                        e.combatAggroDuration.value = 0;
                    }
                }
            } else
            {
                e.lastSeenDuration.value = 0;
                e.isInCombatMode = false;

                if (e.hasCurrentSensorRadius)
                {
                    e.currentSensorRadius.value = 0;
                }

                if (e.hasCombatAggroDuration)
                {
                    e.combatAggroDuration.value = 0;
                }
            }
        }

    }
}
