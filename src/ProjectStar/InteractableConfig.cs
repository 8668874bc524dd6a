/*
 * Serializable interactable down times: 3 for the rest portal by default, and 0.5 each for FSM
 * no-wait actions and after cutscenes.
 */
using System;
using UnityEngine;

namespace ProjectStar
{
    [Serializable]
    public class InteractableConfig
    {

        public float restPortalInteractableDownTime = 3.0f;

        [Tooltip(" for no wait FSM actions, this includes the duration of the previous dialogue pop up outro")]
        public float FSMInteractableNoWaitDownTime = 0.5f;

        public float FSMInteractablePostCutSceneDownTime = 0.5f;



    }
}
