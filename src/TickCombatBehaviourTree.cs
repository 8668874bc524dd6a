/*
 * Ticks the behaviour tree of one in-combat, non-culled entity per Execute, walking the group
 * round-robin with a currentIndex kept between calls.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Entitas;

public class TickCombatBehaviourTree : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    private int currentIndex;
    private List<GameEntity> buffer = new List<GameEntity>(16);

    public TickCombatBehaviourTree(Contexts contexts)
    {
        //Collect the tick components from world
        entities = contexts.game.GetGroup(
            GameMatcher.AllOf(GameMatcher.BehaviourTree, GameMatcher.InCombatMode)
            .NoneOf(GameMatcher.CulledVisuals));
    }

    public void Execute()
    {
        if(entities.count == 0)
        {
            return;
        }

        // The group is copied into buffer on each call, so the index refers to the current
        // membership.
        entities.GetEntities(buffer);

        const int tickCount = 1;

        int batchCount = tickCount;
        if (entities.count < batchCount)
        {
            batchCount = entities.count;
        }

        // Tick within a certain range
        for (var i = 0; i < batchCount; i++)
        {
            // Incrementing before the read and wrapping at the group size keeps currentIndex
            // valid; for example, with two entities the ticked index alternates 1, 0, 1.
            currentIndex++;

            if (currentIndex >= entities.count)
            {
                currentIndex = 0;
            }

            GameEntity enemyAndPlayers = buffer[currentIndex];

            BehaviorManager.instance.Tick(enemyAndPlayers.behaviourTree.value);
        }
    }
}
