/*
 * Drops a player-controlled entity's roll command only once Time.time passes its absolute
 * lifetime; unlike the attack and spell clears, no processed flag is checked.
 */
using Entitas;
using UnityEngine;
/// <summary>
/// Remove roll command once executed
/// </summary>
public class ClearRollCommand : ICleanupSystem
{
    readonly IGroup<GameEntity> entities;
    public ClearRollCommand(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled));
    }

    public void Cleanup()
    {
        float currTime = Time.time;
        foreach (GameEntity e in entities)
        {
            if ((e.hasRollCommand == true) && currTime > e.rollCommand.lifetime)
            {
                e.RemoveRollCommand();
            }
        }
    }
}
