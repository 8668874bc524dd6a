/*
 * Collects player-controlled entities into a group. Execute walks that group with an empty loop
 * body, so each pass changes no state.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

public class UpdateWallColliders : IExecuteSystem
{
    private GameContext gameContext;
    private IGroup<GameEntity> entities;

    public UpdateWallColliders(Contexts contexts)
    {
        gameContext = contexts.game;
        entities = contexts.game.GetGroup(GameMatcher.AllOf(
            GameMatcher.PlayerControlled));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {

        }
    }
}
