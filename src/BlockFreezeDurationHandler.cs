/*
 * Counts down each BlockFreezeDuration component by frame time and removes the component once its
 * remaining duration drops below zero.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class BlockFreezeDurationHandler : IExecuteSystem {

    readonly IGroup<GameEntity> entities;
    readonly List<GameEntity> buffer = new List<GameEntity>(4);

    public BlockFreezeDurationHandler(Contexts contexts) {
        entities = contexts.game.GetGroup(GameMatcher.BlockFreezeDuration);
    }

    public void Execute() {
        if (entities.count == 0) {
            return;
        }
        // The group is copied into a buffer first, because removing the component takes the entity
        // out of the group while the loop runs.
        entities.GetEntities(buffer);
        float deltaTime = Time.deltaTime;
        foreach (var iter in buffer) {
            var blockScrollDuration = iter.blockFreezeDuration;
            blockScrollDuration.duration -= deltaTime;
            if(blockScrollDuration.duration < 0) {
                iter.RemoveBlockFreezeDuration();
            }
        }
    }
}
