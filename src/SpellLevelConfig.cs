/*
 * Runs one mana-costing spell level for an entity. CastSpell refuses with feedback when mana is
 * short. Otherwise it activates cast equipment effects, fires the spawner, spends mana with a
 * chance of refund, and plays the cast effects. For levels that are not stackable, the spawned
 * objects are tracked per owner in the entity's spell tracker, keyed by this config.
 * ClearSpawnedSpellProxies ends the previous batch before UpdateSpawnedSpells records the new one.
 */
using ProjectStar;
using ProjectStar.Haptics;
using System.Collections.Generic;
using UnityEngine;



[System.Serializable]
public class SpellLevelConfig : SpellLevelConfigBase
{
    // config
    public int manaCost;

    public override void CastSpell(GameEntity entity, AttackEventInfo attackEventInfo) {
        var spawnPos = entity.transform.value.position;
        var manaGauge = entity.mana.value;

        // check if insufficient mana
        if (entity.mana.value.currValue < GetUsageCost()) {
            var development = AddressableSingletonScriptableObject<GameConfig>.Instance.development;

            var notEnoughManaVfx = development.notEnoughManaVfx;
            var vfxConfig = notEnoughManaVfx.vfx.GetComponent<VFXData>();

            Transform vfxTrans;
            spawnPos = GameplayHelper.GetSpawnPosition(notEnoughManaVfx, entity, out vfxTrans);
            
            var vfx = development.notEnoughManaVfx.Spawn(spawnPos, attackEventInfo.source, notEnoughManaVfx.VFXSpawnPoint);
            Contexts.sharedInstance.input.SetVibration(entity.playerId.value, VibrationPresetReferences.NoMana);
            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.noMana, spawnPos);
            // Returning here spends no mana and skips equipment effects, spawning and all cast
            // effects.
            return;
        }
        else
            CombatHelper.ActivatePassiveEquipmentEffects(entity, Ability.ActivationCondition.ON_CAST_SPELL, attackEventInfo);

        var spawnedObjs = spellFirer.Spawn(spawnPos, attackEventInfo);
        // For non-stackable levels, earlier spawns from this level are ended and replaced in
        // tracking, so only the latest cast's objects remain.
        if (!stackable)
            UpdateSpawnedSpells(entity, spawnedObjs);

        var combat = Contexts.sharedInstance.combat;

        // update mana reserced
        manaGauge.currValue -= GetUsageCost();
        if (entity.hasAdvancedStatModifiers)
        {
            // The modifier is a percentage, scaled by 0.01: 25 gives a 0.25 chance, and 100 or
            // more always refunds.
            bool validManaOnSpellCastRefund = UnityEngine.Random.Range(0f, 1f) <= entity.advancedStatModifiers.value.GetModifier(AdvancedStatType.MANA_ON_SPELLCAST_REFUND_PERCENTAGE_CHANCE) * 0.01f;
            if (validManaOnSpellCastRefund)
            {
                manaGauge.currValue += GetUsageCost();
            }
        }

        if (vfxEffect != null) 
            vfxEffect.ProcessOnCastEffect(attackEventInfo);

        if (tintEffect != null) 
            tintEffect.ProcessOnCastEffect(attackEventInfo);

        if (cameraShakeEffect != null) {
            cameraShakeEffect.ShakeCamera();
            // Unless overrideInputRumble is set, the shake's vibration replaces inputRumbleEffect
            // on this asset, and the replacement persists to later casts.
            inputRumbleEffect = overrideInputRumble ? inputRumbleEffect : cameraShakeEffect.inputVibration;
        }

        if (soundEffect != null) {
            Contexts.sharedInstance.audio.PlaySound(soundEffect, spawnPos);
        }

        // Only entities with a player id get controller vibration.
        if (entity.hasPlayerId)
            Contexts.sharedInstance.input.SetVibration(entity.playerId.value, inputRumbleEffect);
    }
    
    public override int GetUsageCost() => manaCost;

    /// <summary>
    /// Makes sure the tracker has a list for this config, sized to the spawner's spawn count. Each
    /// tracked entity that has a lifetime gets elapsed set equal to its lifetime value, which uses
    /// it up. The list is then emptied, so entities without a lifetime are only dropped from
    /// tracking.
    /// </summary>
    public void ClearSpawnedSpellProxies(GameEntity owner) {
        var spellTracker = owner.spellTracker.value;
        if (!spellTracker.ContainsKey(this)) {
            spellTracker[this] = new List<GameEntity>(spellFirer.spawnCount);
        }

        foreach (var proxyEntity in spellTracker[this]) {
            if (proxyEntity.hasLifetime) {
                proxyEntity.lifetime.elapsed = proxyEntity.lifetime.value;
            } 
        }

        spellTracker[this].Clear();
    }

    void UpdateSpawnedSpells(GameEntity owner, IEnumerable<GameObject> spawnedObjs) {
        // Clearing first also makes sure the list exists before the Adds below.
        ClearSpawnedSpellProxies(owner);

        var spellTracker = owner.spellTracker.value;
        foreach(var spawnedObj in spawnedObjs) {
            var proxyEntity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(spawnedObj);
            // Links each spawned entity back to its owner and this config, then tracks it.
            proxyEntity.AddSpellReference(owner, this);
            spellTracker[this].Add(proxyEntity);
        }
    }
}
