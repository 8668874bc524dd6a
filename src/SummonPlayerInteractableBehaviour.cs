/*
 * Adds a coop interaction that, on a long press, prompts removing the interacting player when more
 * than one player entity exists, and prompts adding a player otherwise. When ownerInteractable is
 * set, its downtime and reset readiness are used instead of this object's own.
 */
using UnityEngine;

public class SummonPlayerInteractableBehaviour : InteractableBehaviour
{
    public Vector2 worldIconOffSet = new Vector2(85, 200);
    public InteractableBehaviour ownerInteractable;

    protected override void Link(GameEntity entity)
    {
        base.Link(entity);
        entity.AddWorldUIButtonAnchorPosOffset(worldIconOffSet, new Vector2(0, 0));
        entity.ReplaceWorldUIButtonAttachFlipSprite(true);
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Coop;
    }

    public override void OnInteractLong(GameEntity e)
    {
        base.OnInteractLong(e);
        if (ownerInteractable != null)
        {
            // With an owner set, this object's own entity is switched off after use.
            GetLinkedEntity().interactable.enabledState = false;
        }
        // Counts the entities that have a PlayerId component.
        if (Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count > 1)
        {
            Contexts.sharedInstance.game.CreatePromptRemovePlayerEvent(e.playerId.value);
        }
        else
        {
            Contexts.sharedInstance.game.CreatePromptAddPlayerEvent();
        }
    }

    public override float GetDowntimeDuration()
    {
        if (ownerInteractable != null)
        {
            return ownerInteractable.GetDowntimeDuration();
        }
        return base.GetDowntimeDuration();
    }

    public override bool ReadyForInteractivityReset()
    {
        if (ownerInteractable != null)
        {
            return ownerInteractable.ReadyForInteractivityReset();
        }
        return base.ReadyForInteractivityReset();
    }
}
