/*
 * Heals combat agents inside a healer's region once that healer's timer reaches its interval, and
 * resets the timers of healers not counting toward a tick. Execute rebuilds activeTicks with each
 * active healer still below its interval; Cleanup then zeroes the timer of every other healer,
 * which covers those that just fired, inactive ones and those with nobody in range. Execute must
 * therefore run before Cleanup within a frame.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

public class HealRegionHandler : ICleanupSystem, IExecuteSystem
{
    IGroup<GameEntity> entities;
    IGroup<GameEntity> allHealers;
    private List<GameEntity> activeTicks = new();

    public HealRegionHandler(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.InHealRegion, GameMatcher.CombatAgent));
        allHealers = contexts.game.GetGroup(GameMatcher.Healer);
    }

    public void Execute()
    {
        activeTicks.Clear();
        foreach (GameEntity entity in entities)
        {
            GameEntity healer = entity.inHealRegion.healer;
            if (healer.isInactive)
            {
                continue;
            }

            CombatAgent combatAgent = entity.combatAgent.value;
            // Every agent in a ready healer's region is healed on the same frame, because that
            // healer's timer is reset only in Cleanup.
            if (healer.timer.elapsed >= healer.healer.healInterval)
            {
                // Tick heal the combat agent
                int healAmount = healer.healer.healFixedValue != 0 ? healer.healer.healFixedValue : (int)(healer.healer.healFactor * combatAgent.health.maxValue);
                // Agents at full health get no heal, flash or sound, yet the healer is not added
                // to activeTicks, so its timer still resets.
                if (combatAgent.health.currValue < combatAgent.health.maxValue)
                {
                    combatAgent.Heal(healAmount);

                    if (entity.isPlayerShip)
                    {
                        // Flash
                        if (entity.hasRendererTinter)
                        {
                            ReviveConfig reviveConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.reviveConfig;
                            entity.ReplaceTint(TintType.FLASH, reviveConfig.tickTintColour, reviveConfig.tickTintPulseDuration);
                        }

                        Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipRepair);
                    }
                }
            }
            else if (!activeTicks.Contains(healer))
            {
                // Since there might be multiple healers affecting, only mark those ticks for activity
                activeTicks.Add(healer);
            }
        }
    }

    public void Cleanup()
    {
        // Reset timers of inactive healers
        foreach (GameEntity healer in allHealers)
        {
            if (!activeTicks.Contains(healer))
            {
                healer.timer.elapsed = 0;
            }
        }
    }
}
