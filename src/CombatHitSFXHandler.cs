/*
 * Plays hit and death sounds at each target's position. For a killed target, the death hit sound
 * defaults to the monster death hit. The attack's override or the ship destroyed sound can replace
 * it, and the unit's own death sound also plays when its config has one. A living target gets its
 * element's hit sound from the database, or the monster hit sound when there is none. Shield hits,
 * overrides and ships change this choice. Layered extra sounds from the attack play after the main
 * sound, except on shield hits, which stop early. Destructible hits use the monster hit sound, a
 * weak-hit sound, or the override.
 */
using Entitas;
using UnityEngine;
using UnityEngine.Serialization;

public class CombatHitSFXHandler : IExecuteSystem
{
    private CombatContext context;
    private AudioContext audioContext;
    private IGroup<CombatEntity> entities;
    private IGroup<CombatEntity> destructiblesEntities;
    private AudioConfig audioConfig;

    public CombatHitSFXHandler(Contexts contexts)
    {
        context = contexts.combat;
        audioContext = contexts.audio;
        audioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig;
        entities = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.Source,
                CombatMatcher.Target,
                CombatMatcher.CombatLog));
        destructiblesEntities = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.DestructibleHitEvent,
                CombatMatcher.AttackEventInfo));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var source = e.source.value;
            var target = e.target.value;
            var attackInfo = e.combatLog.value.combatEventInfo.attackInfo;
            var combatEventElementalType = attackInfo.eventElementalType;
            var additionalLayeredSFXList = attackInfo.additionalLayeredSFXs;
            Vector3 position = target.transform.value.position;
            SoundData soundToPlay = audioConfig.monsterDeathHit;
            if (target.isKilled)
            {
                // With overrideHitSfx set, a null death sound means ships fall back to
                // shipDestroyed, while other targets keep the monster death hit.
                if (attackInfo.overrideHitSfx)
                {
                    var newDeathHitSfx = attackInfo.newDeathHitSFX;
                    if (newDeathHitSfx != null)
                    {
                        soundToPlay = newDeathHitSfx;
                    }
                    else
                    {
                        soundToPlay = target.isShip ? audioConfig.shipDestroyed : soundToPlay;
                    }
                }
                else if (target.isShip)
                {
                    soundToPlay = audioConfig.shipDestroyed;
                }
                audioContext.PlaySound(soundToPlay, position);
                if (target.hasUnitConfig)
                {
                    var unitConfig = target.unitConfig.value;
                    if (unitConfig.deathSfx)
                    {
                        audioContext.PlaySound(unitConfig.deathSfx, position);
                    }
                }
            }
            else 
            {
                // TryGetHitSfx writes the element's hit sound into soundToPlay. When the database
                // has no entry for this element, the generic monster hit is used.
                if (!AddressableSingletonScriptableObject<HitSfxElementDatabase>.Instance.TryGetHitSfx(combatEventElementalType, out soundToPlay))
                {
                    soundToPlay = audioConfig.monsterHit;
                }
                // A shield block plays only the blocked-hit sound. The continue skips the
                // override, ship and layered sounds.
                if (attackInfo.eventFlags.HasFlag(CombatEventFlags.HIT_SHIELD))
                {
                    soundToPlay = audioConfig.blockedHit;
                    audioContext.PlaySound(soundToPlay, position);
                    continue;
                }
                if (attackInfo.overrideHitSfx)
                {
                    var newSfx = attackInfo.newHitSFX;

                    if (newSfx != null)
                    {
                        soundToPlay = newSfx;
                    }
                    else
                    {
                        // For ships, a null override gives shipEnemiesGetHit, while the path with
                        // no override gives shipGetHit.
                        soundToPlay = target.isShip ? audioConfig.shipEnemiesGetHit : soundToPlay;
                    }
                }
                else if (target.isShip)
                {
                    soundToPlay = audioConfig.shipGetHit;
                }
                audioContext.PlaySound(soundToPlay, position);
            }
            // This is reached for killed targets and for living targets that were not shield hits.
            foreach (var additionalSfx in additionalLayeredSFXList)
            {
                audioContext.PlaySound(additionalSfx, position);
            }
        }
        foreach (var e in destructiblesEntities)
        {
            var position = e.target.value.transform.value.position;
            var attackLog = e.attackEventInfo.value;
            var attackInfo = attackLog.attackInfo;
            var combatEventElementalType = attackInfo.eventElementalType;
            var additionalLayeredSFXList = attackInfo.additionalLayeredSFXs;
            var isWeakHit = attackInfo.eventFlags.HasFlag(CombatEventFlags.IS_WEAK_HIT);
            SoundData soundToPlay = audioConfig.monsterHit;
            // Unlike the combat log path, this override is used as it is even when null, and it
            // takes precedence over the weak-hit sound.
            if (attackInfo.overrideHitSfx)
            {
                soundToPlay = attackInfo.newHitSFX;
            }
            else if (isWeakHit)
            {
                soundToPlay = audioConfig.weakMonsterHit;
            }
            audioContext.PlaySound(soundToPlay, position);
            foreach (var additionalSfx in additionalLayeredSFXList)
            {
                audioContext.PlaySound(additionalSfx, position);
            }
        }
    }
}
