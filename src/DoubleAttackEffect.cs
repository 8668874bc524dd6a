/*
 * When a hit has a valid element, re-issues the attack against the same target as a pooled copy.
 * The copy is flagged as duplicated, spawns no new hitbox and scales its damage by
 * damageMultiplier.
 */
using UnityEngine;

public class DoubleAttackEffect : EffectConfigBase, ICombatEffect
{
    public ElementalType validElementalTypes;
    public float damageMultiplier;
    public bool effectsOnDuplicatedAttack;

    public void ProcessCombatEffect(CombatContext context, GameEntity source, GameEntity target, CombatLog combatLog)
    {
        // A duplicated attack is never duplicated again, which stops an endless chain.
        if (combatLog.attackEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.DUPLICATED_ATTACK))
        {
            return;
        }

        ElementalType elementalType = combatLog.attackEventInfo.attackInfo.eventElementalType;
        // An untyped attack counts as Physical.
        if (elementalType == 0)
        {
            elementalType = ElementalType.Physical;
        }

        if ((elementalType & validElementalTypes) == 0)
        {
            return;
        }

        AttackEventInfo newAttack = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        newAttack.Init(combatLog.attackEventInfo, effectsOnDuplicatedAttack);
        newAttack.attackInfo.eventFlags |= CombatEventFlags.DUPLICATED_ATTACK;
        newAttack.hitbox.hitboxType = HitboxType.NONE; // Does not require a new hitbox spawned.

        // Converted to a percentage change and truncated to int: 1.5 gives +50 and 0.5 gives -50.
        float additionalMult = damageMultiplier * 100f - 100f;
        newAttack.attackInfo.modifiers.Add(AbilityParameterType.PERCENTAGE_DAMAGE_MULTIPLICATIVE, (int)additionalMult);

        context.CreateAttackEventWithTarget(newAttack, target);
    }
}
