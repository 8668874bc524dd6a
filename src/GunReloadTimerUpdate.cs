/*
 * Advances per-entity gun reload timers while input is in the world state, and provides static
 * helpers that start, reset and rescale them. A timer first burns down any pause, then accumulates
 * elapsed time scaled by the reload-speed multiplier; once elapsed reaches start delay plus
 * duration it invokes the stored callback and only then resets, so the callback still sees the
 * status it was started with. Progress is republished as a component on every tick of an active
 * timer.
 */
using Entitas;
using UnityEngine;

public class GunReloadTimerUpdate : IExecuteSystem
{
    IGroup<GameEntity> entities;

    public GunReloadTimerUpdate(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.GunReloadTimer);
    }

    public void Execute()
    {
        // Elapsed time, pauses and progress all freeze whenever input is outside the world state.
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
        {
            return;
        }
        foreach (GameEntity entity in entities)
        {
            GunReloadTimerComponent timerComponent = entity.gunReloadTimer;
            if (timerComponent.reloadStatus != GunReloadStatus.none)
            {
                float reloadMultiplier = 1;
                if (entity.hasAdvancedStatModifiers)
                {
                    reloadMultiplier *= entity.advancedStatModifiers.value.GetStatAsMultiplier(AdvancedStatType.GUN_RELOAD_SPEED_PERCENTAGE_ADJUSTMENT);
                }

                // Pause and elapsed never advance in the same tick; a pause that overshoots below
                // zero is not carried into elapsed time.
                if (timerComponent.pauseDuration <= 0)
                {
                    timerComponent.timeElapsed += Time.deltaTime * reloadMultiplier;
                } else
                {
                    timerComponent.pauseDuration -= Time.deltaTime * reloadMultiplier;
                }
                // Example: a start delay of 0.5 and a duration of 2 fire the callback once elapsed
                // reaches 2.5.
                if (timerComponent.timeElapsed >= timerComponent.timeDestination + timerComponent.startDelay)
                {
                    timerComponent.callback?.Invoke();
                    GunReloadTimerUpdate.ResetGunReloadTimer(entity);
                }
                // Progress is computed after a possible reset, so the tick that completes a reload
                // publishes -1, because the duration is back to 0.
                float gunReloadProgress = GetCurrentReloadProgress(entity);
                entity.ReplaceGunReloadProgress(gunReloadProgress);
            }
        }
    }

    /// <summary>
    /// Returns 0 during the start delay, then the fraction of the duration elapsed past the delay,
    /// and -1 when the duration is zero or less. Example: delay 0.5, duration 2 and elapsed 1.5
    /// give 0.5.
    /// </summary>
    private float GetCurrentReloadProgress(GameEntity entity)
    {
        float progress = 0;
        GunReloadTimerComponent timerComponent = entity.gunReloadTimer;
        if (entity.hasGunReloadTimer)
        {
            if (timerComponent.timeElapsed >= timerComponent.startDelay)
            {
                progress = (timerComponent.timeElapsed - timerComponent.startDelay) / timerComponent.timeDestination;
            }
            if (timerComponent.timeDestination <= 0)
            {
                progress = -1;
            }
        }
        return progress;
    }

    public static void StartGunReloadTimer(GameEntity entity, float startDelay, float timeDestination, System.Action callback, GunReloadStatus reloadStatus)
    {
        if (entity.hasGunReloadTimer)
        {
            GunReloadTimerComponent timerComponent = entity.gunReloadTimer;
            timerComponent.reloadStatus = reloadStatus;
            timerComponent.startDelay = startDelay;
            timerComponent.timeDestination = timeDestination;
            timerComponent.timeElapsed = 0;
            timerComponent.callback = callback;
            timerComponent.pauseDuration = 0;

            // Records the clip size at the moment the reload starts.
            timerComponent.currReloadingGunMaxAmmo = entity.gunAmmo.value.maxValue;
        }
    }

    public static void ReconcileGunReloadClipTimerWithNewGun(GameEntity entity)
    {
        if (entity.hasGunReloadTimer && entity.gunReloadTimer.reloadStatus == GunReloadStatus.reloadingClip)
        {
            // Calculate a new progress per the new gun
            GunReloadTimerComponent timerComponent = entity.gunReloadTimer;

            // Keeps the fraction of the clip reload already done, from raw elapsed time that
            // includes any start delay: 1 of 2 seconds becomes 1.5 of a new 3-second duration.
            float currProgress = timerComponent.timeElapsed / timerComponent.timeDestination;
            timerComponent.timeDestination = entity.gunReload.clipReloadDuration;
            timerComponent.timeElapsed = currProgress * entity.gunReload.clipReloadDuration; // Instead of 0

            // Update component as well
            timerComponent.currReloadingGunMaxAmmo = entity.gunAmmo.value.maxValue;
        }
    }

    /// <summary>
    /// Clears status, timing, callback and pause, but leaves the recorded clip size untouched.
    /// </summary>
    public static void ResetGunReloadTimer(GameEntity entity)
    {
        if (entity.hasGunReloadTimer)
        {
            GunReloadTimerComponent timerComponent = entity.gunReloadTimer;
            timerComponent.reloadStatus = GunReloadStatus.none;
            timerComponent.startDelay = 0;
            timerComponent.timeDestination = 0;
            timerComponent.timeElapsed = 0;
            timerComponent.callback = null;
            timerComponent.pauseDuration = 0;
        }
    }
}
