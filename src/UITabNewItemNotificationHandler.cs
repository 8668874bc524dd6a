/*
 * Each frame in the UI input state, it turns each tab button's new-item badge on if any inventory
 * preview-state entity matches the tab's tabLink, either as tab type or as sub-category tab type.
 * In any other input state, the badges keep their last value.
 */
using UnityEngine;
using Entitas;

public class UITabNewItemNotificationHandler : IExecuteSystem
{
    IGroup<GUIEntity> tabBtnEntities;

    public UITabNewItemNotificationHandler(Contexts contexts)
    {
        tabBtnEntities = contexts.gUI.GetGroup(GUIMatcher.UITabBtn);
    }

    public void Execute()
    {
        // do not process in any other state than UI
        if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.UI) return;

        foreach (var e in tabBtnEntities)
        {
            var tabBtn = e.uITabBtn.value;
            var preview = Contexts.sharedInstance.gUI.GetEntitiesWithInventoryItemPreviewStateTabType(tabBtn.tabLink)
                .Count > 0;
            var preview2 = Contexts.sharedInstance.gUI
                .GetEntitiesWithInventoryItemPreviewStateSubCategoryTabType(tabBtn.tabLink).Count > 0;
            // The badge is turned off again as soon as neither index has a match.
            tabBtn.ToggleNewItemNotification(preview || preview2);
        }
    }
}
