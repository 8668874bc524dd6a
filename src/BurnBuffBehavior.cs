/*
 * Burn buff. On start it shortens the duration by the target's fire resistance, arms the tick
 * countdown, increments the target's burn counter and tints its sprite. Each tick turns
 * buffTickInfo into a pooled attack that carries the source agent's modifiers, fires it at the
 * target and flashes it. On end it decrements the counter and removes the tint. The counter counts
 * concurrent burns, so each start must be matched by one end.
 */
using Entitas;
using UnityEngine;

[HideBuffStart]
[HideBuffEnd]
[BuffDealsDamage]
public class BurnBuffBehavior : BuffBehavior, IBuffStart, IBuffTick, IBuffEnd
{
    public Color burnTintColor;
    public Color burnTickTintColor;

    /// <summary>
    /// This is read from the addressable game config each time it is accessed.
    /// </summary>
    public static float damageAmpMultiplier => AddressableSingletonScriptableObject<GameConfig>.Instance.combatDamageConfig.burnDamageAmplifyMultiplier;

    public void OnBuffStart(CombatTimedBuff buff, GameEntity target)
    {
        // Apply the burn resistance
        if (target.hasAdvancedStatModifiers)
        {
            int mod = target.advancedStatModifiers.value.GetModifier(AdvancedStatType.FIRE_RESISTANCE_PERCENTAGE);
            // The duration is scaled by the unresisted share. With 25% resistance, 4 s becomes 4 *
            // 75 / 100 = 3 s. At 100% resistance the duration becomes zero.
            buff.duration *= ((float)(100 - mod)) / 100;
        }

        // The first tick comes one full tick interval after the buff starts.
        buff.currTickCooldown = buff.tickFrequency;

        if (target.hasBurnCounter)
        {
            target.burnCounter.value++;
        }
        else
        {
            // The first burn creates the component with a count of one; later burns only increment
            // it.
            target.ReplaceBurnCounter(1);
        }

        if (!target.hasRendererTinter) return;

        if (target.rendererTinter.value is SpriteRendererTinter tinter)
        {
            tinter.ApplyTint(burnTintColor, 0.15f, DG.Tweening.Ease.Linear);
        }
    }

    public void OnBuffTick(CombatTimedBuff buff, GameEntity target)
    {
        // Each tick builds a fresh pooled attack event from the tick template.
        var attack = buff.buffTickInfo.GetAttackEventInfo();

        // Set attack as weak so it uses the normal on hit
        attack.attackInfo.eventFlags |= CombatEventFlags.IS_WEAK_HIT
            | CombatEventFlags.NO_TINT_ON_HIT
            | CombatEventFlags.NO_HIT_RUMBLE
            | CombatEventFlags.ATTACK_IS_UNBLOCKABLE
            | CombatEventFlags.ATTACK_BYPASSES_IFRAMES;

        // If the source still has a combat agent, its modifiers are merged into the attack. Tick
        // damage therefore uses the source's bonuses as they stand at tick time.
        CombatParameterModifiers combatAgentLinkedMods = null;

        if (buff.source != null &&
            buff.source.hasCombatAgent &&
            buff.source.combatAgent.value != null)
        {
            combatAgentLinkedMods = buff.source.combatAgent.value.modifiers;
        }

        if (combatAgentLinkedMods != null)
            attack.attackInfo.modifiers.CombineParameters(combatAgentLinkedMods);

        // Deal the damage
        Contexts.sharedInstance.combat.CreateAttackEventWithTarget(attack, target);

        if (!target.hasRendererTinter) return;

        target.rendererTinter.value.Flash(burnTickTintColor, 0.15f);
    }

    public void OnBuffEnd(CombatTimedBuff buff, GameEntity target)
    {
        // This assumes the counter component exists, which OnBuffStart always creates or
        // increments.
        target.burnCounter.value -= 1;
        if (!target.hasRendererTinter) return;

        if (target.rendererTinter.value is SpriteRendererTinter tinter)
        {
            tinter.RemoveTint(burnTintColor, 0.15f, DG.Tweening.Ease.Linear);
        }
    }
}
