/*
 * Detail panel for the quest item grid. When this panel's own player selects a quest item cell, it
 * shows the item's localized name and description and its icon at the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestItemStatsPanel : UIInventoryStatsPanelBase
{
    public Image questItemIcon;

    public override void Show(UIButton activateBtn)
    {
        base.Show(activateBtn);
    }

    public override void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        base.OnPlayerUIButtonSelection(entity, playerID, button, isMouseInput);

        // Non-quest cells are ignored, and selections by other players return before any change; a
        // cell without an item leaves the old text but still shows the content root.
        if (button != null && button.TryGetComponent<QuestItemGridCell>(out var gridCell))
        {
            // 타 플레이어 버튼에 대해서는 갱신 자체가 일어나면 안된다
            if (playerID != playerDisplayIndex)
                return;

            var questEntity = gridCell.cachedQuestItem;

            if (questEntity != null)
            {
                this.title.text = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(questEntity.questItemNameTerm, questEntity.questItemName);
                this.passiveDescription.text = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(questEntity.descriptionTerm, questEntity.description);

                this.questItemIcon.gameObject.SetActive(true);
                this.questItemIcon.sprite = questEntity.UISprite;
                this.questItemIcon.SetNativeSize();
            }

            // 내부적으로 포커스가 갱신되지 않는 경우가 있어서 따로 노티를 띄운다
            ShowSelectionContentDisplayRoot();
        }
    }

    protected override bool IsInvalidValidGridCellSelection(UIButton button)
    {
        // True for a null button or for a button without a QuestItemGridCell.
        return button == null || button.GetComponent<QuestItemGridCell>() == null;
    }
}
