/*
 * Handles ship exit events, where Source is the ship and Target is the player, the reverse of
 * enter events. Execute picks an exit point with GetValidExitLocation, detaches the player through
 * SetShipExitParameters, stops the ship and tweens the player to the point. OnAnimComplete then
 * reactivates the player and clears Transitioning, which until then causes further exit events for
 * that player to be discarded. The public static overloads can be called without a system
 * instance. The overload that takes exitPos adds the land check, facing and camera effect before
 * doing the shared detach.
 */
using DG.Tweening;
using Entitas;
using ProjectStar;
using ProjectStar.Haptics;
using UnityEngine;

public class ShipExitEventHandler : IExecuteSystem
{
    GameContext context;
    IGroup<GameEntity> entities;
    GameConfig config;

    public ShipExitEventHandler(Contexts contexts)
    {
        context = contexts.game;
        // The group matches only ShipExitEvent, so Execute depends on every exit event also
        // carrying Source and Target.
        entities = context.GetGroup(GameMatcher.AllOf(
            GameMatcher.ShipExitEvent));
        config = AddressableSingletonScriptableObject<GameConfig>.Instance;
    }

    public static void SetShipExitParameters(GameEntity player, GameEntity ship)
    {
        player.animator.value.SetTrigger(AnimatorHash.ExitingShip);
        player.isInShip = false;
        ship.interactable.enabledState = true;
        player.RemovePositionAttach();
        player.RemoveShipReference();
        ship.playerReference.players.Remove(player);
        Contexts.sharedInstance.game.CreateEntity().AddShipPassengerUpdatedEvent(ship);
        // If passengers remain, the first one in the list becomes the ship's owner id.
        if (ship.playerReference.players.Count > 0)
        {
            ship.playerIdReference.value = ship.playerReference.players[0].playerId.value;
        }
        else
        {
            //ship is now empty
            if (ship.hasPlayerIdReference)
            {
                ship.RemovePlayerIdReference();
            }
            // An emptied ship goes inactive, stops pulling loot and switches the music.
            ship.isInactive = true;
            ship.lootMagnet.value.enabled = false;
            Contexts.sharedInstance.audio.SwapCurrentAudio(AudioType.Music);
        }

        if (GameplayHelper.IsPlayerShipEmpty())
        {
            Contexts.sharedInstance.gUI.playerPromptHUD.value.HidePlayerPrompt();
        }
        else
        {
            Contexts.sharedInstance.gUI.playerPromptHUD.value.ShowPlayerPrompt(PlayerPromptHUD.PlayerPromptType.ShipDisembark);
        }
        InvisibleWall invWall = Contexts.sharedInstance.game.invisibleWall.value.
           GetComponent<InvisibleWall>();

        // The wall collider is turned off only once the ship is empty; with passengers left it
        // stays on.
        if (invWall != null && ship.isInactive)
        {
            invWall.EnableWallColliderForShip(false);
        }
    }

