/*
 * Reapplies difficulty modifiers to every living enemy whenever the health-modifier component is
 * set on a game entity. Strength and magic base stats are rebuilt from level-based config times
 * the damage modifier, and max health from config times the health modifier, all rounded up.
 * Current health keeps its previous ratio to max.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateMonsterHealthDifficulty : ReactiveSystem<GameEntity> {
    GameContext context;
    IGroup<GameEntity> activeMonsters;

    public UpdateMonsterHealthDifficulty(Contexts contexts) : base(contexts.game) {
        context = contexts.game;
        activeMonsters = context.GetGroup(GameMatcher.AllOf(GameMatcher.Enemy, GameMatcher.CombatAgent).NoneOf(GameMatcher.Killed));
    }


    protected override void Execute(List<GameEntity> entities) {
        // Both modifiers are read from context singletons, but only the health one is watched, so
        // a change to the damage modifier alone waits for the next health trigger.
        float healthMultiplier = Contexts.sharedInstance.game.gameDifficultyHeathModifier.value;
        float damageMultiplier = Contexts.sharedInstance.game.gameDifficultyDamageModifier.value;

        foreach (var mon in activeMonsters) {
            var entityHealthRatio = mon.combatAgent.value.health;
            float ratio = (float)entityHealthRatio.currValue / (float)entityHealthRatio.maxValue;
            mon.combatAgent.value.stats.strStat.baseValue = Mathf.CeilToInt(mon.unitConfig.value.strength.GetStatValue(mon.unitLevel.value) * damageMultiplier);
            mon.combatAgent.value.stats.magicStat.baseValue = Mathf.CeilToInt(mon.unitConfig.value.magic.GetStatValue(mon.unitLevel.value) * damageMultiplier);
            mon.combatAgent.value.health.maxValue = Mathf.CeilToInt(mon.unitConfig.value.health.GetStatValue(mon.unitLevel.value) * healthMultiplier);
            // Rounding up keeps a small nonzero ratio from dropping to zero health: 0.01 × 50 =
            // 0.5 becomes 1.
            mon.combatAgent.value.health.currValue = Mathf.CeilToInt((float)mon.combatAgent.value.health.maxValue * ratio);
        }
    }

    protected override bool Filter(GameEntity entity) {
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.GameDifficultyHeathModifier));
    }
}
