using Sigtrap.Relays;
using UnityEngine;

public class UITabBtn : UIButton
{
    public GenericTabType tabLink;
    public GameObject tooltipRoot;
    public GameObject newItemNotification;
    public bool isInventoryMainTab;

    protected override void Awake()
    {
        base.Awake();
        
        //  Prevents notificatification being shown immediately
        ToggleNewItemNotification(false);

        // Each tab registers its own GUI entity so systems can look tabs up.
        Contexts.sharedInstance.gUI.CreateEntity()
            .AddUITabBtn(this);

        if (newItemNotification != null &&
            newItemNotification.TryGetComponent(out UnityEngine.UI.Image image))
        {
            // Show notification fx when alert
            image.enabled = true;
        }
    }

    public override void SelectConfirm(int playerIndex = -1, bool isMouseInput = false)
    {
        base.SelectConfirm(playerIndex, isMouseInput);

        // The base confirm runs before the disabled check, so only the follow-up navigation and
        // cleanup are skipped for a disabled tab.
        if (buttonState.HasFlag(ButtonState.Disabled)) { return; }
        // Mouse confirms stay on the tab and do not jump to the linked selection.
        if (nextNavigationLink != null && playerIndex >= 0 && !isMouseInput)
        {
            nextNavigationLink.Select(playerIndex, isMouseInput);
        }

        if (playerIndex >= 0)
        {
            bool isInOverWorldScene = Contexts.sharedInstance.world.hasSceneController &&
                Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld;
            // In the overworld the Equipment tab does not pull the other player along.
            if (tabLink != GenericTabType.Equipment || !isInOverWorldScene)
            {
                SelectSnapOtherPlayer(nextNavigationLink, playerIndex);
            }
        }

        bool isEquipmentCategoryTabLink = IsEquipmentCategoryTabLink(tabLink);

        if (!isEquipmentCategoryTabLink && tabLink != GenericTabType.Equipment)
        {
            // Destroy all inventory preview entities that are NOT type tabType.
            // Exclude GenericTabType.Equipment because it include several subtypes
            // within a common UI reference for inventory preview for equippable items
            var destroyTargets = Contexts.sharedInstance.gUI.GetEntitiesWithInventoryItemPreviewStateTabType(tabLink);
            foreach (GUIEntity targetEnt in destroyTargets)
            {
                targetEnt.isDestroyed = true;
            }
        }
        else
        {
            // Destroy ONLY inventory preview entities of subcategory tabs.
            var destroyTargets = Contexts.sharedInstance.gUI.GetEntitiesWithInventoryItemPreviewStateSubCategoryTabType(tabLink);
            foreach (GUIEntity targetEnt in destroyTargets)
            {
                targetEnt.isDestroyed = true;
            }
        }
    }

    void SelectSnapOtherPlayer(UIButton nextNavigationLink, int playerIndex)
    {
        int playerCount = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count;
        if (playerCount > 1)
        {
            //  Find the next player's current selection
            //  If it finds a match, we assume it is in Equipment context
            int targetPlayerIndex = (playerIndex + 1) % playerCount;
            GUIEntity uiSelectionOfTarget = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(targetPlayerIndex);
            bool isUiSelectionOfTargetValid = uiSelectionOfTarget != null
                && uiSelectionOfTarget.playerUIButtonSelection != null
                && uiSelectionOfTarget.playerUIButtonSelection.button != null;
            if (isUiSelectionOfTargetValid)
            {
                // Steal the other player's selection
                UIButton uiSelection = uiSelectionOfTarget.playerUIButtonSelection.button;
                if(uiSelection != null)
                {
                    uiSelection.Select(targetPlayerIndex);
                    UITabBtn targetButton = uiSelection.GetComponent<UITabBtn>();
                    if (targetButton != null)
                    {
                        // What other player is clicking might be the same
                        bool bothEquipCategory = IsEquipmentCategoryTabLink(targetButton.tabLink) &&
                                                 IsEquipmentCategoryTabLink(tabLink);
                        bool targetIsInventoryMainTab = targetButton.isInventoryMainTab;
                        // Leaves the other player in place when both are on equipment category
                        // tabs or the other is on an inventory main tab.
                        if (bothEquipCategory || targetIsInventoryMainTab)
                        {
                            return;
                        }
                    }
                }
            }
            // Bring the other player along
            if (nextNavigationLink != null)
            {
                // If this tab has a designated reselection, move to that reselection
                nextNavigationLink.Select(targetPlayerIndex);
            }
            else
            {
                // If this tab is just a simple category selection, steal the other player's tab selection directly
                Select(targetPlayerIndex);
            }
        }
    }

    bool IsEquipmentCategoryTabLink(GenericTabType tabLink)
    {
        if (tabLink == GenericTabType.CategoryBody ||
            tabLink == GenericTabType.CategoryHead ||
            tabLink == GenericTabType.CategoryTrinket ||
            tabLink == GenericTabType.CategoryWeapon_1 ||
            tabLink == GenericTabType.CategoryWeapon_2)
        {
            return true;
        }
        return false;
    }

    public override void OnSelectAnimationOver()
    {
        base.OnSelectAnimationOver();
    }

    public override void Deselect()
    {
        base.Deselect();
    }

    public void ToggleNewItemNotification(bool value)
    {
        if (newItemNotification != null)
        {
            newItemNotification.SetActive(value);
        }
    }
}
