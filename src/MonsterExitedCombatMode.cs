/*
 * Reacts when InCombatMode is removed from a monster or enemy-ship entity and gives it the same
 * recovery reset as on entering: stat set to AggroDelay and elapsed set to zero. The filter drops
 * entities that are back in combat by the time Execute runs.
 */
using Entitas;
using System.Collections.Generic;

public class MonsterExitedCombatMode : ReactiveSystem<GameEntity> {
    public MonsterExitedCombatMode(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var entity in entities) {
            entity.recovery.stat = entity.recovery.AggroDelay;
            entity.recovery.elapsed = 0f;
        }
    }

    protected override bool Filter(GameEntity entity) {
        return (entity.hasEnemyShipBehaviour || entity.isMonster) && !entity.isInCombatMode;
    }

    protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.InCombatMode.Removed());
    }
}
