/*
 * Condition that passes only when every target entity is flagged as in a ship. The first entity
 * that is not fails it, and an empty set passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar{

    [Serializable]
    public class InShipInteractionCondition : BaseInteractionCondition {

        protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
        {
            foreach (var targetEntity in targetEntities)
            {
                if (!targetEntity.isInShip)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
