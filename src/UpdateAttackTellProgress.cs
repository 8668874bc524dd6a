/*
 * Each frame, copies the linked game entity's animation progress into every attack-tell view's
 * fill. Tell entities flagged Destroyed or Inactive are excluded by the group.
 */
using UnityEngine;
using Entitas;

public class UpdateAttackTellProgress : IExecuteSystem
{
    GameContext gameContext;
    IGroup<GameEntity> entities;

    public UpdateAttackTellProgress(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.AttackTellView, GameMatcher.GameEntityId).NoneOf(GameMatcher.Destroyed, GameMatcher.Inactive));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var gameObject = gameContext.GetEntityWithId(e.gameEntityId.value);
            // The looked-up entity is used directly, so it must exist and have an animation
            // progress component.
            e.attackTellView.value.SetFill(gameObject.animationProgress.value);
        }
    }
}
