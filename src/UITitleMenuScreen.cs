/*
 * Drives the title menu. InitializeScreen first shows or hides buttons from build flags, save data
 * and unlock state, then runs the base setup and wires each button. Deleting a save slot refreshes
 * the buttons and rebuilds navigation. Continue starts the game directly; the new, load, New Game
 * Plus and Mew Game buttons set the save/load panel's starting mode, combining flags with bitwise
 * OR. The options and credits panels borrow this screen's navigation tracker and close button, and
 * the credits panel restores this screen's input state when it closes.
 */
using DG.Tweening;
using Gardaro;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

public class UITitleMenuScreen : UIScreen
{
    [Header("[ Menu Buttons ]")]
    public UIButton continueBtn;
    public UIButton newGameBtn;
    public UIButton newGamePlusBtn;
    public UIButton mewGameBtn;
    public UIButton loadGameBtn;
    public UIButton optionsBtn;
    public UIButton creditsBtn;
    public UIButton storeBtn;
    public UIButton quitBtn;

    [Header("[ Optional Details ]")]
    public Image backgroundDisplay;
    public float backgroundDisplayAlpha = 0.5f;

    /// <summary>
    /// Each read reloads the current save from the most recent file and returns the result.
    /// </summary>
    private bool availableSaveData
    {
        get { return SaveGameManager.Instance.ReloadCurrentSaveFromMostRecentFile(); }
    }

    /// <summary>
    /// True when a demo build has a current slot that is not a demo save, which hides Continue.
    /// </summary>
    private bool continueFullGameInDemo
    {
        get
        {
            return GameConfig.Instance.build.demoMode
                && !SaveGameManager.Instance.currSaveSlot.demoSave;
        }
    }

    public override UIButton GetDefaultButtonSelection()
    {
        // Continue is the default selection when it is active; otherwise New Game.
        if (!continueBtn.gameObject.activeSelf)
        {
            return newGameBtn;
        }
        else
        {
            return continueBtn;
        }
    }

    public override void InitializeScreen()
    {
        // Button visibility is settled before the base initialisation and listener wiring run.
        RefreshMenu();
        base.InitializeScreen();
        AddListenersToMenuButtons();

        guiContext.saveLoadPanel.value.OnSaveSlotDeleted.AddListener(
            (int deletedSaveIndex) =>
            {
                RefreshMenu(deletedSaveIndex);
                // The set of visible buttons may change after a deletion, so navigation is
                // rebuilt.
                SetupNavigationForButtons(customNavigationSetup);
            }
        );
    }

    private void AddListenersToMenuButtons()
    {
        continueBtn.OnSelectionConfirmed.AddListener(ContinueFromLastSavedData);
        newGameBtn.OnSelectionConfirmed.AddListener(
            (UIButton btn, int selectedPlayer) =>
            {
                DisplaySaveLoadPanel(SaveLoadPanel.StartingGameMode.NEW);
            }
        );
        loadGameBtn.OnSelectionConfirmed.AddListener(
            (UIButton btn, int selectedPlayer) =>
            {
                DisplaySaveLoadPanel(SaveLoadPanel.StartingGameMode.LOAD);
            }
        );
        newGamePlusBtn.OnSelectionConfirmed.AddListener(
            (UIButton btn, int selectedPlayer) =>
            {
                // Combines the NEW and NEW_PLUS mode flags.
                DisplaySaveLoadPanel(
                    SaveLoadPanel.StartingGameMode.NEW | SaveLoadPanel.StartingGameMode.NEW_PLUS
                );
            }
        );
        mewGameBtn.OnSelectionConfirmed.AddListener(
            (UIButton btn, int selectedPlayer) =>
            {
                DisplaySaveLoadPanel(
                    SaveLoadPanel.StartingGameMode.NEW | SaveLoadPanel.StartingGameMode.MEW
                );
            }
        );
        quitBtn.OnSelectionConfirmed.AddListener(DisplayConfirmationPrompt);
        optionsBtn.OnSelectionConfirmed.AddListener(DisplayOptionsPanel);
        creditsBtn.OnSelectionConfirmed.AddListener(DisplayCreditsPanel);

        storeBtn.OnSelectionConfirmed.AddListener(CommerceUtility.OpenStorePage);
    }

    private void ShowNoSignInPanel(int playerIndex)
    {
        controllerPanel.navigationTracker.haltNavigation = true;
        canvasGroup.blocksRaycasts = false;
        controllerPanel.navigationTracker.HideHandIcons();

        MessagePanel messagePanel = guiContext.messagePanel.value;
        MessageUIInfo uiInfo = new MessageUIInfo();
        uiInfo.contentMessage = new Line();
        uiInfo.contentMessage.content = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.NOT_SIGNED_IN);
        uiInfo.showChoicePrompts = true;
        uiInfo.initiatorPlayerID = playerIndex;
        bool isConfirm = false;
        messagePanel.onChoiceYesEvent.AddOnce(() => isConfirm = true);

