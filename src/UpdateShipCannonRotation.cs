/*
 * Turns each non-culled ship's cannon around the vertical axis toward an aim point, by at most
 * shipCannonRotationSpeed times delta time per frame. Player ships choose an aim-assist target
 * from two sector physics queries, one for enemies and one for destructibles, taking the hit
 * closest in horizontal angle to the ship's forward and leading moving ships. AI ships aim at
 * their AI entity's target while in combat mode. With no target the cannon aims one unit ahead of
 * the ship, and the unclamped angle to the aim point is stored in shipCannonRotationDelta.
 */
using Entitas;
using Entitas.Unity;
using ProjectStar;
using UnityEngine;

public class UpdateShipCannonRotation : IExecuteSystem
{
    const int aimAssistBufferSize = 32;
    /// <summary>
    /// Enemy hits go here first and the destructible buffer is appended after them, so the 32 slots
    /// must hold up to 16 enemy hits plus all 16 destructible slots.
    /// </summary>
    readonly Collider[] results = new Collider[32];

    const int destructibleAimAssistListSize = 16;
    readonly Collider[] results2 = new Collider[16];
    
    private IGroup<GameEntity> entities;
    private ShipConfig config;
    private PlayerConfig playerConfig;
    private AIContext aIContext;

    public UpdateShipCannonRotation(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ShipCannon, GameMatcher.ShipCannonRotationDelta)
            .NoneOf(GameMatcher.CulledVisuals));
        aIContext = contexts.aI;
        playerConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            var dt = Time.deltaTime;
            var cannonObj = entity.shipCannon.value;
            var shipPos = entity.transform.value.position;
            // config is overwritten per entity and only holds the current ship's settings for this
            // pass.
            config = entity.shipConfig.value;

            GameObject targetObj = null;
            Vector3 targetPos;
            
            if (entity.isPlayerShip)
            {
                if (entity.playerReference.players.Count > 0)
                {
                    var hitCount = PhysicsUtility.PerformSectorQuery(shipPos, entity.transform.value.forward,
                        config.shipCannonAutoAimMaxDistance, angle: config.shipCannonAngleLimit, height: 10f,
                        results: results, layerMask: Constants.LayerMask.EnemiesIncludingInvincible,
                        queryTriggerInteraction: QueryTriggerInteraction.UseGlobal);
                    FilterNPCTargets(ref hitCount, results);
                    // Caps enemy hits at 32 - 16 = 16, so copying all 16 slots of results2 at
                    // offset hitCount always fits.
                    hitCount = Mathf.Min(hitCount, aimAssistBufferSize - destructibleAimAssistListSize);
                    
                    // Consider destructibles for aim assist separately, until we have separate light and heavy attacks
                    var hitCount2 = PhysicsUtility.PerformSectorQuery(shipPos, entity.transform.value.forward,
                        config.shipCannonAutoAimMaxDistance, angle: Mathf.Min(config.shipCannonAngleLimit, playerConfig.destructibleAutoAimAngleLimit), height: 10f,
                        results: results2, layerMask: Constants.LayerMask.Destructible,
                        queryTriggerInteraction: QueryTriggerInteraction.UseGlobal);
                    var hitCount3 = hitCount2;
                    FilterRegularDestructibleTargets(ref hitCount3, results2);
                    // All 16 slots are copied, but only the first hitCount3 of them, the kept
                    // destructibles, are counted after the enemy hits.
                    results2.CopyTo(results, hitCount);
                    hitCount = hitCount + hitCount3;
                    // With no enemies and no cannon-only destructibles, every destructible the
                    // query found is used instead; hitCount was 0, so the copy went to offset 0.
                    if (hitCount == 0)
                    {
                        hitCount = hitCount2;
                    }
                    
                    var distToEdge = float.PositiveInfinity;
                    // Picks the hit with the smallest horizontal angle off the ship's forward;
                    // hits at 25° and 10° select the 10° one.
                    for (var i = 0; i < hitCount; i++)
                    {
                        var col = results[i];
                        var dir = col.transform.position - shipPos;
                        dir.y = 0;
                        var angle = Vector3.Angle(dir, entity.transform.value.forward);
                        if (angle < distToEdge)
                        {
                            distToEdge = angle;
                            targetObj = col.gameObject;
                        }
                    }
                }

                targetPos = GetTargetPos(entity, targetObj);
            }
            else
            {
                var aIEntity = aIContext.GetEntityWithGameEntity(entity);
                if (aIEntity == null) continue;
                
                var target = aIEntity.targetGameEntity.value;
                if (!entity.isInCombatMode) target = null;
                
                targetPos = target == null ? 
                    entity.transform.value.position + entity.transform.value.forward :
                    target.transform.value.position;
            }
            
            var dest = targetPos - shipPos;
            dest.y = 0;
            var forward = cannonObj.transform.forward;
            forward.y = 0;
            float signedAngle = entity.shipCannonRotationDelta.value = Vector3.SignedAngle(forward, dest, Vector3.up);
            var cannonRot = cannonObj.transform.localEulerAngles;
            
            // Errors within 1° are ignored; larger ones are clamped to speed × dt, so speed 90 and
            // dt 0.02 turn a -10° error into a -1.8° step.
            if (Mathf.Abs(signedAngle) > 1f)
            {
                if (signedAngle < 0f)
                {
                    signedAngle = Mathf.Max(signedAngle, -config.shipCannonRotationSpeed * dt);
                    cannonRot.y += signedAngle;
                }
                else
                {
                    signedAngle = Mathf.Min(signedAngle, config.shipCannonRotationSpeed * dt);
                    cannonRot.y += signedAngle;
                }
            }

            cannonObj.transform.localEulerAngles = cannonRot;
        }
    }

    /// <summary>
    /// Removes NPC and save-stone hits in place by swapping each with the last counted slot and
    /// shrinking hitCount. Decrementing i rechecks the swapped-in collider. Colliders without a
    /// game entity are kept, and order is not preserved.
    /// </summary>
    private void FilterNPCTargets(ref int hitCount, Collider[] results)
    {
        for (int i = 0; i < hitCount; i++)
        {
            var target = UnityEntitasHelper.GetSpecificEntity<GameEntity>(results[i].gameObject);
            if (target == null) continue;
            if (target.isNPC || target.hasSaveStone)
            {
                // swap with last element and remove last element
                (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                hitCount -= 1;
                i -= 1;
            }
        }
    }
    
    /// <summary>
    /// Keeps only destructibles whose DestructibleBehaviour has onlyTakeDamageFromShipCannon set,
    /// dropping entries with no entity or no such behaviour by the same swap-and-shrink scheme.
    /// </summary>
    private void FilterRegularDestructibleTargets(ref int hitCount, Collider[] results)
    {
        for (int i = 0; i < hitCount; i++)
        {
            var entity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(results[i].gameObject);
            if (entity == null ||
                !entity.transform.value.TryGetComponent(out DestructibleBehaviour destructibleBehaviour) ||
                !destructibleBehaviour.onlyTakeDamageFromShipCannon)
            {
                // swap with last element and remove last element
                (results[i], results[hitCount - 1]) = (results[hitCount - 1], results[i]);
                hitCount -= 1;
                i -= 1;
            }
        }
    }

    /// <summary>
    /// Returns one unit ahead of the shooter when there is no target or the shooter is inactive.
    /// Without an entity link it returns the raw target position. Ships that have moveSpeed are led
    /// along their forward.
    /// </summary>
    private Vector3 GetTargetPos(GameEntity e, GameObject targetObj)
    {
        if (targetObj == null || e.isInactive)
        {
            return e.transform.value.position + e.transform.value.forward;
        }

        var targetPos = targetObj.transform.position;
        var entityLink = targetObj.GetEntityLink();
        if (entityLink == null) return targetPos;
        
        var target = entityLink.entity as GameEntity;
        if (target.isShip && target.hasMoveSpeed)
        {
            var targetSpeed = target.moveSpeed.value;
            var targetDir = targetObj.transform.forward;
            var distance = Vector3.Distance(e.transform.value.position, targetPos);
            // The lead grows with both target speed and distance: speed 5, distance 10 and factor
            // 0.1 move the aim point 5 units ahead.
            targetPos += targetDir * targetSpeed * distance * playerConfig.shipCannonAimPredictionFactor;
        }

        return targetPos;
    }
}
