/*
 * Finds what each area-of-effect entity overlaps on frames when it is flagged for a casting hit or
 * a ticking hit, and hands the hit entities to the AOE's hit behaviour. Execute builds a layer
 * mask from the proxy target and ownership flags, runs a Unity overlap query shaped like the
 * entity's box, capsule or sphere collider, and drops the source entity unless self-targeting is
 * allowed. It then calls the cast or tick callback. The ticking flag is raised by AoeTickHandler
 * earlier in the same AoeSystems frame. Cleanup lowers both flags, so each raised flag yields one
 * query.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Entitas.Unity;

namespace Core
{
    /// <summary>
    /// Handles resolution of hits caused by AOE.
    /// </summary>
    public class AoeHitResolver : IExecuteSystem, ICleanupSystem
    {
        private GameContext context;
        private IGroup<GameEntity> entities;
        /// <summary>
        /// Shared query buffer reused by every entity each frame; its 32 slots bound how many
        /// overlaps one query reports.
        /// </summary>
        private Collider[] results = new Collider[32];
        
        /// <summary>
        /// Reused for every entity to collect its hit targets, and cleared at the start of each
        /// entity's pass.
        /// </summary>
        private List<GameEntity> targetEntities = new List<GameEntity>(16);
        /// <summary>
        /// Snapshot of the group for Cleanup. It is needed because lowering the hit flags removes
        /// entities from the group while the group is being walked.
        /// </summary>
        private List<GameEntity> buffer = new List<GameEntity>(16);
        
        public AoeHitResolver(Contexts contexts)
        {
            context = contexts.game;
            // Entities need AOE data, a collider type and at least one of the two hit flags, so an
            // AOE leaves this group as soon as Cleanup clears its flags.
            entities = context.GetGroup(GameMatcher
                .AllOf(GameMatcher.AoeInfo, GameMatcher.AoeColliderType)
                .AnyOf(GameMatcher.AoeCastingHit, GameMatcher.AoeTickingHit)
            );
        }

        public void Execute()
        {
            foreach(var e in entities)
            {
                var info = e.aoeInfo.value;
                var source = info.source;
                var aoeColliderType = e.aoeColliderType.value;
                var aoeCollider = e.collider.value;
                var aoeTransform = e.transform.value;
                
                int hits = 0;
                int layers = 0;

                // Both buffers are shared across entities, so they are reset before this entity's
                // query.
                Array.Clear(results, 0, results.Length);
                targetEntities.Clear();
                
                // The mask is built by OR-ing layer sets chosen by the proxy owner. An AOE that
                // has neither owner flag, or neither target flag, keeps mask 0. The overlap query
                // then matches no layer and no targets are reported.
                if (e.isProxyTargetAllies)
                {
                    if (e.isPlayerOwnedProxy)
                    {
                        layers |= Constants.LayerMask.EnemyAttackablesNonDestructible;
                    }
                    else if (e.isEnemyOwnedProxy)
                    {
                        layers |= Constants.LayerMask.PlayerAttackablesNonDestructible;
                    }
                }
                
                if (e.isProxyTargetEnemies)
                {
                    if (e.isPlayerOwnedProxy)
                    {
                        layers |= Constants.LayerMask.PlayerAttackables; // player proxy hits destructibles and enemy
                    }
                    else if (e.isEnemyOwnedProxy)
                    {
                        layers |= Constants.LayerMask.EnemyAttackablesNonDestructible; // neutral and enemy proxy hits neutral and player
                    }
                }

                switch (aoeColliderType)
                {
                    case AoeColliderType.BOX:
                        // Example: size (2, 4, 2) under lossyScale (1, 2, 1) gives half-extents
                        // (1, 4, 1), centred on the world-space collider centre.
                        var box = aoeCollider as BoxCollider;
                        // The box half-extents are scaled by the transform, as are the sphere
                        // and capsule radii.
                        hits = Physics.OverlapBoxNonAlloc(aoeTransform.TransformPoint(box.center), Vector3.Scale(box.size * 0.5f, aoeTransform.lossyScale), results, aoeTransform.rotation, layers, QueryTriggerInteraction.Collide);
                        break;
                    case AoeColliderType.CAPSULE:
                    {
                        var capsule = aoeCollider as CapsuleCollider;
                        // CapsuleCollider.direction holds 0, 1 or 2 for the X, Y or Z axis, so
                        // indexing builds a unit vector along the capsule's axis.
                        Vector3 direction = new Vector3(0,0,0);
                        direction[capsule.direction] = 1f;
                        // The two end-sphere centres sit height/2 − radius from the centre along
                        // that axis. Example: height 4 and radius 1 give offsets +1 and −1, so the
                        // rounded ends reach ±2.
                        Vector3 point0 = aoeTransform.TransformPoint(capsule.center + (capsule.height/2f - capsule.radius) * direction);
                        Vector3 point1 = aoeTransform.TransformPoint(capsule.center - (capsule.height/2f - capsule.radius) * direction);
                        hits = Physics.OverlapCapsuleNonAlloc(point0, point1, aoeTransform.lossyScale.Max() * capsule.radius, results, layers, QueryTriggerInteraction.Collide);
                        break;
                    }
                    case AoeColliderType.SPHERE:
                        var sphere = aoeCollider as SphereCollider;
                        hits = Physics.OverlapSphereNonAlloc(aoeTransform.TransformPoint(sphere.center), (aoeTransform.lossyScale.Max() * sphere.radius), results, layers, QueryTriggerInteraction.Collide);
                        break;
                }

                // Keeps the read loop within the 32-slot buffer.
                if (hits > results.Length)
                {
                    hits = results.Length;
                }

                for (int i = 0; i < hits; i++)
                {
                    // Each overlapped collider's GameObject is expected to carry an entity link to
                    // its game entity.
                    var targetEntity = results[i].gameObject.GetEntityLink().entity as GameEntity;

                    // Unless the AOE may hit itself, the entity in its source component is
                    // skipped. This is the AOE's own source component, separate from the aoeInfo
                    // source passed to the callbacks.
                    if (!e.isProxyTargetSelf && e.hasSource)
                    {
                        var AoeSourceEntity = e.source.value;
                        if (AoeSourceEntity != null)
                        {
                            if (targetEntity == AoeSourceEntity) continue;
                        }
                    }
                    
                    targetEntities.Add(targetEntity);
                }

                // A casting hit takes priority: if both flags are set and the behaviour implements
                // IAoeCastHit, only OnAoeHit runs this frame. If the behaviour does not implement
                // it, a raised ticking flag still reaches OnAoeTick. ToArray hands each callback
                // its own array, since targetEntities is reused for the next entity.
                if (e.isAoeCastingHit && info.hitBehavior is IAoeCastHit castHit)
                {
                    castHit.OnAoeHit(source, targetEntities.ToArray(), e);
                }
                else if (e.isAoeTickingHit)
                {
                    if (info.hitBehavior is IAoeTick tick)
                    {
                        tick.OnAoeTick(source, targetEntities.ToArray(), e);
                    }
                }
            }
        }

        public void Cleanup()
        {
            // An empty group has no flags to reset.
            if(entities.count == 0)
            {
                return;
            }

            entities.GetEntities(buffer);
            for(int i = entities.count - 1; i >= 0; i--)
            {
                var entity = buffer[i];

                // Lowering both flags drops the entity from the group, so it is queried again only
                // when a flag is raised anew.
                entity.isAoeCastingHit = false;
                entity.isAoeTickingHit = false;
            }
        }
    }
}
