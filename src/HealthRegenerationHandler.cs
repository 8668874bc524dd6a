/*
 * Regenerates health on visible combat agents with advanced stat modifiers in half-second ticks.
 * The regen percentage combines the base modifier with an extra in-water modifier for entities in
 * water or in a ship, and a tick counter component is added while that percentage is positive and
 * removed when it is zero.
 */
using Entitas;
using UnityEngine;

public class HealthRegenerationHandler : IExecuteSystem
{
    private GameContext context;
    private IGroup<GameEntity> advancedStatEntities;
    private IGroup<GameEntity> healthRegenEntities;

    public HealthRegenerationHandler(Contexts contexts)
    {
        context = contexts.game;
        advancedStatEntities = context.GetGroup(GameMatcher.AllOf(GameMatcher.CombatAgent, GameMatcher.AdvancedStatModifiers).NoneOf(GameMatcher.CulledVisuals));
    }

    public void Execute()
    {
        float deltaTime = Time.deltaTime;
        foreach (GameEntity entity in advancedStatEntities)
        {
            AdvancedStats advancedStats = entity.advancedStatModifiers.value;

            int healthRegenPercent = advancedStats.GetModifier(AdvancedStatType.HEALTH_REGEN_PERCENTAGE);
            if (entity.isinWater || entity.isInShip)
            {
                healthRegenPercent += advancedStats.GetModifier(AdvancedStatType.IN_WATER_HEALTH_REGEN_PERCENTAGE);
            }

            if (healthRegenPercent > 0 && !entity.hasHealthRegenTickCounter)
            {
                entity.AddHealthRegenTickCounter(0);
            }
            else if (healthRegenPercent == 0 && entity.hasHealthRegenTickCounter)
            {
                entity.RemoveHealthRegenTickCounter();
            }

            // Agents at zero health neither regenerate nor advance their counter.
            if (entity.hasHealthRegenTickCounter && entity.combatAgent.value.health.currValue > 0)
            {
                HealthRegenTickCounterComponent tickCounter = entity.healthRegenTickCounter;
                tickCounter.value += deltaTime;
                // At most one tick fires per frame; the excess over 0.5 carries into the next
                // tick.
                if (tickCounter.value > 0.5f)
                {
                    tickCounter.value -= 0.5f;

                    // Each tick restores half the per-second percentage of max health, rounded up:
                    // 3 percent on 150 max health gives ceil(2.25) = 3.
                    int healthRegen = Mathf.CeilToInt(healthRegenPercent * 0.01f * entity.combatAgent.value.health.maxValue * 0.5f);

                    entity.combatAgent.value.health.currValue += healthRegen;
                }
            }
        }
    }
}
