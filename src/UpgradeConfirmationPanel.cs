/*
 * Lets a player pick a target level for an inventory item and pay to upgrade it. Confirming a
 * populated grid cell sets previewItem and opens the panel. Show halts navigation and defers setup
 * by a frame in WaitToStart, which starts the preview one level above the item, initialises the
 * scroll bar and refreshes buttons and stats. The increment and decrement buttons move
 * previewLevel through scroll bar callbacks, clamped between the item's level and the configured
 * maximum, and each change redraws stats and button states. Confirming deducts gold and crystal,
 * applies the upgrade and hides the panel; previewItem and previewLevel are cleared only after the
 * hide animation.
 */
using TMPro;
using Sigtrap.Relays;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class UpgradeConfirmationPanel : UIInventorySubPanel, IPlayerUIButtonSelectConfirmListener, IUICommandListener {

	#region EXPOSED FIELDS
	public Image underlayImage;
	public CanvasGroup equipmentUpgradePanelCanvasGroup;
	public CanvasGroup confirmationPanelCanvasGroup;
	public UpgradeStatsPanelBase statsPanel;
	public UILevelScrollBar scrollBar;
	public TextMeshProUGUI costText;

	[Header("Buttons")]
	public UITabBtn closePanelBtn;
	public UIButton incLevelBtn;
	public UIButton decLevelBtn;
	public UIButton upgradeConfirmBtn;
	#endregion

	/// <summary>
	/// Set by OnPlayerUIButtonSelectConfirm and cleared after a confirm-triggered hide completes.
	/// </summary>
	protected InventoryItemBase previewItem;
	/// <summary>
	/// Level being previewed; the inc and dec handlers keep it between the item's current level and
	/// EquipmentMaxLevel.
	/// </summary>
	protected int previewLevel;

	/// <summary>
	/// Captured once, so each Show fades the underlay back to its authored alpha after Hide faded
	/// it to zero.
	/// </summary>
	private float underlayInitialAlpha;

	/// <summary>
	/// Input type ID that OnUICommand treats as a request to close the panel.
	/// </summary>
	const int InventoryButtonActionID = 15;

    protected override void Awake() {
		base.Awake();

		underlayInitialAlpha = underlayImage.color.a;

		// Closing leaves previewItem set, unlike confirming; the next confirmed grid cell replaces
		// it.
		closePanelBtn.OnSelectionConfirmed.AddListener(
			(btn, playerIndex) => {
				Hide();

				Contexts.sharedInstance.gUI.isUIMouseInteractionMode = false;

				//release hand pointer
				foreach(var e in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId)) {
					controllerPanel.navigationTracker.BacktrackNavigation(e.playerId.value);
				}
			}
		);

		//inc/dec buttons
		incLevelBtn.ToggleAllowSelectionConfirmHold(true);
		// With hold enabled, a held button also raises OnSelectionConfirmedHeld, which passes true
		// as UIButtonHeld to the scroll bar.
		decLevelBtn.ToggleAllowSelectionConfirmHold(true);

		incLevelBtn.OnSelectionConfirmed.AddListener(
			(button, playerID) => { OnIncLevelBtnSelectionConfirmed(false, button, playerID); }
		);
		incLevelBtn.OnSelectionConfirmedHeld.AddListener(
			(button, playerID, isMouseInput) => { OnIncLevelBtnSelectionConfirmed(true, button, playerID); }
		);
		incLevelBtn.OnReselectionConfirmed.AddListener(
			(button, playerID, isMouseInpu) => { OnIncLevelBtnSelectionConfirmed(false, button, playerID); }
		);
		// When an increment is refused, the cost text effect plays only if the next level is
		// unaffordable, not when something else blocked the step.
		incLevelBtn.OnSelectionConfirmedDenied.AddListener(
			(button, playerID, isMouseInput) => {
				if(previewItem != null) {
					if(!previewItem.CanAffordUpgradeAtLevel(previewLevel + 1)) {
						UIPanelHelper.ShowCannotAffordCostTextEffect(costText);
					}
				}
			}
		);

		decLevelBtn.OnSelectionConfirmed.AddListener(
			(button, playerID) => { OnDecLevelBtnSelectionConfirmed(false, button, playerID); }
		);
		decLevelBtn.OnSelectionConfirmedHeld.AddListener(
			(button, playerID, isMouseInput) => { OnDecLevelBtnSelectionConfirmed(true, button, playerID); }
		);
		decLevelBtn.OnReselectionConfirmed.AddListener(
			(button, playerID, isMouseInpu) => { OnDecLevelBtnSelectionConfirmed(false, button, playerID); }
		);

		//confirm button
		upgradeConfirmBtn.OnSelectionConfirmed.AddListener(OnUpgradeConfirmed);
	}

	/// <summary>
	/// Sets all three level buttons from previewItem and previewLevel; it does nothing without a
	/// preview item.
	/// </summary>
	void RefreshUIButtons() {
		if(previewItem != null) {
			float fadeTime = 0.25f;
			var previewCanAfford = previewItem.CanAffordUpgradeAtLevel(previewLevel);
			var nextCanAfford = previewItem.CanAffordUpgradeAtLevel(previewLevel + 1);

			//refresh upgrade confirm button
			if(previewCanAfford && previewLevel != ((ValueGauge)previewItem.level)) {
				if(upgradeConfirmBtn.buttonState.HasFlag(UIButton.ButtonState.Disabled)) {
					upgradeConfirmBtn.Enable(fadeTime);
				}
			} else {
				upgradeConfirmBtn.Disable(fadeTime);
			}

			//refresh dec level button
			if(previewLevel - 1 <= ((ValueGauge)previewItem.level)) {
				decLevelBtn.Disable(fadeTime);
			} else {
				decLevelBtn.Enable(fadeTime);
			}

			//refresh inc level button
			int globalMaxLevel = AddressableSingletonScriptableObject<GameConfig>.Instance.development.EquipmentMaxLevel;
			// Increment needs the next level to be affordable and previewLevel below the cap: with
			// cap 10, preview 9 passes because 9 > 9 is false, and preview 10 disables it.
			if(!nextCanAfford || previewLevel > globalMaxLevel - 1) {
				incLevelBtn.Disable(fadeTime);
			} else {
				incLevelBtn.Enable(fadeTime);
			}
		}
	}

	void OnUpgradeConfirmed(UIButton button, int playerID) {
		if(previewItem != null) {
			int previewItemLevel = ((ValueGauge)previewItem.level);
			// A count of levels to gain: previewing 5 from level 3 gives 2, and cost uses
			// that count.
			int upgradeCount = (previewLevel) - previewItemLevel;

			// Affordability is checked again at confirm time; if it fails, nothing is deducted and
			// the panel still hides.
			if(previewItem.CanAffordUpgradeAtLevel(previewLevel)) {
				int goldCost;
				int crystalCost;
				// Cost is computed from upgradeCount, and each currency is deducted only when its
				// cost is positive.
				previewItem.GetItemUpgradeCost(out goldCost, out crystalCost, upgradeCount);

				if(goldCost > 0) {
					Contexts.sharedInstance.gameState.gold.value.currValue -= goldCost;
				}

				if(crystalCost > 0) {
					Contexts.sharedInstance.gameState.crystal.value.currValue -= crystalCost;
				}

				// Applied after payment; the splash hook receives the level held before the
				// upgrade, read into previewItemLevel earlier.
				previewItem.ProcessUpgradeConfirmation(previewLevel);

				Contexts.sharedInstance.audio.PlaySound(
					AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.goldPickUp,
					Vector3.zero,
					float.PositiveInfinity
				);

				//finally we get to show the splash post info
				SplashPostAwardedUIPanelHelper(previewItemLevel);

				//release hand pointer
				foreach(var e in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId)) {
					controllerPanel.navigationTracker.BacktrackNavigation(e.playerId.value);
				}
			}
		}

		// The preview is cleared only once the hide animation finishes, so code that runs during
		// the hide still sees the item and level.
		Hide(
			true, 
			()=> {
				previewItem = null;
				previewLevel = 0;
			}
		);

		//it is odd that this is here
		Contexts.sharedInstance.gUI.isUIMouseInteractionMode = false;
	}

	/// <summary>
	/// Subclass hook for a post-upgrade splash; empty here.
	/// </summary>
	protected virtual void SplashPostAwardedUIPanelHelper(int prevLevel) { }

	void OnIncLevelBtnSelectionConfirmed(bool UIButtonHeld, UIButton button, int playerID) {
		// previewLevel changes only in the scroll bar's callback, not at once. The clamp holds it
		// between the item's level and EquipmentMaxLevel: with cap 10, an increment from 10 gives
		// 11, clamped back to 10.
		scrollBar.ScrollLeft(UIButtonHeld, previewLevel, button.selectConfirmHeldDuration, () => {
			previewLevel++;

			int levelCap = AddressableSingletonScriptableObject<GameConfig>.Instance.development.EquipmentMaxLevel;
			previewLevel = Mathf.Clamp(previewLevel, ((ValueGauge)previewItem.level), levelCap);

			UpdatePotentialUpgradePanel();
		});
	}
	
	void OnDecLevelBtnSelectionConfirmed(bool UIButtonHeld, UIButton button, int playerID) {
		// Mirror of the increment handler through ScrollRight; stepping below the item's own level
		// clamps back to it.
		scrollBar.ScrollRight(UIButtonHeld, previewLevel, button.selectConfirmHeldDuration, () => {
			previewLevel--;

			int levelCap = AddressableSingletonScriptableObject<GameConfig>.Instance.development.EquipmentMaxLevel;
			previewLevel = Mathf.Clamp(previewLevel, ((ValueGauge)previewItem.level), levelCap);

			UpdatePotentialUpgradePanel();
		});
	}

	protected override void OnControllerPanelShow() {
		base.OnControllerPanelShow();

		// Confirm listeners are added on show and removed on hide, so confirming a grid cell opens
		// this panel only while its controller panel is shown.
		foreach(var item in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm)) {
			item.AddPlayerUIButtonSelectConfirmListener(this);
		}

		Contexts.sharedInstance.gUI.uICommandOwnerEntity.AddUICommandListener(this);
	}

	protected override void OnControllerPanelHide() {
		foreach(var item in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm)) {
			if(item.hasPlayerUIButtonSelectConfirmListener) {
				item.RemovePlayerUIButtonSelectConfirmListener(this);
			}
		}

		Contexts.sharedInstance.gUI.uICommandOwnerEntity.RemoveUICommandListener(this);

		base.OnControllerPanelHide();
	}

	/// <summary>
	/// Empty subclass hook; nothing in this class calls it.
	/// </summary>
	protected virtual void SetLinkedItem(UIGridCell gridCell) {

	}

	public void OnPlayerUIButtonSelectConfirm(GUIEntity entity, int playerID, UIButton button, bool isMouseInput, bool denied) {
		//only respond to confirmed selections of populated grid cells
		UIGridCell gridCell;
		// Denied confirms, null buttons and empty cells are ignored, and all four panel buttons
		// link their previous navigation back to the confirmed cell.
		if(!denied && button != null && button.TryGetComponent(out gridCell) && gridCell.isPopulated) {
			previewItem = gridCell.GetCachedInventoryItem();

			incLevelBtn.prevNavigationLink = button;
			decLevelBtn.prevNavigationLink = button;
			closePanelBtn.prevNavigationLink = button;
			upgradeConfirmBtn.prevNavigationLink = button;

			Show(null);
		}
	}

    /// <summary>
    /// Setup is deferred to a coroutine, and navigation stays halted until onPanelShowCompleted, so
    /// input during the first frame and the show animation is ignored.
    /// </summary>
    public override void Show(UIButton activateBtn) {
		controllerPanel.navigationTracker.haltNavigation = true;
		StartCoroutine(WaitToStart(activateBtn));
	}

	IEnumerator WaitToStart(UIButton activateBtn) {
		// The default button is selected for every player before the panel shows. Both canvas
		// groups block raycasts until the show completes, and then only the confirmation group is
		// unblocked.
		UIButton firstSelect = GetDefaultButtonSelection();
		if(firstSelect != null) {
			foreach(var e in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId)) {
				firstSelect.Select(e.playerId.value);
			}
		}

		//do not allow interaction during animation
		equipmentUpgradePanelCanvasGroup.blocksRaycasts = false;
		confirmationPanelCanvasGroup.blocksRaycasts = false;

		//wait one more frame
		yield return null;

		//setup level
		base.Show(activateBtn);

		underlayImage.DOKill();
		underlayImage.DOFade(underlayInitialAlpha, 0.5f);

		// The preview starts one level above the item, so an item at level 3 previews 4. This
		// reads previewItem, which OnPlayerUIButtonSelectConfirm sets before calling Show.
		previewLevel = ((ValueGauge)previewItem.level) + 1;

		UpdatePotentialUpgradePanel();

		//show hand icons
		controllerPanel.navigationTracker.AddTrackPanelSelectables(this);

		controllerPanel.navigationTracker.ShowHandIcons();

		//enable navigation and interaction
		onPanelShowCompleted.AddOnce(
			()=> {
				controllerPanel.navigationTracker.haltNavigation = false;
				confirmationPanelCanvasGroup.blocksRaycasts = true;

				controllerPanel.navigationTracker.SnapAllHandIcons(GetDefaultButtonSelection());
			}
		);

		int desiredMaxCappedLevel;
		int desiredMaxTraversableLevel;
		// Subclasses supply the scroll bar limits; the base version returns zero for both.
		GetMaxPreviewLevelInfo(out desiredMaxCappedLevel, out desiredMaxTraversableLevel);

		//set this after so the scrollbar hand stuff shakes up a bit
		scrollBar.Init(((ValueGauge)previewItem.level), previewLevel, desiredMaxCappedLevel, desiredMaxTraversableLevel); 
		// The buttons are first forced enabled with no fade, so RefreshUIButtons then disables
		// only those the preview rules out.
		upgradeConfirmBtn.Enable(0);
		incLevelBtn.Enable(0);
		decLevelBtn.Enable(0);

		RefreshUIButtons();

		//refresh stats
		statsPanel.PreviewItem(previewItem, previewLevel, previewLevel);
	}

	protected virtual void GetMaxPreviewLevelInfo(out int maxCappedLevel, out int maxTraversableLevel) {
		maxCappedLevel = 0;
		maxTraversableLevel = 0;
	}

	void UpdatePotentialUpgradePanel() {
		if(previewItem == null) { return; }

		statsPanel.RefreshItemDisplaySprite(previewItem, previewLevel);

		statsPanel.UpdateUpgradeCost(previewItem, previewLevel);
		statsPanel.UpdateStats(previewItem, previewLevel, previewLevel);

		//make sure our inc/dec buttons are disabled if we reach the max
		RefreshUIButtons();
	}

	/// <summary>
	/// Clears the button flags and re-enables the three level buttons at once, so the next Show
	/// starts from enabled buttons.
	/// </summary>
	protected override void HideComplete(Action hideAnimCompleted) {
		base.HideComplete(hideAnimCompleted);

		GUIEntity equipmentPanelEntity = Contexts.sharedInstance.gUI.equipmentAwardPanelEntity;

		//when the equipment panel is showing dont bother resetting the interactivity of the upgrade panel
		if(equipmentPanelEntity.hasUIPanelDisplayStatus && !equipmentPanelEntity.uIPanelDisplayStatus.isShowing) {
			equipmentUpgradePanelCanvasGroup.blocksRaycasts = true;
		}

		closePanelBtn.CleanupFlags();
		incLevelBtn.CleanupFlags();
		decLevelBtn.CleanupFlags();

		upgradeConfirmBtn.CleanupFlags();
		upgradeConfirmBtn.Enable(0);
		incLevelBtn.Enable(0);
		decLevelBtn.Enable(0);
	}

    /// <summary>
    /// Fades the underlay out, stops tracking this panel's selectables for hand icons and shuts the
    /// scroll bar down; the preview state is left as it is here.
    /// </summary>
    public override void Hide(bool playAnim = true, System.Action hideAnimCompleted = null) {
        base.Hide(playAnim, hideAnimCompleted);

		underlayImage.DOKill();
		underlayImage.DOFade(0, 0.5f);

		//hide hand icons
		controllerPanel.navigationTracker.RemoveTrackPanelSelectables(this);

		scrollBar.Shutdown();
	}

	public void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating) {
		//hide panel when the inventory button is hit
		if(!controllerPanel.isShowing) { return; }
		if(controllerPanel.navigationTracker.haltNavigation) { return; }

		// Only the inventory input closes the panel, and only while it is shown and navigation is
		// not halted.
		if(inputTypeID == InventoryButtonActionID) {

		//release hand pointer
		foreach(var e in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId)) {
			controllerPanel.navigationTracker.BacktrackNavigation(e.playerId.value);
		}

			Hide();
		}
	}
}
