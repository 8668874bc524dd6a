/*
 * Places players and the spirit entity when they respawn, either at a list of points after a death
 * or around a portal. Each public respawn path finds the player entities with ids 0 and 1, moves
 * them, sets their facing and resets their gameplay state. It then calls RespawnHelper, which
 * places the spirit, snaps the camera, refills ammo, health and mana on game over or a forced
 * reload, and raises a respawn event entity. Portal spawn points lie at spawnRadius from the
 * portal origin, turned by the pivot angle and split by spawnAngle. Facing comes from the portal's
 * per-player setting, or else from where the point lies relative to the origin.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Entitas.Unity;
using ProjectStar;
using UnityEngine;

public static class RespawnPlayersOrientationHelper
{
    /// <summary>
    /// One-slot hit buffer shared by every GetValidSpawnLocation call; only the overlap count is
    /// read, never the collider stored in it.
    /// </summary>
    private static readonly Collider[] results = new Collider[1];

    /// <summary>
    /// This tells the players to respawn at the given positions. This function is used to respawn players caused by death
    /// </summary>
    /// <param name="spawnPositions">all three spawn positions, expects three positions in the order of [Player0, Player1, nextPt] </param>
    public static void RespawnPlayers(IEnumerable<Vector3> spawnPositions, SceneData nextSceneData)
    {
        // Materialised once so the points can be indexed: a solo P1 reads index 2, so a solo call
        // needs at least three entries, while a two-player call reads indices 0 and 1.
        var positions = spawnPositions.ToArray();

        var p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if (p1Entity != null)
        {
            // With no second player, P1 takes the third point, which CalculateAllSpawnPos fills
            // with the single-player point, instead of its two-player slot.
            var pos = p2Entity == null ? positions[2] : positions[0];

            // With a null portal this removes any position attach and then moves the transform
            // directly.
            SetPlayerSpawnPos(null, p1Entity, pos);

            // Resets the animator's defaults before SetPlayerState plays the Start state and picks
            // land or water for this point.
            p1Entity.animator.value.WriteDefaultValues();
            SetPlayerState(null, p1Entity, pos);

            // Game over refills ammo, health and mana here; RespawnHelper also applies these
            // resets under the same flag.
            if (Contexts.sharedInstance.framework.isGameOver)
            {
                ResetPlayerGunAmmo(p1Entity);
                ResetPlayerHealthMana(p1Entity);
            }

            // P1 is made to face +x (right) whatever its spawn point.
            p1Entity.facing.value = new Vector3(1, 0, 0);
            p1Entity.direction.value = new Vector3(1, 0, 0);
            p1Entity.facing.wasFacingRight = true;

            // SetPlayerState clears isJustSpawned for a water spawn, so this trigger only fires
            // for a land spawn.
            if (p1Entity.isJustSpawned)
                p1Entity.animator.value.SetTrigger(AnimatorHash.JustSpawned);

            if (p1Entity.transform.value.TryGetComponent<PlayerBehaviour>(out var playerBehaviour))
                playerBehaviour.ShowCatShadow();
        }

        // P2 repeats P1's steps but always uses positions[1] and faces -x (left).
        if (p2Entity != null)
        {
            SetPlayerSpawnPos(null, p2Entity, positions[1]);

            p2Entity.animator.value.WriteDefaultValues();
            SetPlayerState(null, p2Entity, positions[1]);

            if (Contexts.sharedInstance.framework.isGameOver)
            {
                ResetPlayerGunAmmo(p2Entity);
                ResetPlayerHealthMana(p2Entity);
            }

            p2Entity.facing.value = new Vector3(-1, 0, 0);
            p2Entity.direction.value = new Vector3(-1, 0, 0);
            p2Entity.facing.wasFacingRight = false;

            if (p2Entity.isJustSpawned)
                p2Entity.animator.value.SetTrigger(AnimatorHash.JustSpawned);

            if (p2Entity.transform.value.TryGetComponent<PlayerBehaviour>(out var playerBehaviour))
                playerBehaviour.ShowCatShadow();
        }

        // Passing the scene data lets RespawnHelper snap the camera; a null P2 makes the spirit
        // follow P1 alone.
        RespawnHelper(p1Entity, p2Entity, nextSceneData);
    }

    /// <summary>
    /// This tells the players to respawn at the given portal. This function is used to respawn players through:
    /// - Instance Portal (Normal and Dynamic). Only DynamicPortalID will need orientation of player to be handled.
    /// </summary>
    /// <param name="nextPortal"> The portal to respawn at. If this parameter is null, respawn the players at all zero</param>
    public static void RespawnPlayers(PortalID nextPortal)
    {
        Debug.Log(" RespawnPlayers ");

        var p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var p2Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
        // Player count only matters to CalculateSpawnPos: with one player and no single-player
        // override, P1 gets the pivot point and P2 the origin.
        int playerCount = ControllerManager.Instance.playerNum;

        // A null portal yields two zero vectors; every later step still runs, but orientation is
        // skipped because there is no portal.
        CalculateSpawnPos(nextPortal, playerCount, out var p1Pos, out var p2Pos);

        // position
        SetPlayerSpawnPos(nextPortal, p1Entity, p1Pos);
        // Both positions are set before any state reset, because SetPlayerSpawnPos reads the ship
        // reference that ResetPlayerStateHelper later removes inside SetPlayerState.
        SetPlayerSpawnPos(nextPortal, p2Entity, p2Pos);

        // orientation
        SetPlayerOrientation(nextPortal, p1Entity, p1Pos);
        // Each setter returns early on a null entity, so a missing P2 is skipped in all three
        // steps.
        SetPlayerOrientation(nextPortal, p2Entity, p2Pos);

        // state
        SetPlayerState(nextPortal, p1Entity, p1Pos);
        SetPlayerState(nextPortal, p2Entity, p2Pos);

        // A null portal has no scene data, so the camera reset in RespawnHelper is skipped.
        RespawnHelper(p1Entity, p2Entity, nextPortal != null ? nextPortal.GetSceneData() : null);
    }

    /// <summary>
    /// Runs after both players are placed, since the spirit is positioned from the players' new
    /// transforms.
    /// </summary>
    private static void RespawnHelper(GameEntity P1, GameEntity P2, SceneData sceneData)
    {
        // Only P1 is used when P2 is missing; otherwise the spirit sits midway between them.
        if (P2 == null)
        {
            SetSpiritPositionAndOrientation(P1);
        }
        else
        {
            SetSpiritPositionAndOrientation(P1, P2);
        }

        if (sceneData != null)
            RespawnResetCamera(sceneData);

        // Refills happen on game over, or when a scene change is pending with forceReload set; the
        // reset helpers skip null players and the ship reloads only if it exists.
        if (Contexts.sharedInstance.framework.isGameOver ||
            (Contexts.sharedInstance.framework.hasChangeSceneCommand &&
             Contexts.sharedInstance.framework.changeSceneCommand.info.forceReload))
        {
            ResetPlayerGunAmmo(P1);
            ResetPlayerGunAmmo(P2);

            ResetPlayerHealthMana(P1);
            ResetPlayerHealthMana(P2);

            if (Contexts.sharedInstance.game.playerShipEntity != null)
            {
                GunReloadHandler.ForceReload(Contexts.sharedInstance.game.playerShipEntity);
            }
        }

        // The event entity is created last, after positions, camera and refills have been applied.
        Contexts.sharedInstance.game.CreateEntity().isRespawnPlayersEvent = true;
    }

    private static void RespawnResetCamera(SceneData nextSceneData)
    {
        var cam = Contexts.sharedInstance.view.cameraRoot.value.virtualCam;
        var transposer = Contexts.sharedInstance.view.cameraRoot.value.transposer;
        var targetGroup = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
        var sceneZoneVisualsData = nextSceneData.sceneZoneVisualsData;

        // Refreshes the target group first so its transform reflects current member positions
        // before the offset is computed from it.
        targetGroup.DoUpdate();

        // Camera adjustments for the destination zone are evaluated at the group's position.
        var cameraSettings = SceneZoneHelper.PrepareSceneVisualDataWithCameraAdjustments(targetGroup.transform.position, sceneZoneVisualsData);
        // The camera sits at the group position plus the follow offset, e.g. group (10,0,5) and
        // offset (0,12,-8) give (10,12,-3).
        cam.transform.position = targetGroup.transform.position + new Vector3(cameraSettings.followOffSet.x, cameraSettings.followOffSet.y, cameraSettings.followOffSet.z);
        // The transposer gets the same offset, so following keeps this placement.
        transposer.m_FollowOffset = cameraSettings.followOffSet;
        // ForceCameraPosition snaps the virtual camera to this pose instead of letting it damp
        // from its previous spot.
        cam.ForceCameraPosition(cam.transform.position, cam.transform.rotation);
    }

    private static void ResetPlayerHealthMana(GameEntity playerEntity)
    {
        // Null players are ignored. Heal is called with the full maximum health as its amount, and
        // mana is set straight to its maximum.
        if (playerEntity != null)
        {
            int clampedHealthToSet = playerEntity.combatAgent.value.health.maxValue;
            playerEntity.combatAgent.value.Heal(clampedHealthToSet);
            playerEntity.mana.value.currValue = playerEntity.mana.value.maxValue;
        }
    }

    private static void ResetPlayerGunAmmo(GameEntity playerEntity)
    {
        // Null players are ignored, so callers can pass a missing P2.
        if (playerEntity != null)
        {
            GunReloadHandler.ForceReload(playerEntity);
        }
    }

    /// <summary>
    /// This sets the position and orientation of the spirit when its being used. It is based on theplayer's entity. 
    /// </summary>
    /// <param name="entity"> The player entity. </param>
    private static void SetSpiritPositionAndOrientation(GameEntity entity, GameEntity p2Entity = null)
    {
        GameEntity spiritEntity = Contexts.sharedInstance.game.spiritEntity;
        // Nothing happens when there is no spirit entity.
        if (spiritEntity != null)
        {
            // The agent is disabled while the transform is moved, since an enabled NavMeshAgent
            // keeps driving its transform's position.
            spiritEntity.navMeshAgent.value.enabled = false;                                                              // disable the agents to set the spirit position
            spiritEntity.facing.value = entity.facing.value;                                                              // set the facing positions
            // IsFacingBack becomes 1 only when the player's direction z exceeds 0.075; the
            // (±1,0,0) directions set by the death respawn give 0.
            spiritEntity.animator.value.SetFloat(AnimatorHash.IsFacingBack, entity.direction.value.z > 0.075f ? 1 : 0);   // set the dir (until I figure out a better criterion)
            spiritEntity.facing.wasFacingRight = entity.facing.wasFacingRight;

            // Alone, the spirit gets a position from GameplayHelper.GetValidSpiritPosition; with
            // two players it takes their raw midpoint, e.g. (0,0,0) and (2,0,4) give (1,0,2).
            if (p2Entity == null)
                spiritEntity.transform.value.position = GameplayHelper.GetValidSpiritPosition(entity.transform.value.position); // get a valid position for the spirit
            else
                spiritEntity.transform.value.position = (entity.transform.value.position + p2Entity.transform.value.position) / 2; // get a valid position for the spirit

            spiritEntity.navMeshAgent.value.enabled = true;                                                                     // reenable the spirit's agent
        }
    }

    private static void SetPlayerSpawnPos(PortalID nextPortal, GameEntity playerEntity, Vector3 spawnPos)
    {
        if (playerEntity == null)
            return;

        // For dynamic portals, a player tied to a ship and not yet attached is pinned to the
        // ship's transform at zero offset and made inactive instead of moved; otherwise it is
        // moved to spawnPos. Returning here keeps any existing attach.
        if (nextPortal != null && nextPortal is DynamicPortalID)
        {
            if (playerEntity.hasShipReference && !playerEntity.hasPositionAttach)
            {
                var shipEntity = playerEntity.shipReference.entity;
                playerEntity.AddPositionAttach(shipEntity.transform.value, Vector3.zero);
                playerEntity.moveSpeed.value = 0f; // while riding the ship, player's speed does not matter
                playerEntity.isInactive = true; // add this in so player behaviour will recognise that they are inactive
            }
            else
            {
                playerEntity.transform.value.position = spawnPos;
            }
            return;
        }

        // For other portals or no portal, an existing attach is removed before the move, freeing
        // the player from what it followed.
        if (playerEntity.hasPositionAttach)
        {
            playerEntity.RemovePositionAttach();
        }

        playerEntity.transform.value.position = spawnPos;
    }


    private static void SetPlayerOrientation(PortalID nextPortal, GameEntity playerEntity, Vector3 spawnPos)
    {
        // Runs only with a portal and a non-null player; a null portal leaves facing untouched.
        if (nextPortal && playerEntity != null)
        {
            int playerID = playerEntity.playerId.value;

            Vector3 dir = default;
            bool wasFacingRight = false, wasFacingBack = false;

            // if facing dir is specified, spawn at that facing
            if ((playerID == 0 && nextPortal.P1FacingDir != Facing.RANDOM) || (playerID == 1 && nextPortal.P2FacingDir != Facing.RANDOM))
            {
                SetPlayerSpawnOrientationSpecifiedFacing(playerID, nextPortal, out dir, out wasFacingRight, out wasFacingBack);
            }
            else
                CalculateSpawnOrientation(nextPortal, spawnPos, out dir, out wasFacingRight);

            // wasFacingBack stays false on the derived path, since CalculateSpawnOrientation does
            // not output it.
            playerEntity.facing.value = dir;
            playerEntity.direction.value = dir;
            playerEntity.facing.wasFacingRight = wasFacingRight;
            playerEntity.facing.wasFacingBack = wasFacingBack;

            // Jumping to the end of Start (normalized time 1) and updating with zero delta applies
            // the pose this frame; WriteDefaultValues then records it as the animator's defaults.
            playerEntity.animator.value.Play(AnimatorHash.Start, 0, 1);
            playerEntity.animator.value.Update(0);
            playerEntity.animator.value.WriteDefaultValues();
        }
    }

    /// <summary>
    /// Clears ride, water, kill and revive state, detaches the player from the player ship, heals a
    /// dead player and drops any attachable float; it does not move the player.
    /// </summary>
    public static void ResetPlayerStateHelper(GameEntity playerEntity, bool forceDisableShip = false)
    {
        // common cleanup
        PlayerSleepExitAnimatorStateBehaviour.CleanUpSleepExitAnimator(playerEntity);
        playerEntity.moveSpeed.value = 0f;
        playerEntity.isinWater = false;
        playerEntity.isInShip = false;
        playerEntity.isKilled = false;

        if (playerEntity.hasShipReference)
        {
            playerEntity.RemoveShipReference();
        }

        // the plan is to dock them with the ship as they are now in the ship
        var potentialShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        if (potentialShipEntity != null && potentialShipEntity.hasPlayerReference)
        {
            var shipEntity = potentialShipEntity;
            // The player leaves the ship's roster; the ship becomes interactable again and stops
            // attracting loot.
            shipEntity.playerReference.players.Remove(playerEntity);

            shipEntity.interactable.enabledState = true;
            shipEntity.lootMagnet.value.enabled = false;

            // When forced, or when no one is left on board, the ship loses its player id
            // reference, plays the exit camera effect at its position and is left inactive and
            // still.
            if (forceDisableShip || GameplayHelper.IsPlayerShipEmpty())
            {
                if (shipEntity.hasPlayerIdReference)
                {
                    shipEntity.RemovePlayerIdReference();
                }

                CameraHelper.PlayShipExitCameraEffect(shipEntity.transform.value.position);

                shipEntity.isInactive = true;
                shipEntity.direction.value = Vector3.zero;
                shipEntity.isMoving = false;
            }
        }

        if (playerEntity.hasReviveBeacon)
        {
            playerEntity.RemoveReviveBeacon();
        }
        if (playerEntity.hasReviveBeaconReference)
        {
            playerEntity.RemoveReviveBeaconReference();
        }

        if (playerEntity.combatAgent.value.health <= 0)
        {
            // revive player
            var agent = playerEntity.combatAgent.value;
            // Target health is autoReviveHealthAmount times max health, truncated and at least 1.
            // Current health is subtracted so the heal lands on that target, e.g. max 100,
            // fraction 0.3 and current -5 give a heal of 35.
            var healAmt = (int)(AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig.autoReviveHealthAmount * agent.health.maxValue);
            healAmt = Mathf.Max(1, healAmt); // choose the max val to ensure at least 1 hp
            healAmt -= agent.health.currValue;
            agent.Heal(healAmt);
        }

        // remove attachable float
        if (playerEntity.hasAttachableFloat)
        {
            // If the float's linked entity has an animator, it gets the isStopped trigger before
            // the float is unparented and its component removed.
            if (playerEntity.attachableFloat.attachableFloat.GetEntityLink().entity is GameEntity animatorEntity &&
                animatorEntity.hasAnimator)
            {
                // note: fix pirate reward chest not playing retract animation
                animatorEntity.animator.value.SetTrigger("isStopped");
            }

            playerEntity.attachableFloat.attachableFloat.transform.SetParent(null);
            playerEntity.RemoveAttachableFloat();
        }

        // The skin is refreshed last, and only when the entity has a transform carrying a
        // CharacterSkin.
        if (playerEntity.hasTransform && playerEntity.transform.value.TryGetComponent<CharacterSkin>(out var skinScript))
        {
            skinScript.UpdateSkin(playerEntity);
        }
    }

    /// <summary>
    /// Turns the player toward -z (front, not back) and applies the Start pose at once, using the
    /// same Play, Update(0) and WriteDefaultValues sequence as SetPlayerOrientation.
    /// </summary>
    public static void ForcePlayerFaceFowardImmediateAndResetAnimatorImmediate(GameEntity targetPlayer)
    {
        targetPlayer.facing.value = new(0, 0, -1);
        targetPlayer.direction.value = new(0, 0, -1);
        targetPlayer.facing.wasFacingBack = false;
        targetPlayer.animator.value.SetFloat(AnimatorHash.IsFacingBack, 0);

        targetPlayer.animator.value.Play(AnimatorHash.Start, 0, 1);
        targetPlayer.animator.value.Update(0);
        targetPlayer.animator.value.WriteDefaultValues();
    }

    private static void SetPlayerState(PortalID nextPortal, GameEntity playerEntity, Vector3 spawnPos)
    {
        if (playerEntity == null)
        {
            return;
        }

        // forceDisableShip is true, so a player ship that has a player reference is always parked
        // by this reset, even if players remain listed on it.
        ResetPlayerStateHelper(playerEntity, forceDisableShip: true);

        // Dynamic portals put the player in the ship and jump to the end of the ship-enter state;
        // the land check is skipped.
        if (nextPortal != null && nextPortal is DynamicPortalID)
        {
            playerEntity.isInShip = true;
            playerEntity.animator.value.SetBool(AnimatorHash.IsInWater, false);

            playerEntity.animator.value.Play(AnimatorHash.ShipEnterState, 0, 1);

            return;
        }
        else
        {
            // if the position is in land, isInWater == false
            if (CheckPlayerRespawnTouchesLand(playerEntity, spawnPos))
            {
                playerEntity.animator.value.SetBool(AnimatorHash.IsInWater, false);
                playerEntity.animator.value.Play(AnimatorHash.Start, 0, 1);

                if (playerEntity.isJustSpawned)
                    playerEntity.animator.value.SetTrigger(AnimatorHash.JustSpawned);
            }
            // else, isInWater == true
            else
            {
                // In water the spawn flag and its trigger are cleared so no spawn animation runs,
                // and the water flag is set on both the entity and the animator.
                playerEntity.isinWater = true;
                playerEntity.isJustSpawned = false;
                playerEntity.animator.value.ResetTrigger(AnimatorHash.JustSpawned);
                playerEntity.animator.value.Play(AnimatorHash.Start, 0, 1);
                playerEntity.animator.value.SetBool(AnimatorHash.IsInWater, true);
            }
        }
    }

    public static bool CheckPlayerRespawnTouchesLand(GameEntity playerEntity, Vector3 queryPos)
    {
        float overlapRadiusScalar = 0.25f;
        // Capsule radius scales the controller radius by the transform's x scale and then by 0.25,
        // e.g. radius 0.5 at scale 2 gives 1, so the capsule radius is 0.25.
        float r = playerEntity.characterController.value.radius * playerEntity.transform.value.lossyScale.x;
        var hits = new Collider[1];
        var p0 = queryPos;
        // The capsule spans from 2 units below to 2 above queryPos, so ground slightly above or
        // below the spawn point still counts.
        p0.y -= 2;
        var p1 = queryPos;
        p1.y += 2;
        bool landTouch = UnityEngine.Physics.OverlapCapsuleNonAlloc(p0, p1, r * overlapRadiusScalar, hits, Constants.LayerMask.GroundCheck) > 0;

        // Only the first stored hit is inspected; it must be active in the hierarchy for the point
        // to count as land.
        if (landTouch && hits.Length > 0 && hits[0].gameObject.activeInHierarchy)    // when checking the portal, it may find non active objects, so only active ones count
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// This calculates where players should spawn based on a given Portal
    /// </summary>
    public static void CalculateSpawnPos(PortalID targetPortal, int playerCount, out Vector3 P1Pos, out Vector3 P2Pos)
    {
        // this allows us to respawn all players in place without a dedicated portal
        if (targetPortal == null)
        {
            P1Pos = new Vector3(0, 0, 0);
            P2Pos = new Vector3(0, 0, 0);
            return;
        }

        int angle = targetPortal.spawnAngle;
        float radius = targetPortal.spawnRadius;
        float pivotAngle = targetPortal.spawnPivotAngle;
        Vector3 pivotOriginPos = targetPortal.origin;

        // The pivot angle is raised to at least 0.001 degrees, so zero and negative values all
        // behave as almost zero.
        pivotAngle = Mathf.Max(pivotAngle, 0.001f); // so that we can use (Quaternion.Euler(0,90,0) * right) as pivot

        // Pivot is the unit XZ vector from the origin toward the single-player point; a +90 Y
        // rotation turns right into -z.
        var pivot = Quaternion.Euler(0, pivotAngle, 0) * Vector3.right;

        // A solo player uses the pivot point unless the portal asks to keep the two-player slot;
        // the unused P2 is parked at the origin.
        if (playerCount == 1 && !targetPortal.adhereToSpawnPtSinglePlayerSpawn)
        {
            P1Pos = pivotOriginPos + pivot * radius;
            P2Pos = pivotOriginPos;
            return;
        }

        // The slots split spawnAngle evenly about the pivot: with pivot 0, angle 90 and radius 2,
        // P1 lands at origin + (1.414, 0, -1.414) and P2 at origin + (1.414, 0, 1.414).
        Vector3 P1Dir = Quaternion.Euler(0, angle * 0.5f, 0) * pivot;
        Vector3 P2Dir = Quaternion.Euler(0, -angle * 0.5f, 0) * pivot;

        P1Pos = pivotOriginPos + P1Dir * radius;
        P2Pos = pivotOriginPos + P2Dir * radius;
    }


    /// <summary>
    /// This calculates where players should spawn based on a given Portal
    /// </summary>
    /// <param name="targetPortal"></param>
    /// <param name="bufferList"></param>
    public static void CalculateAllSpawnPos(PortalID targetPortal, List<Vector3> bufferList)
    {
        // Cleared first, so the buffer always ends with exactly three entries in the order P1, P2,
        // single-player point, the order the death RespawnPlayers reads.
        bufferList.Clear();

        // this allows us to respawn all players in place without a dedicated portal
        if (targetPortal == null)
        {
            bufferList.Add(Vector3.zero);
            bufferList.Add(Vector3.zero);
            bufferList.Add(Vector3.zero);
            return;
        }

        int angle = targetPortal.spawnAngle;
        float radius = targetPortal.spawnRadius;
        float pivotAngle = targetPortal.spawnPivotAngle;
        Vector3 pivotOriginPos = targetPortal.origin;

        // Same pivot clamp and slot geometry as CalculateSpawnPos, but all three points are
        // produced regardless of player count.
        pivotAngle = Mathf.Max(pivotAngle, 0.001f);
        var pivot = Quaternion.Euler(0, pivotAngle, 0) * Vector3.right;

       
        Vector3 P1Dir = Quaternion.Euler(0, angle * 0.5f, 0) * pivot;
        Vector3 P2Dir = Quaternion.Euler(0, -angle * 0.5f, 0) * pivot;

        Vector3 P1Pos = pivotOriginPos + P1Dir * radius;
        Vector3 P2Pos = pivotOriginPos + P2Dir * radius;

        bufferList.Add(P1Pos);
        bufferList.Add(P2Pos);
        bufferList.Add(pivotOriginPos + pivot * radius);
    }

    public static Vector3 CalculateP1SpawnPos(PortalID targetPortal, bool getMultiplayerSpawn = true)
    {
        // this allows us to respawn all players in place without a dedicated portal
        if (targetPortal == null)
        {
            return Vector3.zero;
        }

        int angle = targetPortal.spawnAngle;
        float radius = targetPortal.spawnRadius;
        float pivotAngle = targetPortal.spawnPivotAngle;
        Vector3 pivotOriginPos = targetPortal.origin;

        pivotAngle = Mathf.Max(pivotAngle, 0.001f);
        var pivot = Quaternion.Euler(0, pivotAngle, 0) * Vector3.right;

        // Without the multiplayer spawn, this returns the same pivot point CalculateSpawnPos gives
        // a solo player.
        if (!getMultiplayerSpawn)
        {
            return pivotOriginPos + pivot * radius;
        }

        Vector3 P1Dir = Quaternion.Euler(0, angle * 0.5f, 0) * pivot;

        return (pivotOriginPos + P1Dir * radius);
    }

    public static Vector3 CalculateP2SpawnPos(PortalID targetPortal)
    {
        // this allows us to respawn all players in place without a dedicated portal
        if (targetPortal == null)
        {
            return Vector3.zero;
        }

        int angle = targetPortal.spawnAngle;
        float radius = targetPortal.spawnRadius;
        float pivotAngle = targetPortal.spawnPivotAngle;
        Vector3 pivotOriginPos = targetPortal.origin;

        pivotAngle = Mathf.Max(pivotAngle, 0.001f);
        var pivot = Quaternion.Euler(0, pivotAngle, 0) * Vector3.right;

        // P2 always takes the slot turned by minus half the spawn angle; there is no single-player
        // variant.
        Vector3 P2Dir = Quaternion.Euler(0, -angle * 0.5f, 0) * pivot;

        return (pivotOriginPos + P2Dir * radius);
    }

    /// <summary>
    /// This sets the player orientation based on the player's facing dir settings
    /// </summary>
    /// <param name="playerID"></param>
    /// <param name="targetPortal"></param>
    /// <param name="dir"></param>
    /// <param name="wasFacingRight"></param>
    /// <param name="wasFacingBack"></param>
    public static void SetPlayerSpawnOrientationSpecifiedFacing(int playerID, PortalID targetPortal, out Vector3 dir, out bool wasFacingRight, out bool wasFacingBack)
    {
        // map the enum to the stupid bool and vector values
        SetFacingDirHelper(playerID == 0 ? targetPortal.P1FacingDir : targetPortal.P2FacingDir, out dir, out wasFacingRight, out wasFacingBack);
    }

    private static void SetFacingDirHelper(Facing facing, out Vector3 dir, out bool wasFacingRight, out bool wasFacingBack)
    {
        // These defaults cover RANDOM and any unlisted value: a zero direction with both flags
        // false.
        dir = new(0, 0, 0);
        wasFacingRight = false;
        wasFacingBack = false;

        switch (facing)
        {
            // Back facings keep only a tiny positive z, front facings use z 0.24, and x carries
            // the left or right side.
            case Facing.BACKLEFT:
                dir = Vector3.left; // back left
                dir.z = Constants.EPSILON + 0.001f;
                wasFacingBack = true;
                break;
            case Facing.BACKRIGHT:
                dir = Vector3.right; // back right
                dir.z = Constants.EPSILON + 0.001f;
                wasFacingRight = true;
                wasFacingBack = true;
                break;
            case Facing.FRONTLEFT:
                dir = Vector3.left;   // front left
                dir.z = 0.24f;
                break;
            case Facing.FRONTRIGHT:
                dir = Vector3.right;   // front right
                dir.z = 0.24f;
                wasFacingRight = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This Calculates the initial orientation of a given spawnPos Vector3. This one only doesn't take in the pivot position,
    /// because we don't need to.
    /// </summary>
    /// <returns></returns>
    public static void CalculateSpawnOrientation(PortalID targetPortal, Vector3 spawnPos, out Vector3 dir, out bool wasFacingRight)
    {
        dir = new(0, 0, 0);
        wasFacingRight = false;

        // A null portal yields a zero direction with wasFacingRight false.
        if (targetPortal == null)
        {
            return;
        }

        Vector3 pivotPos = targetPortal.origin;

        // Angle is measured in the XZ plane from +x toward +z and shifted into [0, 360); a
        // spawnPos equal to the origin normalizes to zero and gives 0, i.e. back and right.
        Vector3 candidate = (spawnPos - pivotPos).normalized;
        float angle = Mathf.Rad2Deg * Mathf.Atan2(candidate.z, candidate.x);
        if (angle < 0f)
        {
            angle += 360f;
        }

        // Points with z at or above the origin (0 to 180 degrees) face back with a tiny z; the
        // rest face front with z 0.24.
        if (angle >= 0 && angle <= 180)    // the back direction
        {
            dir.z = Constants.EPSILON + 0.001f;
        }
        else    // the front direction
        {
            dir.z = 0.24f;
        }

        // Points on the -x side (over 90 up to 270 degrees) face left, others right: the P2 slot
        // above at 45 degrees gives (1, 0, tiny), right and back, and P1 at 315 gives (1, 0,
        // 0.24), right and front.
        if (angle > 90 && angle <= 270)
        {
            dir.x = -1;
        }
        else
        {
            dir.x = 1;
            wasFacingRight = true;
        }
    }

    public static Vector3 GetValidSpawnLocation(Vector3 position, float radius, float minimumDistance)
    {
        // Directions start at 0 and 180 degrees and fan toward ±90 in 10 degree steps, alternating
        // sides; the first reachable, clear point minimumDistance away wins.
        int[] checkList = { 0, 180, 10, 170, -10, -170, 20, 160, -20, -160, 30, 150,
                           -30, -150, 40, 140, -40, -140, 50, 130, -50, -130, 60,
                           120, -60, -120, 70, 110,  -70, -110, 80, 100,  -80, -100,  90, -90 };  // 36 checks
        for (int k = 0; k < checkList.Length; k++)
        {
            var a = checkList[k];
            // Cos and sin map straight to x and z, so 0 degrees steps toward +x and 90 toward +z.
            Vector2 check = new Vector2(Mathf.Cos(a * Mathf.Deg2Rad), Mathf.Sin(a * Mathf.Deg2Rad));
            Vector3 direction = new Vector3(check.x, 0, check.y);
            Vector3 translation = minimumDistance * direction;
            Vector3 destination = translation + position;

            // A point is accepted when a sphere 10% wider than radius sweeps the whole distance
            // without hitting wall or island-bound colliders, and no wall overlaps a sphere of
            // radius at the destination; triggers are ignored throughout.
            if (!Physics.SphereCast(position, radius * 1.1f, translation, out var sphereCastResult, minimumDistance, Constants.LayerMask.wallMovementBlocks, QueryTriggerInteraction.Ignore) &&
            !Physics.SphereCast(position, radius * 1.1f, translation, out sphereCastResult, minimumDistance, Constants.LayerMask.IslandBounds, QueryTriggerInteraction.Ignore) &&
            Physics.OverlapSphereNonAlloc(destination, radius, results, Constants.LayerMask.wallMovementBlocks, QueryTriggerInteraction.Ignore) <= 0)
            {
                // it's a valid location
                return destination;
            }
        }
        // When all 36 directions are blocked, the original position is returned unchanged.
        return position;
    }
}
