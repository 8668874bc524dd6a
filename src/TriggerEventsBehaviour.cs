/*
 * Tracks which player colliders currently overlap this object and relays enter and exit events for
 * them. Trigger and collision callbacks feed the same handlers. A collider counts as a player when
 * it links to a living player character, or to an active player ship with at least one player
 * reference. The set is revalidated on each query and cleared on disable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas.Unity;
using Sigtrap.Relays;
using UnityEngine;

public class TriggerEventsBehaviour : MonoBehaviour {
    public Relay<Collider> triggerEnter = new Relay<Collider>();
    public Relay<Collider> triggerExit = new Relay<Collider>();

    private HashSet<Collider> validTargets = new HashSet<Collider>();

    public bool CurrentlyCollidedWithValidPlayer {
        get {
            // Destroyed colliders and colliders that no longer qualify are dropped before
            // counting, since an exit callback may never arrive for them.
            ValidateCollidedTargets();
            return validTargets.Count > 0;
        }
    }

    public void OnTriggerEnter(Collider other) {
        OnEnter(other);
    }

    public void OnTriggerExit(Collider other) {
        OnExit(other);
    }

    public void OnCollisionEnter(Collision collision) {
        OnEnter(collision.collider);
    }

    public void OnCollisionExit(Collision collision) {
        OnExit(collision.collider);
    }

    void OnEnter(Collider other) {
        if (CheckIfObjIsPlayer(other.gameObject)) {
            validTargets.Add(other);
            triggerEnter?.Dispatch(other);
        }
    }

    void OnExit(Collider other) {
        // Removal is unconditional, so a collider that stopped qualifying while inside is not left
        // in the set; only qualifying colliders dispatch the exit relay.
        validTargets.Remove(other);
        if (CheckIfObjIsPlayer(other.gameObject)) {
            triggerExit?.Dispatch(other);
        }
    }

    void OnDisable() {
        validTargets.Clear();
    }

    public void ValidateCollidedTargets() {
        // Unity's overloaded null check also matches colliders that have been destroyed.
        validTargets.RemoveWhere(coll => coll == null || !CheckIfObjIsPlayer(coll.gameObject));
    }

    bool CheckIfObjIsPlayer(GameObject obj) {
        EntityLink entityLink = obj.GetEntityLink();

        if (entityLink == null) {
            return false;
        }

        if (!(entityLink.entity is GameEntity gameEntity)) {
            return false;
        }

        // A killed player character is rejected before the general player character check can
        // accept it.
        if (gameEntity.isPlayerCharacter && gameEntity.isKilled) {
            return false;
        }

        if (gameEntity.isPlayerCharacter) {
            return true;
        }
        
        if (gameEntity.isPlayerShip && !gameEntity.isInactive) {
            if (!gameEntity.hasPlayerReference) {
                return false;
            }

            if (gameEntity.playerReference.players.Count <= 0) {
                return false;
            }
            
            return true;
        }

        return false;
    }

    bool CheckIfObjIsValidPlayer(GameObject obj) {
        if (!CheckIfObjIsPlayer(obj)) {
            return false;
        }

        GameEntity gameEntity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(obj);
            
        //Check if lose player
        if (!gameEntity.isInactive || gameEntity.hasTransitioning) {
            return true;
        }

        return false;
    }
}
