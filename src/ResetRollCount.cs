/*
 * Sets an entity's roll count back to zero when its Rolling flag is removed. When the system runs,
 * Filter checks again that the entity is still not rolling and still has a RollCount, so an entity
 * that started rolling again in the meantime keeps its count.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using System.Collections.Generic;
using ProjectStar;

public class ResetRollCount : ReactiveSystem<GameEntity>
{
    public ResetRollCount(Contexts contexts): base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach(var entity in entities)
        {
            entity.rollCount.value = 0;
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return !entity.isRolling && entity.hasRollCount;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Rolling.Removed());
    }
}
