/*
 * Shows a pooled deny-interaction marker above an interactable whenever an interactable status
 * event reports the Deny state. Initialize creates a pool of five "DenyInteractionUI" objects.
 * Execute spawns one marker per qualifying event and tells it whether a required key locks the
 * interactable. It then ties the marker's GUI entity to the world anchor canvas, the owner's id
 * and the owner's transform at zero offset. Event entities that produced a marker are marked
 * destroyed.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro;
using ProjectStar;
using UnityEngine;
using UnityEngine.UI;

public class AttachDenyInteractionUI : ReactiveSystem<GameEntity>, IInitializeSystem
{
    private GUIContext gUIContext;

    public AttachDenyInteractionUI(Contexts contexts)
        : base(contexts.game)
    {
        gUIContext = contexts.gUI;
    }

    public void Initialize()
    {
        // The pool has to exist before Spawn is called in Execute; Initialize runs ahead of
        // Execute in the system lifecycle.
        SingletonMonoBehaviour<GameObjectManager>.Instance.CreatePool("DenyInteractionUI", 5);
    }

    protected override void Execute(List<GameEntity> entities)
    {
        Canvas canvas = gUIContext.worldAnchorEntity.canvas.value;
        foreach (GameEntity entity in entities)
        {
            GameEntity interactableOwnerEntity = entity.interactableStatusUpdatedEvent.interactableOwnerEntity;
            // A marker is shown when the owner has no InteractableBehaviour, or when its behaviour
            // opts in through showDenyInteractionUI.
            if (!interactableOwnerEntity.transform.value.TryGetComponent<InteractableBehaviour>(out var interactable) || interactable.showDenyInteractionUI)
            {
                GameObject gameObject = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("DenyInteractionUI");
                DenyInteractionUIBehaviour denyInteractionUI = gameObject.GetComponent<DenyInteractionUIBehaviour>();
                bool userIsLocked = GameplayHelper.IsInteractableRequiredKeyLocked(interactable);
                denyInteractionUI.Show(userIsLocked);
                GUIEntity specificEntity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(gameObject);
                specificEntity.AddCanvas(canvas);
                specificEntity.AddGameEntityId(interactableOwnerEntity.id.value);
                specificEntity.AddPositionAttach(interactableOwnerEntity.transform.value, new Vector3(0f, 0f, 0f));
                // The overlay's z-test mode is refreshed after a new element is added to this
                // canvas.
                if (canvas.TryGetComponent<WorldSpaceOverlayUI>(out var overlayUI))
                {
                    overlayUI.UpdateZTestMode();
                }
                UIPanelHelper.ReparentToCanvas(gameObject);
                // Only events that led to a spawn are destroyed here; events skipped by the
                // showDenyInteractionUI check stay alive.
                if (entity.hasInteractableStatusUpdatedEvent)
                {
                    entity.isDestroyed = true;
                }
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        if (entity == null || !entity.hasInteractableStatusUpdatedEvent || entity.interactableStatusUpdatedEvent.interactableOwnerEntity == null)
        {
            return false;
        }
        // Events with any state other than Deny are filtered out.
        return entity.interactableStatusUpdatedEvent.currState == InteractableAcceptDenyState.Deny;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.InteractableStatusUpdatedEvent.Added());
    }
}
