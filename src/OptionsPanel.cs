/*
 * Drives the options screen. Start reads the saved settings, fills the sliders for resolution,
 * screen mode, volumes, rumble, camera shake, draw distance and difficulty, and attaches listeners
 * that push slider changes into Entitas contexts. Show works out whether the in-game inventory
 * opened the panel and switches the in-game-only controls on or off. It then rebuilds a
 * wrap-around navigation chain over the visible buttons and links that chain to the category tabs.
 * Only the apply button copies slider values into savedSettings, saves them and sets the screen
 * resolution; hiding a showing panel resets the sliders from savedSettings. The return-to-title
 * button sets a flag that HideComplete acts on after the hide finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gardaro;
using ProjectStar.Localization;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using ProjectStar;

public class OptionsPanel : UIScreen {
    [Header("[ Options Settings ]")]
    [SerializeField] private UISlider difficultySlider;
    [SerializeField] private UISlider screenModeSlider;
    [SerializeField] private UISlider resolutionSlider;
    [SerializeField] private UISlider drawDistanceSlider;
    [SerializeField] private UISlider musicVolumeSlider;
    [SerializeField] private UISlider soundVolumeSlider;
    [SerializeField] private UISlider rumbleSlider;
    [SerializeField] private UISlider controllerDeadzoneSlider;
    [SerializeField] private UISlider cameraShakeSlider;

    [SerializeField] private UIButton applyChangesBtn;
    [SerializeField] private UIButton languagesBtn;
    [SerializeField] private UIButton saveProfilesBtn;
    [SerializeField] private UIButton returnToMainMenuBtn;
    [SerializeField] private UIButton returnToTitleScreenBtn;
    [SerializeField] private UIButton quitGameBtn;
    [SerializeField] private UIButton restoreDefaultsBtn;

    [SerializeField] private UITabController categoryTabs;
    [Header("[ Options Text Settings ]")]
    [SerializeField] private TextMeshProUGUI rumbleSliderName;
    [SerializeField] private RectTransform baseScaledCanvasRectTransform;
    [Header("[ Other Platform Specific Settings ]")]
    [SerializeField] private CanvasGroup xboxProfilePanel;
    [Header("[ Options Interaction Details ]")]
    public CanvasGroup categoryTabCanvasGroup;
    private WorldContext worldContext;
    /// <summary>
    /// Settings taken from SaveGameManager at Start. Hide resets the sliders from these values, and
    /// the apply button writes into them and saves.
    /// </summary>
    private SaveSettingsData savedSettings;
    /// <summary>
    /// Set by the return-to-title button and consumed once in HideComplete.
    /// </summary>
    private bool exitToTitleScreen = false;
    /// <summary>
    /// Kept so that OnDestroy removes exactly the delegate that Start added.
    /// </summary>
    private Action<Locale> localeChangedHandler;

    protected override void Awake() {
        audioContext = Contexts.sharedInstance.audio;
        inputContext = Contexts.sharedInstance.input;
        guiContext = Contexts.sharedInstance.gUI;
        worldContext = Contexts.sharedInstance.world;

        base.Awake();

        // These controls are switched off, so GetComponentsInChildren(false) in
        // GetActiveAndEnabledButtons leaves them out of the navigation chain.
        saveProfilesBtn.gameObject.SetActive(false);
        xboxProfilePanel.gameObject.SetActive(false);
        controllerDeadzoneSlider.gameObject.SetActive(false);

        keepTrackCurrentScreen = false;
    }

    protected override void Start() {
        base.Start();

        savedSettings = SaveGameManager.Instance.saveSettings;

        // Runs once per panel instance, so each slider listener is added a single time.
        InitializePanel(savedSettings);

        // The handler stays attached to the static event until the panel is destroyed.
        localeChangedHandler = (locale) => {
            // Tables are re-cached before relabelling so that RefreshOptionsLocalization reads
            // strings for the new locale.
            LocalizationTools.CacheLocalizationStringTables();
            RefreshOptionsLocalization();
            // Label widths change with the language, so slider hitboxes are rebuilt against the
            // canvas x scale.
            StartCoroutine(RefreshHitboxes(baseScaledCanvasRectTransform.localScale.x));
        };
        LocalizationSettings.SelectedLocaleChanged += localeChangedHandler;
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        if (localeChangedHandler != null) {
            LocalizationSettings.SelectedLocaleChanged -= localeChangedHandler;
            localeChangedHandler = null;
        }
    }

    public override void Show(UIButton activateBtn) {
        // Check what panel opened this
        bool sentFromInGame = guiContext.inventoryPanelEntity.uIPanelDisplayStatus.isShowing;
        // Must run first: it rebuilds buttons and defaultButtonSelection, and both linking calls
        // below read them.
        SetAndDisplayOptions(sentFromInGame, activateBtn);
        LinkUpSelectablesWithCategoryTabs(activateBtn);

        if (sentFromInGame) {
            LinkSelectablesWithInventoryCategoryTabs(activateBtn);
        }

        RefreshOptionsLocalization();
        StartCoroutine(RefreshHitboxes(baseScaledCanvasRectTransform.localScale.x));

        base.Show(activateBtn);
    }

    /// <summary>
    /// Makes the category tabs the seam of the vertical loop. Down from any tab enters the first
    /// button, up from any tab goes to the last button, and up from the first button returns to
    /// activateBtn.
    /// </summary>
    private void LinkUpSelectablesWithCategoryTabs(UIButton activateBtn) {
        // Linkup category tabs with first and last button in options to allow cycling around
        foreach (UITabBtn tabBtn in categoryTabs.tabBtns) {
            Navigation tabBtnNav = tabBtn.navigation;
            tabBtnNav.selectOnDown = GetDefaultButtonSelection();

            List<UIButton> btns = buttons;
            // With five visible buttons, up from a tab selects buttons[4].
            tabBtnNav.selectOnUp = btns[btns.Count - 1];

            tabBtn.navigation = tabBtnNav;
        }

        // This replaces the wrap-around up link that SetAndDisplayOptions gave the first button,
        // so leaving the top returns to the opener rather than wrapping to the bottom.
        Navigation defaultBtnSelectionNav = defaultButtonSelection.navigation;
        defaultBtnSelectionNav.selectOnUp = activateBtn;
        defaultButtonSelection.navigation = defaultBtnSelectionNav;
    }

    /// <summary>
    /// When the panel is opened from the inventory, left from any option leads back to where the
    /// opener came from. If there is no such link (the opener is null or has none), the controller
    /// panel's first activation button becomes the origin, and its nextNavigationLink is pointed at
    /// the default selection.
    /// </summary>
    private void LinkSelectablesWithInventoryCategoryTabs(UIButton activateBtn) {
        UIButton origin = activateBtn?.prevNavigationLink;
        if (origin == null) {
            origin = controllerPanel.activationBtns[0];

            foreach (UIButton btn in buttons) {
                Navigation buttonNav = btn.navigation;
                buttonNav.selectOnLeft = origin;
                btn.navigation = buttonNav;

                btn.prevNavigationLink = origin;
            }

            origin.nextNavigationLink = GetDefaultButtonSelection();
        } else {
            foreach (UIButton btn in buttons) {
                Navigation buttonNav = btn.navigation;
                // prevNavigationLink on each button stays as SetAndDisplayOptions set it, the
                // opener; only the left link changes here.
                buttonNav.selectOnLeft = activateBtn.prevNavigationLink;
                btn.navigation = buttonNav;
            }
        }
    }

    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null) {
        if (isShowing) {
            // Only a showing panel is reset, so slider edits that were never applied are dropped
            // and the next Show starts from savedSettings.
            RestoreOptionsUI(savedSettings);
        }

        base.Hide(playAnim, hideAnimCompleted);
    }

    protected override void HideComplete(Action hideAnimCompleted) {
        base.HideComplete(hideAnimCompleted);

        if (exitToTitleScreen) {
            // The flag is cleared before leaving so that a later hide does not exit again.
            exitToTitleScreen = false;
            SceneManagementHelper.ExitToMainMenu();
            controllerPanel.Exit();
        }
    }

    private void OnReturnToTitleScreenBtnSelectionConfirmed(UIButton button, int playerIndex) {
        // This only records the intent; the exit itself waits until HideComplete runs.
        exitToTitleScreen = true;

        // Stole this from where repause happens
        Contexts.sharedInstance.gUI.ReplaceToggleInventoryCommand(playerIndex, GenericTabType.None);
    }

    private void InitializePanel(SaveSettingsData savedSettings) {
        InitializeResolutions(savedSettings);
        InitializeVolumes(savedSettings);
        InitializeDrawDistance(savedSettings);
        InitializeDifficulty();
        InitializeButtons();
        InitializeApplyChanges();
    }

    /// <summary>
    /// Builds the resolution list from Screen.resolutions, selects the saved entry, fills the two
    /// screen-mode labels and applies the saved size and mode.
    /// </summary>
    private void InitializeResolutions(SaveSettingsData savedSettings) {
        Resolution[] resolutions = Screen.resolutions;
        HashSet<string> uniqueResolutions = new HashSet<string>();

        for (int i = 0; i < resolutions.Length; i++) {
            Resolution resolution = resolutions[i];
            // Screen.resolutions can list one size several times, for example at 60 Hz and 144 Hz;
            // the set keeps a single 1920x1080 entry.
            uniqueResolutions.Add(string.Format("{0}x{1}", resolution.width, resolution.height));
        }

        string[] resolutionSliderTextArray = uniqueResolutions.ToArray();
        resolutionSlider.UpdateTextArray(resolutionSliderTextArray);

        // -1 in either field means no resolution was saved yet, so the main window's display size
        // is used instead.
        if (savedSettings.resolutionWidth == -1 || savedSettings.resolutionHeight == -1) {
            savedSettings.resolutionWidth = Screen.mainWindowDisplayInfo.width;
            savedSettings.resolutionHeight = Screen.mainWindowDisplayInfo.height;
        }

        string savedRes = string.Format("{0}x{1}", savedSettings.resolutionWidth, savedSettings.resolutionHeight);
        // Falls back to the last entry when the size is not listed. With entries 1280x720,
        // 1920x1080 and 2560x1440 and a saved 3840x2160, the index becomes 2.
        savedSettings.resolutionValue = uniqueResolutions.Contains(savedRes) ? Array.IndexOf(resolutionSliderTextArray, savedRes) : resolutionSliderTextArray.Length - 1;
        resolutionSlider.Value = savedSettings.resolutionValue;

        uniqueResolutions = new HashSet<string> {
            LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.FULLSCREEN, ""),
            LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.WINDOWED, ""),
        };

        // Index 0 is the fullscreen label and index 1 the windowed label, matching the screenMode
        // == 0 tests below and in ApplyModifiedChanges.
        screenModeSlider.UpdateTextArray(uniqueResolutions);

        screenModeSlider.Value = savedSettings.screenMode;

        // Uses the bool overload, which is true (fullscreen) only when screenMode is 0.
        Screen.SetResolution(savedSettings.resolutionWidth, savedSettings.resolutionHeight, savedSettings.screenMode == 0);
    }

    /// <summary>
    /// Difficulty labels come from the game config table, translated with the mode name as
    /// fallback. The value set to 0 here is replaced from the live difficulty in
    /// SetAndDisplayOptions.
    /// </summary>
    private void InitializeDifficulty() {
        HashSet<string> uniqueResolutions = new HashSet<string>();
        foreach (DifficultyInfo difficultyMode in AddressableSingletonScriptableObject<GameConfig>.Instance.gameDifficultyTable.difficultyInfos.Values) {
            uniqueResolutions.Add(LocalizationTools.TranslateOrDefault(difficultyMode.modeTerm, difficultyMode.modeName));
        }

        difficultySlider.UpdateTextArray(uniqueResolutions);
        difficultySlider.Value = 0;
    }

    private void InitializeControllerDeadzone() {
        controllerDeadzoneSlider.OnValueChanged.AddListener((newValue) => {
            ControllerManager.Instance.SetControllerDeadzone(newValue);
        });

        controllerDeadzoneSlider.Value = 0f;
    }

    /// <summary>
    /// Each listener forwards slider values to a context replace method, so moving a slider changes
    /// the live setting before apply is pressed.
    /// </summary>
    private void InitializeVolumes(SaveSettingsData savedSettings) {
        musicVolumeSlider.OnValueChanged.AddListener(audioContext.ReplaceMusicVolume);
        soundVolumeSlider.OnValueChanged.AddListener(audioContext.ReplaceAmbienceVolume);
        // The sound slider drives both ambience and sound volume, but only soundVolume is stored.
        soundVolumeSlider.OnValueChanged.AddListener(audioContext.ReplaceSoundVolume);

        musicVolumeSlider.Value = savedSettings.musicVolume;
        soundVolumeSlider.Value = savedSettings.soundVolume;

        rumbleSlider.OnValueChanged.AddListener(inputContext.ReplaceInputVibrationSensitivity);
        rumbleSlider.Value = savedSettings.rumbleSensitivity;

        cameraShakeSlider.OnValueChanged.AddListener(Contexts.sharedInstance.view.ReplaceCameraShakeIntensity);
        cameraShakeSlider.Value = savedSettings.cameraShake;
    }

    private void InitializeDrawDistance(SaveSettingsData savedSettings) {
        drawDistanceSlider.OnValueChanged.AddListener(Contexts.sharedInstance.config.ReplaceDrawDistance);
        drawDistanceSlider.Value = savedSettings.drawDistance;
        // Depth is recalculated after the saved draw distance reaches the slider, as
        // ApplyModifiedChanges also does.
        GameplayHelper.CalculateNewDepth();
    }

    private void InitializeButtons() {
        // Return To Main Menu
        returnToMainMenuBtn.OnSelectionConfirmed.AddListener((button, playerIndex) => {
            // Back to main/title screen
            controllerPanel.Exit();
        });

        // Return To Title Screen
        returnToTitleScreenBtn.OnSelectionConfirmed.AddListener(OnReturnToTitleScreenBtnSelectionConfirmed);

        // Quit game
        quitGameBtn.OnSelectionConfirmed.AddListener((button, playerIndex) => {
            Application.Quit();
        });

        // Change Languages
        languagesBtn.OnSelectionConfirmed.AddListener(DisplayLanguageSelectionPanel);

        // Restore Defaults
        restoreDefaultsBtn.OnSelectionConfirmed.AddListener((button, playerIndex) => {
            // A fresh SaveSettingsData carries the type's default values. Only the language fields
            // are copied over, so restoring defaults leaves the language unchanged.
            SaveSettingsData tempSavedSettings = new SaveSettingsData {
            };

            tempSavedSettings.language = savedSettings.language;
            tempSavedSettings.languageIndex = savedSettings.languageIndex;

            // This changes only the sliders; savedSettings receives them when apply is pressed.
            RestoreOptionsUI(tempSavedSettings);

            // Unlike the other defaults, the resolution size goes straight into savedSettings as
            // the main window's display size.
            savedSettings.resolutionWidth = Screen.mainWindowDisplayInfo.width;
            savedSettings.resolutionHeight = Screen.mainWindowDisplayInfo.height;

            string savedRes = string.Format("{0}x{1}", savedSettings.resolutionWidth, savedSettings.resolutionHeight);
            // Same lookup as in InitializeResolutions: the display size if it is listed, otherwise
            // the last entry.
            resolutionSlider.Value = resolutionSlider.textArray.Contains(savedRes) ? Array.IndexOf(resolutionSlider.textArray, savedRes) : resolutionSlider.textArray.Length - 1;

            restoreDefaultsBtn.DeselectConfirm();
        });
    }

    private void InitializeApplyChanges() {
        applyChangesBtn.OnSelectionConfirmed.AddListener(ApplyModifiedChanges);
    }

    /// <summary>
    /// The return-to-title and quit buttons appear only in game and the language button only
    /// outside it. Difficulty appears only in game, and only when the current slot is not
    /// IsMewGame.
    /// </summary>
    private void SetAndDisplayOptions(bool shownInInventory, UIButton activateBtn) {
        languagesBtn.gameObject.SetActive(!shownInInventory);
        returnToTitleScreenBtn.gameObject.SetActive(shownInInventory);

        bool showDifficulty = shownInInventory && !SaveGameManager.Instance.currSaveSlot.IsMewGame;
        difficultySlider.gameObject.SetActive(showDifficulty);
        if (showDifficulty) {
            difficultySlider.Value = (int)Contexts.sharedInstance.game.gameDifficulty.value;
        }

        quitGameBtn.gameObject.SetActive(shownInInventory);

        // Buttons are collected after the visibility changes, so hidden controls drop out of the
        // chain built below.
        GetActiveAndEnabledButtons(out buttons);

        int totalBtns = buttons.Count;
        for (int i = 0; i < totalBtns; i++) {
            UIButton btn = buttons[i];
            Navigation nav = btn.navigation;
            nav.mode = Navigation.Mode.Explicit;

            // Wraps at both ends. With 4 buttons, down from index 3 goes to 0 and up from index 0
            // goes to 3.
            int nextIndex = i + 1 == totalBtns ? 0 : i + 1;
            UIButton nextBtn = buttons[nextIndex];

            nav.selectOnDown = nextBtn;

            int previousIndex = i - 1 < 0 ? totalBtns - 1 : i - 1;
            UIButton previousBtn = buttons[previousIndex];

            nav.selectOnUp = previousBtn;

            btn.navigation = nav;
            // Every option records the button that opened the panel.
            btn.prevNavigationLink = activateBtn;
        }

        // With no visible buttons, defaultButtonSelection keeps its previous value.
        if (totalBtns > 0) {
            defaultButtonSelection = buttons[0];
        }
    }

    /// <summary>
    /// Walks active children only and skips buttons flagged Disabled. A plain button is kept only
    /// if no UISlider sits above it, so each slider counts as one navigation stop rather than its
    /// inner buttons. The method always returns true.
    /// </summary>
    protected override bool GetActiveAndEnabledButtons(out List<UIButton> newBtns) {
        UIButton[] foundBtns = GetComponentsInChildren<UIButton>(false);

        List<UIButton> retrievedButtons = new List<UIButton>();

        foreach (UIButton btn in foundBtns) {
            if (!btn.buttonState.HasFlag(UIButton.ButtonState.Disabled)) {
                if (btn is UISlider) {
                    retrievedButtons.Add(btn);
                } else {
                    UISlider subSlider = btn.GetComponentInParent<UISlider>();
                    if (subSlider == null) {
                        retrievedButtons.Add(btn);
                    }
                }
            }
        }

        newBtns = retrievedButtons;
        return true;
    }

    // Calls GameplayHelper.CalculateNewDepth();
    // Handles fullscreen/windowed display
    // Handles screen resolutions - this wont change the aspect ratio, camera handles that
    // Handles volume changes
    // Handles draw distance
    // Handles in game difficulty
    private void ApplyModifiedChanges(UIButton button, int playerIndex) {
        // Culling is refreshed only when the active scene controller is the main overworld itself.
        if (worldContext.hasSceneController && worldContext.hasMainOverworld && worldContext.sceneController.value == worldContext.mainOverworld.value) {
            worldContext.mainOverworld.value.RefreshCulling();
        }

        GameplayHelper.CalculateNewDepth();

        // Value 0 maps to borderless FullScreenWindow; any other value maps to Windowed.
        FullScreenMode screenMode = screenModeSlider.Value == 0 ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;

        string[] sliderResolutions;
        // The selected label, for example 1920x1080, is split at 'x' into width 1920 and height
        // 1080.
        resolutionSlider.GetSeperatedTextValues(out sliderResolutions, new char[] { 'x' });

        int resWidth = int.Parse(sliderResolutions[0]);
        int resHeight = int.Parse(sliderResolutions[1]);
        Screen.SetResolution(resWidth, resHeight, screenMode);

        // Slider values are floats, so the screen mode and the resolution index are rounded to
        // ints before saving.
        savedSettings.screenMode = Mathf.RoundToInt(screenModeSlider.Value);
        savedSettings.resolutionValue = Mathf.RoundToInt(resolutionSlider.Value);
        savedSettings.resolutionWidth = resWidth;
        savedSettings.resolutionHeight = resHeight;
        savedSettings.drawDistance = drawDistanceSlider.Value;
        savedSettings.musicVolume = musicVolumeSlider.Value;
        savedSettings.soundVolume = soundVolumeSlider.Value;
        savedSettings.rumbleSensitivity = rumbleSlider.Value;
        savedSettings.controllerDeadzone = controllerDeadzoneSlider.Value;
        savedSettings.cameraShake = cameraShakeSlider.Value;
        // Saves only after every field has been copied from the sliders.
        savedSettings.SaveSettings();

        SceneZoneVisualHandler.RefreshRenderScale();

        // activeSelf reflects the visibility set in SetAndDisplayOptions, so difficulty is applied
        // only in game on slots that show the slider.
        if (difficultySlider.gameObject.activeSelf) {
            // The slider index is cast straight to SaveGameDifficulty, and SetAndDisplayOptions
            // casts the other way, so the label order must match the enum order.
            SaveGameDifficulty selectedDifficulty = (SaveGameDifficulty)(int)difficultySlider.Value;

            Contexts.sharedInstance.game.ModifyGameDifficulty(selectedDifficulty);

            SaveGameData currSave = SaveGameManager.Instance.currSaveSlot;
            currSave.savedDifficulty = selectedDifficulty;

            // The file at mostRecentSavePath is loaded, patched and rewritten so that the new
            // difficulty survives the next load. A null result skips this step.
            SaveGameData mostRecentSaveSlot = SaveGameManager.LoadFromFile(currSave.mostRecentSavePath);
            if (mostRecentSaveSlot != null) {
                mostRecentSaveSlot.savedDifficulty = selectedDifficulty;
                mostRecentSaveSlot.SaveToFile(mostRecentSaveSlot.mostRecentSavePath, true);
            }
        }

        // The confirm state is cleared but Selected is put back, so the button stays highlighted
        // after applying.
        applyChangesBtn.DeselectConfirm();
        applyChangesBtn.buttonState |= UIButton.ButtonState.Selected;
    }

    /// <summary>
    /// Copies stored values back onto the sliders only. Difficulty and language are left alone, and
    /// nothing is saved.
    /// </summary>
    private void RestoreOptionsUI(SaveSettingsData savedSettings) {
        screenModeSlider.Value = savedSettings.screenMode;
        resolutionSlider.Value = savedSettings.resolutionValue;
        drawDistanceSlider.Value = savedSettings.drawDistance;
        musicVolumeSlider.Value = savedSettings.musicVolume;
        soundVolumeSlider.Value = savedSettings.soundVolume;
        rumbleSlider.Value = savedSettings.rumbleSensitivity;
        controllerDeadzoneSlider.Value = savedSettings.controllerDeadzone;
        cameraShakeSlider.Value = savedSettings.cameraShake;
    }

    private void RefreshOptionsLocalization() {
        HashSet<string> uniqueResolutions = new HashSet<string>();
        foreach (DifficultyInfo difficultyInfo in AddressableSingletonScriptableObject<GameConfig>.Instance.gameDifficultyTable.difficultyInfos.Values) {
            uniqueResolutions.Add(LocalizationTools.TranslateOrDefault(difficultyInfo.modeTerm, difficultyInfo.modeName));
        }
        // UpdateExistingTextArray relabels the sliders in place. The camera-shake slider gets its
        // OFF and ON labels here, with OFF at index 0.
        difficultySlider.UpdateExistingTextArray(uniqueResolutions);

        uniqueResolutions = new HashSet<string> {
            LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.OFF, ""),
            LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.ON, ""),
        };

        cameraShakeSlider.UpdateExistingTextArray(uniqueResolutions);

        uniqueResolutions = new HashSet<string> {
            LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.FULLSCREEN, ""),
            LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.WINDOWED, ""),
        };

        screenModeSlider.UpdateExistingTextArray(uniqueResolutions);
    }

    /// <summary>
    /// Hands control to the language panel. Navigation halts, hand icons hide, and this panel and
    /// its tabs stop catching pointer raycasts until the language panel finishes hiding.
    /// </summary>
    private void DisplayLanguageSelectionPanel(UIButton button, int playerIndex) {
        controllerPanel.navigationTracker.haltNavigation = true;
        controllerPanel.navigationTracker.HideHandIcons();
        canvasGroup.blocksRaycasts = false;
        categoryTabCanvasGroup.blocksRaycasts = false;

        LanguageControllerPanel languagePanel = guiContext.languagePanel.value;
        languagePanel.closePanelBtn = controllerPanel.closePanelBtn;

        int originalSortOrder = languagePanel.canvas.sortingOrder;
        // The language panel takes this canvas's sort order while it is open. The original value
        // is captured so the hide-complete handler can restore it.
        languagePanel.canvas.sortingOrder = canvas.sortingOrder;

        // AddOnce handlers run a single time, so each opening registers its own restore steps.
        languagePanel.onPanelHideCompleted.AddOnce(() => {
            controllerPanel.navigationTracker.haltNavigation = false;
            canvasGroup.blocksRaycasts = true;
            categoryTabCanvasGroup.blocksRaycasts = true;
            languagePanel.canvas.sortingOrder = originalSortOrder;

            // Focus and the hand icon return to the languages button for the player who opened the
            // language panel.
            languagesBtn.Select(playerIndex, true);
            controllerPanel.navigationTracker.SnapPlayerHandIcon(playerIndex, languagesBtn);
            controllerPanel.navigationTracker.ShowHandIcon(playerIndex);
        });

        languagePanel.onPanelHide.AddOnce(() => {
            // Restores back-tracking when the language panel hides and clears the overlap flag
            // that is set at the end of this method.
            RegisterBackTrackToPreviousScreen();
            guiContext.isHasOverlappingNavigationTrackers = false;
        });

        languagePanel.Show();

        languagesBtn.buttonState |= UIButton.ButtonState.Selected;
        languagesBtn.DeselectConfirm();

        guiContext.isHasOverlappingNavigationTrackers = true;
    }

    // Something something frame issues.
    private IEnumerator RefreshHitboxes(float xModifier = 1f) {
        // Waits one frame before the slider bounds are recomputed; callers pass the canvas x scale
        // as xModifier.
        yield return null;

        if (buttons != null) {
            foreach (UIButton btn in buttons) {
                if (btn is UISlider uiSlider) {
                    uiSlider.RefreshHitbox(xModifier);
                }
            }
        }
    }
}
