/*
 * Detects monsters of a target unit config inside a trigger volume and reacts through a linked
 * beacon and optional speaker dialogue. Link gives the entity empty result sets and detection info
 * with no target, so no search runs until a target unit and a beacon reference exist.
 * LinkReviveBeacon spawns the beacon and copies the detection info onto it. The trigger callbacks
 * fade the beacon in for matching monsters and pick dialogue by count. Cleanup kills and flags
 * every detected matching monster, then clears the target and the set.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class MonsterDetectorBehaviour : EntitasMono<GameEntity, GameContext>
{
    public float detectionRadius;

    public List<Line> incorrectReactDialogue = new List<Line>();

    public List<Line> notEnoughReactDialogue = new List<Line>();

    [Tooltip("A factor of detectionRadius when progress of detection is almost completed")]
    [Range(0, 1)]
    public float detectionBeaconMinRadiusFactor = 0.5f;

    [Tooltip("optional, if we want monster detection reactions")]
    public GameObject monsterDetectorRequestorSpeaker;

    [Tooltip("optional, if we want monster detection reactions, used mainly for dialogue attached height")]
    public CharacterData monsterDetectorRequestorSpeakerCharacterData;
    public MonsterDetectorDialogueReact monsterDetectorDialogueReact;

    public SoundData loopCaptureSfx;

    public SoundData successCaptureSfx;


    public Relay OnSuccessfulDetection = new Relay();

    /// <summary>
    /// With radius 6 and factor 0.5, the beacon's smallest ring is 3.
    /// </summary>
    public float GetDetectionBeaconMinRadius()
    {
        return detectionBeaconMinRadiusFactor * detectionRadius;
    }

    protected override void Link(GameEntity entity)
    {
        // Replace works whether or not the components exist, so linking again resets the result
        // sets and the detection info.
        entity.ReplaceMonsterDetector(this);
        entity.ReplaceMonsterDetectorResultInfo(new HashSet<GameEntity>(), new HashSet<GameEntity>());
        // There is no target unit and the required count is zero until they are set elsewhere;
        // IsSearchActive returns false while the target is null.
        entity.ReplaceMonsterDetectorInfo(null, 0, detectionRadius, 0);
        entity.AddTransform(this.transform);
    }

    /*For attacking monsters that we wanted to capture, will apply killed logic*/
    public void Cleanup()
    {
        // Only detected monsters with the target config take 999 damage, get flagged as killed and
        // captured, and are sent to the die animation state.
        var detectedMonstersHashSet = GetLinkedEntity().monsterDetectorResultInfo.detectedMonsters;
        var targetMonsterUnitConfig = GetLinkedEntity().monsterDetectorInfo.targetUnit;
        foreach (var detectedMonster in detectedMonstersHashSet)
        {
            if (detectedMonster.unitConfig.value == targetMonsterUnitConfig)
            {
                detectedMonster.combatAgent.value.TakeDamage(999);
                detectedMonster.isKilled = true;
                detectedMonster.isMonsterCaptured = true;
                detectedMonster.animator.value.Play(AnimatorHash.DieState, 0, 0);
            }
        }

        // Clearing the target makes IsSearchActive false, which ends the search.
        GetLinkedEntity().monsterDetectorInfo.targetUnit = null;
        detectedMonstersHashSet.Clear();

        Contexts.sharedInstance.audio.PlaySound(successCaptureSfx, this.transform.position);

    }

    public void LinkReviveBeacon()
    {
        var instanceGo = GameObjectManager.Instance.Spawn("MonsterDetectionBeacon", true);
        var entity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(instanceGo);
        GameEntity originalEntity = GetLinkedEntity();
        var monsterDetectorInfoComponent = originalEntity.monsterDetectorInfo;
        // The beacon gets its own copy of the detection info. The detector keeps a reference to
        // the beacon entity, which the beacon uses in turn to find the detector.
        entity.AddMonsterDetectorInfo(monsterDetectorInfoComponent.targetUnit, monsterDetectorInfoComponent.requiredCount, monsterDetectorInfoComponent.detectionRadius, monsterDetectorInfoComponent.detectionDuration);
        GameContextExtensions.PopulateReviveBeaconEntity(Contexts.sharedInstance.game, entity, originalEntity);
        originalEntity.ReplaceReviveBeaconReference(entity);

        // The trigger radius is set to match the detection radius.
        if (TryGetComponent<SphereCollider>(out var sphereCollider))
        {
            sphereCollider.radius = detectionRadius;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        var otherMonster = UnityEntitasHelper.GetSpecificEntity<GameEntity>(other.gameObject);
        // Ignores non-enemies, NPCs and any contact while no search is active.
        if (otherMonster == null || !otherMonster.hasBaseEnemyBehaviour || !IsSearchActive() || otherMonster.isNPC)
        {
            return;
        }

        var monsterDetectorComponent = GetLinkedEntity().monsterDetectorResultInfo;
        var triggerCount = GetLinkedEntity().monsterDetectorInfo.requiredCount;

        var speakerHeight = 1f;
        if (monsterDetectorRequestorSpeakerCharacterData != null)
        {
            speakerHeight = monsterDetectorRequestorSpeakerCharacterData.aboveDialoguePanelAttachedHeight;
        }

        // A wrong monster draws the incorrect-reaction line only while the required count of
        // correct monsters has not yet been met.
        if (!IsValidEntry(otherMonster))
        {
            if (monsterDetectorDialogueReact != null && !HasDetectedMonsterRequiredCountValidEntries())
                Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(monsterDetectorDialogueReact.incorrectReactDialogueInfo, monsterDetectorRequestorSpeaker, speakerHeight);
            return;
        }

        var reviveBeaconBehaviour = GetLinkedEntity().reviveBeaconReference.value.transform.value.GetComponent<MonsterDetectionBeaconBehaviour>();
        reviveBeaconBehaviour.FadeIn();

        if (monsterDetectorDialogueReact != null)
        {
            //not yet reached the count
            if (monsterDetectorComponent.detectedMonsters.Count + 1 < triggerCount)
            {
                // Counts the entering monster as one more. With 3 required and 1 already detected,
                // 2 < 3, so the not-enough line shows; with 2 detected, the correct line shows
                // instead.
                Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(monsterDetectorDialogueReact.notEnoughReactDialogueInfo, monsterDetectorRequestorSpeaker, speakerHeight);
                return;
            }

            Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(monsterDetectorDialogueReact.correctReactDialogueInfo, monsterDetectorRequestorSpeaker, speakerHeight);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        var otherMonster = UnityEntitasHelper.GetSpecificEntity<GameEntity>(other.gameObject);


        if (otherMonster == null || !otherMonster.hasBaseEnemyBehaviour || !IsSearchActive() || otherMonster.isNPC)
        {
            return;
        }

        // Runs on every physics step while a matching monster stays inside; FadeIn returns at once
        // when the beacon is already faded in.
        if (IsValidEntry(otherMonster))
        {
            var reviveBeaconBehaviour = GetLinkedEntity().reviveBeaconReference.value.transform.value.GetComponent<MonsterDetectionBeaconBehaviour>();
            reviveBeaconBehaviour.FadeIn();
        }
    }

    private bool HasDetectedMonsterRequiredCountValidEntries()
    {
        var me = GetLinkedEntity();
        var Config = me.monsterDetectorInfo.targetUnit;
        var monsterDetectorComponent = me.monsterDetectorResultInfo;
        var triggerCount = me.monsterDetectorInfo.requiredCount;
        // Counts down the required number once per detected monster with the target config, so a
        // required count of zero is met even with no monsters detected.
        foreach (var t in monsterDetectorComponent.detectedMonsters)
        {
            if (t.unitConfig.value == Config)
                triggerCount--;
        }
        return triggerCount <= 0;
    }

    public void FlagMonsterTargetDetectionSuccess()
    {
        // Raises OnSuccessfulDetection for whatever listeners are attached.
        OnSuccessfulDetection?.Dispatch();
    }

    private bool IsSearchActive()
    {
        var me = GetLinkedEntity();
        if (me == null || !me.hasMonsterDetectorInfo || me.monsterDetectorInfo.targetUnit == null || !me.hasReviveBeaconReference)
        {
            return false;
        }
        return true;
    }

    private bool IsValidEntry(GameEntity entity)
    {
        if (!entity.hasBaseEnemyBehaviour)
        {
            return false;
        }
        var eConfig = entity.baseEnemyBehaviour.value.config;
        var Config = GetLinkedEntity().monsterDetectorInfo.targetUnit;
        // Matches only when both refer to the same unit config object.
        return eConfig == Config;
    }
}
