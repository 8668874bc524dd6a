/*
 * Adds a world-space indicator icon above each player when two or more players are present.
 * Execute polls PlayerAddedEvent entities every frame; for each it walks player ids 0 up to
 * playerNum minus 1, creates an indicator for any player lacking one, then flags the event
 * destroyed, and Cleanup flags any left over. Indicators fade in and carry the PlayerIndicator
 * flag, which HasIndicator looks for among GUI entities holding the player's game entity id.
 */
using DG.Tweening;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

namespace ProjectStar
{
    /// <summary>
    /// Adds an indicator on top of the player character when multiple players
    /// </summary>
    [Game]
    public class AttachPlayerIndicator : IExecuteSystem, ICleanupSystem
    {
        private GUIContext gUIContext;
        private IGroup<GameEntity> entities;

        public AttachPlayerIndicator(Contexts contexts)
        {
            entities = contexts.game.GetGroup(GameMatcher.AnyOf(GameMatcher.PlayerAddedEvent));
            gUIContext = contexts.gUI;
        }

        public void Execute()
        {
            foreach (GameEntity entity in entities)
            {
                int numPlayers = ControllerManager.Instance.playerNum;
                // With a single player no indicator is made, but the event is still flagged
                // destroyed below.
                if (numPlayers >= 2)
                {
                    // Create indicator for every player
                    for (int i = 0; i < numPlayers; i++)
                    {
                        // A player who already has an indicator gets no second one.
                        if (!HasIndicator(i))
                        {
                            CreateWorldSpaceIndicator(i);
                        }
                    }

                }
                entity.isDestroyed = true;
            }
        }

        private bool HasIndicator(int playerID)
        {
            // An entity must exist for every id below playerNum, since its id is read without a
            // null check.
            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
            foreach (GUIEntity guiEntity in gUIContext.GetEntitiesWithGameEntityId(playerEntity.id.value))
            {
                // GUI entities already flagged destroyed don't count, so an indicator being torn
                // down is replaced.
                if (guiEntity.isPlayerIndicator && !guiEntity.isDestroyed)
                {
                    return true;
                }
            }
            return false;
        }

        private void CreateWorldSpaceIndicator(int playerID)
        {
            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
            Canvas canvas = gUIContext.worldAnchorEntity.canvas.value; // worldAnchorEntity is a Canvas
            GameObject gameObject = GameObjectManager.Instance.Spawn("PlayerIndicator", true, true);
            gameObject.transform.SetParent(canvas.transform);
            WorldUIButton iconButton = gameObject.GetComponent<WorldUIButton>();

            var img = iconButton.GetComponent<CanvasGroup>();
            img.alpha = 0;
            // SetUpdate(true) runs the 0.3 second fade on unscaled time, so it plays even while
            // the time scale is zero.
            img.DOFade(1f, 0.3f).SetUpdate(true);

            // Id 0 gets the player 1 icon; every other id gets the player 2 icon.
            iconButton.SetIcon(playerID == 0 ? WorldUIButton.ButtonIcon.Player1Indicator : WorldUIButton.ButtonIcon.Player2Indicator);

            var hpUI = gUIContext.CreateGenericWorldUIElement(canvas, playerEntity, iconButton);
            // This flag is what HasIndicator checks to avoid duplicates.
            hpUI.isPlayerIndicator = true;
        }

        public void Cleanup()
        {
            foreach (GameEntity entity in entities)
            {
                entity.isDestroyed = true;
            }
        }
    }
}