        messagePanel.Show(
            uiInfo,
            () =>
            {
                if (!isConfirm)
                {
                    StartGameWithNoSave();
                }
            }
        );
    }

    private void StartGameWithNoSave()
    {
        SaveGameManager.Instance.currSaveSlot = new SaveGameData();
        SceneManagementHelper.TransitToStartGame();

        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;

        StopAllCoroutines();
    }

    private void ContinueFromLastSavedData(UIButton btn, int selectedPlayer)
    {
        // When saving is disabled, the current slot is replaced with fresh data before the
        // transition.
        if (GameConfig.Instance.build.dontSave)
        {
            SaveGameManager.Instance.currSaveSlot = new SaveGameData();
        }

        SceneManagementHelper.TransitToStartGame();

        // Input is blocked and coroutines stop so no more menu actions run during the transition.
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;

        StopAllCoroutines();
    }

    private void DisplaySaveLoadPanel(SaveLoadPanel.StartingGameMode startingGameMode)
    {
        // Only sets the starting mode on the save/load panel.
        guiContext.saveLoadPanel.value.startingGameMode = startingGameMode;
    }

    private void DisplayConfirmationPrompt(UIButton btn, int selectedPlayer)
    {
        Application.Quit();
    }

    private void DisplayOptionsPanel(UIButton activateBtn, int playerIndex)
    {
        OptionsControllerPanel optionsPanel = Contexts.sharedInstance.gUI.optionsPanel.value;
        // The options panel shares this screen's tracker and close button, records this screen as
        // the one to return to, and starts with no activation buttons.
        optionsPanel.navigationTracker = controllerPanel.navigationTracker;
        optionsPanel.closePanelBtn = controllerPanel.closePanelBtn;
        optionsPanel.previousScreen = this;

        optionsPanel.activationBtns.Clear();
        optionsPanel.Show(activateBtn);

        // The background fades to backgroundDisplayAlpha over 0.15 seconds and back to 0 when
        // options hide.
        backgroundDisplay.DOFade(backgroundDisplayAlpha, 0.15f);
        optionsPanel.onPanelHide.AddOnce(() => backgroundDisplay.DOFade(0f, 0.15f));
    }

    private void DisplayCreditsPanel(UIButton activateBtn, int playerIndex)
    {
        LanguageControllerPanel panel = Contexts.sharedInstance.gUI.creditsPanel.value;
        // Navigation and raycasts stay off while the credits show, and are restored when the panel
        // finishes hiding.
        controllerPanel.navigationTracker.haltNavigation = true;
        canvasGroup.blocksRaycasts = false;

        panel.closePanelBtn = controllerPanel.closePanelBtn;
        panel.onPanelHideCompleted.AddOnce(
            () =>
            {
                activateBtn.DeselectConfirm();
                // restores the buttonbState back to selected
                activateBtn.buttonState |= UIButton.ButtonState.Selected;

                controllerPanel.navigationTracker.haltNavigation = false;
                canvasGroup.blocksRaycasts = true;

                // The button is reselected and the hand icons return only when the back button was
                // not used with the mouse.
                bool wasMouseInteracted = backButton.buttonState.HasFlag(
                    UIButton.ButtonState.InteractedByMouse
                );

                if (!wasMouseInteracted)
                {
                    activateBtn.Select(playerIndex, wasMouseInteracted);
                    controllerPanel.navigationTracker.ShowHandIcons();
                }
                // Back-tracking to the previous screen is registered again after the credits
                // close.
                RegisterBackTrackToPreviousScreen();
            }
        );
        panel.Show(activateBtn);
    }

    private void RefreshMenu(int deletedSaveIndex = -1)
    {
        // The store button stays visible only in a demo build that also has displayLinkToStore
        // set.
        if (
            !GameConfig.Instance.build.demoMode
            || !GameConfig.Instance.build.displayLinkToStore
        )
        {
            storeBtn.gameObject.SetActive(false);
        }

        // Continue is hidden when no save could be loaded or when a full-game save sits in a demo
        // build.
        if (!availableSaveData || continueFullGameInDemo)
        {
            continueBtn.gameObject.SetActive(false);
        }

        newGamePlusBtn.gameObject.SetActive(GameplayHelper.IsNewGamePlusUnlocked());


        // determine load button status
        bool hasAtLeastOneCompletedSave = false;
        // Load stays visible if any profile has a manual or auto save that is not new; an auto
        // save may be null.
        foreach (SaveGameProfile profile in SaveGameManager.Instance.GetSaveProfiles())
        {
            bool manualSaveCompleted = !profile.manualSave.isNewSave;

            bool autoSaveCompleted =
                profile.autoSave != null && (!profile.autoSave.isNewSave);

            if (manualSaveCompleted || autoSaveCompleted)
            {
                hasAtLeastOneCompletedSave = true;
                break;
            }
        }
        loadGameBtn.gameObject.SetActive(hasAtLeastOneCompletedSave);

        mewGameBtn.gameObject.SetActive(GameplayHelper.IsMewGameUnlocked());
    }
}
