/*
 * Moves a non-monster entity across a wall or water edge when it gains the inWall component.
 * Execute either drops the request or tests the approach angle against the summed facing of the
 * wall transforms. On a good angle, PhysicsMethod casts a point MINIMUM_DISTANCE ahead and fans
 * out in 10° steps until CheckValid finds a spot whose ground type differs from the current one
 * and whose path is passable. It then turns off collisions with the colliders on the way and
 * starts a position tween, whose arrival callback (run by ClearPositionTween) restores them. The
 * raycast and collider buffers are shared between casts, so each result must be read before the
 * next cast.
 */
using System.Collections.Generic;
using Entitas;
using ProjectStar;
using UnityEngine;
using Input = Rewired.ReInput;

public class CheckInWall : ReactiveSystem<GameEntity>
{
    /// <summary>
    /// Radius for every sweep, capsule and box check; CheckValid also uses it as the fixed world
    /// height for the passability sweep.
    /// </summary>
    private const float PLAYER_COLLIDER = 0.195f;
    /// <summary>
    /// Height of the capsule that CheckValid stands on the target point.
    /// </summary>
    private const float PLAYER_HEIGHT = 0.35099998f;

    private GameContext context;

    /// <summary>
    /// A field initializer runs at construction, so GameConfig.Instance must be loaded before this
    /// system is built, and later config changes are not picked up. With a configured distance of 2
    /// the jump is 3 units long.
    /// </summary>
    private float MINIMUM_DISTANCE = GameConfig.Instance.player.waterCharge.distance * 1.5f;

    /// <summary>
    /// Shared hit buffer for CheckPassable's sweep and GetAllCollided; a cast writes at most 20
    /// hits and drops the rest, and PhysicsMethod reads the GetAllCollided results right after that
    /// call.
    /// </summary>
    private RaycastHit[] colliders = new RaycastHit[20];
    /// <summary>
    /// Shared overlap buffer for CheckValid's capsule and CheckPassable's box, holding at most 10
    /// hits.
    /// </summary>
    private Collider[] colliderHits = new Collider[10];

