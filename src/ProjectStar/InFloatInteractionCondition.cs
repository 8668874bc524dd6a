/*
 * Condition that passes only when every target entity has an AttachableFloat component. The first
 * entity without one fails the check at once, and an empty target set passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar{

    [Serializable]
    public class InFloatInteractionCondition : BaseInteractionCondition {

        protected override bool ValidateImplementation(InteractableBehaviour interactable,
            HashSet<GameEntity> targetEntities)
        {
            foreach (var targetEntity in targetEntities)
            {
                if (!targetEntity.hasAttachableFloat)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
