/*
 * Runs the inventory screen as a controller panel. Awake registers it in the gUI context, hides it
 * without animation and wires the close button to Exit. Show either plays intro animations and
 * runs ShowHelper only from the longest one's completion callback, or calls ShowHelper directly.
 * ShowHelper fades in the content canvas, registers this panel as the tab-link listener and
 * refreshes the hand icons, legends and currency texts before base.Show. Hide undoes this and
 * removes the listener. After that, each tab-link event repositions the per-player-count panels
 * and toggles the generic counter.
 */
using DG.Tweening;
using Gardaro;
using Sigtrap.Relays;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.UI;
using ProjectStar.UI;
using Application = UnityEngine.Application;

public class UIInventoryPanel : UIControllerPanel, IUIInventoryTabLinkListener
{
    #region Panel Sub Class
    /// <summary>
    /// Inspector data for one RectTransform: default Y anchor positions, plus per-tab overrides
    /// applied in RefreshPlayerCountPanelsPosAdjustments.
    /// </summary>
    [System.Serializable]
    public class RectTransformAdjustmentInfo
    {
        public RectTransform target;
        public RectTransformAdjustmentTransformInfo defaultInfo;
        /// <summary>
        /// If several entries name the same tab, the loop applies each in turn, so the last
        /// matching entry wins.
        /// </summary>
        public List<SpecificAdjustmentInfo> specificTabInfoTable = new List<SpecificAdjustmentInfo>();
    }

    [System.Serializable]
    public class SpecificAdjustmentInfo
    {
        public RectTransformAdjustmentTransformInfo transformInfo;
        public GenericTabType specificTabLink;
    }

    [System.Serializable]
    public class RectTransformAdjustmentTransformInfo
    {
        /// <summary>
        /// P1 is used when ControllerManager.Instance.playerNum equals 1, and P2 for any other
        /// player count.
        /// </summary>
        public float P1YAnchorPos;
        public float P2YAnchorPos;
    }
    #endregion

    /// <summary>
    /// Filled from child components in Awake; each ShowHelper refreshes every legend's prompt for
    /// the current inventory user.
    /// </summary>
    private List<UIButtonLegend> buttonLegends = new List<UIButtonLegend>();
    public List<RectTransformAdjustmentInfo> playersAdjustmentPanelsInfo = new List<RectTransformAdjustmentInfo>();

    #region inspector set variables
    [Header(" [Inventory Panel]")]
    public InventoryMainTabController inventoryTabs;
    public MagicGridController magicGridController;
    public EquipmentGridController equipmentGridController;
    public ShipGridController shipGridController;
    public QuestItemGridController questItemGridController;
    public GameObject characterRenderRoot;
    public RawImage mapRenderUIOutputDisplay;
    public CanvasScaler canvasScaler;
    public UITabBtn mapTab;
    public float contentCanvasFadeDuration = 0.2f;
    public SharedCharacterPanel sharedCharacterPanel;

    public TextMeshProUGUI goldText;
    public TextMeshProUGUI crystalText;
    public TextMeshProUGUI genericCounterText; 

    public GenericTabType forcedStartTabType { get; private set; }
    #endregion

    public Canvas contentCanvas;
    public CanvasGroup contentCanvasGroup;

    public bool prewarmCompleted = false;

    protected override void Awake()
    {
        base.Awake();
        // The content canvas stays off until ShowHelper enables it and fades it in.
        contentCanvas.enabled = false;
        prewarmCompleted = false;

        // add all button legends
        buttonLegends.AddRange(GetComponentsInChildren<UIButtonLegend>());

        var scaler = GetComponentInChildren<CanvasScaler>();
        scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        // The close button ignores which player pressed it and always goes through Exit, which
        // also queues the toggle command.
        closePanelBtn.OnSelectionConfirmed.AddListener((btn, playerIndex) => { Exit(); });

        // The panel registers itself and is marked as not displayed before the unanimated Hide
        // below runs.
        Contexts.sharedInstance.gUI.ReplaceInventoryPanel(this);
        Contexts.sharedInstance.gUI.inventoryPanelEntity.ReplaceUIPanelDisplayStatus(false);
        Hide(false);

        // This is the inspector colour, captured once, that ShowGenericCounterText uses whenever
        // the count is not exceeded.
        _defaultGenericCounterTextColor = genericCounterText.color;
    }

    /// <summary>
    /// Builds the cells of all four grids ahead of time; it does not show the panel or fire any
    /// relays.
    /// </summary>
    public void Prewarm()
    {
        Debug.Log("Prewarming Inventory Panel");
        equipmentGridController.PrewarmCreateCells();
        magicGridController.PrewarmCreateCells();
        shipGridController.PrewarmCreateCells();
        questItemGridController.PrewarmCreateCells();

        prewarmCompleted = true;
    }


