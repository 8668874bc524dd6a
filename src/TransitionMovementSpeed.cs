/*
 * Whenever an entity enters or leaves water, sets its maximum move speed from the player config.
 * It uses the float speed while the entity is in water and the normal speed otherwise.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class TransitionMovementSpeed : ReactiveSystem<GameEntity>
{
    public TransitionMovementSpeed(Contexts contexts) : base(contexts.game) { }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            var speed = e.isinWater ? 
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.floatMaxMoveSpeed : AddressableSingletonScriptableObject<GameConfig>.Instance.player.maxMoveSpeed;
            // The same value fills all three fields of MaxMoveSpeed.
            e.ReplaceMaxMoveSpeed(speed, speed, speed);
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Monsters and disabled entities keep their speed. Every other entity whose water state
        // changed gets the player config values.
        return !entity.isMonster && entity.isEnabled;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.inWater.AddedOrRemoved());
    }
}
