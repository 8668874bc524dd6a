/*
 * Each cleanup pass drops a player-controlled entity's attack command once it is marked processed
 * or Time.time has passed its lifetime, which is an absolute game time, not a duration.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Remove attack command once executed
/// </summary>
public class ClearAttackCommand : ICleanupSystem
{
    readonly IGroup<GameEntity> entities;

    public ClearAttackCommand(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled));
    }

    public void Cleanup()
    {
        float currTime = Time.time;
        foreach (GameEntity e in entities)
        {
            if (e.hasAttackCommand == false)
            {
                continue;
            }

            if (currTime > e.attackCommand.lifetime || e.attackCommand.processed)
            {
                e.RemoveAttackCommand();
            }


        }
    }
}