    public CheckInWall(Contexts contexts) : base(contexts.game)
    {
        context = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity entity in entities)
        {
            // A blocked float or a sleeping player drops the request at once, clearing InWater so
            // no water state is left behind.
            if (context.isFloatBlocked || entity.isPlayerSleeping == true)
            {
                entity.animationFlags.value &= ~AnimationFlags.InWater;
                entity.RemoveinWall();
                continue;
            }
            if (CheckEntryAngle(entity))
            {
                PhysicsMethod(entity);
            }
            else
            {
                RemoveWallCheck(entity);
            }
        }
    }
    /// <summary>
    /// Accepts the approach when the entity's direction lies within 60° of the summed wall forward
    /// vector, either along it or against it. Example: 45° passes, 90° fails, and 130° passes
    /// because it is at least 120°. The angle uses the unflattened direction.
    /// </summary>
    private bool CheckEntryAngle(GameEntity e)
    {

        Vector3 currentPosition = e.transform.value.position;
        Transform[] inWall = e.inWall.transform;
        Vector3 direction = (e.direction.value);
        direction.y = 0;
        Vector3 normalSum = Vector3.zero;
        foreach (Transform normal in inWall)
        {
            // Summing the forwards lets several wall transforms act as one combined normal.
            normalSum += normal.forward;
        }

        float angle = Vector3.Angle(e.direction.value, normalSum);
        float s = 60;
        if (angle <= s || angle >= 180 - s)
        {
            return true;
        }
        return false;
    }
    private void PhysicsMethod(GameEntity e)
    {
        // An entity that is already transitioning is not moved again; its inWall request is
        // dropped.
        if (e.hasTransitioning == true)
        {
            RemoveWallCheck(e);
            return;
        }

        Vector3 currentPosition = e.transform.value.position;

        Vector3 direction = e.direction.value;
        direction.y = 0;
        float directionMag = direction.magnitude;
        // Dividing by the flat length gives a unit vector on the ground plane, and both facing and
        // direction are overwritten with it.
        Vector3 normalizedDirection = direction / directionMag;

        e.facing.value = e.direction.value = normalizedDirection;
        int layerMask = Constants.LayerMask.PlayerWallCheckCollidables;
        // Example: facing (0,0,1) gives 90°, which GetSweepPosition turns back into
        // (0,0,MINIMUM_DISTANCE).
        float originalCastDegree = FindDegree(e.facing.value.x, e.facing.value.z);
        bool foundLocation = GetValidLocation(originalCastDegree, currentPosition, layerMask, out Vector3 newPosition, out bool targetPositionIsLand);
        // Fan search tries -10°, +10°, -20°, +20°, -30° and +30° around the first angle, so there
        // are at most seven casts, and the first valid one wins; newPosition and the land flag
        // come from the last try.
        if (!foundLocation)
        {
            float unit = 10;
            for (int i = 1; i < 4; i++)
            {
                float castDegree = originalCastDegree - unit * i;
                foundLocation = GetValidLocation(castDegree, currentPosition, layerMask, out newPosition, out targetPositionIsLand);
                if (foundLocation)
                {
                    break;
                }
                castDegree = originalCastDegree + unit * i;
                foundLocation = GetValidLocation(castDegree, currentPosition, layerMask, out newPosition, out targetPositionIsLand);
                if (foundLocation)
                {
                    break;
                }
            }

        }
        if (foundLocation)
        {
            // True when the target is land while the animator reports in water, or when the target
            // is not land while the animator reports not in water; that case fires WaterTransition
            // and adds Transitioning with the target.
            bool enteringWaterFromSomewhereElse = targetPositionIsLand == e.animator.value.GetBool(AnimatorHash.IsInWater);

            if (enteringWaterFromSomewhereElse == true)
            {
                e.animator.value.SetTrigger(AnimatorHash.WaterTransition);
                e.AddTransitioning(newPosition, TransitionType.TOLANDWATER);
            }

            // Sweeps the whole path to collect each collider it crosses; the list is de-duplicated
            // and each collider stops colliding with the character controller, so the tween can
            // pass through.
            int collisions = GetAllCollided(newPosition, currentPosition);

            for (int i = 0; i < collisions; i++)
            {
                if (!e.wallColliders.value.Contains(colliders[i].collider))
                {
                    e.wallColliders.value.Add(colliders[i].collider);
                }
                Physics.IgnoreCollision(e.characterController.value, colliders[i].collider);

            }

            // Only the non-transition case gets an arrival callback; with the default null, the
            // tween ends without restoring collisions or removing inWall here.
            System.Action arrivalCallback = default;
            if (!enteringWaterFromSomewhereElse)
            {
                // Rolling is locked until arrival; the callback clears CannotRoll and InWater
                // together.
                e.animationFlags.value |= AnimationFlags.CannotRoll;
                // Runs when ClearPositionTween finds the tween finished and the entity still has a
                // transform and is not destroyed.
                arrivalCallback = () =>
                {
                    foreach (var collider in e.wallColliders.value)
                    {
                        Physics.IgnoreCollision(e.characterController.value, collider, false);
                    }
                    e.wallColliders.value.Clear();
                    e.RemoveinWall();
                    if (e.hasTransitioning == true)
                    {
                        e.RemoveTransitioning();
                    }
                    e.animationFlags.value &= ~AnimationFlags.CannotRoll & ~AnimationFlags.InWater;
                };

            }
            // Replacing means any tween already on the entity is overwritten by this one.
            e.ReplacePositionTween(currentPosition, newPosition, GameConfig.Instance.player.waterCharge.duration, GameConfig.Instance.player.waterCharge.ease, 0, 0, false, arrivalCallback);


        }
        else
        {
            // No spot was found in any of the seven directions, so the request is dropped and
            // InWater cleared.
            RemoveWallCheck(e);
        }
    }
    private void RemoveWallCheck(GameEntity e)
    {
        e.RemoveinWall();
        e.animationFlags.value &= ~AnimationFlags.InWater;
    }
    /// <summary>
    /// Rejects the move when anything tagged Blocked or on layer 0 lies on the path or at the
    /// target. The sweep runs MINIMUM_DISTANCE toward the target with triggers included. A box with
    /// half extents 0.195 × 3 × 0.195 (0.39 by 6 by 0.39 in full) then checks the target itself.
    /// Any other hit on wallMovementBlocks is allowed.
    /// </summary>
    private bool CheckPassable(Vector3 validPosition, Vector3 playerPosition)
    {
        var sweepDirection = (validPosition - playerPosition);
        float mag = sweepDirection.magnitude;
        Vector3 normalizedSweep = sweepDirection / mag;

        var count = Physics.SphereCastNonAlloc(playerPosition, PLAYER_COLLIDER, normalizedSweep, colliders, MINIMUM_DISTANCE, Constants.LayerMask.wallMovementBlocks, QueryTriggerInteraction.Collide);

        for (int i = 0; i < count; i++)
        {
            GameObject gameObject = colliders[i].collider.gameObject;
            if (gameObject.CompareTag("Blocked") || gameObject.layer == 0)
            {
                return false;
            }
        }

        // Overwrites colliderHits; CheckValid is done with its capsule results by this point.
        count = Physics.OverlapBoxNonAlloc(validPosition, new Vector3(PLAYER_COLLIDER, 3, PLAYER_COLLIDER), colliderHits, Quaternion.identity, Constants.LayerMask.wallMovementBlocks, QueryTriggerInteraction.Collide);

        for (int i = 0; i < count; i++)
        {
            GameObject gameObject = colliderHits[i].gameObject;
            if (gameObject.CompareTag("Blocked") || gameObject.layer == 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns the number of hits written into the shared colliders buffer by a sphere sweep along
    /// the whole path, ignoring triggers. The target is always MINIMUM_DISTANCE away on the flat
    /// plane, so mag equals that distance.
    /// </summary>
    private int GetAllCollided(Vector3 validPosition, Vector3 playerPosition)
    {
        var sweepDirection = validPosition - playerPosition;
        float mag = sweepDirection.magnitude;
        Vector3 normalizedSweep = sweepDirection / mag;
        int layer = 4096;
        int collisions = Physics.SphereCastNonAlloc(playerPosition, PLAYER_COLLIDER, normalizedSweep, colliders, mag, layer, QueryTriggerInteraction.Ignore);
        return collisions;
    }
    /// <summary>
    /// location is filled with the cast point whether or not it is valid, and the caller keeps the
    /// last one tried.
    /// </summary>
    private bool GetValidLocation(float angle, Vector3 playerPosition, LayerMask mask, out Vector3 location, out bool targetPositionIsLand)
    {
        Vector3 castLocation = GetSweepPosition(angle) + playerPosition;

        location = castLocation;

        if (CheckValid(playerPosition, castLocation, mask, out targetPositionIsLand))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A target is valid only when a standing capsule there hits nothing but non-trap projectiles,
    /// the target and current points differ in ground type, and CheckPassable clears the way.
    /// targetPositionIsLand is false whenever the capsule is blocked.
    /// </summary>
    private bool CheckValid(Vector3 playerPosition, Vector3 targetPosition, LayerMask layerMask, out bool targetPositionIsLand)
    {
        Vector3 startingCast = new Vector3(targetPosition.x, targetPosition.y + PLAYER_HEIGHT, targetPosition.z);
        Collider[] validationHit = new Collider[10];
        // The capsule runs from the target point up to PLAYER_HEIGHT above it, with triggers
        // included.
        int collisions = Physics.OverlapCapsuleNonAlloc(startingCast, targetPosition, PLAYER_COLLIDER, colliderHits, layerMask, QueryTriggerInteraction.Collide);

        // Non-trap projectiles are moved past the count, so they do not block the move.
        FilterNonTrapProjectiles(colliderHits, ref collisions);

        if (collisions == 0)
        {
            LayerMask groundLayer = Constants.LayerMask.GroundCheck;
            var targetIsLand = Physics.OverlapSphere(targetPosition, .04875f, layerMask: groundLayer, queryTriggerInteraction: QueryTriggerInteraction.Ignore);
            var playerIsLand = Physics.OverlapSphere(playerPosition, .04875f, layerMask: groundLayer, queryTriggerInteraction: QueryTriggerInteraction.Ignore);
            targetPositionIsLand = targetIsLand.Length > 0;
            // Compares land versus no land, so the two points must differ in ground type.
            if (targetPositionIsLand == (playerIsLand.Length > 0))
            {
                return false;
            }
            // Both points are set to the world height 0.195, so the passability sweep runs level.
            targetPosition = new Vector3(targetPosition.x, PLAYER_COLLIDER, targetPosition.z);
            playerPosition = new Vector3(playerPosition.x, PLAYER_COLLIDER, playerPosition.z);


            if (CheckPassable(targetPosition, playerPosition))
            {
                return true;
            }

            return false;
        }
        targetPositionIsLand = false;
        return false;
    }
    private Vector3 GetSweepPosition(float angle)
    {
        // The cast through Vector2 drops z: cos and sin land in x and y and are then moved to x
        // and z. Example: 0° gives (1,0,0) and 90° gives (0,0,1), each times MINIMUM_DISTANCE.
        Vector2 direction = (Vector3)new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
        Vector3 castDirection = new Vector3(direction.x, 0, direction.y);
        return MINIMUM_DISTANCE * castDirection;
    }
    /// <summary>
    /// Returns the heading in degrees within [0, 360). Example: (-1,0) gives 180, and (0,-1) gives
    /// -90, shifted to 270.
    /// </summary>
    private float FindDegree(float x, float y)
    {
        float value = (float)((Mathf.Atan2(y, x) / Mathf.PI) * 180f);
        if (value < 0) value += 360f;

        return value;
    }
    /// <summary>
    /// Swap-remove: a non-trap projectile swaps with the last live slot, size shrinks by one, and i
    /// steps back so the swapped-in collider is checked too. Example: [P1, W, P2] with size 3 ends
    /// as [W, P2, P1] with size 1. Order is not kept.
    /// </summary>
    private void FilterNonTrapProjectiles(Collider[] colliders, ref int size)
    {
        for (int i = 0; i < size; i++)
        {
            Collider collider = colliders[i];
            if (collider.gameObject.layer == Constants.LayerMask.ProjectileLayer && !collider.CompareTag("Trap"))
            {
                (colliders[i], colliders[size - 1], size) = (colliders[size - 1], colliders[i], size - 1);
                i--;
            }
        }
    }

    /// <summary>
    /// Monsters never reach Execute.
    /// </summary>
    protected override bool Filter(GameEntity entity) => !entity.isMonster;

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => context.CreateCollector(GameMatcher.inWall.Added());
}
