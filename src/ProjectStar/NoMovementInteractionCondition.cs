/*
 * Condition that fails if any target entity is moving or is linked to a ship that is moving; an
 * empty set passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar{

    [Serializable]
    public class NoMovementInteractionCondition : BaseInteractionCondition {

        protected override bool ValidateImplementation(InteractableBehaviour interactable,
            HashSet<GameEntity> targetEntities)
        {
            foreach (var targetEntity in targetEntities)
            {
                // hasShipReference is checked first, so shipReference is only read when it is
                // present.
                if 
                    (targetEntity.isMoving || 
                        (targetEntity.hasShipReference && targetEntity.shipReference.entity.isMoving)
                    )
                {
                    return false;
                }
            }
            return true;
        }
    }
}
