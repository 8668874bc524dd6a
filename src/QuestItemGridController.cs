/*
 * Fills the quest item grid and links the quest tab button to the first cell for controller
 * navigation. GetFilteredTable builds three groups: unused items that have an inventory preview
 * state entry, the other unused items, then used items. Each group is sorted with
 * QuestItemComparer. Show looks for the quest tab among the activation buttons. It links the tab
 * and the first cell both ways only when that cell holds an item; otherwise it removes the tab's
 * right path and its next navigation link.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestItemGridController : UIGridController<QuestItem>
{
    private UITabBtn questTabBtn;

    public override void Show(UIButton activateBtn)
    {
        base.Show(activateBtn);

        // tab btn 업데이트
        foreach (var btn in base.activationBtns)
        {
            // Takes the first activation button with a UITabBtn linked to QuestItem; the field is
            // not cleared beforehand, so if none is found the tab from an earlier Show is used.
            if (btn.TryGetComponent<UITabBtn>(out var tabBtn) && tabBtn.tabLink == GenericTabType.QuestItem)
            {
                this.questTabBtn = tabBtn;
                break;
            }
        }

        if (this.questTabBtn != null)
        {
            // Navigation is a struct, so these are copies that must be assigned back to take
            // effect, as the lines below do.
            var tabNavigation = this.questTabBtn.navigation;
            var firstSlotCell = cellsTable[0];
            var firstSlotNavigation = firstSlotCell.navigation;

            // 획득한 퀘스트가 한개라도 있는 경우
            if ((firstSlotCell as QuestItemGridCell).cachedQuestItem != null)
            {
                // 양쪽으로 이어 주면서 종료한다
                tabNavigation.selectOnRight = firstSlotCell;
                firstSlotNavigation.selectOnLeft = this.questTabBtn;

                // 저장
                this.questTabBtn.navigation = tabNavigation;
                firstSlotCell.navigation = firstSlotNavigation;
            }
            // 획득한 퀘스트 하나도 없으면
            else
            {
                // 탭에서 아이템 쪽으로 갈수 있는 길이 없으므로 제거
                tabNavigation.selectOnRight = null;
                this.questTabBtn.navigation = tabNavigation;

                // 획득한 퀘스트 하나도 없으므로 x 버튼에 의한 닫기 제외
                this.questTabBtn.nextNavigationLink = null;
            }
        }
    }

    protected override string GetContentElementName(QuestItem element)
    {
        return element.questItemName;
    }

    /// <summary>
    /// Every quest item is owned by the player 0 entity.
    /// </summary>
    protected override GameEntity GetContentElementOwner(QuestItem element)
    {
        // 보상은 모두에게 귀속된 개념이므로 0으로 고정한다
        return Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
    }

    protected override Sprite GetContentElementSprite(QuestItem element)
    {
        return element.UISprite;
    }

    /// <summary>
    /// Every quest item reports table index 0.
    /// </summary>
    protected override int GetContentElementTableIndex(QuestItem element)
    {
        return 0;
    }

    protected override IEnumerable<QuestItem> GetFilteredTable(GenericTabType tabLink)
    {
        var resultTable = new List<QuestItem>();

        var resultTable_1 = new List<QuestItem>();
        var resultTable_2 = new List<QuestItem>();
        var resultTable_3 = new List<QuestItem>();

        // 획득한 퀘스트 테이블과 사용한 퀘스트 테이블을 가져온다
        var unusedTable = Contexts.sharedInstance.game.awardedQuestItems.value.GetAwardedQuestItems();
        var usedTable = Contexts.sharedInstance.game.awardedQuestItems.value.GetUsedQuestItems();

        foreach (var questItem in unusedTable)
        {
            // An unused item goes to the first group when a GUI entity has a preview state with
            // its GUID. For example, unused A (with preview) and B plus used C give A, B, C.
            if (Contexts.sharedInstance.gUI.GetEntityWithInventoryItemPreviewStateGUID(questItem.Guid) != null)
                resultTable_1.Add(questItem);
            else
                resultTable_2.Add(questItem);
        }

        resultTable_3.AddRange(usedTable);

        resultTable_1.Sort(new QuestItemComparer());
        resultTable_2.Sort(new QuestItemComparer());
        resultTable_3.Sort(new QuestItemComparer());

        resultTable.AddRange(resultTable_1);
        resultTable.AddRange(resultTable_2);
        resultTable.AddRange(resultTable_3);

        return resultTable;
    }

    protected override int GetTotalPossibleGridContent(GenericTabType tabLink)
    {
        // The grid size comes from the whole quest item database, not from the count of awarded
        // items.
        return AddressableSingletonScriptableObject<QuestItemDatabase>.Instance.contentTable.Count;
    }
}
