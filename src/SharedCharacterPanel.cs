/*
 * Shows one character render per player in the inventory, each drawn through a render texture into
 * a raw image. The preview and skin methods pick the table entry by player id, while the show code
 * picks it by order in the player group. Before showing, it hides every entry, then enables one
 * per player, sets its texture and refreshes its skin, and registers for inventory tab changes.
 * Hide removes the listener, and hide-complete turns every entry off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SharedCharacterPanel : UIInventorySubPanel, IUIInventoryTabLinkListener
{
    public List<CharacterRenderImageInfo> characterRenderImageInfoTable = new List<CharacterRenderImageInfo>();

    public void PlayPlayerEquipAnimationPreview(GameEntity playerEntity)
    {
        // The table index equals the player id, so player 2 uses entry 2; a null skin makes this
        // call do nothing.
        var characterRender = characterRenderImageInfoTable[playerEntity.playerId.value].characterRender;

        if (characterRender.characterSkin != null)
        {
            characterRender.characterSkin.PlayEquipAnimationPreview();
        }
    }

    public void UpdatePlayerSkin(GameEntity playerEntity)
    {
        var characterRender = characterRenderImageInfoTable[playerEntity.playerId.value].characterRender;

        if (characterRender.characterSkin != null)
        {
            characterRender.characterSkin.UpdateSkin(playerEntity);

            // 패시브 계산이 실제 적용되기 시점이 @Update이기 때문에 update를 바로 돌려줘야 의상 선택지 조회에 맞는 패시브 스프라이트 리얼타임 계산이 된다
            characterRender.characterSkin.animatorRef.Update(0);
        }
    }

    protected override void OnControllerPanelPreshowInit()
    {
        base.OnControllerPanelPreshowInit();

        // do/while(false) runs the body exactly once.
        do
        {
            // 등장 연출을 위해 일단 모두 숨겼다가 나중에 다시 보인다
            characterRenderImageInfoTable.ForEach(item => item.renderRoot.SetActive(false));

            // 이후 플레이어별 캐릭터 렌더이미지를 켜준다
            int index = 0;

            foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
            {
                // index follows the group order, so with three players entries 0 to 2 are enabled
                // and the rest stay hidden; the table needs at least as many entries as there are
                // players.
                var item = characterRenderImageInfoTable[index];

                item.renderRoot.gameObject.SetActive(true);
                // The render texture is fetched again each time the panel is shown.
                item.characterRawImage.texture = item.characterRender.GetRenderTex();
                item.characterRender.characterSkin.UpdateSkin(playerEntity);

                // 활성 상태일때로 제한
                if (item.characterRender.gameObject.activeInHierarchy)
                {
                    // skin 업데이트 직후 이전 프레임이 잠깐 보이지 않도록 Update를 바로 돌려준다
                    item.characterRender.animatorRef.Update(0);
                }

                index++;
            }
        } while (false);

        // The tab listener is added only after the renders are set up.
        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;

        if (inventoryPanelEntity != null)
            inventoryPanelEntity.AddUIInventoryTabLinkListener(this);
    }

    protected override void OnControllerPanelHide()
    {
        base.OnControllerPanelHide();

        var inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;

        // The listener is removed only when the entity still has the listener component.
        if (inventoryPanelEntity != null && inventoryPanelEntity.hasUIInventoryTabLinkListener)
            inventoryPanelEntity.RemoveUIInventoryTabLinkListener(this);
    }

    protected override void OnControllerPanelHideComplete()
    {
        base.OnControllerPanelHideComplete();

        // 닫힘 완료 시점에 렌더 이미지를 모두 숨긴다
        characterRenderImageInfoTable.ForEach(item => item.renderRoot.SetActive(false));
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn tabBtn)
    {
        // Tab changes for tabs outside this panel are ignored; for its own tabs the entries are
        // hidden and one per player is enabled again, with no texture or skin refresh.
        if (!activationBtns.Contains(tabBtn))
            return;

        // 모두 숨긴 뒤 플레이어 수만큼 다시 보이게 한다
        characterRenderImageInfoTable.ForEach(item => item.renderRoot.SetActive(false));

        int index = 0;

        foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            characterRenderImageInfoTable[index].renderRoot.gameObject.SetActive(true);
            index++;
        }
    }
}
