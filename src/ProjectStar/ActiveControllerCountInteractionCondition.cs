/*
 * Interaction condition that passes when the controller count from ControllerManager is at least
 * minRequiredCount; it ignores both the interactable and the target entities.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace ProjectStar {

    [Serializable]
    public class ActiveControllerCountInteractionCondition : BaseInteractionCondition
    {
        public int minRequiredCount;

        protected override bool ValidateImplementation(InteractableBehaviour interactable, System.Collections.Generic.HashSet<GameEntity> targetEntities)
        {
            return ControllerManager.Instance.GetControllerCount() >= minRequiredCount;
        }
    }
}
