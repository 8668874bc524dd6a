/*
 * Each frame, hides and then removes deny-interaction prompts whose interactable no longer needs
 * them. Every GUI entity with a deny UI and a game entity id is checked against its game entity,
 * and when an unlink condition holds, Hide is called with a callback that flags the GUI entity
 * destroyed.
 */
using Entitas;

namespace ProjectStar
{
    public class DetachDenyInteractionUI : IExecuteSystem
    {
        private IGroup<GUIEntity> entities;
        public DetachDenyInteractionUI(Contexts contexts)
        {
            GUIContext guiContext = contexts.gUI;
            entities = guiContext.GetGroup(GUIMatcher.AllOf(
                  GUIMatcher.DenyInteractionUI,
                  GUIMatcher.GameEntityId
                )
            );
        }

        public void Execute()
        {
            foreach (GUIEntity entity in entities)
            {
                GameEntity gameEntity = Contexts.sharedInstance.game.GetEntityWithId(entity.gameEntityId.value);
                // A prompt whose game entity can't be found is left as it is.
                if (gameEntity != null && SatisfyUnlinkConditions(gameEntity))
                {
                    // Destruction waits for the Hide callback, so until it runs the entity stays
                    // in the group and is checked again.
                    entity.denyInteractionUI.value.Hide(() => entity.isDestroyed = true);
                }
            }
        }

        private bool SatisfyUnlinkConditions(GameEntity gameEntity)
        {
            // Any one suffices: no status, interaction disabled, interaction succeeded, entity
            // killed, or the state has turned to Accept.
            return !gameEntity.hasInteractableStatus || !gameEntity.interactable.enabledState || gameEntity.interactableStatus.successfulInteraction || gameEntity.isKilled || gameEntity.interactableStatus.state == InteractableAcceptDenyState.Accept;
        }
    }
}
