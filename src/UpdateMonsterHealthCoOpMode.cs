/*
 * Rescales each living enemy's health whenever the game state's co-op flag is added or removed.
 * The multiplier is the configured co-op value in co-op mode and 1 otherwise. It scales the unit's
 * level-based config health, and current health keeps its ratio to max. Each monster's AI entity
 * also has its first three targets-in-range slots cleared.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateMonsterHealthCoOpMode : ReactiveSystem<GameStateEntity> {
    GameContext context;
    IGroup<GameEntity> activeMonsters;

    public UpdateMonsterHealthCoOpMode(Contexts contexts) : base(contexts.gameState) {
        context = contexts.game;
        activeMonsters = context.GetGroup(GameMatcher.AllOf(GameMatcher.Enemy, GameMatcher.CombatAgent).NoneOf(GameMatcher.Killed));
    }


    protected override void Execute(List<GameStateEntity> entities) {
        var multiplier = 1f;
        if (Contexts.sharedInstance.gameState.isCoOpMode) {
            multiplier = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.CoOpHealthMultiplier;
        }
        
        foreach (var mon in activeMonsters) {
            var entityHealthRatio = mon.combatAgent.value.health;
            float ratio = (float)entityHealthRatio.currValue / (float)entityHealthRatio.maxValue;
            // The max is computed from config rather than from the current max, so leaving co-op
            // with multiplier 1 restores base health instead of compounding.
            mon.combatAgent.value.health.maxValue = Mathf.FloorToInt(mon.unitConfig.value.health.GetStatValue(mon.unitLevel.value) * multiplier);
            // E.g. 30 of 40 gives ratio 0.75; a new max of 60 yields FloorToInt(45) = 45.
            mon.combatAgent.value.health.currValue = Mathf.FloorToInt((float)mon.combatAgent.value.health.maxValue * ratio);
            var aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(mon);
            if (aiEntity != null && aiEntity.hasTargetsInRange) {
                var targetInRange = aiEntity.targetsInRange;
                targetInRange.value[0] = null;
                targetInRange.value[1] = null;
                targetInRange.value[2] = null;
            }
        }
    }

    protected override bool Filter(GameStateEntity entity) {
        return true;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context) {
        return context.CreateCollector(GameStateMatcher.CoOpMode.AddedOrRemoved());
    }
}
