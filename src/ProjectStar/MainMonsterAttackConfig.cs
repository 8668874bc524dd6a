/*
 * A ScriptableObject asset holding one monster attack config. Changing attackConfigType in the
 * inspector replaces attackConfig with a fresh EnemyMainAttackConfig, whatever type was picked,
 * and earlier values are discarded.
 */
namespace ProjectStar {
  using UnityEngine;
  using Sirenix.OdinInspector;

  [CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/MainMonsterAttackConfig", order = 1)]
  public class MainMonsterAttackConfig : ScriptableObject {
    [OnValueChanged(nameof(OnAttackConfigTypeChanged))]
    public AttackType attackConfigType;

    public MonsterAttackConfig attackConfig;

    void OnAttackConfigTypeChanged() => this.attackConfig = new EnemyMainAttackConfig();
  }
}
