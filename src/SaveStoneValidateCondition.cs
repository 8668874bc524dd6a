/*
 * Lets a save stone interaction pass only while the stone is not killed. On any other interactable
 * it logs an error and fails.
 */
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

/// <summary>
/// Checks if the Save Stone has not been killed.
/// </summary>
public class SaveStoneValidateCondition : BaseInteractionCondition
{
    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        // The as cast yields null for anything but a save stone, which falls through to the error
        // path.
        SaveStoneBehaviour saveStone = interactable as SaveStoneBehaviour;
        if (saveStone != null)
        {
            if (saveStone.killed)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        Debug.LogError($"Interactable under {interactable.gameObject} is using the Save Stone Interact condition when it's not a save stone! Interaction has been disabled.");
        return false;
    }
}
