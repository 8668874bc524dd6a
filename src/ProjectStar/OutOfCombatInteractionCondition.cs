/*
 * Condition that fails as soon as any target entity is in combat mode. It passes when there are no
 * targets or none are in combat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectStar{

    [Serializable]
    public class OutOfCombatInteractionCondition : BaseInteractionCondition {

        protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
        {
            foreach (var targetEntity in targetEntities)
            {
                if (targetEntity.isInCombatMode)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
