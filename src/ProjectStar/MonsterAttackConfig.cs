/*
 * Abstract base for monster attacks built on TriggerBase. It serializes an animator override and
 * an effect list; direction and position are runtime-only and never saved.
 */
namespace ProjectStar {
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using Sirenix.OdinInspector;
  using ProjectStar.Triggers;


  public abstract class MonsterAttackConfig : TriggerBase {
    public AnimatorOverrideController animatorOverride;

    [NonSerialized] public Vector3 direction;

    [NonSerialized] public Vector3 position;

    [HeaderAttribute("Additional Effects")]
    public List<EffectConfigBase> effects;
  }
}
