/*
 * Input filter that allows an action only in one case: some interactable is in Accept state, the
 * player with the input's ID is among its triggered targets, and its InteractableBehaviour uses
 * that action ID.
 */
using System;
using Gardaro;

namespace ProjectStar
{
    [Serializable]
    public class InteractableInputActionFilter : InputActionFilter
    {
        public override bool CanProcess(int actionID, int userInputID)
        {
            var gameContext = Contexts.sharedInstance.game;
            foreach (var interactable in gameContext.GetGroup(GameMatcher.InteractableStatus))
            {
                if (interactable.interactableStatus.state == InteractableAcceptDenyState.Accept)
                {
                    // The user input ID is used directly as the player ID, so an ID with no player
                    // entity cannot match.
                    var triggeredTargetEntity = gameContext.GetEntityWithPlayerId(userInputID);
                    if (triggeredTargetEntity is not null && interactable.interactableStatus.triggeredTargetEntities.Contains(triggeredTargetEntity))
                    {
                        // Entities whose transform has no InteractableBehaviour are skipped.
                        if (interactable.transform.value.TryGetComponent<InteractableBehaviour>(out var interactableBehaviour))
                        {
                            if (interactableBehaviour.interactionInputActionID == actionID)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