    public static void SetShipExitParameters(
        GameEntity player, 
        GameEntity ship, 
        Vector3 exitPos, 
        out bool exitOnLand)
    {
        // The player radius is multiplied by the transform's x scale so the land check matches the
        // character's world size.
        exitOnLand = CheckIfPosTouchesLand(exitPos, player.characterController.value.radius * player.transform.value.lossyScale.x);
        player.animator.value.SetBool(AnimatorHash.IsInWater, !exitOnLand);
        SetPlayerFacingDirection(player, exitPos);
        SetShipExitParameters(player, ship);

        CameraHelper.PlayShipExitCameraEffect(exitPos);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            GameEntity ship = e.source.value;
            GameEntity player = e.target.value;

            if (player.hasTransitioning)     //player already in process of exiting ship
            {
                e.isDestroyed = true;
                continue;
            }

            Vector3 exitPos = GetValidExitLocation(ship, player);
            // The tween callback below captures exitOnLand and sets isinWater from it when the
            // player arrives.
            SetShipExitParameters(player, ship, exitPos, out bool exitOnLand);

            player.AddTransitioning(exitPos, TransitionType.TOLANDWATER);
            player.ReplaceShipExitSensorRange(2f);

            ship.animator.value.SetTrigger(AnimatorHash.EnteringShip);
            int PlayerIdValue = player.playerId.value;
            // The vibration ID is built from the player id and the preset name, so each player's
            // sail vibration has its own ID.
            int vibrationID =string.Format("Player{0}_{1}", PlayerIdValue, VibrationPresetReferences.ShipSail).GetHashCode();
            Contexts.sharedInstance.input.StopVibration(PlayerIdValue, VibrationPresetReferences.ShipSail,Motor.BothMotor, vibrationID);
            
            ship.direction.value = Vector3.zero;
            ship.isMoving = false; //stops the ship

            Tweener exitTween = player.transform.value
                .DOMove(exitPos, AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipExitTweenDuration)
                .SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipExitTweenEase)
                .OnComplete(() => 
                {
                    OnAnimComplete(player, ship);
                    player.isinWater = !exitOnLand;
                });

            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipDisembark);
            Contexts.sharedInstance.input.SetVibration(player.playerId.value, VibrationPresetReferences.Medium);
            
            // The event is destroyed in the same frame whether it was processed or skipped.
            e.isDestroyed = true;
        }
    }

    /// <summary>
    /// Returns an exit point at height 0 in two passes. The first pass sweeps angles until it finds
    /// a point that is clear, on ground and beyond the minimum distance. If that fails, the second
    /// pass scores angle groups to the right, left and rear by how close each candidate lands to
    /// the group's ideal point.
    /// </summary>
    private Vector3 GetValidExitLocation(GameEntity ship, GameEntity player)
    {
        Vector3 exitPos;
        RaycastHit hit;

        Vector3 shipPos = ship.transform.value.position;

        // If neither pass accepts a candidate, the ship's own position is returned with y set to
        // 0.
        exitPos = shipPos;
        Vector3 normalizedExitDir = ship.transform.value.forward;
        float playerRadius = player.characterController.value.radius * player.transform.value.lossyScale.x;

        // Sphere-casts from the ship with 1.1 times the player radius against walls. A hit
        // shortens the exit to the hit distance; otherwise the point lies at the full optimal
        // distance.
        Vector3 GetFirstPassExitPos(Vector3 direction)
        {
            if (Physics.SphereCast(
                shipPos,
                playerRadius * 1.1f,
                direction,
                out hit,
                config.player.shipExitOptimalDistance,
                Constants.LayerMask.wallMovementBlocks,
                QueryTriggerInteraction.Ignore))
            {
                return shipPos + direction * hit.distance;
            }

            return shipPos + direction * config.player.shipExitOptimalDistance;
        }

        //If ship is moving, first few degrees / more points to consider
        //else if ship is static, first few degrees / more points to consider
        //else everything

        int[] moveShipPass = new int[] {
            0, 
            10, -10, 
            20, -20, 
            30, -30,
            40, -40,
            50, -50,
            60, -60,
            70, -70,
            80, -80,
            90,
            166
        };
        int[] NoMoveShipPass = new int[] {
            0,
            10, -10,
            20, -20,
            30, -30,
            40, -40,
            50, -50,
            60, -60,
            70, -70,
            80, -80,
            90, -90,
            100, -100,
            110, -110,
            120, -120,
            130, -130,
            140, -140,
            150, -150,
            160, -160,
            170, -170,
            180
        };

        // These fallback groups are measured from the ship's forward axis. Positive angles turn
        // right about the up axis; for example, 30 turns (0,0,1) to about (0.5,0,0.87).
        int[][] degreePass = new int[][] {
            new int[] {30, 40, 50, 60, 70},
            new int[] {-30, -40, -50,-60, -70},
            new int[] { 180, 170, 190, 160, 200}
        };


        float minDis = Mathf.Infinity;
        Vector3 tempExitPos;
        bool canExit = false;
        int[] degreeValues = NoMoveShipPass;

        Vector3 shipForward = ship.transform.value.forward;

        if (ship.isMoving) //cant use get player intent - getplayerintent will return the player intent is there is a player intent
        {
            // A travel direction more than 90 degrees from the ship's right means the ship is
            // heading left, so the left group is tried before the right group.
            if(Vector3.Angle(ship.direction.value, (ship.transform.value.right)) > 90)
            {
                var temp = degreePass[0];
                degreePass[0] = degreePass[1];
                degreePass[1] = temp;
            }

            degreeValues = moveShipPass;
            shipForward = ship.direction.value;
        }

        for(int i = 0; i < degreeValues.Length; i++)
        {
            Vector3 normalizedExitDirection = Quaternion.AngleAxis(degreeValues[i], Vector3.up) * shipForward;
            tempExitPos = GetFirstPassExitPos(normalizedExitDirection);

            // The first pass stops at the first angle whose point is free of unwalkables, has
            // ground beneath it and lies beyond the minimum exit distance.
            if (CheckIfPosIsValid(tempExitPos, playerRadius) && CheckIfPosTouchesLand(tempExitPos, playerRadius) && Vector3.Distance(tempExitPos, shipPos) > config.player.shipExitMinDistance)
            {
                canExit = true;
                exitPos = tempExitPos;
                break;
            }
        }

        for (int i = 0; i < degreePass.Length; i++)
        {
            // Any candidate accepted within a group sets canExit, so the later groups are never
            // tried.
            if (canExit)
            {
                break;
            }

            // The group's first angle at full optimal distance gives the reference point that
            // every candidate in the group is scored against.
            Vector3 optimalPosition = shipPos + 
                (Quaternion.AngleAxis(degreePass[i][0], Vector3.up) * normalizedExitDir
                * config.player.shipExitOptimalDistance);

            for (int x = 0; x < degreePass[i].Length; x++)
            {
                Vector3 normalizedExitDirection = Quaternion.AngleAxis(degreePass[i][x], Vector3.up) * normalizedExitDir;

                float dist = float.PositiveInfinity;

                tempExitPos = GetFirstPassExitPos(normalizedExitDirection);
                if (CheckIfPosIsValid(tempExitPos, playerRadius))
                {
                    dist = Vector3.Distance(tempExitPos, optimalPosition);
                }
                else if (Physics.SphereCast(
                    shipPos,
                    playerRadius * 1.1f,
                    normalizedExitDirection,
                    out hit,
                    config.player.shipExitOptimalDistance,
                    Constants.LayerMask.IslandBounds,
                    QueryTriggerInteraction.Ignore))
                {
                    tempExitPos = shipPos + normalizedExitDirection * hit.distance;
                    dist = Vector3.Distance(tempExitPos, optimalPosition);
                }

                if (Vector3.Distance(tempExitPos, shipPos) > config.player.shipExitMinDistance)
                {
                    if (dist < minDis)
                    {
                        canExit = true;
                        minDis = dist;
                        exitPos = tempExitPos;
                    }

                    // A candidate exactly on the reference point scores 0 and ends the group
                    // early, for example when the first angle reaches full distance unblocked.
                    if (minDis < float.Epsilon)
                    {
                        canExit = true;
                        break;
                    }
                }
            }
        }

        exitPos.y = 0;

        return exitPos;
    }

    /// <summary>
    /// Tests a 2 unit tall capsule standing on the point. A single overlapping collider is enough
    /// to reject it, so a one-slot buffer suffices.
    /// </summary>
    private bool CheckIfPosIsValid(Vector3 exitPos, float radius)
    {
        Collider[] buffer = new Collider[1];

        Vector3 pt1 = exitPos;
        Vector3 pt2 = exitPos;
        pt2.y += 2;

        if (Physics.OverlapCapsuleNonAlloc(pt1, pt2, radius, buffer, Constants.LayerMask.Unwalkables) > 0)
        {
            return false;
        }
        return true;
    }

    private static bool CheckIfPosTouchesLand(Vector3 pos, float radius)
    {
        Collider[] buffer = new Collider[1];

        Vector3 pt1 = pos;
        // The capsule spans from 2 units below to 2 units above the point, so ground somewhat
        // above or below the point still counts as land.
        pt1.y -= 2;

        Vector3 pt2 = pos;
        pt2.y += 2;

        if (Physics.OverlapCapsuleNonAlloc(pt1, pt2, radius, buffer, Constants.LayerMask.GroundCheck) > 0)
        {
            return true;
        }
        return false;
    }

    private static void SetPlayerFacingDirection(GameEntity player, Vector3 exitPos)
    {
        //Set player's component so they aren't facing the ship
        Vector3 dir = exitPos - player.transform.value.position;
        dir.y = 0;
        dir.Normalize();
        player.facing.value = dir;
        player.direction.value = dir;
        // When the direction is nearly straight along z (or zero), the left/right flag keeps its
        // previous value instead of flipping.
        bool right = Mathf.Approximately(player.direction.value.x, 0) ? player.facing.wasFacingRight : player.facing.value.x > 0;
        player.facing.wasFacingRight = right;
    }

    private void OnAnimComplete(GameEntity player, GameEntity ship)
    {
        // A killed player stays inactive, while Transitioning is cleared in every case.
        if (!player.isKilled)
        {
            player.isInactive = false;
        }
        player.RemoveTransitioning();
    }
}
