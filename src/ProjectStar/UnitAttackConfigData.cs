/*
 * Serializable attack settings for units. UnitAttackConfig holds the animator override,
 * runtime-only direction and position, and an effect list; UnitMainAttackConfig adds element,
 * damage multiplier, attack tell, melee, chasing and hitbox options. Odin attributes show fields
 * according to attack type and flags. The copy constructor duplicates a config field by field,
 * LegacyConfig maps an older EnemyMainAttackConfig onto the matching fields, and ChangeEffectsName
 * sets the effects label from the attack type.
 */
namespace ProjectStar {
  using System;
  using System.Collections.Generic;
  using Sirenix.OdinInspector;
  using UnityEngine;

  [Serializable]
  public abstract class UnitAttackConfig {
    [Space]
    public AnimatorOverrideController animatorOverride;

    /// <summary>
    /// Runtime-only values that are not serialized, so a loaded config starts them at Vector3.zero.
    /// </summary>
    [NonSerialized] public Vector3 direction;

    [NonSerialized] public Vector3 position;

    public List<EffectConfigBase> effects;

    /// <summary>
    /// Hidden label text whose default matches the MELEE wording set by ChangeEffectsName.
    /// </summary>
    [HideInInspector] public string effectString = "Effects on Target on Hit";
  }

  [Serializable]
  public class UnitMainAttackConfig : UnitAttackConfig {
    [Space]
    public Elemental attackElement;

    /// <summary>
    /// Defaults to 1, so a new config scales attack damage by one.
    /// </summary>
    public float attackMultiplier = 1f;
    public bool requireAttackTell = false;
    [ShowIf(nameof(requireAttackTell))]
    public GameObject AttackTell;

    public AttackType attackConfigType;
    [ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public MeleeAttackType meleeAttackType;
    [ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public bool chasing = false;
    [ShowIf(nameof(chasing)), LabelText("Chasing Speed")]
    public float chasingSpeed = 3f;
    [ShowIf(nameof(chasing))]
    public bool overrideAcceleration = false;
    /// <summary>
    /// The expression shows this field only when chasing and overrideAcceleration are both true.
    /// </summary>
    [ShowIf("@chasing && overrideAcceleration"), LabelText("Accelleration Speed Override")]
    public float accelerationSpeedOverride = 0;
    public float tickFrequency = 0.2f;
    [ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public float maxJumpingDistance;

    /// <summary>
    /// Used only by ShowIf, so the hitbox is shown only for CHARGE melee attacks.
    /// </summary>
    private bool isAttackCharge => this.meleeAttackType == MeleeAttackType.CHARGE;

    [ShowIf(nameof(isAttackCharge))]
    public HitBoxData hitbox;

    /// <summary>
    /// Runtime target reference, hidden from the inspector; the copy constructor carries it over.
    /// </summary>
    [HideInInspector] public GameEntity targetEntity;

    // legacy config, not proper refacoring at this moment because data is still required to be serialized.
    // This is only used for backward compatibility for encounters.
    private void LegacyConfig(EnemyMainAttackConfig legacyConfig) {
      // Only fields that EnemyMainAttackConfig has are taken; element, multiplier, chasing and the
      // rest keep their current values, and the effects list reference is shared with the legacy
      // config.
      this.animatorOverride = legacyConfig.animatorOverride;
      this.attackConfigType = legacyConfig.attackConfigType;
      this.AttackTell = legacyConfig.AttackTell;
      this.meleeAttackType = legacyConfig.meleeAttackType;
      this.scale = legacyConfig.scale;
      this.hitbox = legacyConfig.hitbox;
      this.effects = legacyConfig.effects;
    }

    // Not applicable for now. Modify the hitbox of the entity instead.
    [HideInInspector, Range(0, 10f), ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public float scale = 1f;

    public UnitMainAttackConfig() { }

    /// <summary>
    /// The effects list is assigned by reference, so the copy and its source share one List and
    /// edits to it show in both.
    /// </summary>
    public UnitMainAttackConfig(UnitMainAttackConfig copy) {
      this.animatorOverride = copy.animatorOverride;
      this.attackConfigType = copy.attackConfigType;
      this.AttackTell = copy.AttackTell;
      this.meleeAttackType = copy.meleeAttackType;
      this.scale = copy.scale;
      this.hitbox = copy.hitbox;
      this.effects = copy.effects;
      this.targetEntity = copy.targetEntity;
      this.attackElement = copy.attackElement;
      this.attackMultiplier = copy.attackMultiplier;
      this.chasing = copy.chasing;
      this.chasingSpeed = copy.chasingSpeed;
      this.accelerationSpeedOverride = copy.accelerationSpeedOverride;
      this.effectString = copy.effectString;
      this.maxJumpingDistance = copy.maxJumpingDistance;
      this.meleeAttackType = copy.meleeAttackType;
      this.position = copy.position;
      this.tickFrequency = copy.tickFrequency;
      this.requireAttackTell = copy.requireAttackTell;
      this.overrideAcceleration = copy.overrideAcceleration;
    }

    /// <summary>
    /// Maps MELEE, RANGED and SPELL to their labels; any other attack type leaves the current
    /// label.
    /// </summary>
    private void ChangeEffectsName() {
      if (this.attackConfigType == AttackType.MELEE) {
        this.effectString = "Effects on Target on Hit";
      } else if (this.attackConfigType == AttackType.RANGED) {
        this.effectString = "Effects on Source on Fire";
      } else if (this.attackConfigType == AttackType.SPELL) {
        this.effectString = "Effects on Source on Cast";
      }
    }
  }
}
