using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

/// <summary>
/// Checks to see if the entity interacting with the save stone is in combat or not.
/// </summary>
public class SaveStoneInteractionCondition : BaseInteractionCondition
{
    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        if (interactable is SaveStoneBehaviour saveStone)
        {
            // One interacting entity in combat blocks everyone, and an empty target set passes.
            foreach (var entity in targetEntities)
            {
                if (entity.isInCombatMode)
                {
                    return false;
                }
            }

            return true;
        }

        // Misconfigured use logs and fails closed instead of allowing interaction.
        Debug.LogError($"Interactable under {interactable.gameObject} is using the Save Stone Interact condition when it's not a save stone! Interaction has been disabled.");
        return false;
    }
}
