/*
 * Drives revive beacons that complete when enough monsters of a target unit stay inside a sphere
 * around the revivable entity. Each World-state frame, every active beacon adds frame time to its
 * interval timer and re-polls the region once its Timer passes the polling rate. It then either
 * advances progress or decays it. Progress is clamped at zero, and on reaching maxReviveProgress
 * the beacon creates a revive event and shuts down. Capture sound, pitch and vibration follow the
 * overlap state, and outside World state they stop for every beacon. All of these methods share
 * state through the ReviveBeacon component.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.Unity;
using ProjectStar.Haptics;
using UnityEngine;

public class MonsterDetectionHandler : IExecuteSystem {
    IGroup<GameEntity> entities;
    /// <summary>
    /// Snapshot of the group. ProcessCompletion sets Inactive, which removes the beacon from the
    /// group without changing this list mid-loop.
    /// </summary>
    List<GameEntity> buffer = new List<GameEntity>(16);

    /// <summary>
    /// Reused set of every monster found in the latest poll. It is handed to UpdateMonsterDetected
    /// for the beacon's tracker entity.
    /// </summary>
    HashSet<GameEntity> tmpMonsterDetected = new HashSet<GameEntity>();

    GameContext context;
    /// <summary>
    /// Reused list collecting the live hits of a poll, which then replaces the beacon's overlap
    /// list.
    /// </summary>
    List<GameEntity> tmpHit;
    AudioContext audioContext;
    AudioConfig audioConfig;
    /// <summary>
    /// Pitch multiplier at full progress. UpdateDetectionFeedback scales the pitch from 1 toward
    /// this value as progress rises.
    /// </summary>
    float finalPitchModification;
    InputContext inputContext;

    public MonsterDetectionHandler(Contexts contexts) {
        context = contexts.game;
        audioContext = contexts.audio;
        inputContext = contexts.input;
        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.ReviveBeacon, GameMatcher.MonsterDetectorInfo).NoneOf(GameMatcher.Inactive));

        tmpHit = new List<GameEntity>(16);
        tmpMonsterDetected.Clear();
        audioConfig = GameConfig.Instance.audioConfig;
        finalPitchModification = 1.5f;
    }
    public void Execute() {
        var entities = this.entities.GetEntities(buffer);

        // Outside World state nothing progresses. Passing reviving as forceStop makes a beacon
        // that was playing stop its sound and vibration even while decaying.
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World) {
            foreach (var entity in entities) {
                ReviveBeaconBehaviour beaconBehaviour = entity.transform.value.GetComponent<ReviveBeaconBehaviour>();
                ReviveBeaconComponent beacon = entity.reviveBeacon;
                UpdateDetectionFeedback(false, entity, beaconBehaviour, beacon.reviving);
                beacon.reviving = false; // Turn to false manually since did not reset during decayCheck()
            }
            return;
        }

        var polling = GameConfig.Instance.monsterDetectionConfig;

        foreach (var entity in entities) {
            ReviveBeaconBehaviour beaconBehaviour = entity.transform.value.GetComponent<ReviveBeaconBehaviour>();
            ReviveBeaconComponent beacon = entity.reviveBeacon;
            TimerComponent timercomponent = entity.timer;

            beacon.intervalTimer += Time.deltaTime;

            // Polls only after the Timer passes the configured rate. CheckOverlapRegion then sets
            // elapsed back to zero.
            if (timercomponent.elapsed > polling.reviveAreaPollingRate) {
                CheckOverlapRegion(entity);
            }

            // The overlap list from the latest poll decides this frame, so between polls the
            // previous result is held.
            bool overlap = entity.overlapList.list.Count > 0;
            beaconBehaviour.OnReviveVicinityUpdate(overlap);

            UpdateDetectionFeedback(overlap, entity, beaconBehaviour);

            // UpdateDetectionProgress zeroes intervalTimer, so progress ticks at most once per
            // reviveTickInterval. When this test fails, the same timer drives decay instead.
            if (overlap && beacon.intervalTimer > polling.reviveTickInterval) {
                UpdateDetectionProgress(entity, beaconBehaviour);
            }
            else {
                DecayChecks(entity, beaconBehaviour);
            }

            // Keeps decay from taking progress below zero.
            beacon.currentReviveProgress = Mathf.Max(beacon.currentReviveProgress, 0f);

            if (beacon.currentReviveProgress >= beacon.maxReviveProgress) {
                ProcessCompletion(entity, beaconBehaviour);
            }
        }
    }

    private void CheckOverlapRegion(GameEntity entity) {
        ReviveBeaconComponent beacon = entity.reviveBeacon;
        List<GameEntity> currentList = entity.overlapList.list;
        GameEntity revivableEntity = entity.reviveBeacon.revivableEntity;
        TimerComponent timerComponent = entity.timer;

        Vector3 center = revivableEntity.transform.value.position;
        SphereCollider spCollider = entity.collider.value as SphereCollider;

        tmpHit.Clear();

        // Hits are written into the shared CombatHelper.tmpColliders array. Only the first numHit
        // entries are valid for this call.
        int numHit = Physics.OverlapSphereNonAlloc(center, spCollider.radius, CombatHelper.tmpColliders, Constants.LayerMask.EnemiesIncludingInvincible, QueryTriggerInteraction.Collide);
        int count = 0;
        tmpMonsterDetected.Clear();

        for (int i = 0; i < numHit; ++i) {
            EntityLink entityLink = CombatHelper.tmpColliders[i].gameObject.GetEntityLink();
            if (entityLink == null) continue;

            GameEntity e = entityLink.entity as GameEntity;

            // e may be null when the link is not a game entity. Killed or inactive entities still
            // count toward the required number.
            if (e != null && !(e.isKilled || e.isInactive)) {
                tmpHit.Add(e);
            }

            // Count up to required Num 
            if (e != null && e.hasMonsterBehaviour) {
                tmpMonsterDetected.Add(e);
                // Only monsters whose unitConfig matches the beacon's target unit count toward
                // requiredCount. Every monster found goes into the detected set.
                if (e.unitConfig.value == entity.monsterDetectorInfo.targetUnit) {
                    count++;
                }
            }
        }

        var detectionTrackerEntity = Contexts.sharedInstance.game.GetEntityWithReviveBeaconReference(entity);
        Contexts.sharedInstance.game.UpdateMonsterDetected(detectionTrackerEntity, tmpMonsterDetected);

        // Too few matching monsters empties the hit list, so the beacon sees no overlap even
        // though enemies are near. For example, required 3 with 2 matching gives overlap false.
        if (count < entity.monsterDetectorInfo.requiredCount) tmpHit.Clear();

        // Timers and flags reset only when overlap flips between empty and non-empty. A change in
        // which enemies are present leaves them running.
        if (tmpHit.Count == 0 && currentList.Count > 0
            || tmpHit.Count > 0 && currentList.Count == 0) {
            // Progress reset
            beacon.intervalTimer = 0f;
            beacon.decaying = false;
            beacon.reviving = false;
        }

        currentList.Clear();
        currentList.AddRange(tmpHit);

        timerComponent.elapsed = 0f;        // Reset checkInterval counter.
    }

    /// <summary>
    /// After overlap stops, decay waits reviveDecayDelay, removes one tick and switches to
    /// decaying. Later ticks come every reviveDecayInterval and call OnReviveDecay. Subtracting the
    /// period instead of zeroing keeps leftover time. decaying is cleared only when a poll sees
    /// overlap flip.
    /// </summary>
    private void DecayChecks(GameEntity entity, ReviveBeaconBehaviour beaconBehaviour) {
        var polling = GameConfig.Instance.monsterDetectionConfig;
        ReviveBeaconComponent beacon = entity.reviveBeacon;
        if (beacon.decaying == false) {
            if (beacon.intervalTimer > polling.reviveDecayDelay) {
                beacon.decaying = true;

                beacon.currentReviveProgress -= polling.reviveDecayAmountPerTick;
                beacon.intervalTimer -= polling.reviveDecayDelay;
            }
        }
        else if (beacon.intervalTimer > polling.reviveDecayInterval) {
            // Decaying next tick 

            beacon.currentReviveProgress -= polling.reviveDecayAmountPerTick;
            beacon.intervalTimer -= polling.reviveDecayInterval;
            beaconBehaviour.OnReviveDecay();
        }
    }

    private void UpdateDetectionProgress(GameEntity entity, ReviveBeaconBehaviour beaconBehaviour) {
        ReviveBeaconComponent beacon = entity.reviveBeacon;
        var polling = GameConfig.Instance.monsterDetectionConfig;
        GameEntity revivableEntity = entity.reviveBeacon.revivableEntity;
        float delta = 0f;

        // Each tick adds frame time divided by detectionDuration, for example 0.02 / 2 = 0.01. A
        // duration of zero or less adds a full 1 per tick.
        if (entity.monsterDetectorInfo.detectionDuration > 0f) {
            delta = Time.deltaTime / entity.monsterDetectorInfo.detectionDuration;
        }
        else {
            delta = 1f;
        }

        beacon.currentReviveProgress += delta; // Local tick count
        beacon.intervalTimer = 0f;

        beaconBehaviour.OnReviveTick();

        // Flashes the revivable entity. If it has an attached float object linked to a game
        // entity, that entity flashes too.
        revivableEntity.ReplaceTint(TintType.FLASH, polling.tickTintColour, polling.tickTintPulseDuration);
        if (revivableEntity.hasAttachableFloat) {
            GameObject go = revivableEntity.attachableFloat.attachableFloat;
            if (go) {
                var feedbackEntity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(go);

                if (feedbackEntity != null) {
                    feedbackEntity.ReplaceTint(TintType.FLASH, polling.tickTintColour, polling.tickTintPulseDuration);
                }
            }
        }
    }

    /// <summary>
    /// Creates the revive event, drops the revivable entity's back reference and marks the beacon
    /// inactive, which removes it from the group on later frames.
    /// </summary>
    private void ProcessCompletion(GameEntity entity, ReviveBeaconBehaviour beaconBehaviour) {
        var revivableEntity = entity.reviveBeacon.revivableEntity;

        Debug.Log("Monster detection completed, Creating fake monster detection Revive Event...");

        context.CreateReviveEvent(revivableEntity);

        if (revivableEntity.hasReviveBeaconReference) {
            revivableEntity.RemoveReviveBeaconReference();
        }

        entity.isInactive = true;
        beaconBehaviour.Shutdown(true);
        audioContext.PlaySound(audioConfig.monsterCaptureEnd, entity.transform.value.position);
    }

    /// <summary>
    /// Returns the loop sound of the first MonsterDetector entity with the same target unit, or
    /// null when none matches. The group is searched on every call.
    /// </summary>
    public static SoundData GetMonsterDetectorLoopCaptureSFX(GameEntity entity) {
        foreach (var candidate in Contexts.sharedInstance.game.GetGroup(GameMatcher.MonsterDetector)) {
            if (candidate.hasMonsterDetectorInfo && entity.hasMonsterDetectorInfo) {
                if (candidate.monsterDetectorInfo.targetUnit == entity.monsterDetectorInfo.targetUnit) {
                    return candidate.monsterDetector.value.loopCaptureSfx;
                }
            }
        }
        return null;
    }

    void UpdateDetectionFeedback(bool overlap, GameEntity entity, ReviveBeaconBehaviour beaconBehaviour, bool forceStop = false) {
        ReviveBeaconComponent revive = entity.reviveBeacon;
        GameEntity revivableEntity = revive.revivableEntity;
        int id = revivableEntity.id.value;
        SoundData soundData = GetMonsterDetectorLoopCaptureSFX(entity);
        // Without a matching sound, all feedback is skipped, including vibration.
        if (soundData == null) return;

        // Pitch rises linearly with progress. For example, a final pitch of 1.5 at half progress
        // gives 1 + 0.5 * 0.5 = 1.25.
        float pitchModification = (finalPitchModification - 1) * revive.currentReviveProgress / revive.maxReviveProgress;
        if (overlap) {
            Transform t = entity.transform.value;
            // reviving makes the start sound, loop and vibration fire once per run of overlap. The
            // pitch still updates every frame.
            if (!revive.reviving) {
                Vector3 position = t.position;
                audioContext.PlaySound(audioConfig.monsterCaptureStart, position);
                audioContext.PlaySoundLooped(id, soundData, position);
                int entityId = revivableEntity.id.value;
                // The id is built from the revivable entity's id, so the start and stop calls
                // address the same vibration.
                int multiManagedId = $"Ent{entityId}_{VibrationPresetReferences.MonsterDetection}".GetHashCode();
                inputContext.SetVibrationToAll(VibrationPresetReferences.MonsterDetection, Motor.BothMotor, multiManagedId);
                revive.reviving = true;
            }
            audioContext.PitchSound(id, soundData, 1 + pitchModification);
        }
        else if (!revive.decaying || forceStop) {
            int entityId = revivableEntity.id.value;
            int multiManagedId = $"Ent{entityId}_{VibrationPresetReferences.MonsterDetection}".GetHashCode();
            inputContext.StopVibrationToAll(VibrationPresetReferences.MonsterDetection, Motor.BothMotor, multiManagedId);
            if (soundData != null) audioContext.StopSound(id, soundData, 0);
        }
    }
}
