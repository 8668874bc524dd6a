/*
 * Shows a world button prompt over an interactable when an interactable-status-updated event
 * reports the Accept state while input is in the world state. Each such event spawns a pooled
 * WorldUIButton, sets its icon, prompt text with sprite tags resolved for the triggering player,
 * its offset and an optional held-input fill, then registers it as a generic world UI element tied
 * to the interactable. Handled event entities are flagged destroyed in Execute, and Cleanup flags
 * any that remain, so an event is not carried into the next frame.
 */
using DG.Tweening;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds a world UI button prompt to interactables that accept interaction
/// </summary>
[Game]
public class AttachWorldUIButtonView : ReactiveSystem<GameEntity>, IInitializeSystem, ICleanupSystem
{
    private GUIContext gUIContext;

    public AttachWorldUIButtonView(Contexts contexts) : base(contexts.game)
    {
        gUIContext = contexts.gUI;
    }

    /// <summary>
    /// Pre-creates five buttons so the first prompts can come from the pool.
    /// </summary>
    public void Initialize()
    {
        // Create pool initially
        GameObjectManager.Instance.CreatePool("WorldUIButton", 5);
    }

    protected override void Execute(List<GameEntity> entities)
    {
        // The anchor canvas is fetched once for the whole batch.
        Canvas worldUIAnchorCanvas = gUIContext.worldAnchorEntity.canvas.value;
        foreach (GameEntity entity in entities)
        {
            GameEntity interactableEntity = GetInteractableEntity(entity);
            // A prompt is built only when the interactable has a type and a status and its
            // GameObject is active in the hierarchy; other events are left for Cleanup to flag.
            if (interactableEntity.hasTriggerableInteractableType &&
                interactableEntity.hasInteractableStatus &&
                interactableEntity.transform.value.gameObject.activeInHierarchy)
            {
                WorldUIButton worldUIButton;
                var obj = GameObjectManager.Instance.Spawn("WorldUIButton");
                worldUIButton = obj.GetComponent<WorldUIButton>();
                worldUIButton.SetIcon(interactableEntity.triggerableInteractableType.value);

                // Cave prompts also show the dungeon's difficulty.
                if (interactableEntity.triggerableInteractableType.value == WorldUIButton.ButtonIcon.Cave)
                {
                    // If it's an interactable dungeon. Show it's stat
                    worldUIButton.SetDungeonDifficulty(interactableEntity);
                }

                InteractableBehaviour interactable = null;

                if (interactableEntity != null && interactableEntity.hasTransform && interactableEntity.transform.value.TryGetComponent(out interactable))
                {
                    // The first triggered target decides whose input sprites appear: its own
                    // player id, or for a player ship the first referenced player's id; with no
                    // usable target the id stays 0.
                    var forceTargetPlayer = interactableEntity.interactableStatus.triggeredTargetEntities.FirstOrDefault();
                    int targetPlayerId = 0;
                    if (forceTargetPlayer != null)
                    {
                        if (forceTargetPlayer.hasPlayerId)
                        {
                            targetPlayerId = forceTargetPlayer.playerId.value;
                        }
                        else if (forceTargetPlayer.isPlayerShip && forceTargetPlayer.hasPlayerReference && forceTargetPlayer.playerReference.players.Count > 0)
                        {
                            targetPlayerId = forceTargetPlayer.playerReference.players[0].playerId.value;
                        }
                    }

                    string textWithRichTextTag = RichTextSpriteHelper.ReplaceRichTextSpriteTags(interactable.GetInteractionRichTextTag(), targetPlayerId);
                    worldUIButton.buttonPrompt.text = textWithRichTextTag;
                }

                // A per-entity offset pair overrides the button's default placement.
                if (interactableEntity.hasWorldUIButtonAnchorPosOffset)
                {
                    worldUIButton.SetCustomOffset(interactableEntity.worldUIButtonAnchorPosOffset.showOffset, interactableEntity.worldUIButtonAnchorPosOffset.cannotEnterOffset);
                }
                else
                {
                    worldUIButton.SetDefaultOffset();
                }

                worldUIButton.Show();


                var guiCreated = gUIContext.CreateGenericWorldUIElement(worldUIAnchorCanvas, interactableEntity, worldUIButton);
                // The held-input fill is set up only when a GUI entity was created and the
                // interaction needs a held input; the fill component is added once, and the fill
                // display starts with false passed.
                if (guiCreated != null)
                {
                    // Intialize holding bar
                    if (interactable != null && interactable.interactionInputActionHeld)
                    {
                        worldUIButton.SetFillIcon(interactableEntity.triggerableInteractableType.value);
                        if (!guiCreated.hasButtonHeldFill)
                        {
                            guiCreated.AddButtonHeldFill(worldUIButton.gameObject, interactable.interactionInputActionID);
                        }
                        worldUIButton.ShowFillDisplay(false);
                    }
                }


                UIPanelHelper.ReparentToCanvas(obj);


                if (interactableEntity != null && interactableEntity.hasWorldUIButtonAttachFlipSprite)
                {
                    worldUIButton.FlipSprite(interactableEntity.worldUIButtonAttachFlipSprite.flipDisplayedIcon);
                }

                // Only the event entity is flagged destroyed; the interactable entity itself is
                // untouched.
                if (entity.hasInteractableStatusUpdatedEvent)
                {
                    entity.isDestroyed = true;
                }
            }
        }
    }

    private GameEntity GetInteractableEntity(GameEntity entity)
    {
        // Returns the interactable the event belongs to, or null for an entity without the event.
        if (entity.hasInteractableStatusUpdatedEvent)
        {
            return entity.interactableStatusUpdatedEvent.interactableOwnerEntity;
        }
        return null;
    }

    protected override bool Filter(GameEntity entity)
    {
        // Input state is read at filter time, so events arriving outside the world state are
        // dropped, not postponed.
        var currInputState = Contexts.sharedInstance.input.GetCurrentInputState();
        if (currInputState != InputState.World)
        {
            // Only display the UI when the player is in the world state
            return false;
        }

        return (entity.hasInteractableStatusUpdatedEvent && entity.interactableStatusUpdatedEvent.currState == InteractableAcceptDenyState.Accept);
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(
            GameMatcher.InteractableStatusUpdatedEvent
            ));
    }

    public void Cleanup()
    {
        // Flags every remaining status-updated event, including ones Filter or the checks in
        // Execute skipped.
        foreach (GameEntity entity in Contexts.sharedInstance.game.GetGroup(GameMatcher.InteractableStatusUpdatedEvent))
        {
            entity.isDestroyed = true;
        }
    }
}
