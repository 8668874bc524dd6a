using Entitas;
using UnityEngine;
using ProjectStar;

/// <summary>
/// Remove interact command once executed or has passed lifetime
/// </summary>
public class ClearInteractCommand : ICleanupSystem
{
    readonly IGroup<GameEntity> entities;
    IGroup<InputEntity> inputStackUpdateEventEntities;

    public ClearInteractCommand(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled));

        inputStackUpdateEventEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
    }

    public void Cleanup()
    {
        float currTime = Time.time;

        // Runs first so commands invalidated by an input state change are cleared in this same
        // pass.
        ValidateInputStateChangeInteractCommandUpdateClear();

        foreach (GameEntity e in entities)
        {
            // Clears the interaction command, this is used when the player is interacting with objects in world
            if (e.hasInteractCommand)
            {
                // Uses >=, unlike the attack and roll systems which keep the command on the
                // deadline frame itself.
                if (currTime >= e.interactCommand.lifetime || e.interactCommand.processed)
                {
                    e.RemoveInteractCommand();
                }
            }

            // Clears the interaction command update, this is used when the player is interacting with objects in world
            if (e.hasInteractCommandUpdate)
            {
                if (e.interactCommandUpdate.completionParam >= 1.0f || !e.interactCommandUpdate.isValid)
                {
                    // Null out the completion param, indicating completion
                    e.ReplaceInteractCommandUpdate(e.playerId.value, -1, 0, false);
                }
            }
        }
    }

    /// <summary>
    ///  Clears interaction command update action if the player attempts to do anything else during the channeling update (such as opening pause menu)
    /// </summary>
    void ValidateInputStateChangeInteractCommandUpdateClear()
    {
        // Any input stack update that leaves the World state invalidates every player's channeling
        // update.
        foreach (var e in inputStackUpdateEventEntities)
        {
            InputState currentState = Contexts.sharedInstance.input.GetCurrentInputState();
            if (currentState != InputState.World)
            {
                foreach (var d in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
                {
                    if (d == null)
                        continue;

                    if (d.hasInteractCommandUpdate)
                    {
                        d.interactCommandUpdate.isValid = false;
                    }

                }
            }

        }
    }

}
