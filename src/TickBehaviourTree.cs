/*
 * Ticks behaviour trees for entities outside combat and not visually culled: every ship with a
 * waypoint is ticked on each Execute, while monsters are ticked round-robin, tickCount at a time,
 * using a currentIndex kept between calls.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Entitas;
using UnityEngine;

public class TickBehaviourTree : IExecuteSystem
{
    private readonly IGroup<GameEntity> shipEntities;
    private readonly IGroup<GameEntity> entities;

    private int currentIndex;
    private List<GameEntity> buffer = new List<GameEntity>(32);

    public TickBehaviourTree(Contexts contexts)
    {
        //Collect the tick components from world
        shipEntities = contexts.game.GetGroup(
            GameMatcher.AllOf(GameMatcher.BehaviourTree, GameMatcher.Ship, GameMatcher.Waypoint)
            .NoneOf(GameMatcher.CulledVisuals, GameMatcher.InCombatMode));
        
        entities = contexts.game.GetGroup(
            GameMatcher.AllOf(GameMatcher.BehaviourTree, GameMatcher.Monster)
            .NoneOf(GameMatcher.CulledVisuals, GameMatcher.InCombatMode));
    }

    public void Execute()
    {
        foreach (var ship in shipEntities)
        {
            BehaviorManager.instance.Tick(ship.behaviourTree.value);
        }

        if (entities.count == 0)
        {
            return;
        }

        entities.GetEntities(buffer);

        // With tickCount 1, one monster is ticked per Execute; with three monsters and
        // currentIndex 0, successive calls tick indices 1, 2, 0.
        const int tickCount = 1;

        int batchCount = tickCount;
        if (entities.count < batchCount)
        {
            batchCount = entities.count;
        }

        // Tick within a certain range
        for (var i = 0; i < batchCount; i++)
        {
            // The index advances before use and wraps when it reaches the group size, so a
            // shrinking group cannot push it past the buffer.
            currentIndex++;

            if (currentIndex >= entities.count)
            {
                currentIndex = 0;
            }

            GameEntity characterEntity = buffer[currentIndex];

            BehaviorManager.instance.Tick(characterEntity.behaviourTree.value);
        }
    }
}
