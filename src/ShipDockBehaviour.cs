/*
 * Lets a player summon the player ship to this dock. On interaction it looks up the ship, searches
 * for a free spot near the dock's spawn point, places a blocker sized to the ship there, and
 * triggers the ship's despawn animation. When that animation state exits, the ship is moved to the
 * dock's spawn point, the blocker is removed and the spawn animation plays. The dock also listens
 * for the global ship-enter-blocked state and disables its interaction collider while that state
 * is present.
 */
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using System;
using UnityEngine;
using UnityEngine.AI;

public class ShipDockBehaviour : InteractableBehaviour, IAnyShipEnterBlockedListener, IAnyShipEnterBlockedRemovedListener
{
    public Transform shipSpawnLocation;
    public Collider interactableCollider;
    public GameObject playerBlockerPrefab;

    protected override void Link(GameEntity e)
    {
        base.Link(e);
        e.AddShipDock(this);
        e.AddAnyShipEnterBlockedListener(this);
        e.AddAnyShipEnterBlockedRemovedListener(this);
        e.AddMapIconDisplayLink(MapIconType.DockSummon, e);
    }
    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Dock;
    }
    public override float GetDowntimeDuration()
    {
        // No downtime when input is outside the world state; otherwise 0.3 s.
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
        {
            return 0;
        }
        return 0.3f;
    }

    public override void OnInteract(GameEntity e)
    {
        GameEntity shipEntity;
        GameObject blockerObj;
        Animator shipAnimator;
        Vector3 spawnLocation;
        if (AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.TryGet
        (RuntimeLookupTable.Constants.playerShip, out var shipObject))
        {
            shipEntity = shipObject.GetSpecificEntity<GameEntity>();
            shipAnimator = shipEntity.animator.value;
            // Forces the sail cloth renderer to update while off screen; the exit callback turns
            // this off again.
            shipEntity.shipSailInfo.cloth.GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
            // If no free spot exists, the ship is not moved and the interaction is not flagged as
            // successful.
            if(!GetValidSpawnPosition(shipEntity, out spawnLocation))
            {
                Debug.LogError("Could not find a valid position at the ship dock for spawning the ship!");
                return;
            }

            // The blocker's capsule takes the ship controller's radius, so it covers the same
            // footprint.
            blockerObj = ProjectStar.GameObjectManager.Instance.Spawn(playerBlockerPrefab.name,
                spawnLocation, Quaternion.identity);
            if (blockerObj.TryGetComponent<CapsuleCollider>(out var blockerCapsule))
            {
                blockerCapsule.radius = shipEntity.characterController.value.radius;
            }

            shipAnimator.SetTrigger(AnimatorHash.Despawn);
            // Registered with AddOnce on the despawn state's exit callback, so it runs after the
            // despawn animation rather than immediately.
            shipAnimator.GetBehaviour<PlayerShipDespawnAnimatorStateBehaviour>().onStateExitCallback.AddOnce(() =>
            {
                // The character controller is disabled around the teleport and the nav agent is
                // warped, so both agree with the new transform.
                shipEntity.characterController.value.enabled = false;
                // Keeps the ship's current height and takes only x, z and rotation from the dock's
                // spawn point.
                shipEntity.transform.value.SetPositionAndRotation(new Vector3(shipSpawnLocation.position.x, shipEntity.transform.value.position.y, shipSpawnLocation.position.z), shipSpawnLocation.rotation);
                shipEntity.navMeshAgent.value.Warp(shipEntity.transform.value.position);
                shipEntity.shipSailInfo.cloth.GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = false;
                shipEntity.characterController.value.enabled = true;
                

                GameObjectManager.Instance.ProcessDestructionCollection(blockerObj);
                shipAnimator.SetTrigger(AnimatorHash.Spawn);

                if (shipEntity.hasInHealRegion)
                {
                    shipEntity.RemoveInHealRegion();
                }
                if (!shipEntity.isKilled)
                {
                    GameplayHelper.ShowAllPlayerShipUI();
                }
                Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipSummon, spawnLocation);
            }, false);
        }
        // Also reached when no ship is registered in the lookup table.
        FlagSuccessfulInteraction();
    }

    /// <summary>
    /// Looks for a spot where a capsule of the ship's radius, running from one unit below to one
    /// unit above, overlaps no wall or player collider. It first tests the spawn point and then
    /// steps forward 0.2 at a time, for 8 tries. Next it tries 8 steps of 0.2 along the direction
    /// from the dock to the last forward position. On failure it returns false with the spawn point
    /// itself.
    /// </summary>
    private bool GetValidSpawnPosition(GameEntity ship, out Vector3 spawnPos)
    {
        float radius = ship.characterController.value.radius;
        spawnPos = shipSpawnLocation.position;

        for (int i = 0; i < 8; ++i)
        {
            int n = Physics.OverlapCapsuleNonAlloc(spawnPos + Vector3.down, spawnPos + Vector3.up, radius,
                PhysicsUtility.TemporaryResults, Constants.LayerMask.WallColliders | Constants.LayerMask.Player);
            if (n == 0)
            {
                return true;
            }
            spawnPos += shipSpawnLocation.forward * 0.2f;
        }

        // After 8 failed forward tries, spawnPos sits 1.6 units ahead of the spawn point. The
        // second search heads from the dock toward that position.
        var overlapDir = (spawnPos - transform.position);
        spawnPos = shipSpawnLocation.position;
        overlapDir.Normalize();
        for (int i = 0; i < 8; ++i)
        {
            spawnPos += overlapDir * 0.2f;
            int n = Physics.OverlapCapsuleNonAlloc(spawnPos + Vector3.down, spawnPos + Vector3.up, radius,
                PhysicsUtility.TemporaryResults, Constants.LayerMask.WallColliders | Constants.LayerMask.Player);
            if (n == 0)
            {
                return true;
            }
        }

        spawnPos = shipSpawnLocation.position;
        return false;
    }

    public void OnAnyShipEnterBlocked(GameEntity entity)
    {
        // The interaction collider is off while any ship entry is blocked.
        interactableCollider.enabled = false;
    }

    public void OnAnyShipEnterBlockedRemoved(GameEntity entity)
    {
        // Re-enables the collider only if it still exists.
        if (interactableCollider != null)
        {
            interactableCollider.enabled = true;
        }
    }
}
