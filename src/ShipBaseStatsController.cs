/*
 * Shows the player ship's base health and strength in two text fields. It refreshes when the
 * inventory switches to the Ship tab and whenever the game context's ship blueprints refreshed
 * event fires. Start subscribes to both sources and OnDestroy unsubscribes from both.
 */
using TMPro;
using UnityEngine;

public class ShipBaseStatsController : MonoBehaviour, IUIInventoryTabLinkListener
{
    public TextMeshProUGUI healthValue;
    public TextMeshProUGUI strengthValue;

    void Start()
    {
        var inventEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        // The inventory panel entity may be absent; then no tab listener is added, and OnDestroy's
        // null-aware check skips the removal.
        inventEntity?.AddUIInventoryTabLinkListener(this);

        var shipBlueprintsRefreshRelay = Contexts.sharedInstance.game.shipBlueprintsRefreshedEvent.value.eventRelay;
        // The listener is removed in OnDestroy.
        shipBlueprintsRefreshRelay.AddListener(Refresh);
    }

    void OnDestroy()
    {
        var inventEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        // The removal only runs while the entity still carries a tab link listener component.
        if (inventEntity?.hasUIInventoryTabLinkListener == true)
        {
            inventEntity.RemoveUIInventoryTabLinkListener(this);
        }

        Contexts.sharedInstance.game.shipBlueprintsRefreshedEvent.value.eventRelay.RemoveListener(Refresh);
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn tabBtn)
    {
        // Tab events that arrive with no game state are ignored, because Refresh reads the game
        // state's level.
        if (Contexts.sharedInstance.gameState == null)
            return;

        if (tabBtn.tabLink == GenericTabType.Ship)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        _ = Contexts.sharedInstance.gameState.level.value;
        var shipEntity = Contexts.sharedInstance.game.playerShipEntity;
        // With a ship entity that has a combat agent, the shown health is the agent's maximum
        // health, not its current value.
        if (shipEntity != null && shipEntity.hasCombatAgent)
        {
            var agent = shipEntity.combatAgent.value;
            healthValue.text = agent.health.maxValue.ToString();
            strengthValue.text = agent.stats.strStat.value.ToString();
        }
        else
        {
            // Without such a ship entity, both values come from the blueprint system's computation
            // instead.
            AddShipBlueprintSystem.GetShipStatsWithoutShipEntity(out var health, out var str);
            healthValue.text = health.ToString();
            strengthValue.text = str.ToString();
        }
    }
}
