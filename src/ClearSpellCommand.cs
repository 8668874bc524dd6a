/*
 * Cleanup drops a player-controlled entity's spell command when it is processed, when Time.time
 * passes its absolute lifetime, or whenever the game context has spell casting blocked.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Remove spell command once executed
/// </summary>
public class ClearSpellCommand : ICleanupSystem
{
    readonly IGroup<GameEntity> entities;
    GameContext context;

    public ClearSpellCommand(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled));
        context = contexts.game;
    }

    public void Cleanup()
    {
        float currTime = Time.time;
        foreach (GameEntity e  in entities)
        {

            if (e.hasSpellCommand == false)
            {
                continue;
            }

            // While casting is blocked, a queued command is discarded instead of waiting for the
            // block to lift.
            if (currTime > e.spellCommand.lifetime 
                || e.spellCommand.processed 
                || context.isSpellCastBlocked)
            {
                e.RemoveSpellCommand();
            }
            

        }
    }
}
