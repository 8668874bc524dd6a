/*
 * Builds one button per available locale, labelled in that locale's font with its native name or
 * an override name. Confirming a button sets the locale, saves its two-letter code and list index,
 * and hides the controller panel. Show styles the header, background, mask, line and labels from
 * the options or initial display info, depending on whether the options panel is showing. It also
 * halts controller navigation until the show animation completes and scrolls to the top. On each
 * locale change, string tables are re-cached and fallback fonts are switched.
 */
using Gardaro;
using ProjectStar.Localization;
using Sigtrap.Relays;
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

public class LanguageSelectionPanel : UIScreen
{
  [Header(" [ Display Details ] ")]
  [SerializeField] private LanguageDisplayTable languageDisplayTable;
  [SerializeField] private UISlideAnim slideAnim;
  [SerializeField] private ScrollRect scrollRect;
  [SerializeField] private Image headerImage;
  [SerializeField] private Image backgroundImage;
  [SerializeField] private Image bottomMask;
  [SerializeField] private Image lineImage;

  [Header(" [ Generation ] ")]
  [SerializeField] private GameObject languageButtonPrefab;
  [SerializeField] private Transform languageButtonsParent;
  [SerializeField] private GridLayoutGroup layoutGroup;
  [SerializeField] private Canvas contentCanvas;
  [SerializeField] private CanvasGroup contentCanvasGroup;

  // Internal
  private List<TextMeshProUGUI> textMeshProUGUIs;
  private Vector2 oldPosition;

#region LEGACY

  /// <summary>
  /// Creates one button per entry of availableLangaugeLocales, in list order, and keeps each label
  /// so Show can recolor it.
  /// </summary>
  private void GenerateLanguageButtons()
  {
    var textMeshUgui = new List<TextMeshProUGUI>();
    var languageLocales = LocalizationTools.availableLangaugeLocales;

    for (int i = 0; i < languageLocales.Count; i++)
    {
      // Declared inside the loop so each confirm handler captures its own locale rather than the
      // last one.
      Locale locale = languageLocales[i];
      CultureInfo cultureInfo = locale.Identifier.CultureInfo;
      GameObject btnInstance = Instantiate(this.languageButtonPrefab, languageButtonsParent);
      // GameObjects are named by English name, while the visible label uses the native name.
      btnInstance.name = cultureInfo.EnglishName;
      // Setup Textmesh Pro Child
      TextMeshProUGUI tmpUgui = btnInstance.GetComponentInChildren<TextMeshProUGUI>();
      var languageDetails = languageDisplayTable.GetLanguageDetails(locale);
      tmpUgui.font = languageDetails.fontAsset;
      // The override name is used only when overrideDisplayName is set; otherwise the native name
      // is passed through ToUpperFirst.
      tmpUgui.text = languageDetails.overrideDisplayName ? languageDetails.displayName :  cultureInfo.NativeName.ToUpperFirst();
      // Setup button interaction event function
      btnInstance.GetComponent<UIButton>().OnSelectionConfirmed.AddListener((btn, playerIndex) =>
      {
        LocalizationTools.locale = locale;
        SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings.language = cultureInfo.TwoLetterISOLanguageName;
        // IndexOf searches the same list the loop walks, so the saved index equals the button's
        // position i.
        SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings.languageIndex = languageLocales.IndexOf(locale);
        SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings.SaveSettings();
        this.controllerPanel.Hide();
      }, false);
      textMeshUgui.Add(tmpUgui);
    }

    this.textMeshProUGUIs = textMeshUgui;
    // Resizing reads this.buttons, so it must follow InitializeScreen, and at least one button
    // must exist.
    this.InitializeScreen();
    this.CalculateAndResizeScrollableArea();
    this.keepTrackCurrentScreen = false;
  }

  // Set height of the parent which contained all the button to allow scrollable if exceed bounds
  private void CalculateAndResizeScrollableArea()
  {
    // Worked example with top and bottom padding of 10, spacing of 5 and four 60-high buttons: 20
    // + 5 × 3 + 4 × 60 = 275. This assumes a single column.
    float height = 0;

    height += (this.layoutGroup.padding.top + this.layoutGroup.padding.bottom);       // Padding

    float spacingY = this.layoutGroup.spacing.y;                                      // Spacing
    RectTransform btnParent = this.languageButtonsParent.GetComponent<RectTransform>(); // Button Size
    // Every button is taken to have the first button's height.
    Vector2 btnSize = this.buttons[0].GetComponent<RectTransform>().sizeDelta;
    // n buttons have n - 1 gaps between them.
    height += (spacingY * (this.buttons.Count - 1));
    height += (this.buttons.Count * btnSize.y);

    var sizeDelta = btnParent.sizeDelta;
    sizeDelta.y = height;
    btnParent.sizeDelta = sizeDelta;
  }

#endregion

#region Unity Methods