    IEnumerator WaitForPrewarmRoutine()
    {
        // After one frame, the show relays fire without the canvas or animation path. The panel
        // then waits one real-time second, which ignores timeScale, and hides without animation.
        yield return null;

        PrewarmUIInventoryPanelContent();
        yield return new WaitForSecondsRealtime(1.0f);
        Hide(false);

        prewarmCompleted = true;
    }

    void PrewarmUIInventoryPanelContent()
    {
        // Sub panels parented to this controller listen to these relays, for example
        // onPanelPreshowInit triggers their RefreshState. Firing all three in order lets them
        // build their content.
        onPanelPreshowInit?.Dispatch();
        onPanelShow?.Dispatch();
        onPanelShowCompleted?.Dispatch();

        UITabBtnTooltipHandler.RefreshToolTips();
    }

    /// <summary>
    /// Example: Map sets both defaults to mapTab, and any other type leaves them on the equipment
    /// tab. The requested type is kept in forcedStartTabType either way.
    /// </summary>
    public void ForceStartPanel(GenericTabType tabType, int playerID)
    {
        // Always point back to inventory
        defaultButtonSelection = inventoryTabs.equipmentTab;
        inventoryTabs.defaultButtonSelection = inventoryTabs.equipmentTab;

        // however, if map tab type is requested, the laod the map tab defainside the inventory panel as well
        if (tabType == GenericTabType.Map)
        {
            defaultButtonSelection = mapTab;
            inventoryTabs.defaultButtonSelection = mapTab;
        }

        forcedStartTabType = tabType;
    }

    public override void Show(UIButton activateBtn = null)
    {
        // The content canvas stays off while intro animations play; only ShowHelper turns it on.
        contentCanvas.enabled = false;

        if (UIAnimations != null)
        {
            canvas.enabled = true;
            // UI input stays blocked from here until OnPanelHideComplete clears it. While
            // isAnimating is true, Hide also skips the character reset.
            isAnimating = true;
            Contexts.sharedInstance.gUI.isUIInputBlocked = true;
            // Cancel any plays
            UIAnimations.ForEach(item => { item.Reset(displayObject); });
            UIAnimBase longestAnim = UIAnimHelper.GetLongestPlayingAnim(UIAnimations);
            foreach (var anim in UIAnimations)
            {
                if (anim == longestAnim)
                {
                    anim.PlayIntro(displayObject,
                        () =>
                        {
                            ShowHelper(activateBtn);
                        });
                }
                else
                {
                    anim.PlayIntro(displayObject);
                }
            }
        }
        else
        {
            ShowHelper(activateBtn);
        }
    }

    private IEnumerator WaitForBoostLoading()
    {
        yield return null;
    }

    protected override bool PlayShowIntroUIAnimations()
    {
        // after attempt, show animation is much hecker to get working as intended
        // without complicated host/timer/ focus race conditions
        // Hence for now, show will be immediate with no animations
        // and any message panel will appear to be graphically prettier.

        return false;
    }

    void ShowCanvasContent()
    {
        contentCanvas.enabled = true;

        // Alpha is forced to 0 and any running fade is killed, so a repeated show restarts from
        // transparent. SetUpdate(true) runs the fade on unscaled time, so it still plays while the
        // game is paused.
        contentCanvasGroup.alpha = 0f;
        contentCanvasGroup.DOKill(false);
        contentCanvasGroup.DOFade(1f, contentCanvasFadeDuration).SetUpdate(true);
    }

    void ShowHelper(UIButton activateBtn)
    {
        // The content, hand-icon and listener setup is gated by CanShow. The legends, currency
        // texts, selection clearing and base.Show below still run when it returns false.
        if (CanShow())
        {
            ShowCanvasContent();

            initialShowSnapHandIcon = true;
            characterRenderRoot.SetActive(true);
            var entity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
            if (entity != null)
            {
                entity.ReplaceUIPanelDisplayStatus(true);
                entity.AddUIInventoryTabLinkListener(this);
            }

            // First check inventory for preference
            UIButton prevSelectedBtn = GetDefaultButtonSelection();

            // If it is not found, then simply use this panel's default.
            // example: player opens map from menu instead of inventory
            // it should first grab the highest defined button in the menu as default selection
            // otherwise it would fall back to map tab in the inventory as default.
            // This is because this default selection setup needs to support
            // cases where UIInventoryPanel is forced to be shown with another default tab setup
            // as with map in menu forces inventory to be loaded with map as default tab.
            if (prevSelectedBtn == null && startPanel != null)
            {
                prevSelectedBtn = startPanel.GetDefaultButtonSelection();
            }

            // Every hand icon snaps to the chosen button. If both lookups returned null, the null
            // is passed on.
            navigationTracker.SnapAllHandIcons(prevSelectedBtn);
        }

        // Without an inventory user, the legends use player 0.
        int userID = 0;
        if (Contexts.sharedInstance.gUI.hasInventoryUser)
        {
            userID = Contexts.sharedInstance.gUI.inventoryUser.playerID;
        }

        buttonLegends.ForEach(item => { item.RefreshButtonPrompt(userID); });

        goldText.text = Contexts.sharedInstance.gameState.gold.value.currValue.ToString() ;
        crystalText.text = Contexts.sharedInstance.gameState.crystal.value.currValue.ToString();

        // The EventSystem selection is cleared so no stale selected object carries into the shown
        // panel.
        EventSystem.current.SetSelectedGameObject(null);
        base.Show(activateBtn);
    }

    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        // The content canvas and its fade tween are stopped whether or not an animation is
        // running.
        contentCanvas.enabled = false;
        contentCanvasGroup.DOKill(false);

