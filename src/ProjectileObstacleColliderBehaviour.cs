/*
 * Gives a projectile a second sphere trigger for obstacles and despawns it once it is armed and
 * touching one. It keeps the same two-set contact tracking as ProjectileBehaviour. collCount
 * counts entered contacts that are either solid colliders without an entity link or entities
 * marked projectile-collidable. While the count is at least one, TryResolveCollision, run every
 * Update and after each enter, calls StartDespawn once the lifetime passes the arming time.
 * Contacts are ignored after the lifetime runs out.
 */
using System.Collections.Generic;
using Entitas.Unity;
using UnityEngine;

public class ProjectileObstacleColliderBehaviour : MonoBehaviour, IContinuousCollidable {
    public ProjectileBehaviour projectile;
    /// <summary>
    /// Obstacle contacts currently counted; changed only by enter and exit events that pass the
    /// obstacle test, and reset after a despawn.
    /// </summary>
    int collCount = 0;
    public SphereCollider coll;

    #region processing_triggers
    HashSet<Collider>[] collidedBuffers = {
        new HashSet<Collider>(),
        new HashSet<Collider>()
    };

    private int currBufferIndex;
    private int prevBufferIndex => 1 - currBufferIndex;

    public HashSet<Collider> currCollidedColliders => collidedBuffers[currBufferIndex];
    public HashSet<Collider> prevCollidedColliders => collidedBuffers[prevBufferIndex];

    public void DoProcessTriggerExits() {
        DoProcessTriggerExits(true);
    }

    public void DoProcessTriggerExits(bool swapCollidedBuffersAfter) {
        foreach (var other in prevCollidedColliders) {
            if (!currCollidedColliders.Contains(other)) {
                TriggerExit(other);
            }
        }

        SwapCollidedBuffers();
        currCollidedColliders.Clear();
    }

    public void ClearCollidedTriggers() {
        // Exits raised here go through TriggerExit and may lower collCount.
        DoProcessTriggerExits();
        prevCollidedColliders.Clear();
    }

    public void SwapCollidedBuffers() {
        currBufferIndex = prevBufferIndex;
    }
    #endregion processing_triggers

    public void Awake() {
        if (projectile == null) {
            Debug.LogWarning("Obstacle Collision not linked to projectile behavior in the inspector.");
            projectile = GetComponentInParent<ProjectileBehaviour>();
            if (projectile == null) {
                Debug.LogError("Obstacle Collision unable to automatically link to projectile behaviour.");
            }
        }

        collCount = 0;

        // NOTE: We are not using SafeComponentGetHelper because we potentially
        // only want the SphereCollider to exist if we have a Rigidbody.
        coll = GetComponent<SphereCollider>();

        // NOTE: Obstacle collider is disabled by default, since not all projectiles need it.
        coll.enabled = false;
    }

    private void Update() {
        TryResolveCollision();
    }

    private void TryResolveCollision() {
        if (collCount < 1) {
            return;
        }

        // Without a linked entity nothing resolves, and the count is kept for a later update.
        if (!projectile.gameObject.GetSpecificEntity(out GameEntity entity)) {
            return;
        }
        // Strictly greater: with armingTime 0.2 and elapsed 0.1 nothing happens and the count
        // stays, so a later Update despawns the projectile once elapsed reaches 0.25.
        if (entity.lifetime.elapsed > entity.projectileInfo.value.armingTime) {
            projectile.StartDespawn();
            // Resetting the count stops StartDespawn from being called again on every frame.
            collCount = 0;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        TriggerEnter(other);
    }

    public void TriggerEnter(Collider other) {
        if (other == null) {
            return;
        }
        
        if (!projectile.gameObject.GetSpecificEntity(out GameEntity entity)) {
            return;
        }
        // Once StartDespawn has set elapsed to the full lifetime, new contacts are ignored.
        if (entity.lifetime.elapsed >= entity.lifetime.value) {
            return;
        }
        var otherEntityLink = other.gameObject.GetEntityLink();
        GameEntity otherEntity = null;
        if (otherEntityLink) {
            otherEntity = otherEntityLink.entity as GameEntity;
        }

        // Every contact is recorded for exit tracking, even one that does not count as an
        // obstacle.
        currCollidedColliders.Add(other);

        if (prevCollidedColliders.Contains(other)) {
            return;
        }
        
        // Counts solid colliders with no entity link, such as level geometry, and entities marked
        // projectile-collidable. Other triggers and other entities never count.
        if ((!otherEntityLink && !other.isTrigger) || (otherEntity != null && otherEntity.isProjectileCollidable)) {
            ++collCount;
        }
        
        TryResolveCollision();
    }

    private void OnTriggerExit(Collider other) {
        TriggerExit(other);
    }

    public void TriggerExit(Collider other) {
        if (other == null) {
            return;
        }

        if (!projectile.gameObject.GetSpecificEntity(out GameEntity entity)) {
            return;
        }
        if (entity.lifetime.elapsed >= entity.lifetime.value) {
            return;
        }
        var otherEntityLink = other.gameObject.GetEntityLink();
        GameEntity otherEntity = null;
        if (otherEntityLink) {
            otherEntity = otherEntityLink.entity as GameEntity;
        }
        // Applies the same test as TriggerEnter, so only contacts of the kind counted there lower
        // the count.
        if ((!otherEntityLink && !other.isTrigger) || (otherEntity != null && otherEntity.isProjectileCollidable)) {
            --collCount;
        }
    }
}
