/*
 * Condition that lets a chest pass only when its required key, if it has one, is present in the
 * current save file; target entities are not inspected.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar{

    public class ChestInteractionCondition : BaseInteractionCondition {
        
        protected override bool ValidateImplementation(InteractableBehaviour interactable,
            HashSet<GameEntity> targetEntities)
        {
            // A non-chest interactable logs an error and always fails, while a chest with no
            // requiredKey always passes.
            if (interactable is ChestBehaviour chestBehaviour)
            {
                if (chestBehaviour.requiredKey != null)
                {
                    if (!SaveGameKeyData.currSaveFileInstance.ContainsKey(chestBehaviour.requiredKey))
                    {
                        return false;
                    }
                }
                return true;
            }
            Debug.LogError($"Interactable under {interactable.gameObject} is using chest unlock condition when it's not a chest! Interaction has been disabled.");
            return false;
        }
    }
}