        // During an animation, the character skins are not reset and the render root stays active.
        if (!isAnimating)
        {
            foreach (var skin in characterRenderRoot.GetComponentsInChildren<CharacterSkin>())
            {
                skin.ResetAnimator();
            }

            characterRenderRoot.SetActive(false);
        }

        // Player button selections are cleared before base.Hide runs, and button flags are cleaned
        // after it.
        CleanupPlayerUIButtonSelections();
        base.Hide(playAnim, hideAnimCompleted);

        // cleanup state
        foreach (var btn in GetComponentsInChildren<UIButton>())
        {
            btn.CleanupFlags();
        }

        // This also stops WaitForPrewarmRoutine if it is running, so it would not reach its own
        // Hide and flag.
        StopAllCoroutines();

        var entity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (entity != null)
        {
            entity.ReplaceUIPanelDisplayStatus(false);
            // The listener is removed only if present, because Hide runs from Awake before
            // ShowHelper ever adds it.
            if (entity.hasUIInventoryTabLinkListener)
            {
                entity.RemoveUIInventoryTabLinkListener(this);
            }
        }

        Contexts.sharedInstance.input.HideCursor();
    }

    protected override void OnAllShowPanelComplete()
    {
        base.OnAllShowPanelComplete();
    }

    protected override void OnPanelHideComplete(bool previouslyIsShowing)
    {
        base.OnPanelHideComplete(previouslyIsShowing);

        // This releases the input block that Show sets while intro animations play.
        Contexts.sharedInstance.gUI.isUIInputBlocked = false;
    }

    public override void Exit()
    {
        base.Exit();
        // The queued command carries player 0 and GenericTabType.None.
        Contexts.sharedInstance.gUI.ReplaceToggleInventoryCommand(0, GenericTabType.None);
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn value)
    {
        // On each tab change, the panels are repositioned, and the counter is hidden on the Map,
        // Options and KeyBinds tabs and shown on every other tab.
        RefreshPlayerCountPanelsPosAdjustments(value.tabLink);
        bool disableGenericCounter = (value.tabLink == GenericTabType.Map || value.tabLink == GenericTabType.Options || value.tabLink == GenericTabType.KeyBinds);
        genericCounterText.gameObject.SetActive(!disableGenericCounter);
    }



    void RefreshPlayerCountPanelsPosAdjustments(GenericTabType currTabType)
    {
        // The Options tab leaves every panel where it currently is.
        if (currTabType == GenericTabType.Options) return;

        bool isPlayerOne = ControllerManager.Instance.playerNum == 1;

        foreach (var adjustmentInfo in playersAdjustmentPanelsInfo)
        {
            Vector2 anchorPos = adjustmentInfo.target.anchoredPosition;
            // The default Y is set first; a matching tab entry below may replace it, while X
            // always keeps its current value.
            anchorPos.y = (isPlayerOne) ? adjustmentInfo.defaultInfo.P1YAnchorPos : adjustmentInfo.defaultInfo.P2YAnchorPos;

            foreach (var specificAdjustmentInfo in adjustmentInfo.specificTabInfoTable)
            {
                if (specificAdjustmentInfo.specificTabLink != currTabType) continue;
                anchorPos = adjustmentInfo.target.anchoredPosition;
                anchorPos.y = (isPlayerOne) ? specificAdjustmentInfo.transformInfo.P1YAnchorPos : specificAdjustmentInfo.transformInfo.P2YAnchorPos;
            }

            adjustmentInfo.target.anchoredPosition = anchorPos;
        }
    }

    Color _defaultGenericCounterTextColor;
    /// <summary>
    /// Example: currValue 12 with maxValue 10 colours the 12 with the exceed colour, while 10 of 10
    /// keeps the default colour. The counter is activated whatever tab is open.
    /// </summary>
    public void ShowGenericCounterText(int currValue, int maxValue)
    {
        genericCounterText.gameObject.SetActive(true);

        string colorCode = (currValue > maxValue) ? ColorUtility.ToHtmlStringRGBA(AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.unlockedInventoryEquipmentExceedColor) : ColorUtility.ToHtmlStringRGBA(_defaultGenericCounterTextColor);
        genericCounterText.text = $"<color=#{colorCode}>{currValue}</color> / {maxValue}";
    }
}