  protected override void Awake()
  {
    // Generate Language Buttons
    base.Awake();

    // Runs after base.Awake and before the back-button and locale hooks are added.
    this.GenerateLanguageButtons();

    // Adding Back Button
    this.backButton.OnDeselectionConfirmed.AddListener((btn) =>
    {
      this.controllerPanel.Hide();
    }, false);

    // Cache localization string table for one-liner access.
    LocalizationTools.CacheLocalizationStringTables();
    // On every locale change the string tables are re-cached and that locale's fonts are set as
    // fallbacks.
    LocalizationSettings.SelectedLocaleChanged += (action) =>
    {
      LocalizationTools.CacheLocalizationStringTables();
      this.languageDisplayTable.SetFallbackFont(action);
    };
  }

#endregion

#region UIScreen

  public override void Show(UIButton activateBtn)
  {
    // Disable controller panel and navigation style reacting
    this.controllerPanel.navigationTracker.haltNavigation = true;
    // Enable events selection & underlay generation for screens
    this.contentCanvas.enabled = true;
    // The mask is enabled on every show so its gradient color below applies.
    bottomMask.enabled = true;

    // Options styling is used when opened from the options panel; otherwise the initial styling is
    // used.
    var optionPanelShowing = this.guiContext.optionsPanel.value.isShowing;
    var info = optionPanelShowing ? this.languageDisplayTable.optionsDisplay : this.languageDisplayTable.initialDisplay;
    // With no background sprite the image is disabled rather than drawing an empty sprite.
    backgroundImage.enabled = info.backgroundDisplay != null;
    backgroundImage.sprite = info.backgroundDisplay;
    headerImage.sprite = info.headerDisplaySprite;
    bottomMask.color = info.gradientDisplayColor;
    lineImage.color = info.lineDisplayColor;
    // The slide ends at 0 under options and at -0.08 otherwise.
    slideAnim.finalScreenPosYParam = optionPanelShowing ? .0f : -.08f;
    foreach (TextMeshProUGUI t in textMeshProUGUIs)
    {
      t.color = info.textDisplayColor;
    }

    // (Re)Assign **panel** navigation controlling here that links back to title screen (selectables are handled by tab controller)
    this.onPanelShowCompleted.AddOnce(() =>
    {
      // On complete of show anim, enable navigation style controller & raycast
      this.controllerPanel.navigationTracker.haltNavigation = false;
      // Hand icons snap to the default button once navigation resumes.
      this.controllerPanel.navigationTracker.SnapAllHandIcons(this.GetDefaultButtonSelection());
      this.contentCanvasGroup.blocksRaycasts = true;
      this.contentCanvasGroup.interactable = true;
    });
    // Clears the EventSystem selection so no earlier selection remains as the panel opens.
    EventSystem.current.SetSelectedGameObject(null);
    Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = true;

    // Scroll To Top
    this.scrollRect.verticalNormalizedPosition = 1;
    // Base Show runs last, after styling and the show-complete hook are in place.
    base.Show(activateBtn);
  }

  public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
  {
    // Input is cut before the hide animation starts, so no button can be confirmed while the panel
    // animates out.
    this.contentCanvasGroup.blocksRaycasts = false;
    this.contentCanvasGroup.interactable = false;
    base.Hide(playAnim, hideAnimCompleted);
    // Null-checked because Hide can run when the tracker is absent.
    if (this.controllerPanel.navigationTracker != null)
      this.controllerPanel.navigationTracker.haltNavigation = true;
  }

  protected override void HideComplete(System.Action hideAnimCompleted)
  {
    base.HideComplete(hideAnimCompleted);
    // The content canvas is disabled only after the hide animation, and navigation then resumes
    // for the underlying screen.
    this.contentCanvas.enabled = false;
    // Allow navigation controller to tick again
    if (this.controllerPanel.navigationTracker != null)
      this.controllerPanel.navigationTracker.haltNavigation = false;
  }

#endregion

}
