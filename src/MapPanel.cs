/*
 * Map tab of the inventory: it registers itself in the GUI context, fades the map area in on Show
 * and out on Hide, and dims it with a defocus overlay when focus leaves. Show and Hide attach and
 * detach this panel as a selection listener on PlayerUIButtonSelection entities and reset the map
 * UI camera. The panel entity's display status turns true in Show but false only in HideComplete,
 * not in Hide.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Rewired;
using DG.Tweening;
using Entitas;

public class MapPanel : UIInventorySubPanel, IPlayerUIButtonSelectionListener
{
    [Header(" [ Map Panel Specifics ] ")]
    public GameObject mapUnavaibleDisplayRoot;
    public GameObject mapAvaiableDisplayRoot;
    public CanvasGroup mapAvailableCanvasGroup;
    public CanvasGroup mapButtonLegendCanvasGroup;
    public CanvasGroup mapAvailableDefocusCanvasGroup;
    public List<GameObject> zoomAxisDisplayAssets = new List<GameObject>();
    public TMPro.TextMeshProUGUI chestCompletionCounter;
    protected override void Awake()
    {
        base.Awake();
        // Registers this instance as the GUI context's map panel, which other code reads through
        // hasMapPanel and mapPanel.
        Contexts.sharedInstance.gUI.ReplaceMapPanel(this);
    }

    public bool ReadyForMapInput()
    {
        // True only when the panel is fully opaque and map raycasts are on. Show turns raycasts on
        // only when its 0.4 s fade-in completes, and InFocusToggled turns them on when focus
        // returns.
        return canvasGroup.alpha == 1 && mapAvailableCanvasGroup.blocksRaycasts;
    }

    public override void Show(UIButton activateBtn)
    {
        base.Show(activateBtn);

        // Only overworld scenes show the map; in any other scene the unavailable display is shown
        // instead.
        bool currVisStatus = Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld;
        mapUnavaibleDisplayRoot.SetActive(!currVisStatus);
        mapAvaiableDisplayRoot.SetActive(currVisStatus);

        // Start transparent and non-interactive, so clicks during the fade-in are ignored.
        mapAvailableCanvasGroup.alpha = 0;
        mapAvailableCanvasGroup.blocksRaycasts = false;

        mapAvailableDefocusCanvasGroup.DOKill();
        mapAvailableDefocusCanvasGroup.alpha = 0;

        mapAvailableCanvasGroup.DOKill();
        // SetUpdate(true) runs the tween on unscaled time, so it still plays while the time scale
        // is zero.
        mapAvailableCanvasGroup.DOFade(1.0f, 0.4f).SetUpdate(true).OnComplete(()=>{
            mapAvailableCanvasGroup.blocksRaycasts = true;
        });

        int totalChestNum;
        int completedChestNum;
        GameplayHelper.GetGameTotalChestCompletionInfo(out totalChestNum, out completedChestNum);
        chestCompletionCounter.text = totalChestNum.ToString() + "/" + completedChestNum.ToString();

        GUIEntity mapPanelEntity = Contexts.sharedInstance.gUI.mapPanelEntity;
        if(mapPanelEntity != null)
        {
            mapPanelEntity.ReplaceUIPanelDisplayStatus(true);
        }

        var playerUIButtonSelectionEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach(GUIEntity playerSelectEntity in playerUIButtonSelectionEntities)
        {
            // Paired with the removal in Hide, so button selections reach
            // OnPlayerUIButtonSelection only while the panel is open.
            playerSelectEntity.AddPlayerUIButtonSelectionListener(this);
        }
        MapHelper.ResetMapUICamToOverworld();
        // Show and Hide both reset the camera and clear this flag, so each opening starts from the
        // overworld view.
        Contexts.sharedInstance.gUI.isMapInteractionControllerDetected = false;


        bool zoomAxisExists = false;
        GameEntity[] playerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).GetEntities();
        foreach(GameEntity playerEntity in playerEntities)
        {
            Rewired.Player player = ReInput.players.GetPlayer(playerEntity.playerId.value);
            // A single player with an axis map for this action is enough to show every zoom-axis
            // asset.
            if(player.controllers.maps.GetFirstAxisMapWithAction(69, true)!=null)
            {
                zoomAxisExists = true;
            }
        }
        foreach(GameObject zoomAxisAsset in zoomAxisDisplayAssets)
        {
            zoomAxisAsset.SetActive(zoomAxisExists);
        }
    }

    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        base.Hide(playAnim, hideAnimCompleted);

        float fadeDur = 0.4f;
        // Killing first stops any Show or focus tween still running on the same group, so two
        // tweens never fight over its alpha.
        mapAvailableCanvasGroup.DOKill();
        mapAvailableCanvasGroup.DOFade(0f, fadeDur).SetUpdate(true);

        mapAvailableDefocusCanvasGroup.DOKill();
        mapAvailableDefocusCanvasGroup.DOFade(0f, fadeDur).SetUpdate(true);

        var playerUIButtonSelectionEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
        foreach (GUIEntity playerSelectEntity in playerUIButtonSelectionEntities)
        {
            if(playerSelectEntity.hasPlayerUIButtonSelectionListener)
            {
                playerSelectEntity.RemovePlayerUIButtonSelectionListener(this);
            }
        }
        MapHelper.ResetMapUICamToOverworld();
        Contexts.sharedInstance.gUI.isMapInteractionControllerDetected = false;

        controllerPanel.navigationTracker.ShowHandIcons();
    }

    protected override void HideComplete(Action hideAnimCompleted)
    {
        base.HideComplete(hideAnimCompleted);

        GUIEntity mapPanelEntity = Contexts.sharedInstance.gUI.mapPanelEntity;
        if (mapPanelEntity != null)
        {
            // Done here rather than in Hide, so the panel still counts as showing while it is
            // being hidden.
            mapPanelEntity.ReplaceUIPanelDisplayStatus(false);
        }
    }
    
    protected override void InFocusToggled()
    {
        float focusFadeDur = 0.15f;
        float defocusAlpha = 0.5f;
        Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.gameObject.SetActive(inFocus);
        if (inFocus)
        {
            mapAvailableCanvasGroup.DOKill();
            mapButtonLegendCanvasGroup.DOKill();
            mapAvailableDefocusCanvasGroup.DOKill();

            mapAvailableDefocusCanvasGroup.DOFade(0f, focusFadeDur).SetUpdate(true);
            mapButtonLegendCanvasGroup.DOFade(1f, focusFadeDur).SetUpdate(true);
            mapAvailableCanvasGroup.DOFade(1f, focusFadeDur).SetUpdate(true);
            mapAvailableCanvasGroup.blocksRaycasts = true;
        }
        else
        {
            // Losing focus blocks map clicks at once, fades the defocus overlay to half alpha and
            // deselects every map icon.
            mapAvailableCanvasGroup.blocksRaycasts = false;

            mapButtonLegendCanvasGroup.DOKill();
            mapAvailableCanvasGroup.DOKill();
            mapAvailableDefocusCanvasGroup.DOKill();

            mapAvailableDefocusCanvasGroup.DOFade(defocusAlpha, focusFadeDur).SetUpdate(true);

            var GUIEntities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.MapIcon);
            foreach(GUIEntity entity in GUIEntities)
            {
                entity.mapIcon.value.Deselect();
            }
        }
    }

    public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        if (isMouseInput && button != null)
        {
            if (button.GetComponent<MapIcon>())
            {
                // pass...
            }
            else
            {
                // A mouse selection of any button that is not a map icon drops map focus if the
                // map is ready for input. It then clears the overlay instantly and turns map
                // raycasts back on.
                if(ReadyForMapInput())
                {
                    UnFocus(playerID);
                }
                mapAvailableDefocusCanvasGroup.DOKill();
                mapAvailableDefocusCanvasGroup.DOFade(0f, 0f).SetUpdate(true);
                mapAvailableCanvasGroup.blocksRaycasts = true;
            }
        }
    }
}
