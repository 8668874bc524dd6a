using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProjectStar;

/// <summary>
/// Validates interaction only if ALL players are interacting with this interactable.
/// </summary>
public class RequireAllPlayersInteractionCondition : BaseInteractionCondition
{
    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        // Walks player ids 0 to playerNum minus one, so it assumes ids are dense from zero; with
        // zero players the loop is skipped and the check passes.
        for (int i = 0; i < ControllerManager.Instance.playerNum; i++)
        {
            // A player id with no entity gives no match in targetEntities, so the check fails
            // rather than being skipped.
            GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);

            // Player is not even interacting with this interactable, don't validate interaction
            if (!targetEntities.Contains(player))
                return false;
        }

        return true;
    }
}
