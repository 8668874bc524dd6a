/*
 * Hides a legend whenever the inventory panel shows, and reveals it on the next player button
 * selection. From Start it listens to the inventory panel's display status. On show, it hides
 * displayRoot and subscribes to every entity in the PlayerUIButtonSelection group. On hide, it
 * unsubscribes from them. OnDestroy removes both kinds of listener.
 */
using UnityEngine;

public class SpellsSecondaryDetailsButtonLegendToggle : MonoBehaviour
    , IUIPanelDisplayStatusListener, IPlayerUIButtonSelectionListener
{
    public GameObject displayRoot;

    private void Start()
    {
        // If the inventory panel entity does not exist yet at Start, this component never receives
        // display status.
        GUIEntity inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null)
        {
            inventoryPanelEntity.AddUIPanelDisplayStatusListener(this);
        }
    }

    private void OnDestroy()
    {
        GUIEntity inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null && inventoryPanelEntity.hasUIPanelDisplayStatusListener)
        {
            inventoryPanelEntity.RemoveUIPanelDisplayStatusListener(this, true);
        }
        foreach (GUIEntity inputReceiverEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
        {
            if (inputReceiverEntity.hasPlayerUIButtonSelectionListener)
            {
                inputReceiverEntity.RemovePlayerUIButtonSelectionListener(this, true);
            }
        }
    }

    public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        // Any selection, by any player or device, shows the legend. It stays visible until the
        // panel shows again.
        displayRoot.SetActive(true);
    }

    public void OnUIPanelDisplayStatus(GUIEntity panelEntity, bool isShowing)
    {
        if (!isShowing)
        {
            foreach (GUIEntity entity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
            {
                if (entity.hasPlayerUIButtonSelectionListener)
                {
                    entity.RemovePlayerUIButtonSelectionListener(this, true);
                }
            }
        }
        else
        {
            displayRoot.SetActive(false);
            foreach (GUIEntity entity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
            {
                // Only entities in the group at the moment of showing are subscribed, and each
                // show adds again without checking.
                entity.AddPlayerUIButtonSelectionListener(this);
            }
        }
    }
}
