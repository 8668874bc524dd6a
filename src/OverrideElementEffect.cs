/*
 * Before an attack resolves, replaces its elemental type with the configured one; when several
 * such effects run, the last one processed wins.
 */
using UnityEngine;

public class OverrideElementEffect : EffectConfigBase, IPreAttackEffect
{
    public ElementalType elementalType;

    public void ProcessPreAttackEffect(CombatContext context, AttackEventInfo attack)
    {
        SetElementalType(attack);
    }

    private void SetElementalType(AttackEventInfo attack)
    {
        attack.attackInfo.eventElementalType = this.elementalType;
    }
}
