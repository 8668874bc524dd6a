/*
 * Reacts to UI commands and button confirmations while the map tab is the active inventory tab in
 * the overworld. A Back command returns the player's selection to the map tab button and unfocuses
 * the map panel for that player, stopping map camera motion once the panel is no longer in focus.
 * Confirming the map tab focuses the map panel, for all players at once in some multiplayer cases.
 */
using System.Collections.Generic;
using Entitas;

public class MapInputHandler : ReactiveSystem<GUIEntity>, IInitializeSystem
{
    public MapInputHandler(Contexts contexts) : base(contexts.gUI)
    {
    }

    public void Initialize()
    {
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (GUIEntity guiEntity in entities)
        {
            if (guiEntity.hasUICommand && guiEntity.uICommand.inputTypeID == (int)AssignableButtons.Back)
            {
                int playerID = guiEntity.uICommand.player.playerId.value;
                BacktrackFromMapPanel(playerID);
            }

            if (guiEntity.hasPlayerUIButtonSelectConfirm)
            {
                int playerID = guiEntity.playerUIButtonSelectConfirm.playerID;

                int numOfPlayers = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count;
                // (playerID + 1) % numOfPlayers picks the next player, wrapping around. With two
                // players, player 0 checks player 1 and player 1 checks player 0. If that player
                // is off the main tab and the panel is not yet in focus, all players are refocused
                // at once.
                if (numOfPlayers > 1 && !MapHelper.IsPlayerSelectingInventoryMainTab((playerID + 1) % numOfPlayers) && !Contexts.sharedInstance.gUI.mapPanel.value.inFocus)
                {
                    MapHelper.RefocusAllPlayersOnMapPanelImmediate();
                    // This return ends the whole batch, so entities collected after this one are
                    // not handled this frame.
                    return;
                }
                MapHelper.RefocusOnMapPanel(playerID);
            }
        }
    }

    /// <summary>
    /// Requires a scene controller. A confirm on a tab button passes only for the Map tab in the
    /// overworld, and that result decides the outcome by itself. Other entities pass when they
    /// carry a UI command while the inventory panel's linked tab is Map in the overworld.
    /// </summary>
    protected override bool Filter(GUIEntity entity)
    {
        WorldContext worldContextValue = Contexts.sharedInstance.world;

        if (!worldContextValue.hasSceneController)
        {
            return false;
        }

        bool isInOverworld = worldContextValue.sceneController.value.sceneData.isOverworld;

        if (entity.hasPlayerUIButtonSelectConfirm)
        {
            UIButton button = entity.playerUIButtonSelectConfirm.button;

            if (button != null)
            {
                UITabBtn tabButton = button.GetComponent<UITabBtn>();
                if (tabButton != null)
                {
                    return isInOverworld && tabButton.tabLink == GenericTabType.Map;
                }
            }
        }

        if (entity.hasUICommand)
        {
            GUIEntity guiEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
            if (guiEntity != null)
            {
                if (guiEntity.hasUIInventoryTabLink)
                {
                    if (guiEntity.uIInventoryTabLink.tabBtn.tabLink == GenericTabType.Map)
                    {
                        if (isInOverworld)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        // Only care about entities that are paired with the Map panel and GUI entity. (To avoid needing to hardcode in a sortingOrder value to define behaviors)
        return context.CreateCollector(GUIMatcher.AnyOf(GUIMatcher.PlayerUIButtonSelectConfirm, GUIMatcher.UICommand));
    }

    /// <summary>
    /// The order matters: selection and the hand icon move to the map tab before the panel
    /// unfocuses for this player.
    /// </summary>
    void BacktrackFromMapPanel(int playerID)
    {
        CustomUINavigationTracker navigationTracker = Contexts.sharedInstance.gUI.inventoryPanel.value.navigationTracker;

        UITabBtn mapTabButton = Contexts.sharedInstance.gUI.inventoryPanelEntity.uIInventoryTabLink.tabBtn;
        navigationTracker.RefreshSelection(mapTabButton, playerID);
        navigationTracker.ShowHandIcon(playerID);
        mapTabButton.Select(playerID);

        MapPanel mapPanel = Contexts.sharedInstance.gUI.mapPanel.value;
        mapPanel.UnFocus(playerID);

        // Camera motion stops only when the panel reports that it is no longer in focus after this
        // player leaves.
        if (!mapPanel.inFocus)
        {
            Contexts.sharedInstance.view.StopAllMapCameraMovements();
        }
    }
}
