/*
 * Turns an attack event into one spawned projectile per entry in projectiles, whether run as a
 * pre-attack effect or played directly. SpawnProjectiles skips killed sources, picks the spawn
 * position from the source or its proxy, and hands it to Spawn. For each entry, Spawn takes a
 * pooled ProjectileInfo, initialises it from the entry's config, layers in this firer's attack
 * stat, the caller's modifiers, forwarded effects, mana gain and event flags, then works out a
 * horizontal heading from the spawner type, applies offsets and clamping, and adjusts the heading
 * for lobbing, homing or arcing movement before adding movement, facing and lifetime components.
 * The hit behaviour's OnSpawn runs last, once the entity is fully set up.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas.Unity;
using ProjectStar;

/// <summary>
/// Projectile Firer is an effect config that knows how to create projectiles.
/// </summary>
public class ProjectileFirer : SpawningEffectConfigBase, IPreAttackEffect, IPlayableEffect
{
    /// <summary>
    /// Read both in SpawnProjectiles, for the spawn position, and in Spawn, to use attack.proxy as
    /// the entity the heading and parenting come from.
    /// </summary>
    [Tooltip("Proxies here refer to stuff like Projectiles and AOEs. If checked, the spawn point will be set to the proxy that fired this, if there is one.")]
    public bool fireFromProxy = true;

    /// <summary>
    /// When false, the spawn position comes from CombatHelper.GetFiringPoint instead of the
    /// spawner's transform position.
    /// </summary>
    public bool notUsingFiringPoint;
    /// <summary>
    /// Copied onto each projectile's isProxyDontDestroyOnCutscene flag.
    /// </summary>
    public bool dontDestroyOnCutscene;
    
    [Tooltip("If this is checked, the firer will not take previous modifiers from the caller into account when dealing damage (Mainly applicable for passively firing projectiles)")]
    public bool independentModifiers;
    [Tooltip("If this is checked, the projectiles from the firer will not gain the player any mana. Mainly applicable for passively firing projectiles.")]
    public bool ignoreManaGainValues;
    /// <summary>
    /// Copied into the enter, tick and exit attack stats of every spawned projectile, before any
    /// per-entry multiplier.
    /// </summary>
    public AttackStat attackStat;

    [Header("Projectile Info")] public List<ProjectileFireInfo> projectiles;

    public SoundData castSoundData;
    public List<SoundData> layeredCastSounds = new List<SoundData>();

    private Collider[] tmp = new Collider[16];

    /// <summary>
    /// One spawned object per entry in projectiles.
    /// </summary>
    public override int spawnCount => projectiles.Count;

    /// <summary>
    /// Per-projectile settings; Spawn walks the list in order and creates one projectile for each
    /// entry.
    /// </summary>
    [System.Serializable]
    public class ProjectileFireInfo
    {
        public string projectileName = "Default_Projectile";
        /// <summary>
        /// Template passed to Init on a pooled ProjectileInfo; its projectilePrefab name is the key
        /// used to spawn the game object.
        /// </summary>
        public ProjectileInfo projectileInfo;

        [Tooltip("This adds a local offset after angle calculation, to allow for parallel projectiles")]
        public Vector3 localOffset;

        [Tooltip("This adds a global offset after angle calculation.")]
        public Vector3 globalOffset;

        /// <summary>
        /// Parents the spawned object to the fire spawner's transform and marks the entity as an
        /// attached projectile.
        /// </summary>
        public bool attachToSourceAsChild;

        public bool globalAngleClamp;
        /// <summary>
        /// Headings in degrees, measured like Vector3.SignedAngle from world forward around world
        /// up, that the heading snaps to when globalAngleClamp is set.
        /// </summary>
        public List<float> globalClampAngles;
        [Tooltip("Angle Offset in Degrees.")]
        public float angleOffset;
        [Tooltip("Optional additional offset angle for the projectile. The added angle offset will range from -randomOffsetAngle to +randomOffsetAngle.")]
        public float randomOffsetAngle;

        [Tooltip("Note that this will only play if the projectile dies upon hitting something; Will NOT play if timing out naturally.")]
        public GameObject vfxOnHitTarget;

        public bool useAdditionalMultiplier;
        /// <summary>
        /// Multiplied into all three attack stats after they are copied from the firer's
        /// attackStat.
        /// </summary>
        public AttackStat additionalMultiplier;

        /// <summary>
        /// Stored on the entity; its movementSoundData, if set, is played looped for the
        /// projectile.
        /// </summary>
        public SoundStates sounds;
    }

    /// <summary>
    /// Both this and Play end in SpawnProjectiles; neither uses the list Spawn returns.
    /// </summary>
    public void ProcessPreAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        SpawnProjectiles(context, attack);
    }

    private void SpawnProjectiles(CombatContext context, AttackEventInfo attack)
    {
        //if the source is dead, do not spawn any projectile
        //note that this is an override condition.
        var sourceEntity = attack.source;
        // Checked on the original source before any proxy substitution, so a killed owner stops
        // the spawn even when its proxy is alive.
        if (sourceEntity.isKilled)
        {
            return;
        }

        //some effects use the proxy (eg. status applicator follows the parent)
        //but in the case of spawning it shouldn't. So, if necessary, we can force it to not use it.
        if (this.fireFromProxy)
        {
            sourceEntity = attack.GetSourceOrProxy();
        }

        // Default spawn position is the chosen entity's transform; unless notUsingFiringPoint is
        // set it is replaced by that entity's firing point.
        Vector3 firingPosition = sourceEntity.transform.value.position;


        if (!this.notUsingFiringPoint)
        {
            firingPosition = CombatHelper.GetFiringPoint(sourceEntity);
        }

        Spawn(firingPosition, attack);
    }

    public override IEnumerable<GameObject> Spawn(Vector3 pos, AttackEventInfo attack)
    {
        // hasFireSpawner is true only when the proxy is used; fireSpawner otherwise stays the
        // attack's source, and both drive the heading choice below.
        bool hasFireSpawner = false;
        GameEntity fireSpawner = attack.source;
        if (this.fireFromProxy && attack.proxy != null)
        {
            hasFireSpawner = true;
            fireSpawner = attack.proxy;
        }

        var spawnedObjects = new List<GameObject>();

        var audio = Contexts.sharedInstance.audio;

        foreach (var p in projectiles)
        {
            //spawn the projectile
            var projectileGameObject = GameObjectManager.Instance.Spawn(p.projectileInfo.projectilePrefab.name, pos, Quaternion.identity, false, false, true);
            var projectileEntity = projectileGameObject.GetSpecificEntity<GameEntity>();

            // The prefab's local scale is stored before being multiplied by the source's model
            // size stat, e.g. a multiplier of 1.2 on scale 1 gives 1.2.
            if (attack.source.hasAdvancedStatModifiers)
            {
                projectileEntity.AddOriginalLocalScale(projectileGameObject.transform.localScale);
                projectileGameObject.transform.localScale *= attack.source.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.MODEL_SIZE_PERCENTAGE_ADJUSTMENT);
            }

            // Each projectile gets its own pooled ProjectileInfo, and the stat, modifier and
            // effect changes below are made through that instance rather than through
            // p.projectileInfo.
            var projectileInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<ProjectileInfo>();
            projectileInfo.Init(p.projectileInfo);

            Contexts.sharedInstance.game.PopulateProjectileEntity(projectileEntity, projectileInfo, attack.source);

            // The same firer stat goes into the enter, tick and exit phases, so whichever phase a
            // hit behaviour reads has matching values.
            projectileInfo.onEnterInfo.attackStat.Copy(attackStat);
            projectileInfo.onTickInfo.attackStat.Copy(attackStat);
            projectileInfo.onExitInfo.attackStat.Copy(attackStat);

            if (p.useAdditionalMultiplier)
            {
                projectileInfo.onEnterInfo.attackStat.MultiplyBy(p.additionalMultiplier);
                projectileInfo.onTickInfo.attackStat.MultiplyBy(p.additionalMultiplier);
                projectileInfo.onExitInfo.attackStat.MultiplyBy(p.additionalMultiplier);
            }

            // Unless independentModifiers is set, the caller's modifiers are combined into all
            // three phases.
            if (!this.independentModifiers)
            {
                projectileInfo.onEnterInfo.modifiers.CombineParameters(attack.attackInfo.modifiers);
                projectileInfo.onTickInfo.modifiers.CombineParameters(attack.attackInfo.modifiers);
                projectileInfo.onExitInfo.modifiers.CombineParameters(attack.attackInfo.modifiers);
            }

            // Effects that pass both filters below are appended to the enter, tick and exit phases
            // alike.
            foreach (var eff in attack.effectsToForward)
            {
                if (eff == this) //ignore the ProjectileFirer itself
                {
                    continue;
                }

                //the Projectile should forward the On Cast effects tied to
                //the firer, but not to the ongoing effects periodically performed

                if (eff is IOnCastEffect)
                {
                    continue;
                }

                projectileInfo.onEnterInfo.effects.Add(eff);
                projectileInfo.onTickInfo.effects.Add(eff);
                projectileInfo.onExitInfo.effects.Add(eff);
            }

            // Mana gain is copied only when ignoreManaGainValues is off; otherwise the pooled info
            // keeps whatever Init set.
            if (!this.ignoreManaGainValues)
            {
                projectileInfo.manaGainOnHit = attack.attackInfo.manaGainOnHit;
            }

            RaiseForwardedCombatEventFlags(attack, projectileInfo);

            // fireSpawner is the source unless the proxy was chosen, so an attached projectile
            // follows whichever entity also gives the heading.
            if (fireSpawner != null && p.attachToSourceAsChild)
            {
                projectileGameObject.transform.SetParent(fireSpawner.transform.value);
                projectileEntity.isAttachedProjectile = true;
            }

            if (p.vfxOnHitTarget != null)
            {
                projectileEntity.AddProjectileVfxReference(p.vfxOnHitTarget);
            }

            // Ownership flags come from the original source, not the proxy; a source that is
            // neither player-controlled nor enemy gets neither flag.
            if (attack.source.isPlayerControlled)
            {
                projectileEntity.isPlayerOwnedProxy = true;
            }
            else if (attack.source.isEnemy)
            {
                projectileEntity.isEnemyOwnedProxy = true;
            }

            // Collects the clamp correction and the per-entry angle offsets, applied as one
            // rotation about world up after the position offset.
            float finalAngleOffset = 0f;
            Vector3 dir;
            // Heading choice: a proxy spawner or a monster uses its facing, or a random horizontal
            // direction if it has none, and a monster's melee attack command direction overrides
            // that; a ship uses its cannon's forward, a player character its facing, and anything
            // else its transform forward.
            if (hasFireSpawner || fireSpawner.isMonster)
            {
                if (fireSpawner.hasFacing) // Position's facing
                {
                    dir = fireSpawner.facing.value;
                }
                else
                {
                    var temp = Random.insideUnitCircle;
                    temp.Normalize();

                    dir = new Vector3(temp.x, 0, temp.y);
                }

                //if the spawner is a monster and it has a melee attack command
                //prioritize the melee attack command direction instead
                if (fireSpawner.isMonster)
                {
                    if (fireSpawner.hasMeleeAttackCommand)
                    {
                        dir = fireSpawner.meleeAttackCommand.config.direction;
                    }
                }
                
            }
            else if (fireSpawner.isShip)
            {
                dir = GetPlayerShipFiringDirection(fireSpawner);
            }
            else if (fireSpawner.isPlayerCharacter)
            {
                dir = fireSpawner.facing.value;

                // A near-zero facing falls back to world right or left, chosen by wasFacingRight.
                if (dir.sqrMagnitude < Constants.EPSILON)
                {
                    if (fireSpawner.facing.wasFacingRight)
                    {
                        dir = Vector3.right;
                    }
                    else
                    {
                        dir = Vector3.left;
                    }
                }
            }
            else
            {
                dir = fireSpawner.transform.value.forward;
            }

            // Flattened to the horizontal plane before clamping and offsets.
            dir.y = 0;
            
            // Snaps the heading plus angleOffset to the nearest listed angle. Example: dir along
            // +x gives curRot 90; with angleOffset 10, finalDir is 100; against clamp angles 0, 90
            // and 180 the gaps are 100, 10 and 80, so 90 wins and finalAngleOffset becomes 90 - 90
            // - 10 = -10, which the later += angleOffset cancels, leaving a heading of 90 plus any
            // random offset.
            if (p.globalAngleClamp)
            {
                var curRot = Vector3.SignedAngle(Vector3.forward, dir, Vector3.up);
                var finalDir = curRot + p.angleOffset;
                float closestAngle = finalDir;
                float diff = float.PositiveInfinity;

                foreach (var clampAngle in p.globalClampAngles)
                {
                    // Wraps the gap into 0 to 180, e.g. finalDir -170 against 180 gives 350, then
                    // 360 - 350 = 10.
                    var diffAngle = Mathf.Abs(finalDir - clampAngle) % 360f;
                    if (diffAngle > 180)
                    {
                        diffAngle = 360 - diffAngle;
                    }

                    if (diffAngle < diff)
                    {
                        diff = diffAngle;
                        closestAngle = clampAngle;
                    }
                }

                finalAngleOffset += closestAngle - curRot;
                // angleOffset is subtracted because it is added again below, so when clamping it
                // only picks the snap target and does not shift the result.
                finalAngleOffset -= p.angleOffset;
            }
            

            dir.Normalize();

            // A heading still zero after flattening, such as a straight-up forward, is replaced by
            // the spawner's facing.
            if (dir.sqrMagnitude <= float.Epsilon)
            {
                dir = fireSpawner.facing.value.normalized;
            }

            // Apply local offset
            var localVector = Quaternion.Euler(0, 90, 0) * dir;
            // Local offset: x runs along dir turned 90 degrees about up (dir +z gives +x), y is
            // world up and z runs along dir, with globalOffset added unrotated. This uses dir
            // before angleOffset and the random offset are applied, so those turn the heading but
            // not the spawn position.
            projectileGameObject.transform.position += (localVector * p.localOffset.x)
                                    + new Vector3(0, p.localOffset.y, 0)
                                    + (dir * p.localOffset.z)
                                    + p.globalOffset;


            // randomOffsetAngle R adds a uniform value in [-R, R] degrees; e.g. angleOffset 15
            // with R 5 turns the heading by 10 to 20 degrees.
            finalAngleOffset += p.angleOffset + Random.Range(-p.randomOffsetAngle, p.randomOffsetAngle);

            // The rotation is skipped when the total is within Constants.EPSILON of zero.
            if (Mathf.Abs(finalAngleOffset) > Constants.EPSILON)
            {
                dir = Quaternion.Euler(0, finalAngleOffset, 0) * dir;
            }

            // Lobbing searches all around (360) for a target; without one, the launch angle is the
            // midpoint of lobbingMinAngle and lobbingMaxAngle, converted from degrees to radians.
            if (projectileInfo.movementType == ProjectileMovementType.LOBBING)
            {
                var target = GetValidTarget(fireSpawner, p, pos, dir, 360f);

                float definedInitialLobbingAngle = Mathf.Deg2Rad * ((projectileInfo.lobbingMaxAngle + projectileInfo.lobbingMinAngle) * 0.5f);
                if (target != null)
                {
                    // With a target, CombatHelper.GetInitialLobbingAngle supplies the angle, then
                    // up to plus or minus lobbingRandomAngleOffset degrees, in radians, is added
                    // and a negative result is clamped to 0.
                    definedInitialLobbingAngle = CombatHelper.GetInitialLobbingAngle(pos, projectileInfo.speed, target.transform.position,
                           projectileInfo.projectileGravity, projectileInfo.lobbingMaxAngle, projectileInfo.lobbingMinAngle);

                    var randomAngleOffset = Mathf.Deg2Rad * projectileInfo.lobbingRandomAngleOffset;
                    definedInitialLobbingAngle += Random.Range(-randomAngleOffset, randomAngleOffset);

                    if (definedInitialLobbingAngle < 0f)
                    {
                        definedInitialLobbingAngle = 0f;
                    }
                }

                // Splits speed into horizontal and vertical parts, so dir now has the speed as its
                // length; e.g. 45 degrees and speed 10 give about 7.07 along the heading and 7.07
                // up.
                dir = dir * Mathf.Cos(definedInitialLobbingAngle) * projectileInfo.speed
                    + Vector3.up * Mathf.Sin(definedInitialLobbingAngle) * projectileInfo.speed;
            }
            else if (projectileInfo.movementType == ProjectileMovementType.HOMING)
            {
                // The homing search passes twice homingBreakAngleThreshold as its angle limit;
                // with no target and TARGET_SOURCE set, the projectile targets the spawner and is
                // flagged to home around it.
                var target = GetValidTarget(fireSpawner, p, pos, dir, projectileInfo.homingBreakAngleThreshold * 2f);
                if (target != null)
                {
                    projectileEntity.AddTarget(target.gameObject.GetEntityLink().entity as GameEntity);
                }
                else if (projectileInfo.homingNoTargetMovementType == ProjectileHomingNoTargetFoundMovementType.TARGET_SOURCE)
                {
                    projectileEntity.AddTarget(fireSpawner);
                    projectileEntity.isHomingAroundSource = true;
                }
            }
            else if (projectileInfo.movementType == ProjectileMovementType.ARCING)
            {
                // A non-positive transitionalTime switches the pooled info to STRAIGHT and skips
                // the arcing setup.
                if (projectileInfo.transitionalTime <= 0f)
                {
                    Debug.LogWarning("Projectile's arcing movement should not have transitional time of less than or equal to 0; Movement type has been changed to Straight instead.");
                    projectileInfo.movementType = ProjectileMovementType.STRAIGHT;
                }
                else
                {
                    //set the target position along the current direction, at the arcing target distance
                    var initialTargetPos = pos + dir * projectileInfo.arcingTargetDistance;

                    projectileEntity.AddTargetPosition(initialTargetPos);

                    // Random yaw within the min and max offsets, with its sign flipped half the
                    // time when mirrorLaunchAngle is set.
                    var launchAngleOffset = Random.Range(projectileInfo.launchAngleOffsetMin, projectileInfo.launchAngleOffsetMax);

                    if (projectileInfo.mirrorLaunchAngle)
                    {
                        if (Random.value > 0.5f)
                        {
                            launchAngleOffset *= -1f;
                        }
                    }

                    dir = Quaternion.Euler(0, launchAngleOffset, 0) * dir;

                    // The y component is set directly to a random arc height and the vector
                    // renormalised; e.g. heading (0,0,1) with height 1 becomes about
                    // (0,0.71,0.71).
                    dir.y = Random.Range(projectileInfo.initialArcHeightMin, projectileInfo.initialArcHeightMax);
                    dir.Normalize();

                    projectileEntity.AddInitialDirection(dir);
                }
            }

            // sound
            projectileEntity.AddSoundStatesReference(p.sounds);
            // The looped movement sound is keyed by the projectile entity's id and starts at its
            // current position.
            var movingSog = p.sounds.movementSoundData;
            if (movingSog != null)
            {
                audio.PlaySoundLooped(projectileEntity.id.value, movingSog, projectileEntity.transform.value.position, 0f);
            }

            spawnedObjects.Add(projectileGameObject);
            // Read after the offsets are applied, so it records the actual spawn point.
            projectileEntity.AddInitialPosition(projectileEntity.transform.value.position);
            projectileEntity.AddProjectileMovement(projectileInfo.speed, dir, projectileInfo.movementType, projectileInfo.speedGraph);
            projectileEntity.AddFacing(dir, true, false);
            projectileEntity.AddLifetime(projectileInfo.lifetime, 0);

            projectileEntity.isProxyDontDestroyOnCutscene = this.dontDestroyOnCutscene;
            projectileEntity.isMoving = true;

            // Called last so the hit behaviour sees the fully populated entity; the hit behaviours
            // here run on-cast effects of the enter or tick phase.
            projectileInfo.hitBehavior.OnSpawn(attack.source, projectileEntity);
        }

        // cast sound
        if (castSoundData != null)
        {
            // Cast sounds play once per Spawn call at the spawn position, not once per projectile.
            audio.PlaySound(castSoundData, pos);
        }
        foreach (var soundData in layeredCastSounds)
        {
            audio.PlaySound(soundData, pos);
        }

        return spawnedObjects;
    }

    /// <summary>
    /// Only the gun and friendly-ship flags are forwarded; they are ORed into each phase's existing
    /// flags, so flags already set there are kept.
    /// </summary>
    private void RaiseForwardedCombatEventFlags(AttackEventInfo attack, ProjectileInfo newInfo)
    {
        CombatEventFlags relevantFlags = CombatEventFlags.NONE;

        if (attack.attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_ATTACK_FROM_GUN))
        {
            relevantFlags |= CombatEventFlags.IS_ATTACK_FROM_GUN;
        }

        if (attack.attackInfo.eventFlags.HasFlag(CombatEventFlags.FURRIENDLY_SHIP))
        {
            relevantFlags |= CombatEventFlags.FURRIENDLY_SHIP;
        }

        newInfo.onEnterInfo.eventFlags |= relevantFlags;
        newInfo.onTickInfo.eventFlags |= relevantFlags;
        newInfo.onExitInfo.eventFlags |= relevantFlags;
    }

    /// <summary>
    /// Flattens the ship cannon's forward onto the horizontal plane and normalises it; a vertical
    /// cannon gives a zero vector, which Spawn replaces with the facing.
    /// </summary>
    private Vector3 GetPlayerShipFiringDirection(GameEntity source)
    {
        var defaultDir = source.shipCannon.value.transform.forward;
        defaultDir.y = 0f;
        defaultDir.Normalize();

        return defaultDir;
    }

    /// <summary>
    /// Scans a vertical capsule 20 units tall with radius 4 around position on the
    /// player-attackable layers and turns direction toward the hit with the smallest angle to it.
    /// With a non-zero direction only hits within 90 degrees count; with a zero direction any hit
    /// counts. Returns direction unchanged when nothing qualifies.
    /// </summary>
    private Vector3 GetPlayerCharacterFiringDirection(Vector3 position, Vector3 direction)
    {
        //let's determine its closest enemy in an arc of 180 towards the forward vector

        int resultCount = Physics.OverlapCapsuleNonAlloc(position + new Vector3(0f, -10f, 0f), position + new Vector3(0f, 10f, 0f), 4f,
            PhysicsUtility.TemporaryResults, Constants.LayerMask.PlayerAttackables, QueryTriggerInteraction.Collide);

        if (resultCount > 0)
        {
            CapsuleCollider result = null;
            float closestAngle = float.PositiveInfinity;

            float limitingAngle = direction.sqrMagnitude > 0 ? 180 : 360f;

            for (int i = 0; i < resultCount; i++)
            {
                var col = PhysicsUtility.TemporaryResults[i];
                float angle = Vector3.Angle(direction, col.transform.position - position);
                if (angle < closestAngle && angle <= limitingAngle * 0.5f)
                {
                    closestAngle = angle;
                    result = col as CapsuleCollider;
                }
            }

            if (result != null)
            {
                direction = (result.transform.position - position).normalized;
            }
        }

        return direction;
    }

    /// <summary>
    /// Returns null when the scan distance is zero or negative. Hits under 90 degrees from the
    /// heading are chosen by smallest squared distance; a hit at 90 degrees or more replaces the
    /// target only if its angle is below closestAngle, which each under-90 hit resets to its own
    /// angle.
    /// </summary>
    private Collider GetValidTarget(GameEntity source, ProjectileFireInfo info, Vector3 pos, Vector3 projectileDir, float angleLimit)
    {
        var tmp = CombatHelper.tmpColliders;
        int targetMask = 0;

        // The player side targets the enemy layer and the enemy side the player hitbox layer; any
        // other source leaves the mask at 0.
        if (source.isPlayerControlled || source.isPlayerOwnedProxy)
        {
            targetMask |= Constants.LayerMask.Enemy;
        }
        else if (source.isEnemy || source.isEnemyOwnedProxy)
        {
            targetMask |= Constants.LayerMask.PlayerHitbox;
        }

        // Homing projectiles scan up to homingTargetAcquisitionRange; other movement types use a
        // fixed 10 units.
        float scanDistance = info.projectileInfo.movementType == ProjectileMovementType.HOMING ?
                                info.projectileInfo.homingTargetAcquisitionRange : 10f;

        if (scanDistance <= Constants.EPSILON)
        {
            return null;
        }

        int hitCount = PhysicsUtility.PerformSectorQuery(pos, projectileDir, scanDistance, angleLimit, 2f, tmp, targetMask, QueryTriggerInteraction.Collide);

        float closestAngle = float.PositiveInfinity;
        float smallestAngleFocus = 90f;
        float closestDist = float.PositiveInfinity;
        Collider target = null;

        //1. First, check if there's a target within the 90 degree, and the closest one by angle
        //2. if none exists, then just find the one by angle

        for (int i = 0; i < hitCount; i++)
        {
            var h = tmp[i];
            GameEntity e;
            // Colliders with no GameEntity are skipped.
            if (!h.gameObject.GetSpecificEntity<GameEntity>(out e))
            {
                continue;
            }

            float angle = Vector3.Angle(h.transform.position - pos, projectileDir);

            if (angle < smallestAngleFocus)
            {
                closestAngle = angle;

                float dist = (h.transform.position - pos).sqrMagnitude;
                if (dist < closestDist)
                {
                    closestDist = dist;
                    target = h;
                }
            }
            else if (angle < closestAngle)
            {
                closestAngle = angle;
                target = h;
            }
        }

        return target;
    }

    /// <summary>
    /// Moves hits whose entity is a player ship with no players to the end of results and shrinks
    /// hitCount so callers ignore them. The swapped-in entry is rechecked by stepping i back; e.g.
    /// with hitCount 3 and an empty ship at 0, entries 0 and 2 swap, hitCount becomes 2 and index 0
    /// is tested again.
    /// </summary>
    private void FilterEmptyShip(ref int hitCount, Collider[] results)
    {
        for (int i = 0; i < hitCount; i++)
        {
            if (results[i].gameObject.GetSpecificEntity<GameEntity>(out var monsterEntity))
            {
                if (monsterEntity.isPlayerShip)
                {
                    if (monsterEntity.playerReference.players.Count == 0)
                    {
                        //swap to the very last index:
                        var tmp = results[i];

                        results[i] = results[hitCount - 1];
                        results[hitCount - 1] = tmp;

                        hitCount--;
                        i--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes null as the context; SpawnProjectiles does not read it.
    /// </summary>
    public void Play(AttackEventInfo attackEventInfo)
    {
        SpawnProjectiles(null, attackEventInfo);
    }
}
