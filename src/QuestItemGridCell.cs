/*
 * Grid cell showing one quest item. A used item is dimmed and marked. SetContentLink caches the
 * item and whether the used table holds it, and Populate reads that flag to set the content alpha
 * and toggle the used marker. ResetUIButton clears both values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestItemGridCell : UIGridCell
{
    public QuestItem cachedQuestItem { get; private set; }

    public GameObject usedQuestItemDisplay;
    public float usedQuestItemAlpha = 0.6f;

    private bool isCachedQuestItemUsed;

    public override void ResetUIButton()
    {
        base.ResetUIButton();

        cachedQuestItem = null;
        isCachedQuestItemUsed = false;
    }

    public override void Populate(Sprite displaySprite, int tableIndexRef, int occupiedPlayerID, int row, int col)
    {
        base.Populate(displaySprite, tableIndexRef, occupiedPlayerID, row, col);

        // Occupied marks are cleared for every player, so no player highlight shows on quest
        // cells.
        foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
            ToggleContentOccupiedByPlayer(occupyFlag: false, playerEntity.playerId.value);

        Color color = content.color;
        // A used item is drawn at usedQuestItemAlpha (0.6 unless changed), and an unused one is
        // fully opaque.
        color.a = this.isCachedQuestItemUsed ? this.usedQuestItemAlpha : 1f;
        content.color = color;

        this.usedQuestItemDisplay.gameObject.SetActive(this.isCachedQuestItemUsed);
    }

    public override void SetContentLink<T>(T content)
    {
        // The as cast leaves cachedQuestItem null for content that is not a QuestItem.
        this.cachedQuestItem = content as QuestItem;
        this.isCachedQuestItemUsed = Contexts.sharedInstance.game.awardedQuestItems.value.UsedTableContains(cachedQuestItem);
    }

    public override void SelectConfirm(int playerIndex, bool isMouseInput)
    {
        
    }

    /// <summary>
    /// Only the given player's occupied mark is removed.
    /// </summary>
    public override void RefreshContent(int playerID)
    {
        // 기존 보유자의 점유는 제거
        ToggleContentOccupiedByPlayer(occupyFlag: false, playerID);
    }

    // 이 grid cell을 기준으로 했을때의 왼쪽으로 갈수 있는 selectable 선택지
    public override Selectable FindSelectableOnLeft()
    {
        // Grid상 인벤토리 아이템 첫번째 칸의 경우
        if (rowCol.x == 0)
        {
            // 아이템 표시 tab가 있고, 퀘스트 표시 tab를 누른 상태라면 왼쪽 패널쪽으로 가게
            if (rowCol.y == 0 && Contexts.sharedInstance.gUI.hasUIInventoryTabLink)
            {
                // From the cell at rowCol (0, 0), left navigation goes to the linked inventory tab
                // button only when that tab links to quest items; every other case uses the base
                // lookup.
                var tabLink = Contexts.sharedInstance.gUI.uIInventoryTabLink;

                if (tabLink.tabBtn.tabLink == GenericTabType.QuestItem)
                    return tabLink.tabBtn;
            }
        }

        return base.FindSelectableOnLeft();
    }

    protected override string GetCachedRepresentationOwnerGUID()
    {
        // Returns the cached item's GUID, or an empty string when no item is linked.
        if (cachedQuestItem != null)
            return cachedQuestItem.Guid;
        return String.Empty;
    }
}
