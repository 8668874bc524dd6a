using System.Collections.Generic;
using Core;

/// <summary>
/// An entity's combat state: health, stats, parameter modifiers, advanced stats and the relays
/// through which combat events reach it. Heals stop at max health and damage at zero. Damage taken
/// while alive raises a CombatAgentHealthUpdatedEvent, from which CombatOnDeathCallbackHandler marks
/// the owner killed once health is at zero, so an agent dies once until it is healed again.
/// </summary>
public class CombatAgent
{
    /// <summary>
    /// Strength, magic and defence, each with its buffs.
    /// </summary>
    public class CombatStats
    {
        public CombatAgentStat strStat = new CombatAgentStat(0);
        public CombatAgentStat magicStat = new CombatAgentStat(0);
        public CombatAgentStat defStat = new CombatAgentStat(0);

        public CombatStats()
        {
        }

        /// <summary>
        /// Copies the base values and buffs into stats of its own, so changing the copy leaves the
        /// original as it was.
        /// </summary>
        public CombatStats(CombatStats other)
        {
            strStat = Copy(other.strStat);
            magicStat = Copy(other.magicStat);
            defStat = Copy(other.defStat);
        }

        private static CombatAgentStat Copy(CombatAgentStat stat)
        {
            return new CombatAgentStat(stat.baseValue) { buffs = new HashSet<StatBuff>(stat.buffs) };
        }
    }

    public ValueGauge health = new ValueGauge();
    public CombatStats stats = new CombatStats();
    public CombatParameterModifiers modifiers = new CombatParameterModifiers();
    public AdvancedStats advancedStats = new AdvancedStats();
    public CombatRelaysContainer combatRelays = new CombatRelaysContainer();

    /// <summary>
    /// A current health of zero or less starts the agent at full health.
    /// </summary>
    public void Init(int maxHealth, int currentHealth, int strength, int defence, int magic)
    {
        health = new ValueGauge(currentHealth > 0 ? currentHealth : maxHealth, maxHealth);
        stats.strStat.baseValue = strength;
        stats.defStat.baseValue = defence;
        stats.magicStat.baseValue = magic;
    }

    public virtual void TakeDamage(int damage)
    {
        bool wasAlive = health.currValue > 0;
        health.currValue -= damage;
        if (wasAlive)
        {
            Contexts.sharedInstance.game.CreateEntity().AddCombatAgentHealthUpdatedEvent(this);
        }
    }

    public virtual void Heal(int healAmount)
    {
        health.currValue += healAmount;
    }

    /// <summary>
    /// Applies the value the combat event worked out.
    /// </summary>
    public void TakeDamage(CombatEvent combatEvent)
    {
        TakeDamage(combatEvent.combatEventInfo.eventVal);
    }

    public void Heal(CombatEvent combatEvent)
    {
        Heal(combatEvent.combatEventInfo.eventVal);
    }
}
