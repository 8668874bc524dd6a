using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Options panel placed by an anchor preset: inventory or title screen, chosen when shown.
/// </summary>
public class OptionsControllerPanel : UIControllerPanel
{
  // Options Positioning Anchoring
  [Header("[ Options Panel Specifics ]")]
  [Tooltip("UI Group that transform is updated according to where it is shown.")]
  public RectTransform anchoringGrp;
  public OptionsAnchorInfo inventoryAnchorInfo;
  public OptionsAnchorInfo titleScreenAnchorInfo;
  [Tooltip("Title displayed in Options. To anchor different on different platforms.")]
  public RectTransform optionsTitleAnchorGrp;
  public OptionsAnchorInfo platformTitleAnchorInfo;
  [Tooltip("Tab controller for the different options categories.")]
  public UITabController optionsCategoriesTabController;
  [Header("Display Details")]
  public UIInventorySubPanel previousScreen;

#region UIControlPanel

  // Attempt to return category tab controller if not null, else returns the start panel
  public override UIButton GetDefaultButtonSelection()
  {
    // The tab controller is used only when its object is active; otherwise fall back to the start
    // panel.
    if (this.optionsCategoriesTabController != null && this.optionsCategoriesTabController.gameObject.activeSelf)
      return this.optionsCategoriesTabController.GetDefaultButtonSelection();
    if (this.startPanel != null)
      return this.startPanel.GetDefaultButtonSelection();
    return null;
  }

  protected override void Awake()
  {
    base.Awake();
    var guiContext = Contexts.sharedInstance.gUI;
    guiContext.ReplaceOptionsPanel(this);
    // Registered as not displayed until the first Show.
    guiContext.optionsPanelEntity.ReplaceUIPanelDisplayStatus(false);
  }

  // Enable Options panel canvas and link up active page navigation
  public override void Show(UIButton activateBtn)
  {
    // ActivateBtn will be null on very first initialization
    var isInventoryShowing = Contexts.sharedInstance.gUI.inventoryPanel.value.isShowing;
    // Needs to happen Before UIScreen.Show() being called
    foreach (UITabBtn tabBtn in this.optionsCategoriesTabController.tabBtns)
      tabBtn.prevNavigationLink = isInventoryShowing ? activateBtn : null;
    // Also sets the canvas sort order from the preset.
    this.SetOptionsAnchoringGroup(isInventoryShowing ? this.inventoryAnchorInfo : this.titleScreenAnchorInfo);
    base.Show(activateBtn);
    Contexts.sharedInstance.gUI.optionsPanelEntity?.ReplaceUIPanelDisplayStatus(true);

    // Display / Hide cursor depending if there is a mouse present
    UIContextExtensions.ShowCursorAccordingToLastControllerUsed();
  }

  public override void Hide(bool playAnim = true, System.Action hideAnimCompleted = null)
  {
    base.Hide(playAnim, hideAnimCompleted);
    Contexts.sharedInstance.gUI.optionsPanelEntity?.ReplaceUIPanelDisplayStatus(false);
    // Cleared first, so previousScreen is always shown with a null button.
    this.closePanelBtn = null;
    this.previousScreen?.Show(this.closePanelBtn);
    // Cleared so the next Hide does not reopen the same screen.
    this.previousScreen = null;
  }

  // Use when option panel was been exited forcefully because of a platform controller disconnect until title controller hijacks.
  public override void Exit()
  {
    base.Exit();
    this.navigationTracker.HideHandIcons();
    this.Hide();
    // Confirm then deselect to reset the close button's state.
    if (this.closePanelBtn != null)
    {
      this.closePanelBtn.SelectConfirm(0, false);
      this.closePanelBtn.DeselectConfirm();
    }
    // Reset flags on every child button so none stays stuck after a forced exit.
    foreach (UIButton button in GetComponentsInChildren<UIButton>())
      button.CleanupFlags();
  }

  #endregion

  #region HelperMethods

  /// Decides where the global panel (including category tabs) should anchored to in the Canvas.
  private void SetOptionsAnchoringGroup(OptionsAnchorInfo anchorInfo)
  {
    var rect = anchoringGrp;
    rect.anchorMin = anchorInfo.anchorMin;
    rect.anchorMax = anchorInfo.anchorMax;
    rect.anchoredPosition = anchorInfo.anchoredPosition;
    rect.pivot = anchorInfo.anchorPivot;
    canvas.sortingOrder = anchorInfo.sortOrder;
  }

  /// Decides where the options title should be anchored to.
  /// This is to cater different titles based on the platform.
  private void SetOptionsTitleAnchoringGroup(OptionsAnchorInfo anchorInfo)
  {
    var rect = optionsTitleAnchorGrp;
    rect.anchorMin = anchorInfo.anchorMin;
    rect.anchorMax = anchorInfo.anchorMax;
    rect.anchoredPosition = anchorInfo.anchoredPosition;
    rect.pivot = anchorInfo.anchorPivot;
  }

#endregion
}
