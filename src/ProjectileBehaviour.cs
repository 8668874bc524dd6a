/*
 * Binds a pooled projectile to its entity and turns its trigger contacts into combat collision
 * events. Link registers the components and flags on the entity and only then enables the
 * collider. Contacts are tracked in two swapped sets: TriggerEnter records a collider in the
 * current set and raises an enter event only if it was absent from the previous set.
 * DoProcessTriggerExits raises exit events for colliders missing from the current set and then
 * swaps the sets. Despawn runs from StartDespawn through DelayBeforeDespawn to OnFullyDespawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;
using System;
using Entitas.Unity;
using ProjectStar;


[RequireComponent(typeof(Rigidbody))]
public class ProjectileBehaviour : EntitasMono<GameEntity, GameContext>, IPoolable, IDisableInPool, IPoolableOnDead, IContinuousCollidable {
    public Animator animator;
    public Collider coll;
    public Rigidbody rigidBody;
    GameEntity entity;

    public ProjectileObstacleColliderBehaviour obstacleColliderBehaviour;

    [Header("[ Optional ]")]
    [Tooltip("An optional parameter that allows the projectile death to take the trail into account.")]
    public TrailRenderer trail;
    [Tooltip("An optional parameter that allows the projectile death to take the particle lifetime into account.")]
    public ParticleSystem particles;

    public ProjectileShadow projectileShadow;
    public SpawnVFX constantVfxSpawner;

    private Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }

    /// <summary>
    /// Two sets used in turn: one collects this pass's contacts, the other holds the last pass's.
    /// </summary>
    HashSet<Collider>[] collidedBuffers = {
        new HashSet<Collider>(),
        new HashSet<Collider>()
    };

    private int currBufferIndex;
    /// <summary>
    /// 1 - index toggles between 0 and 1.
    /// </summary>
    private int prevBufferIndex => 1 - currBufferIndex;

    public HashSet<Collider> currCollidedColliders => collidedBuffers[currBufferIndex];
    public HashSet<Collider> prevCollidedColliders => collidedBuffers[prevBufferIndex];

    public void DoProcessTriggerExits() {
        DoProcessTriggerExits(true);
    }

    void Awake() {
        // The collider stays off until Link, so no trigger fires before the entity is set up.
        coll.enabled = false;

        if (constantVfxSpawner == null) {
            constantVfxSpawner = GetComponentInChildren<SpawnVFX>();
        }
    }

    public void DoProcessTriggerExits(bool swapCollidedBuffersAfter) {
        // Example: previous {A, B} and current {B, C} give an exit event for A only.
        foreach (var other in prevCollidedColliders) {
            if (!currCollidedColliders.Contains(other)) {
                TriggerExit(other);
            }
        }

        SwapCollidedBuffers();
        // After the swap this is the old previous set, emptied to collect the next pass.
        currCollidedColliders.Clear();
    }

    public void ClearCollidedTriggers() {
        DoProcessTriggerExits();
        // Both sets end empty, so a reused projectile starts with no remembered contacts.
        prevCollidedColliders.Clear();
    }

    public void SwapCollidedBuffers() {
        currBufferIndex = prevBufferIndex;
    }

    protected override void Link(GameEntity entityRef) {
        entity = entityRef;
        entity.AddTransform(transform);
        if (animator != null) {
            entity.AddAnimator(animator);
        }
        entity.AddCollider(coll);
        entity.AddProjectileBehaviour(this);
        entity.AddProjectileColliderInfo(coll as SphereCollider, obstacleColliderBehaviour?.coll);
        if (trail != null) {
            entity.AddTrailRenderer(trail);
        }
        if (particles != null) {
            entity.AddParticleEffect(particles);
        }
        if (rigidBody != null) {
            entity.AddRigidbody(rigidBody);
        }

        if (projectileShadow) {
            // The shadow fades out once, when the entity's death relay is dispatched.
            var onDeathCallback = new Relay();
            
            entity.AddOnDeathEvent(onDeathCallback);
            
            onDeathCallback.AddOnce(() => {
                projectileShadow.ShutDown();
            });
        }

        if (animator != null) {
            animator.gameObject.Link(entity);
        }
        entity.isProjectile = true;

        // NOTE: For some reason it has to be after the hasX comps are added.
        coll.enabled = true;
    }


    void OnTriggerEnter(Collider other) {
        TriggerEnter(other);
    }

    public void TriggerEnter(Collider other) {
        if (other == null) {
            return;
        }
        if (entity == null) {
            return;
        }
        var otherEntityLink = other.gameObject.GetEntityLink();

        // Colliders without an entity link are ignored entirely and are not even recorded.
        if (!otherEntityLink) {
            return;
        }

        currCollidedColliders.Add(other);

        // A collider still touching from the last pass raises no second enter event.
        if (prevCollidedColliders.Contains(other)) {
            return;
        }

        var otherEntity = otherEntityLink.entity as GameEntity;
        CombatEntity combatEvent = Contexts.sharedInstance.combat.CreateCollisionEvent(entity, otherEntity);
        combatEvent.isProjectileCollision = true;
        combatEvent.isCollisionEnter = true;
    }

    void OnTriggerExit(Collider other) {
        TriggerExit(other);
    }

    public void TriggerExit(Collider other) {
        if (other == null) {
            return;
        }
        if (entity == null) {
            return;
        }
        // Unity's own OnTriggerExit also reaches here, in addition to the exits found by
        // DoProcessTriggerExits.
        if (!other.gameObject.GetEntityLink()) {
            return;
        }
        var otherEntity = other.gameObject.GetEntityLink().entity as GameEntity;
        CombatEntity combatEvent = Contexts.sharedInstance.combat.CreateCollisionEvent(entity, otherEntity);
        combatEvent.isProjectileCollision = true;
        combatEvent.isCollisionExit = true;
    }

    public IEnumerator DelayBeforeDespawn(float delay, GameEntity e) {
        if (delay > 0.0f) {
            // With zero delay there is no yield, so OnFullyDespawned runs inside the
            // StartCoroutine call.
            yield return new WaitForSeconds(delay);
        }

        OnFullyDespawned();
    }

    public void OnFullyDespawned() {
        // Needs the entity and its projectileInfo component, so it must not run twice for one
        // spawn.
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(entity.projectileInfo.value);
        UnityEntitasHelper.MarkEntityDestroy(gameObject);

        // Clearing entity first makes the TriggerExit calls inside ClearCollidedTriggers return
        // early, so no exit events are raised during cleanup.
        entity = null;
        ClearCollidedTriggers();
        if (obstacleColliderBehaviour != null) obstacleColliderBehaviour.ClearCollidedTriggers();
    }

    public void StartDespawn() {
        if (entity != null) {
            // Setting elapsed to the full lifetime ends it; the obstacle collider ignores contacts
            // from that point.
            entity.lifetime.elapsed = entity.lifetime.value;
            entity.isHitTarget = true;
        }
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, filling rigidBody
    /// automatically.
    /// </summary>
    void Reset() {
        rigidBody = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Called when the pool discards the object: the entity is marked destroyed, the animator is
    /// restored to defaults and unlinked, and the object is deactivated.
    /// </summary>
    public void OnPoolDead() {
        UnityEntitasHelper.MarkEntityDestroy(gameObject);
        if (animator) {
            animator.WriteDefaultValues();
            animator.gameObject.SafeUnlink(true);
        }

        gameObject.SetActive(false);
    }

    GameObject IPoolable.gameObject { get { return gameObject; } }

    void sm() {
        projectileShadow.ShutDown();
    }
}
