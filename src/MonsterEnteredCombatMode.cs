/*
 * Reacts when InCombatMode is added to a game entity that is a monster or has EnemyShipBehaviour,
 * restarting its recovery timer with AggroDelay as the stat. Entities that have left combat mode
 * again before Execute runs are filtered out. Each handled entity is expected to have a recovery
 * component.
 */
using Entitas;
using System.Collections.Generic;

public class MonsterEnteredCombatMode : ReactiveSystem<GameEntity> {
    public MonsterEnteredCombatMode(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var entity in entities) {
            entity.recovery.stat = entity.recovery.AggroDelay;
            entity.recovery.elapsed = 0f;
        }
    }

    protected override bool Filter(GameEntity entity) {
        return (entity.hasEnemyShipBehaviour || entity.isMonster) && entity.isInCombatMode;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(
           GameMatcher.InCombatMode.Added());
    }
}
