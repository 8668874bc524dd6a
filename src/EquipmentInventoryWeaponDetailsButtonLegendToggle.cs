using UnityEngine;

/// <summary>
/// Show button legend specific to weapons. This script will auto pick up any player ui button based on game context.
///  This script has to be placed under the weapons details panel to work as the panel instance gets deleted on subscreen close
/// </summary>
public class EquipmentInventoryWeaponDetailsButtonLegendToggle : MonoBehaviour, IUIPanelDisplayStatusListener, IPlayerUIButtonSelectionListener
{
    public CanvasGroup buttonLegendCanvasGroup;
    
    // Start is called before the first frame update
    void Start()
    {
        // Registers on the inventory panel so button listeners can be added and removed as the
        // panel shows and hides.
        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null)
        {
            inventoryPanelEntity.AddUIPanelDisplayStatusListener(this);
        }

        // Hidden until a weapon cell is selected.
        buttonLegendCanvasGroup.alpha = 0f;
    }

    private void OnDestroy()
    {
        //Cleanup, shouldn't really happen
        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        // Only removes when the panel has a listener component; the button entities are cleaned up
        // the same way.
        if (inventoryPanelEntity != null && inventoryPanelEntity.hasUIPanelDisplayStatusListener)
        {
            inventoryPanelEntity.RemoveUIPanelDisplayStatusListener(this);
        }
        
        //Cleanup, shouldn't really happen
        var guiEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach (var guiEntity in guiEntities)
        {
            if (guiEntity.hasPlayerUIButtonSelectionListener)
            {
                guiEntity.RemovePlayerUIButtonSelectionListener(this);    
            }
        }
    }

    public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        //Guard clause
        if (buttonLegendCanvasGroup == null) return;
        
        bool isWeapon = false;
        // Looks at every player's selection rather than only the one that raised the event, so the
        // hint shows if any player has a weapon selected.
        var guiEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach (var guiEntity in guiEntities)
        {
            var targetButton = guiEntity.playerUIButtonSelection.button;
            if (targetButton != null)
            {
                var targetCell = targetButton.GetComponent<EquipmentGridCell>();
                if (targetCell != null)
                {
                    if (targetCell.cachedEquipment != null && targetCell.cachedEquipment.IsWeapon())
                    {
                        isWeapon = true;
                        break;
                    }
                }
            }
        }

        buttonLegendCanvasGroup.alpha = isWeapon ? 1f : 0f;
    }

    public void OnUIPanelDisplayStatus(GUIEntity panelEntity, bool isShowing)
    {
        //Cleanup player ui listener as they are destroyed on subscreen close
        if (!isShowing)
        {
            // Button entities are destroyed when the subscreen closes, so listeners are removed
            // here before that happens.
            var guiEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
            foreach (var guiEntity in guiEntities)
            {
                if (guiEntity.hasPlayerUIButtonSelectionListener)
                {
                    guiEntity.RemovePlayerUIButtonSelectionListener(this);    
                }
            }
        }
        else
        {
            // Reset on every show so a hint from the last open does not carry over before the next
            // selection.
            buttonLegendCanvasGroup.alpha = 0f;

            //Hook up to all player ui button in the scene
            var guiEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
            foreach (var guiEntity in guiEntities)
            {
                // Adds without checking for an existing listener, so each show registers this
                // panel again on every button entity.
                guiEntity.AddPlayerUIButtonSelectionListener(this);    
            }
        }
    }
}
