/*
 * Drives a pooled trap, bound to an Entitas entity, through three interleaved loops. The loops are
 * optional waypoint movement of the linked entity, a yaw sweep on a separate damage entity placed
 * at DMGSocket, and a damage cycle of inactive, tell and active phases chained through timer
 * callbacks. Link creates the damage entity and gives it a combat agent whose strength comes from
 * dmgPercentage. OnEnable resets state and, when activatedByDefault is set, calls StartTrap, which
 * first runs Shutdown so old timers and tweens are cleared before new ones start. Pausing flags
 * the tweens and timers, and the pool hooks fade the sprite renderers whose alphas Awake records.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class BaseTrapBehaviour : EntitasMono<GameEntity, GameContext>, IInteractableListener,
    ProjectStar.IPoolable, IPoolableOnDead,
    IGenericSpawnerTarget
{
    public TrapType trapType;

    public Transform DMGSocket;

    public GameObject trapVisualRef;

    #region MOVEMENT_ROTATION_DMG_INFO

    /// <summary>
    /// Carries the damage stats and the rotation tween. It is created by the first Link and kept
    /// until OnPoolDead drops it.
    /// </summary>
    protected GameEntity DMGEntity;

    [Header(" [ Activation ]")]
    public bool activatedByDefault = true;

    [Header(" [ Movement ]")] public TrapMovementInfo moveInfo;

    public TrapRotationInfo rotInfo;

    public GameObject activationTriggerOwner;

    #endregion

    #region DAMAGE

    /// <summary>
    /// Multiplied by 100 and truncated into the damage entity's strength, so 0.255 becomes 25.
    /// </summary>
    [Header("[ Damage ]")]
    [Range(0, 1)]
    public float dmgPercentage;

    public TrapDMGInfo dmgInfo;

    protected SpawningEffectConfigBase damageModel;
    public ProjectileFirer damageModelTemplate;

    /// <summary>
    /// True between ActivateDMG and the next DeactivateDMG; ToggleTrapPause reads it to decide
    /// whether resuming must restart the trap.
    /// </summary>
    protected bool isActive;

    protected bool isPaused;

    #endregion

    [Header(" [ Animations ] ")] public Animation animationRef;

    public AnimationClip inActivateClip;
    public AnimationClip preActiveClip;
    public AnimationClip activeClip;

    public bool cullStateCache;

    protected abstract void CloneDMGModelSpecs();

    private Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so the table is cleared before each child sprite
    /// renderer's starting alpha is recorded for the culling fades.
    /// </summary>
    protected virtual void Awake()
    {
        spriteRendererAlphaTable.Clear();
        var renderers = trapVisualRef.GetComponentsInChildren<SpriteRenderer>();

        foreach (var rend in renderers)
        {
            spriteRendererAlphaTable.Add(rend, rend.color.a);
        }

        CloneDMGModelSpecs();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Make the trap start with the correct damage value the moment it enables.
        DMGEntity.combatAgent.value.stats.strStat.baseValue = (int)(dmgPercentage * 100);

        // Every enable begins in the inactive phase; isActive becomes true again only when the
        // cycle reaches ActivateDMG.
        isActive = false;
        cullStateCache = false;

        // Must run before StartTrap, because the movement and rotation delays read
        // dmgPreActiveDuration.
        RefreshPreActivateDuration();

        if (activatedByDefault)
        {
            StartTrap();
        }
    }

    /// <summary>
    /// Stops timers and tweens so a disabled or pooled trap leaves none running.
    /// </summary>
    void OnDisable()
    {
        Shutdown();
    }

    /// <summary>
    /// The damage entity is created only when none exists, so re-linking reuses it. The trap entity
    /// gets a transform, an empty timer table that the damage cycle fills, and the collidable and
    /// trap flags.
    /// </summary>
    protected override void Link(GameEntity entity)
    {
        if (DMGEntity == null)
        {
            DMGEntity = Contexts.sharedInstance.game.CreateEntity();
            DMGEntity.AddTransform(DMGSocket);

            var dmgAgent = new CombatAgent();
            {
                // The DMG owner stats.                
                dmgAgent.stats.strStat.baseValue = (int)(dmgPercentage * 100);
            }

            DMGEntity.AddCombatAgent(dmgAgent);
        }

        entity.AddTransform(this.transform);
        entity.AddTimerCallback(new List<TimerCallbackInfo>());
        entity.isProjectileCollidable = true;
        entity.isTrap = true;

        // Link the trap to this trap visual, not this behaviour.
        trapVisualRef.Link(entity);
    }

    /// <summary>
    /// Keeps the socket pinned at its start yaw for traps with zero coverage;
    /// BeamDamgeTrapBehaviour calls it every frame from Update.
    /// </summary>
    protected void BaseTrapUpdateSnapOrientationToStartRot()
    {
        if (rotInfo.rotationCoverage == 0)
        {
            SnapOrientationToStartRot();
        }
    }

    #region ROTATION

    /// <summary>
    /// The target yaw subtracts rotDir times the coverage, so 1 sweeps toward lower yaw and -1
    /// toward higher.
    /// </summary>
    private int rotDir = 1; //-1 ccw, 1 cw

    /// <summary>
    /// Each tween's completion flips rotDir and calls this again. Example: with orientationAngle
    /// 90, coverage 60 and rotDir 1, the socket snaps to 120 and tweens to 60; the next pass snaps
    /// to 60 and tweens to 120.
    /// </summary>
    private void RotationSequence()
    {
        if (rotInfo.rotationCoverage <= 0 || DMGEntity == null || gameObject == null)
        {
            return;
        }

        // Ends the loop once the linked entity is destroyed, so a late completion callback starts
        // no new tween.
        if (GetLinkedEntity() != null && GetLinkedEntity().isDestroyed)
        {
            return;
        }

        SnapOrientationToStartRot();

        var newDMGSocketRot =
            new Vector3(0, DMGSocket.rotation.eulerAngles.y - rotDir * rotInfo.rotationCoverage, 0);

        var rotateCallbackDelay = dmgInfo.dmgPreActiveDuration + rotInfo.rotationDownTime;

        DMGEntity.ReplaceRotationTween(DMGSocket.rotation.eulerAngles, // current rotation
            newDMGSocketRot,
            rotInfo.rotationDuration, rotInfo.rotationEase, 0, rotateCallbackDelay, false,
            () =>
            {
                this.rotDir = -this.rotDir;
                RotationSequence();
            }
        );
    }

    /// <summary>
    /// The start yaw is the centre angle offset by half the coverage, on the side opposite the
    /// coming sweep.
    /// </summary>
    protected void SnapOrientationToStartRot()
    {
        if (DMGSocket != null)
        {
            DMGSocket.rotation = Quaternion.Euler(0, (rotInfo.orientationAngle +
                                                      rotDir * rotInfo.rotationCoverage *
                                                      0.5f), 0);
        }
    }

    #endregion

    #region FLOW_CONTROL

    /// <summary>
    /// Ignored outside play mode. Shutdown clears the old state, then movement begins,
    /// DeactivateDMG opens the cycle in its inactive phase, and RotationSequence starts the sweep.
    /// </summary>
    public virtual void StartTrap()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        Shutdown();
        SafePlayAnimClipHelper(inActivateClip);

        if (moveInfo.wayPtController != null)
        {
            WayPtMovement();
        }

        DeactivateDMG();
        RotationSequence();
    }

    public virtual void ToggleTrapPause(bool pauseFlag)
    {
        var linkedEntity = GetLinkedEntity();
        if (linkedEntity == null)
        {
            return;
        }

        isPaused = pauseFlag;
        // Resuming while not active restarts from the inactive phase, and StartTrap clears the old
        // timers, so the loops below act on the new ones.
        if (!pauseFlag && !isActive)
        {
            StartTrap();
        }

        // pause/resume movement
        if (linkedEntity.hasPositionTween)
        {
            linkedEntity.positionTween.isPaused = pauseFlag;
        }

        // pause/resume rotation
        if (DMGSocket != null && DMGEntity != null && DMGEntity.hasRotationTween)
        {
            DMGEntity.rotationTween.isPaused = pauseFlag;
        }

        // pause/resume timer callbacks (moving between pre and inactive, or pre and active sequences)
        if (linkedEntity.hasTimerCallback)
        {
            foreach (var callbackInfo in linkedEntity.timerCallback.infoTable)
            {
                callbackInfo.isPaused = pauseFlag;
            }
        }
    }

    /// <summary>
    /// Every step checks its target first, so this can run before Link or after the damage entity
    /// is gone.
    /// </summary>
    public virtual void Shutdown()
    {
        var linkedEntity = GetLinkedEntity();
        if (linkedEntity != null && linkedEntity.hasTimerCallback)
        {
            linkedEntity.timerCallback.infoTable.Clear();
        }

        if (moveInfo.wayPtController != null)
        {
            moveInfo.wayPtController.Reset();
        }

        if (linkedEntity != null && linkedEntity.hasPositionTween)
        {
            linkedEntity.RemovePositionTween();
        }

        if (DMGSocket != null && DMGEntity != null && DMGEntity.hasRotationTween)
        {
            DMGEntity.RemoveRotationTween();
        }

        SnapOrientationToStartRot();

        StopAllCoroutines();
    }

    #endregion

    /// <summary>
    /// Tweens the linked entity to the controller's next waypoint. The completion calls this again
    /// after the tell duration plus moveWayPtDownTime, and fewer than two waypoints means no
    /// movement.
    /// </summary>
    private void WayPtMovement()
    {
        if (moveInfo.wayPtController.wayPts.Count <= 1 || gameObject == null)
        {
            return;
        }

        if (GetLinkedEntity() != null && GetLinkedEntity().isDestroyed)
        {
            return;
        }

        var moveCallbackDelay = dmgInfo.dmgPreActiveDuration + moveInfo.moveWayPtDownTime;

        GetLinkedEntity().ReplacePositionTween(transform.position,
            moveInfo.wayPtController.GetNextPos(),
            moveInfo.moveWayPtDuration,
            moveInfo.moveEase, 0, moveCallbackDelay, false, WayPtMovement);
    }

    #region DMG_SEQUENCE

    /// <summary>
    /// The tell phase plays the warning clip and schedules ActivateDMG after dmgPreActiveDuration,
    /// which equals that clip's length.
    /// </summary>
    private void PreActivateDMG()
    {
        SafePlayAnimClipHelper(preActiveClip);

        SetTimerInfoHelper(GetLinkedEntity(), ActivateDMG, dmgInfo.dmgPreActiveDuration);
    }

    /// <summary>
    /// A down time of zero or less schedules no deactivation, so the trap stays active until
    /// restarted. Example: down time 2, tell 0.5 and active 1 repeat as 2 s inactive, 0.5 s tell
    /// and 1 s active.
    /// </summary>
    protected virtual void ActivateDMG()
    {
        isActive = true;
        SafePlayAnimClipHelper(activeClip);

        if (dmgInfo.dmgDownTime <= 0)
        {
            return;
        }

        SetTimerInfoHelper(GetLinkedEntity(), DeactivateDMG, dmgInfo.dmgActiveDuration);
    }

    /// <summary>
    /// Starts the inactive phase and schedules the tell after dmgDownTime.
    /// </summary>
    protected virtual void DeactivateDMG()
    {
        isActive = false;
        SafePlayAnimClipHelper(inActivateClip);

        SetTimerInfoHelper(GetLinkedEntity(), PreActivateDMG, dmgInfo.dmgDownTime);
    }

    #endregion

    #region UTIL

    /// <summary>
    /// With a null entity nothing is queued, so the damage cycle stops when the trap has no linked
    /// entity.
    /// </summary>
    protected void SetTimerInfoHelper(GameEntity entity, System.Action callback, float timeToInvoke)
    {
        if (entity == null)
        {
            return;
        }

        var timerInfo = new TimerCallbackInfo();
        timerInfo.isPaused = false;
        timerInfo.targetCallback = () =>
        {
            callback?.Invoke();
        };
        timerInfo.timeToInvoke = timeToInvoke;
        // Needs the timer component that Link adds.
        entity.timerCallback.infoTable.Add(timerInfo);
    }

    /// <summary>
    /// Starts the clip at a random normalized time between 0 and the configured trap buffer, so
    /// traps sharing a clip start at different points. A null clip is skipped.
    /// </summary>
    protected void SafePlayAnimClipHelper(AnimationClip clip)
    {
        if (clip != null)
        {
            var randomTimeStamp = UnityEngine.Random.Range(0f, AddressableSingletonScriptableObject<GameConfig>.Instance.trapConfig.trapAnimRandonBuffer);
            animationRef[clip.name].normalizedTime = randomTimeStamp;
            animationRef.Play(clip.name);
        }
    }

    /// <summary>
    /// Replaces any authored tell duration with the tell clip's length, or with 0 when there is no
    /// clip.
    /// </summary>
    private void RefreshPreActivateDuration()
    {
        if (dmgInfo != null)
        {
            dmgInfo.dmgPreActiveDuration = 0f;
            if (preActiveClip != null)
            {
                dmgInfo.dmgPreActiveDuration = preActiveClip.length;
            }
        }
    }

    #endregion

    #region INTERACTION_LISTENER

    /// <summary>
    /// These callbacks act only when activationTriggerOwner is set: entering pauses the trap,
    /// leaving resumes it, and an interaction toggles the pause.
    /// </summary>
    public void OnSourceTriggerEnter(InteractableBehaviour source, Collider other)
    {
        if (activationTriggerOwner)
        {
            ToggleTrapPause(true);
        }
    }

    public void OnSourceTriggerExit(InteractableBehaviour source, Collider other)
    {
        if (activationTriggerOwner)
        {
            ToggleTrapPause(false);
        }
    }

    public void OnSourceInteractTriggered(InteractableBehaviour source)
    {
        if (activationTriggerOwner)
        {
            ToggleTrapPause(!isPaused);
        }
    }

    #endregion

    #region POOLABLE

    /// <summary>
    /// Marks the damage entity destroyed and drops it, so the next Link builds a new one.
    /// </summary>
    public virtual void OnPoolDead()
    {
        DMGEntity.isDestroyed = true;
        DMGEntity = null;
        GameplayHelper.ResetCullingFade(spriteRendererAlphaTable);
    }

    public Dictionary<SpriteRenderer, float> spriteRendererAlphaTable = new Dictionary<SpriteRenderer, float>();

    GameObject ProjectStar.IPoolable.gameObject => gameObject;

    /// <summary>
    /// Fades out over 0.35 s, and only then stops the trap and reports ready.
    /// </summary>
    public void MarkForCullDespawn(Action readyCallback)
    {
        GameplayHelper.CullingFadeOut(gameObject, spriteRendererAlphaTable, 0.35f, () =>
        {
            Shutdown();
            readyCallback?.Invoke();
        });
    }

    /// <summary>
    /// Fades back in over 0.35 s without restarting the trap.
    /// </summary>
    public void MarkForCullSpawn(Action readyCallback)
    {
        GameplayHelper.CullingFadeIn(gameObject, spriteRendererAlphaTable, 0.35f, readyCallback);
    }

    public void MarkForImmediateDespawn()
    {
        GameplayHelper.ShutdownCullingFade(spriteRendererAlphaTable);
    }

    #endregion
}

/// <summary>
/// The down time is added to the tell duration to give the pause between waypoint moves.
/// </summary>
[System.Serializable]
public class TrapMovementInfo
{
    public WayPointController wayPtController;
    public float moveWayPtDuration;
    public float moveWayPtDownTime;
    public EasingFunction.Ease moveEase = EasingFunction.Ease.Linear;
}

/// <summary>
/// Angles are in degrees; a coverage of 0 disables the sweep and leaves the socket at
/// orientationAngle.
/// </summary>
[System.Serializable]
public class TrapRotationInfo
{
    [Range(0, 360)]
    public float orientationAngle;

    [Range(0, 360)]
    public float rotationCoverage;

    [Range(0, 50)]
    public float rotationDuration;

    public float rotationDownTime;
    public EasingFunction.Ease rotationEase = EasingFunction.Ease.Linear;
}

/// <summary>
/// Phase lengths in seconds; dmgPreActiveDuration is overwritten on every enable from the tell
/// clip.
/// </summary>
[System.Serializable]
public class TrapDMGInfo
{
    [Tooltip("how long is this trap active")]
    public float dmgActiveDuration;

    [Tooltip("how long is this trap stays inactive")]
    public float dmgDownTime;

    [Tooltip("how long is the tell phase before activation kicks in")]
    public float dmgPreActiveDuration;
}
