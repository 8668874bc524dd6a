/*
 * Condition that passes only when no target entity has an AttachableFloat, is in a ship, or is
 * transitioning. An empty target set passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar{

    [Serializable]
    public class OnLandInteractionCondition : BaseInteractionCondition {

        protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
        {
            foreach (var targetEntity in targetEntities)
            {
                if (targetEntity.hasAttachableFloat || targetEntity.isInShip || targetEntity.hasTransitioning)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
