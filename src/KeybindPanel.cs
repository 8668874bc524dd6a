/*
 * Runs the key bindings screen: a KeybindMapper does the binding work, while this screen keeps its
 * content canvas enabled only while shown and fades a bottom mask as the list scrolls. Awake
 * initializes the mapper and then the screen, and takes the first button as the default selection.
 * Start refreshes the mapper's hit boxes once at scale 1. After that it refreshes them on every
 * locale change, using the scaled canvas's x scale. While the mapper reports a remap in progress,
 * raycast blocking is switched off on the category tabs, this screen and, if it is showing, the
 * inventory content. Show wires tab and button navigation before calling base.Show.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class KeybindPanel : UIScreen
{
  [Header(" [ Key Bindings Details ] ")]
  [SerializeField]
  private KeybindMapper keyBindMapper;
  [SerializeField]
  private UITabController categoryTabs;
  [SerializeField]
  private Canvas contentCanvas;
  [SerializeField]
  private RectTransform baseScaledCanvasRectTransform;
  [SerializeField]
  private AutoScrollRect scrollRect;
  [SerializeField]
  private Image bottomMask;
  [SerializeField]
  private CanvasGroup categoryTabsCanvasGroup;

  // Internal
  private Vector2 oldPosition;
  /// <summary>
  /// Kept in a field so that OnDestroy can unsubscribe the same delegate instance; a new lambda
  /// there would not match and would stay registered.
  /// </summary>
  private System.Action<Locale> onLocaleChanged;

#region Unity Methods

  protected override void Awake()
  {
    base.Awake();
    this.customNavigationSetup = true;
    this.keyBindMapper.Initialize();
    this.InitializeScreen();
    // Reads buttons[0] after InitializeScreen, so the screen must end up with at least one button
    // or this throws.
    this.defaultButtonSelection = (UIButton) this.buttons[0];
    this.scrollRect.onValueChanged.AddListener(new UnityAction<Vector2>(this.DisplayMaskBasedOnScroll));
    this.keepTrackCurrentScreen = false;
  }

  protected override void Start()
  {
    base.Start();
    // The first refresh uses a fixed scale of 1; later refreshes read the live x scale of
    // baseScaledCanvasRectTransform.
    this.StartCoroutine(this.keyBindMapper.RefreshHitBoxes(1f));
    this.onLocaleChanged = (action) =>
    {
      this.StartCoroutine(this.keyBindMapper.RefreshHitBoxes(this.baseScaledCanvasRectTransform.localScale.x));
    };
    LocalizationSettings.SelectedLocaleChanged += this.onLocaleChanged;
    // The remap flag is inverted in EnableCanvasBlockLayers, so true (remapping) turns raycast
    // blocking off.
    this.keyBindMapper.OnRemappingInProgress.AddListener(new System.Action<bool>(this.EnableCanvasBlockLayers), false);
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();
    LocalizationSettings.SelectedLocaleChanged -= this.onLocaleChanged;
  }

#endregion

#region UIScreen Methods

  public override void Show(UIButton activateBtn)
  {
    // Binding navigation, restore-default placement and tab links are all set before base.Show, so
    // they are in place when the screen appears.
    keyBindMapper.SetupNavigationForBindings(activateBtn);
    keyBindMapper.SetRestoreDefaultPosition(guiContext.inventoryPanel.value.isShowing);
    this.LinkUpSelectablesWithCategoryTabs(activateBtn);
    this.contentCanvas.enabled = true;
    base.Show(activateBtn);
  }

  public override void Hide(bool playAnim = true, System.Action hideAnimCompleted = null)
  {
    base.Hide(playAnim, hideAnimCompleted);
    this.contentCanvas.enabled = false;
    // Checked after base.Hide has run, so Shutdown happens only if isShowing is still true at that
    // point.
    if (!this.isShowing)
      return;
    this.keyBindMapper.Shutdown();
  }

  private void LinkUpSelectablesWithCategoryTabs(UIButton activateBtn)
  {
    foreach (UITabBtn tabBtn in this.categoryTabs.tabBtns)
    {
      // Up / Down navigations
      Navigation navigation = tabBtn.navigation;
      // Down from any tab goes to the default button and up goes to the last button, so the list
      // is entered from either end.
      navigation.selectOnDown = (Selectable) this.GetDefaultButtonSelection();
      navigation.selectOnUp = (Selectable) this.buttons[this.buttons.Count - 1];
      tabBtn.navigation = navigation;
    }
    foreach (UIButton button in this.buttons)
      button.prevNavigationLink = activateBtn;
  }

  private void LinkSelectablesWithInventoryCategoryTabs(UIButton activateBtn)
  {
    // Uses the activating button's own previous link as the left target; if there is none, the
    // buttons' left navigation is left unchanged.
    UIButton navigationLeft = (UIButton) activateBtn.prevNavigationLink;
    if ((Object) navigationLeft == (Object) null)
      return;
    foreach (UIButton button in this.buttons)
    {
      Navigation navigation = button.navigation;
      navigation.selectOnLeft = (Selectable) navigationLeft;
      button.navigation = navigation;
    }
  }

  /// <summary>
  /// Vertical normalized position runs from 1 at the top to 0 at the bottom. Moving down (delta y
  /// &lt;= 0) fades the mask out once within 0.05 of the bottom. Moving up fades it back in once
  /// above 0.05. Example: 0.10 to 0.03 gives a delta of -0.07 at 0.03, so the mask fades to 0 over
  /// 0.15s.
  /// </summary>
  private void DisplayMaskBasedOnScroll(Vector2 newPosition)
  {
    if (!this.isShowing)
      return;
    // oldPosition only updates while showing, so the first scroll after reopening is compared
    // against the last position seen before hiding.
    Vector2 vector2 = newPosition - this.oldPosition;
    this.oldPosition = newPosition;
    if ((double) vector2.y <= 0.0)
    {
      if ((double) this.scrollRect.verticalNormalizedPosition > 0.05000000074505806)
        return;
      // DOKill stops any running fade so that two opposite tweens never fight over the alpha.
      this.bottomMask.DOKill();
      this.bottomMask.DOFade(0f, 0.15f);
    }
    else
    {
      if ((double) this.scrollRect.verticalNormalizedPosition <= 0.05000000074505806)
        return;
      this.bottomMask.DOKill();
      this.bottomMask.DOFade(1f, 0.15f);
    }
  }

  private void EnableCanvasBlockLayers(bool enable)
  {
    // The flag is inverted: enable == true means remapping is active, so raycasts must stop being
    // blocked.
    enable = !enable;
    this.categoryTabsCanvasGroup.blocksRaycasts = enable;
    this.canvasGroup.blocksRaycasts = enable;
    if (this.guiContext.inventoryPanel.value.isShowing)
      this.guiContext.inventoryPanel.value.contentCanvasGroup.blocksRaycasts = enable;
  }

#endregion
}
