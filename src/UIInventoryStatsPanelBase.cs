/*
 * Base for an inventory sub-panel that shows details of one player's current selection; the player
 * is chosen by playerDisplayIndex. Before the panel shows, it clears its state, snaps to the
 * no-selection display, binds to the player entity with that id (or hides if there is none) and
 * subscribes to button-selection events. On hide it clears state again and removes both its
 * selection and UI-command listeners. Subclasses call ShowSelectionContentDisplayRoot when they
 * have something to show, and IsInvalidValidGridCellSelection decides when a selection falls back
 * to the no-selection display. An optional secondary details panel, enabled by overriding
 * CanShowSecondaryDetailsPanel, cross-fades with the main content when input type 37 arrives from
 * this player while previewItem is set.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIInventoryStatsPanelBase : UIInventorySubPanel, IPlayerUIButtonSelectionListener, IUICommandListener
{
    /// <summary>
    /// Both this object and contentDisplayRoot must carry a CanvasGroup, since the show methods
    /// fetch it with GetComponent and fade the two in opposite directions.
    /// </summary>
    public GameObject noSelectionBufferDisplay;

    public GameObject contentDisplayRoot;

    /// <summary>
    /// Player id this panel serves: the occupant is looked up by it, and selection and UI-command
    /// events from any other player id are ignored.
    /// </summary>
    public int playerDisplayIndex;
    public GameObject levelRoot;
    public TMPro.TextMeshProUGUI level;
    public TMPro.TextMeshProUGUI title;

    public GameObject passiveStatsRoot;
    public TMPro.TextMeshProUGUI passiveDescription;

    /// <summary>
    /// Set by Populate and cleared by Vacate; CanShow refuses to show while it is null.
    /// </summary>
    [SerializeField]
    protected GameEntity occupantPlayer;

    /// <summary>
    /// Awake gives it fresh stats and a fresh health gauge; this class only creates it.
    /// </summary>
    protected CombatAgent combatAgentCache;

    [Header(" [Optional Secondary Details Panel]")]
    public CanvasGroup secondaryDetailsInfoPanelCanvasGroup;
    public TMPro.TextMeshProUGUI secondaryDetailsInfoDescription;

    /// <summary>
    /// Cached in Awake and used only by ToggleSecondaryDetailsDisplay; the other methods fetch the
    /// same CanvasGroup from contentDisplayRoot each time.
    /// </summary>
    private CanvasGroup contentDisplayCanvasGroup;

    /// <summary>
    /// Cleared by Vacate and ShowNoSelectionBufferDisplay; while it is null the secondary-details
    /// toggle command is ignored.
    /// </summary>
    protected InventoryItemBase previewItem;

    private bool isShowingSecondaryDetailsValue;

    /// <summary>
    /// Every write through this property runs ToggleSecondaryDetailsDisplay. Populate and Vacate
    /// write the backing field directly, so they reset the flag without starting a fade.
    /// </summary>
    protected bool isShowingSecondaryDetails
    {
        get => isShowingSecondaryDetailsValue;
        set
        {
            isShowingSecondaryDetailsValue = value;
            ToggleSecondaryDetailsDisplay();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        occupantPlayer = null;
        combatAgentCache = new CombatAgent();
        combatAgentCache.stats = new CombatAgent.CombatStats();
        combatAgentCache.health = new ValueGauge();
        contentDisplayCanvasGroup = contentDisplayRoot.GetComponent<CanvasGroup>();

        // When the subclass allows the secondary panel it is hidden at once with alpha 0. The
        // assignment below still runs the toggle, which also calls PopulateSecondaryDetails during
        // Awake.
        if (CanShowSecondaryDetailsPanel())
        {
            if (secondaryDetailsInfoPanelCanvasGroup != null)
            {
                secondaryDetailsInfoPanelCanvasGroup.DOKill();
                secondaryDetailsInfoPanelCanvasGroup.alpha = 0;
            }
        }

        isShowingSecondaryDetails = false;
    }

    protected override void OnControllerPanelShow()
    {
        base.OnControllerPanelShow();
        // UI commands are only listened to while shown; OnControllerPanelHide removes this
        // listener.
        Contexts.sharedInstance.gUI.uICommandOwnerEntity.AddUICommandListener(this);
    }

    protected override void OnControllerPanelPreshowInit()
    {
        base.OnControllerPanelPreshowInit();
        // Drops any occupant left from an earlier showing before the player lookup below.
        Vacate();

        CanvasGroup noSelectionBufferDisplayCanvasGroup = noSelectionBufferDisplay.GetComponent<CanvasGroup>();
        CanvasGroup localContentDisplayCanvasGroup = contentDisplayRoot.GetComponent<CanvasGroup>();

        // Snapped instantly so the panel opens on the no-selection display; the fades Vacate just
        // started head to these same values.
        noSelectionBufferDisplayCanvasGroup.alpha = 1;
        localContentDisplayCanvasGroup.alpha = 0f;

        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerDisplayIndex);
        // With no entity for this id the panel hides; for example, a panel with playerDisplayIndex
        // 1 when only player 0 exists.
        if (playerEntity != null)
        {
            Populate(playerEntity);
        }
        else
        {
            Hide(false);
        }

        // Subscribes only to GUI entities already in the PlayerUIButtonSelection group at this
        // moment.
        foreach (GUIEntity playerUIEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
        {
            playerUIEntity.AddPlayerUIButtonSelectionListener(this);
        }
    }

    protected override void OnControllerPanelHide()
    {
        base.OnControllerPanelHide();
        Vacate();

        foreach (GUIEntity playerUIEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
        {
            if (playerUIEntity.hasPlayerUIButtonSelectionListener)
            {
                playerUIEntity.RemovePlayerUIButtonSelectionListener(this);
            }
        }

        // Both checks skip the removal when there is no owner entity or it carries no listener
        // component.
        if (Contexts.sharedInstance.gUI.uICommandOwnerEntity != null && Contexts.sharedInstance.gUI.uICommandOwnerEntity.hasUICommandListener)
        {
            Contexts.sharedInstance.gUI.uICommandOwnerEntity.RemoveUICommandListener(this);
        }
    }

    protected override bool CanShow()
    {
        return base.CanShow() && occupantPlayer != null;
    }

    /// <summary>
    /// If the item has a cell in the given grid, that cell gets SelectConfirm for playerID.
    /// Otherwise, when the item is Equipment, it is unequipped from player 0's entity. In both
    /// cases the panel returns to the no-selection display; a null item does nothing.
    /// </summary>
    protected void DeselectConfirmCachedItem<T>(UIGridController<T> gridController, InventoryItemBase item, int playerID)
    {
        if (item != null)
        {
            UIGridCell gridCell = gridController.GetSpecificGridCell(item);
            if (gridCell != null)
            {
                gridCell.SelectConfirm(playerID);
            }
            else
            {
                // hack: assume its trinkets
                GameEntity p1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
                if (p1Entity != null)
                {
                    if (item is Equipment)
                    {
                        Contexts.sharedInstance.game.GetEntityWithPlayerId(0).equippedItems.value.UnequipItem(p1Entity, (Equipment)item);
                    }
                }
            }
            ShowNoSelectionBufferDisplay();
        }
    }

    /// <summary>
    /// Binds the occupant and hides the secondary panel at once; it does not fade in the content,
    /// which ShowSelectionContentDisplayRoot does.
    /// </summary>
    protected virtual void Populate(GameEntity playerEntity)
    {
        occupantPlayer = playerEntity;

        if (secondaryDetailsInfoPanelCanvasGroup != null)
        {
            secondaryDetailsInfoPanelCanvasGroup.DOKill();
            secondaryDetailsInfoPanelCanvasGroup.alpha = 0;
        }

        isShowingSecondaryDetailsValue = false;
    }

    /// <summary>
    /// Clears the occupant and preview item and fades back to the no-selection display.
    /// </summary>
    protected virtual void Vacate()
    {
        occupantPlayer = null;
        ShowNoSelectionBufferDisplay();

        if (secondaryDetailsInfoPanelCanvasGroup != null)
        {
            secondaryDetailsInfoPanelCanvasGroup.DOKill();
            secondaryDetailsInfoPanelCanvasGroup.alpha = 0;
        }

        isShowingSecondaryDetailsValue = false;
        previewItem = null;
    }

    /// <summary>
    /// Killing the running tweens first stops an earlier fade from fighting the new one.
    /// Independent update lets the 0.35 s fades run while Unity's time scale is 0.
    /// </summary>
    protected virtual void ShowNoSelectionBufferDisplay()
    {
        CanvasGroup noSelectionBufferDisplayCanvasGroup = noSelectionBufferDisplay.GetComponent<CanvasGroup>();
        CanvasGroup localContentDisplayCanvasGroup = contentDisplayRoot.GetComponent<CanvasGroup>();

        float duration = 0.35f;
        noSelectionBufferDisplayCanvasGroup.DOKill();
        localContentDisplayCanvasGroup.DOKill();
        noSelectionBufferDisplayCanvasGroup.DOFade(1, duration).SetUpdate(isIndependentUpdate: true);
        localContentDisplayCanvasGroup.DOFade(0, duration).SetUpdate(isIndependentUpdate: true);

        if (secondaryDetailsInfoPanelCanvasGroup != null)
        {
            secondaryDetailsInfoPanelCanvasGroup.DOKill();
            secondaryDetailsInfoPanelCanvasGroup.DOFade(0, duration).SetUpdate(isIndependentUpdate: true);
        }

        previewItem = null;
    }

    protected void ShowSelectionContentDisplayRoot()
    {
        CanvasGroup noSelectionBufferDisplayCanvasGroup = noSelectionBufferDisplay.GetComponent<CanvasGroup>();
        CanvasGroup localContentDisplayCanvasGroup = contentDisplayRoot.GetComponent<CanvasGroup>();

        noSelectionBufferDisplayCanvasGroup.DOKill();
        localContentDisplayCanvasGroup.DOKill();
        float duration = 0.35f;
        noSelectionBufferDisplayCanvasGroup.DOFade(0, duration).SetUpdate(isIndependentUpdate: true);
        localContentDisplayCanvasGroup.DOFade(1, duration).SetUpdate(isIndependentUpdate: true);
        // Goes through the property, so the toggle runs: if a secondary panel exists, the content
        // tween started above is killed and replaced by a 0.17 s fade to 1.
        isShowingSecondaryDetails = false;
    }

    /// <summary>
    /// Ignores other players and any selection while the map panel is showing; only selections the
    /// subclass marks invalid are handled here.
    /// </summary>
    public virtual void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
    {
        if (playerDisplayIndex != playerID)
            return;

        if (Contexts.sharedInstance.gUI.mapPanel.value.isShowing)
            return;

        if (IsInvalidValidGridCellSelection(button))
        {
            ShowNoSelectionBufferDisplay();
        }
    }

    protected abstract bool IsInvalidValidGridCellSelection(UIButton button);

    protected virtual void PopulateSecondaryDetails()
    {
    }

    protected virtual bool CanShowSecondaryDetailsPanel()
    {
        return false;
    }

    /// <summary>
    /// When the subclass disallows the panel, it only fades the secondary panel out. Otherwise the
    /// alphas are opposite: showing gives secondary 1 and content 0, hiding gives 0 and 1.
    /// PopulateSecondaryDetails runs in both directions, and the content fade happens only when a
    /// secondary panel is assigned.
    /// </summary>
    private void ToggleSecondaryDetailsDisplay()
    {
        float transitionDuration = 0.17f;

        if (!CanShowSecondaryDetailsPanel() && secondaryDetailsInfoPanelCanvasGroup != null)
        {
            secondaryDetailsInfoPanelCanvasGroup.DOKill();
            secondaryDetailsInfoPanelCanvasGroup.DOFade(0.0f, transitionDuration).SetUpdate(isIndependentUpdate: true);
            return;
        }

        float secondaryDetailsAlpha = isShowingSecondaryDetails ? 1.0f : 0.0f;
        float contentDisplayAlpha = isShowingSecondaryDetails ? 0.0f : 1.0f;

        PopulateSecondaryDetails();

        if (secondaryDetailsInfoPanelCanvasGroup != null)
        {
            secondaryDetailsInfoPanelCanvasGroup.DOKill();
            secondaryDetailsInfoPanelCanvasGroup.DOFade(secondaryDetailsAlpha, transitionDuration).SetUpdate(isIndependentUpdate: true);

            contentDisplayCanvasGroup.DOKill();
            contentDisplayCanvasGroup.DOFade(contentDisplayAlpha, transitionDuration).SetUpdate(isIndependentUpdate: true);
        }
    }

    public void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        if (!CanShowSecondaryDetailsPanel())
        {
            return;
        }

        // Acts only on input type 37 from this panel's own player with a preview item set; it
        // plays the hover sound and flips the flag.
        if (player != null && player.hasPlayerId && player.playerId.value == playerDisplayIndex)
        {
            if (inputTypeID == 37)
            {
                if (previewItem != null)
                {
                    SoundData sound = GameConfig.Instance.audioConfig.uiButtonHover;
                    Contexts.sharedInstance.audio.PlaySound(sound);

                    isShowingSecondaryDetails = !isShowingSecondaryDetails;
                }
            }
        }
    }
}
