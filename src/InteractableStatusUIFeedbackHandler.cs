/*
 * Each frame, turns failed-interaction and failed-validation events into a text splash over the
 * interactable that caused them. The message, its term and the target entity come from the failed
 * condition on the event. The target's transform yields the InteractableBehaviour. The splash
 * appears only if that behaviour opts in and its required key is not locked. The event entity is
 * then marked destroyed so it is handled once.
 */
using Entitas;
using Gardaro;
using UnityEngine;

public class InteractableStatusUIFeedbackHandler : IExecuteSystem
{
    private readonly GUIContext gUIContext;
    private readonly IGroup<GameEntity> eventEntities;

    public InteractableStatusUIFeedbackHandler(Contexts contexts)
    {
        eventEntities = contexts.game.GetGroup(
            GameMatcher.AnyOf(
                GameMatcher.InteractableFailInteractableEvent,
                GameMatcher.InteractableFailValidateEvent
            )
        );
    }

    public void Execute()
    {
        foreach (var entity in eventEntities)
        {
            InteractableBehaviour interactable = null;
            string splashStr = string.Empty;
            string splashMSGTerm = string.Empty;
            GameEntity interactableEntity = null;
            
            if (entity.hasInteractableFailInteractableEvent)
            {
                // A null condition skips the entity with continue, which also bypasses the destroy
                // at the end and leaves the event entity in place.
                if (entity.interactableFailInteractableEvent.failedCondition == null) continue;

                splashStr = entity.interactableFailInteractableEvent.failedCondition.feedbackSplashMSG;
                splashMSGTerm = entity.interactableFailInteractableEvent.failedCondition.feedbackSplashMSGTerm;
                interactableEntity = entity.interactableFailInteractableEvent.interactableEntity;
                if (interactableEntity != null && interactableEntity.hasTransform)
                {
                    interactable = interactableEntity.transform.value.GetComponent<InteractableBehaviour>();
                }
            }
            
            // This is checked after the interact event, so if an entity carries both, the validate
            // event's message and target win.
            if (entity.hasInteractableFailValidateEvent)
            {
                if (entity.interactableFailValidateEvent.failedCondition == null) continue;

                splashStr = entity.interactableFailValidateEvent.failedCondition.feedbackSplashMSG;
                splashMSGTerm = entity.interactableFailValidateEvent.failedCondition.feedbackSplashMSGTerm;
                interactableEntity = entity.interactableFailValidateEvent.interactableEntity;

                if (interactableEntity != null && interactableEntity.hasTransform)
                {
                    interactable = interactableEntity.transform.value.GetComponent<InteractableBehaviour>();
                }
            }
            
            // An empty message, a missing behaviour or a locked required key means no splash, but
            // the event is still consumed below.
            if (interactableEntity != null && !string.IsNullOrEmpty(splashStr) && interactable != null && interactable.showInteractableStatusUIFeedback && !GameplayHelper.IsInteractableRequiredKeyLocked(interactable))
            {
                var spawnedSplash = Contexts.sharedInstance.gUI.ShowUITextSplashPanel(interactable.gameObject, splashStr, splashMSGTerm);
                
                if (spawnedSplash != null && interactableEntity != null && interactableEntity.hasTransform)
                {
                    // Only an unset attach owner is filled in, and one already present is kept.
                    if (spawnedSplash.attachOwnerEntity.value == null)
                    {
                        spawnedSplash.attachOwnerEntity.value = interactableEntity;
                    }
                }
            }

            entity.isDestroyed = true;
        }
    }
}
