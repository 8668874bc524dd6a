/*
 * Abstract spell level that holds the shared configuration. This covers display text, element,
 * icon, the spawner, cast effects and localization terms. Subclasses implement casting and cost:
 * ammo for the ship cannon and mana for player spells. The typed getters cast spellFirer to one
 * spawner kind. The query helpers build on them to find the attack stat or to tell healing and
 * buff kinds apart. The localization methods manage terms for the name and the description.
 */
using ProjectStar;
using ProjectStar.Haptics;
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;



public abstract class SpellLevelConfigBase : GenericDatabaseEntry, ILocalizableData
{
    // config
    public string spellName;
    [TextArea]
    public string spellDescription;
    public ElementalType elementalType;
    public Sprite UISprite;
    /// <summary>
    /// Default vibration preset. A cast with a camera shake can replace it unless
    /// overrideInputRumble is set.
    /// </summary>
    public VibrationPresetReferences inputRumbleEffect = VibrationPresetReferences.Medium;
    public SpawningEffectConfigBase spellFirer;
    /// <summary>
    /// When false, SpellLevelConfig ends the previous spawns of this level before tracking new
    /// ones.
    /// </summary>
    public bool clearOnReceivingAttack;
    public bool stackable = true;

    [Header("Effects on cast")]
    public SpawnSourceVfxEffect vfxEffect;
    public TintSourceEffect tintEffect;
    public CameraShakeConfig cameraShakeEffect;
    public ChargeConfig chargeConfig;
    public SoundData soundEffect;
    public bool overrideInputRumble;

    [Header("Localization")]
    public string spellNameTerm;
    public string spellDescriptionTerm;

    public abstract void CastSpell(GameEntity entity, AttackEventInfo attackEventInfo);

    public abstract int GetUsageCost();

    // The returned instances of the spawning effect configs are only nullable/valid only if they are the correct spell type
    public ProjectileFirer GetProjectileFirer() {
        return spellFirer as ProjectileFirer;
    }

    public AoeCaster GetAoeCaster() {
        return spellFirer as AoeCaster;
    }

    public BuffConfig GetBuffConfig()
    {
        return spellFirer as BuffConfig;
    }

    /// <summary>
    /// This is intentionally inside the base script instead of spell script because ability is also tied to this attack class as well
    /// </summary>
    /// <returns></returns>
    public AttackStat GetAttackStat() {
        var projectileFirer = GetProjectileFirer();
        if (projectileFirer != null) {
            return projectileFirer.attackStat;
        }

        var aoeCaster = GetAoeCaster();
        if (aoeCaster != null) {
            return aoeCaster.attackStat;
        }

        var buffCaster = GetBuffConfig();
        if (buffCaster != null) {
            return buffCaster.dmgMultiplier;
        }

        return null;
    }

    /// NOTE: This method would probably require a rework in the future if there are more healing aoes/spells
    public bool IsHealingSpell()
    {
        var aoeCaster = GetAoeCaster();
        if(aoeCaster != null)
        {
            foreach(var aoe in aoeCaster.aoes)
            {
                return aoe.aoeInfo.onTickInfo.combatEventType == CombatEventType.HEAL;
            }
        }
        return false;
    }

    public bool IsIncomingDamagePercentageReductionBuff()
    {
        var buffCaster = GetBuffConfig();
        if(buffCaster != null)
        {
            AdvancedStatBuffBehavior buffBehavior = buffCaster.buff.behavior as AdvancedStatBuffBehavior;
            if(buffBehavior != null)
            {
                return buffBehavior.statType == AdvancedStatType.INCOMING_DAMAGE_PERCENTAGE_REDUCTION;
            }
        }
        return false;
    }

    /// <summary>
    /// True for any buff whose behavior is a combat modifier behavior, whatever its settings.
    /// </summary>
    public bool IsCombatModifierBuff()
    {
        var buffCaster = GetBuffConfig();
        if(buffCaster != null)
        {
            if(buffCaster.buff.behavior as CombatModifierBuffBehavior != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Terms are added only where text exists and no term is set. Category "Spells" with an object
    /// named "Fireball" gives "Spells/Fireball" and "Spells/Fireball_Description".
    /// </summary>
    public void GenerateLocalizedTerm(string category) {
        if (!string.IsNullOrEmpty(spellName) && string.IsNullOrEmpty(spellNameTerm))
            spellNameTerm = category + "/" + name;

        if (!string.IsNullOrEmpty(spellDescription) && string.IsNullOrEmpty(spellDescriptionTerm))
            spellDescriptionTerm = category + "/" + name + "_Description";
    }

    /// <summary>
    /// The out variable is reused for the description lookup. Terms absent from the collection
    /// leave their text as it is.
    /// </summary>
    public void UpdateLocalizedContents(IDictionary<string, string> collection) {
        if (!string.IsNullOrEmpty(spellNameTerm) && collection.TryGetValue(spellNameTerm, out string value)) {
            spellName = value;
        }

        if (!string.IsNullOrEmpty(spellDescriptionTerm) && collection.TryGetValue(spellDescriptionTerm, out value)) {
            spellDescription = value;
        }
    }

    /// <summary>
    /// Adds up to two pairs, skipping either one whose term is empty.
    /// </summary>
    public void GetLocalizedData(IList<LocalizedString> localizedStrings) {
        if (!string.IsNullOrEmpty(spellNameTerm)) {
            localizedStrings.Add(new LocalizedString(spellNameTerm, spellName));
        }

        if (!string.IsNullOrEmpty(spellDescriptionTerm)) {
            localizedStrings.Add(new LocalizedString(spellDescriptionTerm, spellDescription));
        }
    }

    /// <summary>
    /// Once cleared, update and export skip both texts until terms are generated again.
    /// </summary>
    public void RemoveGeneratedTerm() {
        spellNameTerm = string.Empty;
        spellDescriptionTerm = string.Empty;
    }
}
