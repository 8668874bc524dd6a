/*
 * Each frame, flattens the facing vector of every visible monster restricted to the X axis,
 * keeping its X component and zeroing Y and Z.
 */
using Entitas;
using UnityEngine;

public class ForceAllFrontFacingMonsters : IExecuteSystem
{
    private IGroup<GameEntity> entities;

    public ForceAllFrontFacingMonsters(Contexts contexts)
    {
        this.entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.XAxisOnly).NoneOf(GameMatcher.CulledVisuals));
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            entity.facing.value = new Vector3(entity.facing.value.x, 0, 0);
        }
    }
}
