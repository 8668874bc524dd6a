/*
 * Copies each entity's position component onto its Unity transform on every execute, so the
 * transform follows the position component.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

public class WritePositionToTransform : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public WritePositionToTransform(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Position, GameMatcher.Transform));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            e.transform.value.position = e.position.value;
        }
    }
}
