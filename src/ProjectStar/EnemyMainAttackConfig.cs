/*
 * Serializable enemy attack settings built on MonsterAttackConfig. Odin attributes show the attack
 * tell, melee type, hitbox and scale only when attackConfigType is MELEE, and hide the type field
 * while an animator override is assigned.
 */
namespace ProjectStar {
  using System;
  using Sirenix.OdinInspector;
  using UnityEngine;

  [Serializable]
  public class EnemyMainAttackConfig : MonsterAttackConfig {
    [HideIf(nameof(animatorOverride))]
    public AttackType attackConfigType;

    [ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public GameObject AttackTell;

    [ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public MeleeAttackType meleeAttackType;

    [ShowIf(nameof(attackConfigType), AttackType.MELEE)] public HitBoxData hitbox;

    // Not applicable for now. Modify the hitbox of the entity instead.
    [Range(0, 10f), ShowIf(nameof(attackConfigType), AttackType.MELEE)]
    public float scale = 1f;
  }
}
