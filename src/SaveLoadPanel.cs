/*
 * Drives the save-slot carousel used to load a game or pick a slot for a new game, New Game Plus,
 * Mew Game or a Mew Game reward. Show renders every visible carousel element in turn through one
 * shared UISaveSlotButton and camera, and only then runs the base Show and subscribes to UI
 * commands. Scroll buttons and UI commands move scrollHandler, and UpdateSlotsAfterScroll
 * re-renders the element recycled at the far edge. Confirming a slot goes through
 * DetermineIfOverwriteData, an optional confirmation panel, and TransitToGame. The cached profile
 * list, the manual/auto bitmask and cachedTrackedSaveGameIndex are shared by all these paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Gardaro;
using ProjectStar.Localization;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using ProjectStar.UI;
using Gardaro.ProjectStar;

public class SaveLoadPanel : UIScreen, IUICommandListener
{  
    /// <summary>
    /// Modes combine as bits; LOAD is the absence of every bit, so load mode is simply when none of
    /// the Is* predicates below is true.
    /// </summary>
    [Flags]
    public enum StartingGameMode
    {
        LOAD                = 0,
        NEW                 = 1 << 0,
        MEW                 = 1 << 1,
        NEW_PLUS            = 1 << 2,
        MEW_GIVE_REWARD     = 1 << 3,
    }

    [Header(" [ Save Slots ] ")]
    public GameObject keyart;
    public UIAnimBase fadeOutAnim;

    public UIButton leftBtn;
    public UIButton rightBtn;
    public UIButton deleteBtn;
    public UIButton mouseDeleteBtn;

    public UISaveSlotsScrollHandler scrollHandler;
    public UISaveSlotButton actualSaveSlot;
    
    public Camera actualSaveSlotRenderCam;
    /// <summary>
    /// Save slot index (an index into cachedSaveGameProfileList, not into the carousel elements)
    /// that confirm, delete and scroll-back act on.
    /// </summary>
    private int cachedTrackedSaveGameIndex;
    /// <summary>
    /// True after a mouse scroll, when the highlighted carousel position no longer matches the
    /// tracked slot; gamepad input then scrolls back to the tracked slot before doing anything
    /// else.
    /// </summary>
    private bool isInScrollViewMode;

    public Camera[] characterRenderCameras;
    /// <summary>
    /// Indexed by save slot index; filled in InitializeScreen and reloaded after a deletion.
    /// </summary>
    private IList<SaveGameProfile> cachedSaveGameProfileList;
    /// <summary>
    /// One bit per save slot index: a clear bit selects the manual save and a set bit the auto
    /// save. For slot 2, bit value 4 decides it, and swapping slot 2 toggles it with ^= 4.
    /// </summary>
    private uint cachedLastInteractedSaveSlotState;

    /// <summary>
    /// Save slot shown on the selected element when the panel opens; Show resets it to 0 before
    /// every display.
    /// </summary>
    private int previewSaveIndex;
    
    public ScreenEffectBase transitionDummyEffect;

    public UISelectableBtnAnim indicateScrollBtnAnim;
    
    /// <summary>
    /// Descriptions for Special Game Modes (i.e Convert to NewGamePlus, Enter Mew Game, etc)?
    /// </summary>
    public TextMeshProUGUI gameModeDescription;

    [Header(" [ Mew Game Details ] ")]
    public ScreenEffectBase mewGameTransitionDummyEffect;
    public ScreenEffectPlayer mewGameTransitionDummyEffectPlayer;
    public UIMewGameModifiersDisplay UIMewGameModifiersDisplay;

    /// <summary>
    /// Dispatches the save slot index whose file was just deleted.
    /// </summary>
    public Relay<int> OnSaveSlotDeleted = new Relay<int>();
    
    public StartingGameMode startingGameMode;
    private bool IsConfirmationPanelShowing { get; set; } = false;
    /// <summary>
    /// True only when NEW_PLUS or MEW_GIVE_REWARD is set. For example, NEW_PLUS is 4, and 4
    /// &gt;&gt; 2 is 1; MEW is 2, and 2 &gt;&gt; 2 is 0; NEW|MEW is 3, and 3 &gt;&gt; 2 is 0;
    /// MEW_GIVE_REWARD is 8, and 8 &gt;&gt; 2 is 2.
    /// </summary>
    private bool IsShowGameModeDescription => (int)startingGameMode >> 2 > 0;
    private bool IsStartingNewGame => startingGameMode.HasFlag(StartingGameMode.NEW);
    private bool IsStartingNewGamePlus => startingGameMode.HasFlag(StartingGameMode.NEW_PLUS);
    private bool IsStartingMewGame => startingGameMode.HasFlag(StartingGameMode.MEW);
    private bool IsMewGameRewardPanel => startingGameMode.HasFlag(StartingGameMode.MEW_GIVE_REWARD);

    /// <summary>
    /// Initial focus lands on whichever carousel element the scroll handler currently has selected.
    /// </summary>
    public override UIButton GetDefaultButtonSelection() => scrollHandler.SelectedElement;

    /// <summary>
    /// Registers this panel with the GUI context and records that it starts hidden.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        guiContext.ReplaceSaveLoadPanel(this);
        guiContext.saveLoadPanelEntity.ReplaceUIPanelDisplayStatus(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        CleanupListenersAndCoroutines();
    }

    public override void InitializeScreen()
    {
        // Set before base.InitializeScreen so the base setup already sees custom navigation
        // enabled.
        customNavigationSetup = true;
        
        base.InitializeScreen();

        SaveGameManager saveGameManager = SingletonMonoBehaviour<SaveGameManager>.Instance;
        cachedSaveGameProfileList = saveGameManager.GetSaveProfiles();

        // Listeners are added once here and are not removed by Hide; later shows reuse them.
        foreach (var element in scrollHandler.contentElements)
        {
            element.OnSelection.AddListener((btn, playerIndex, isMouseInput) =>
            {
                // Every selection, including gamepad selection, points the shared slot button at
                // that element's profile.
                SaveGameProfile actualSaveSlotData = cachedSaveGameProfileList[element.currSaveSlotIndex];
                actualSaveSlot.referencedSaveGameProfile = actualSaveSlotData;

                int indexOfElement = scrollHandler.contentElements.IndexOf(element);
                // Only a mouse click continues past this point, and only when it targets a
                // different element or follows a mouse scroll. Clicking the element that is
                // already selected while not in scroll-view mode stops here.
                if (!isMouseInput || (!isInScrollViewMode && scrollHandler.selectedElementIndex == indexOfElement))
                    return;

                // A transition or scroll in progress has halted navigation, so the click is
                // ignored.
                if (controllerPanel.navigationTracker.haltNavigation)
                    return;
                
                // Navigation inputs are switched with true during the scroll and back with false
                // in the completion callback.
                UpdateNavigationInputs(true);
                actualSaveSlot.ResetCharacterRenderPreview();
                
                // After the scroll, the shared slot button re-renders this element's profile using
                // the manual/auto bit, retargets the camera to the element's texture and makes it
                // the tracked slot.
                scrollHandler.ScrollToSelected(indexOfElement,
                    (hasScrolledElements) =>
                    {
                        // While a confirmation panel is open, inputs stay in the state
                        // ShowConfirmationPanel set.
                        if (!IsConfirmationPanelShowing)
                            UpdateNavigationInputs(false);
                        
                        actualSaveSlot.UpdateDisplayDetailsBasedOnLastInteraction(cachedSaveGameProfileList[element.currSaveSlotIndex], cachedLastInteractedSaveSlotState);
                        
                        actualSaveSlotRenderCam.targetTexture = element.renderTexture;
                        cachedTrackedSaveGameIndex = actualSaveSlot.currSaveSlotIndex;
                        ShowDeleteButton(!actualSaveSlot.IsNewSave);
                    });

                // Cleared right away, before the scroll finishes, so later gamepad input does not
                // try to scroll back again.
                isInScrollViewMode = false;
            }, false);

            // Confirming any carousel element routes to the load/overwrite decision.
            element.OnSelectionConfirmed.AddListener(DetermineIfOverwriteData, false);
        }

        // SwapProfilesInCurrentSelectedSlot switches inputs with true when a swap starts; this
        // releases them once the swap animation ends.
        actualSaveSlot.OnSwapProfilesCompleted.AddListener(() =>
        {
            UpdateNavigationInputs(false);
        }, false);

        // Holding confirm on the arrows repeats the scroll through OnSelectionConfirmedHeld.
        leftBtn.ToggleAllowSelectionConfirmHold(true);
        rightBtn.ToggleAllowSelectionConfirmHold(true);
        
        // The left arrow scrolls with direction 1 and the right arrow with -1. A plain confirm
        // reads the mouse flag from the button state because this event carries no mouse argument.
        leftBtn.OnSelectionConfirmed.AddListener((button, playerIndex) =>
        {
            SelectNextLeftSlot(false, button, button.buttonState.HasFlag(UIButton.ButtonState.InteractedByMouse), playerIndex);
        }, false);
        leftBtn.OnReselectionConfirmed.AddListener((button, playerIndex, isMouseInput)=>
        {
            SelectNextLeftSlot(false, button, isMouseInput, playerIndex);
        }, false);
        // Held repeats apply only to non-mouse input; a held mouse click scrolls one step at a
        // time.
        leftBtn.OnSelectionConfirmedHeld.AddListener((button, playerIndex, isMouseInput) =>
        {
            if (isMouseInput)
                return;
            
            SelectNextLeftSlot(true, button, isMouseInput, playerIndex);
        }, false);

        rightBtn.OnSelectionConfirmed.AddListener((button, playerIndex) =>
        {
            SelectNextRightSlot(false, button, button.buttonState.HasFlag(UIButton.ButtonState.InteractedByMouse), playerIndex);
        }, false);
        rightBtn.OnReselectionConfirmed.AddListener((button, playerIndex, isMouseInput)=>
        {
            SelectNextRightSlot(false, button, isMouseInput, playerIndex); 
        }, false);
        rightBtn.OnSelectionConfirmedHeld.AddListener((button, playerIndex, isMouseInput) =>
        {
            if (isMouseInput)
                return;
            
            SelectNextRightSlot(true, button, isMouseInput, playerIndex);
        }, false);
        
        // Hidden until a slot with existing data is shown; ShowDeleteButton manages it from then
        // on.
        mouseDeleteBtn.gameObject.SetActive(false);
        if (!IsMewGameRewardPanel)
        {
            deleteBtn.OnSelectionConfirmed.AddListener((button, playerIndex) =>
            {
                DeleteSelectedSaveSlot(button, playerIndex);
            }, false);
            // The mouse delete button forwards to deleteBtn, then clears both confirmations and
            // keeps the mouse button marked Selected so it stays highlighted.
            mouseDeleteBtn.OnSelectionConfirmed.AddListener((btn, playerIndex) =>
            {
                deleteBtn.SelectConfirm(playerIndex, true);
                deleteBtn.DeselectConfirm();
                        
                btn.DeselectConfirm();
                btn.buttonState |= UIButton.ButtonState.Selected;
            }, false);
        }

        // Character cameras stay off until Show so they do not render while the panel is hidden.
        foreach (var renderCam in characterRenderCameras) renderCam.enabled = false;

        // In reward mode, backing out asks for confirmation and then restarts the title scene
        // instead of hiding the panel.
        backButton.OnSelectionConfirmed.AddListener((btn, playerIndex) =>
        {
            if (!IsMewGameRewardPanel)
            {
                Hide();
                return;
            }
            
            ShowConfirmationPanel(btn, playerIndex, ScriptLocalizedTerms.MEW_GAME_REWARD_BACK_CONFIRMATION, null, () =>
            {
                SceneManagementHelper.ForceRestartTitleScene(null, null);
            });
        }, false);
    }
    
    public override void Show(UIButton activateBtn)
    {
        // Always previews slot 0 on the selected element when opening.
        previewSaveIndex = 0;
        scrollHandler.Init(previewSaveIndex);  // Initialize with preview using the first save slot
        
        // Plays the key art's outro; Hide plays the intro to bring it back.
        fadeOutAnim.PlayOutro(keyart);
        
        actualSaveSlotRenderCam.enabled = true;
        foreach (var renderCam in characterRenderCameras)
        {
            renderCam.gameObject.SetActive(true);
            renderCam.enabled = true;
        }
        
        // base.Show and the UI command subscription run only after every visible element has been
        // rendered, so input cannot arrive while slots are still being drawn. If
        // CleanupListenersAndCoroutines stops the coroutine first, this callback never runs.
        StartCoroutine(RefreshSaveSlotsOnDisplay(() =>
        {
            base.Show(activateBtn);
            
            guiContext.uICommandOwnerEntity?.AddUICommandListener(this);
        }));
        
        DisplayMessageBasedOnGameMode();

        // The modifier summary appears only in Mew Game mode and reads the flags stored in the GUI
        // context.
        UIMewGameModifiersDisplay.gameObject.SetActive(IsStartingMewGame);
        if (IsStartingMewGame)
            UIMewGameModifiersDisplay.RefreshContent(Contexts.sharedInstance.gUI.uIMewGameFlagsInfo.value.GetFlag());
    }

    /// <summary>
    /// Cleanup runs only when the panel was showing, but base.Hide runs every time.
    /// </summary>
    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        if (isShowing)
        {
            fadeOutAnim.PlayIntro(keyart);
            actualSaveSlotRenderCam.enabled = false;
            foreach (var renderCam in characterRenderCameras) renderCam.enabled = false;
            
            // Raycasts are blocked first so no click lands during the hide animation.
            canvasGroup.blocksRaycasts = false;
            CleanupListenersAndCoroutines();
            
            backButton.CleanupFlags();
        }
        
        base.Hide(playAnim, hideAnimCompleted);
    }

    /// <summary>
    /// Decides, from the mode and the chosen save, whether to ask for confirmation, convert, load
    /// or start fresh; it returns without acting when the mode does not accept the slot.
    /// </summary>
    private void DetermineIfOverwriteData(UIButton btn, int playerIndex)
    {
        // The confirm state is cleared but Selected is kept so the element stays highlighted while
        // a panel is open.
        btn.DeselectConfirm();
        btn.buttonState |= UIButton.ButtonState.Selected;

        // Confirming during a manual/auto swap animation is ignored.
        if (actualSaveSlot.IsCurrentlySwappingProfiles)
            return;
        
        // If this player's tracked button differs (for example, after a mouse click), selection is
        // moved to this button and the tracked slot is taken from it; the button is assumed to be
        // a UISaveSlotRender.
        var activatedBtnSync = guiContext.GetEntityWithPlayerUIButtonSelection(playerIndex);
        if (activatedBtnSync != null)
            if (activatedBtnSync.playerUIButtonSelection.button != btn)
            {
                activatedBtnSync.playerUIButtonSelection.button?.Deselect();
                guiContext.UpdatePlayerUIButtonSelections(playerIndex, btn, true);
                guiContext.ReplaceLastSelectedUIButtonInfo(playerIndex, btn);
                cachedTrackedSaveGameIndex = (btn as UISaveSlotRender).currSaveSlotIndex;
            }

        var savedProfile = cachedSaveGameProfileList[cachedTrackedSaveGameIndex];
        // The slot's bit in the bitmask picks the save: for slot 1 with a mask of 2, the bit is
        // set, so the auto save is used.
        bool isManualSaveType = ((int)cachedLastInteractedSaveSlotState & (1 << cachedTrackedSaveGameIndex)) == 0;
        var saveData = isManualSaveType ? savedProfile.manualSave : savedProfile.autoSave;
        var saveGameType = isManualSaveType ? SaveGameType.MANUAL_SAVE : SaveGameType.AUTO_SAVE;

        // In New Game Plus mode only convertible saves react, and the method always returns
        // afterwards, so the later branches never run in this mode.
        if (IsStartingNewGamePlus)
        {
            //If NG+ mode, ask if player wants to overwrite
            if (saveData.canConvertToNewGamePlus)
            {
                int ngPlusLevel = isManualSaveType ? savedProfile.manualSave.newGamePlusLevel : savedProfile.autoSave.newGamePlusLevel;
                // The panel shows the upcoming level only for saves already in New Game Plus. For
                // example, level 1 passes 2, while a level at the maximum passes the maximum
                // again; level 0 passes no parameter.
                int[] param = ngPlusLevel > 0 ? new int[1] { Mathf.Min(ngPlusLevel + 1, Constants.MAX_NGPLUS_LEVEL) } : null;

                ShowConfirmationPanel(btn, playerIndex, ScriptLocalizedTerms.CONVERT_SAVEGAME_NEWGAMEPLUS, param, () =>
                {
                    // Records which save type is being converted before the file at its most
                    // recent path is rewritten.
                    saveData.mostRecentSavedType = saveGameType == SaveGameType.MANUAL_SAVE ? SaveGameType.MANUAL_SAVE : SaveGameType.AUTO_SAVE;

                    // The converted file is then reloaded and written back into the cached
                    // profile, so TransitToGameHelper reads the converted data.
                    SaveGameExtensions.ConvertToNewGamePlus(saveData.mostRecentSavePath);

                    //Update displayed data slot
                    saveData = SaveGameManager.LoadFromFile(saveData.mostRecentSavePath);
                    if (saveGameType == SaveGameType.MANUAL_SAVE)
                        savedProfile.manualSave = saveData;
                    else if (saveGameType == SaveGameType.AUTO_SAVE)
                        savedProfile.autoSave = saveData;

                    TransitToGame();
                });
            }

            return;
        }

        // Reward mode confirms any slot and then transits, regardless of its contents.
        if (IsMewGameRewardPanel)
        {
            ShowConfirmationPanel(btn, playerIndex, ScriptLocalizedTerms.MEW_GAME_CONFIRMATION, null, TransitToGame);
        }
        else if (!saveData.isNewSave)
        {
            // Starting a new or Mew game over an existing save needs an overwrite confirmation,
            // while load mode goes straight in.
            if (IsStartingNewGame || IsStartingMewGame)
            {
                //Ask if player wants to overwrite data?
                ScriptLocalizedTerms localizedDescription = IsStartingMewGame
                    ? ScriptLocalizedTerms.MEW_GAME_REDO_CONFIRMATION
                    : ScriptLocalizedTerms.CONFIRMATION_OVERWRITE_DATA;

                ShowConfirmationPanel(btn, playerIndex, localizedDescription, null, TransitToGame);
            }
            else
            {
                //Proceed to Load game
                TransitToGame();
            }

            return;
        }

        // An empty slot is accepted only when starting a new game; in load or Mew mode nothing
        // happens.
        if (IsStartingNewGame)
        {
            //Proceed with overwriting data with NG
            TransitToGame();
        }
    }

    /// <summary>
    /// Locks all panel input, drops the UI command listener and scroll state, then plays the
    /// transition effect, whose callback does the actual work.
    /// </summary>
    private void TransitToGame()
    {
        // Navigation stays halted from here; nothing on this path clears it again.
        controllerPanel.navigationTracker.haltNavigation = true;
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
            canvasGroup.interactable = false;
        }

        CleanupListenersAndCoroutines();

        // A normal start goes through TransitToGameHelper. Reward mode instead restarts the title
        // scene and grants rewards.
        if (!IsMewGameRewardPanel)
        {
            transitionDummyEffect.Play(TransitToGameHelper);
            SceneManagementHelper.PlayTransitToStartGameFeedbacks();
        }
        else
        {
            mewGameTransitionDummyEffect.Play(ReloadFromMewGameRewards);
        }
    }

    /// <summary>
    /// Starts the scene transition, then prepares the selected save and hands it to SaveGameManager
    /// as the current slot.
    /// </summary>
    private void TransitToGameHelper()
    {
        SceneManagementHelper.TransitToStartGame(false);
        
        // The manual/auto choice is recomputed from the same bitmask used in
        // DetermineIfOverwriteData.
        var saveData = cachedSaveGameProfileList[cachedTrackedSaveGameIndex];
        bool isManualSaveType = ((int)cachedLastInteractedSaveSlotState & (1 << cachedTrackedSaveGameIndex)) == 0;
        var selectedSaveData = isManualSaveType ? saveData.manualSave : saveData.autoSave;
        // Mew mode rewrites the save file with the current Mew flags and reloads it, so the stored
        // file and currSaveSlot agree.
        if (IsStartingMewGame)
        {
            var mewFlags = guiContext.uIMewGameFlagsInfo.value.GetFlag();
            SaveGameExtensions.ConvertToMewGame(selectedSaveData, mewFlags);
            selectedSaveData = SaveGameManager.LoadFromFile(selectedSaveData.mostRecentSavePath);
        }
        else
        {
            // These edits change the cached profile object itself. A new game marks the save as
            // new, drops the New Game Plus level unless in New Game Plus mode, and clears Mew
            // flags.
            selectedSaveData.isNewSave = IsStartingNewGame;
            selectedSaveData.newGamePlusLevel = IsStartingNewGamePlus ? selectedSaveData.newGamePlusLevel : 0;
            selectedSaveData.mewGameFlags = IsStartingNewGame ? MewGameFlags.None : selectedSaveData.mewGameFlags;
        }
        
        // Whichever object is assigned here becomes the current slot, and its most recent save
        // type follows the manual/auto bit.
        SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot = selectedSaveData;
        SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.mostRecentSavedType = isManualSaveType ? SaveGameType.MANUAL_SAVE : SaveGameType.AUTO_SAVE;
    }

    /// <summary>
    /// The title restart is requested first; the rewards are then written to the save files.
    /// </summary>
    private void ReloadFromMewGameRewards()
    {
        SceneManagementHelper.ForceRestartTitleScene(mewGameTransitionDummyEffectPlayer, null);
        ProcessMewGameAwardRewards();
    }

    /// <summary>
    /// Opens the shared confirmation panel with a translated message. onConfirmationCallback runs
    /// on confirm, and onCompletionCallback runs after the panel closes with the player's choice.
    /// </summary>
    private void ShowConfirmationPanel(UIButton activateBtn, int playerIndex, ScriptLocalizedTerms localizedTerm, int[] parameters, Action onConfirmationCallback = null, Action<bool> onCompletionCallback = null)
    {
        // Inputs are switched with true while the panel is open and back with false only on
        // cancel; on confirm, the called action (usually a transition) keeps control.
        UpdateNavigationInputs(true);
        IsConfirmationPanelShowing = true;
        
        // A missing translation yields an empty string rather than failing.
        string formattedDescription = LocalizationTools.TranslateOrDefault(localizedTerm, "");
        UIContextExtensions.ShowConfirmationMessagePanel(playerIndex, formattedDescription, parameters, MewGameFlags.None, onConfirmationCallback, (isConfirmSelected) =>
        {
            if (!isConfirmSelected)
                UpdateNavigationInputs(false);

            IsConfirmationPanelShowing = false;
            onCompletionCallback?.Invoke(isConfirmSelected);
            
            // After closing, the button that opened the panel is left selected but not confirmed,
            // so it stays highlighted.
            activateBtn.DeselectConfirm();
            activateBtn.buttonState |= UIButton.ButtonState.Selected;
        });
    }

    /// <summary>
    /// Renders each active carousel element one by one, all through actualSaveSlot and its camera,
    /// yielding a frame after retargeting so each element's texture is drawn before the camera
    /// moves on. With an empty profile list, it only invokes the callback.
    /// </summary>
    private IEnumerator RefreshSaveSlotsOnDisplay(Action completedCallback = null)
    {
        if (cachedSaveGameProfileList.Count > 0)
        {
            //Store currently selected save slot index
            int currSelectedElementIndex = scrollHandler.selectedElementIndex;
            // The bitmask is rebuilt from scratch by OR-ing each rendered profile's
            // last-interacted bit.
            cachedLastInteractedSaveSlotState = 0u;
            
            //Left side of selection
            int i = currSelectedElementIndex-1, saveSlotIndex = previewSaveIndex-1;
            // Walks elements to the left of the selection, moving backwards through save slots
            // from previewSaveIndex. Both counters step even for inactive elements.
            for (; i >= 0; i--, saveSlotIndex--)
            {
                var element = scrollHandler.contentElements[i];
                if (element.gameObject.activeSelf)
                {
                    // The wrap is applied once. For example, with previewSaveIndex 0 and the
                    // selection on element 2, element 1 shows slot numSaveFiles-1 and element 0
                    // shows numSaveFiles-2.
                    if (saveSlotIndex < 0)
                        saveSlotIndex = Constants.numSaveFiles - 1;

                    // In new-game mode (without New Game Plus), every slot is forced to display as
                    // new.
                    actualSaveSlot.UpdateDisplayDetails(cachedSaveGameProfileList[saveSlotIndex]);
                    actualSaveSlot.IsNewSave = IsStartingNewGame && !IsStartingNewGamePlus;
                    cachedLastInteractedSaveSlotState |= actualSaveSlot.GetLastInteractedProfile();

                    // The element remembers which save slot it shows; later scroll and confirm
                    // logic read this value.
                    actualSaveSlotRenderCam.targetTexture = element.renderTexture;
                    element.currSaveSlotIndex = actualSaveSlot.currSaveSlotIndex;
                    // In a demo build, non-demo saves with data are greyed out.
                    element.GreyOut = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode && !actualSaveSlot.IsDemoSave && !actualSaveSlot.IsNewSave;

                    // One frame lets the camera render into this element's texture before the next
                    // element retargets it.
                    yield return null;
                    
                    element.Enable(0.5f);
                    // Outside new-game mode, empty or greyed slots are disabled because they
                    // cannot be loaded.
                    if (!IsStartingNewGame)
                    {
                        if (actualSaveSlot.IsNewSave || element.GreyOut)
                            element.Disable(0.5f);
                    }
                    
                    // The mode check may override GreyOut and disable the element further.
                    ValidateSaveSlotStatesBasedOnMode(element, actualSaveSlot);
                }
            }

            //Right side of selection
            saveSlotIndex = currSelectedElementIndex + 1;
            // In this loop saveSlotIndex indexes carousel elements and i indexes save slots,
            // starting at previewSaveIndex+1 and wrapping to 0.
            i = previewSaveIndex + 1;
            for (; saveSlotIndex < scrollHandler.contentElements.Count; saveSlotIndex++, i++)
            {
                var element = scrollHandler.contentElements[saveSlotIndex];
                if (element.gameObject.activeSelf)
                {
                    if (i >= Constants.numSaveFiles)
                        i = 0;

                    actualSaveSlot.UpdateDisplayDetails(cachedSaveGameProfileList[i]);
                    actualSaveSlot.IsNewSave = IsStartingNewGame && !IsStartingNewGamePlus;
                    cachedLastInteractedSaveSlotState |= actualSaveSlot.GetLastInteractedProfile();

                    actualSaveSlotRenderCam.targetTexture = element.renderTexture;
                    element.currSaveSlotIndex = actualSaveSlot.currSaveSlotIndex;
                    element.GreyOut = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode && !actualSaveSlot.IsDemoSave && !actualSaveSlot.IsNewSave;
                    
                    yield return null;

                    element.Enable(0.5f);
                    if (!IsStartingNewGame)
                    {
                        if (actualSaveSlot.IsNewSave || element.GreyOut)
                            element.Disable(0.5f);
                    }
                    
                    ValidateSaveSlotStatesBasedOnMode(element, actualSaveSlot);
                }
            }

            //Current selected
            {
                // The selected element is drawn last and without yielding, so the shared slot
                // button ends up showing it and it becomes the tracked slot.
                var element = scrollHandler.contentElements[currSelectedElementIndex];
                actualSaveSlot.UpdateDisplayDetails(cachedSaveGameProfileList[previewSaveIndex]);
                actualSaveSlot.IsNewSave = IsStartingNewGame && !IsStartingNewGamePlus;
                cachedLastInteractedSaveSlotState |= actualSaveSlot.GetLastInteractedProfile();

                actualSaveSlotRenderCam.targetTexture = element.renderTexture;
                element.currSaveSlotIndex = actualSaveSlot.currSaveSlotIndex;
                element.GreyOut = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode && !actualSaveSlot.IsDemoSave && !actualSaveSlot.IsNewSave;
                cachedTrackedSaveGameIndex = element.currSaveSlotIndex;
                ShowDeleteButton(!actualSaveSlot.IsNewSave);

                element.Enable(0.5f);
                if (!IsStartingNewGame)
                {
                    if (actualSaveSlot.IsNewSave || element.GreyOut)
                        element.Disable(0.5f);
                }
                
                ValidateSaveSlotStatesBasedOnMode(element, actualSaveSlot);
            }
        }
        
        // Runs after all elements are drawn, or at once when there are no profiles.
        completedCallback?.Invoke();
    }

    /// <summary>
    /// Applies mode-specific rules on top of the display state. GreyOut is first reset, so
    /// afterwards it is true only when New Game Plus or reward mode rejects the slot.
    /// </summary>
    private void ValidateSaveSlotStatesBasedOnMode(UISaveSlotRender element, UISaveSlotButton actualSaveSlot)
    {
        element.GreyOut = false;
        if (actualSaveSlot == null)
            return;
        
        // The profile is looked up by the slot button's current index, which callers have just
        // pointed at this element's profile.
        var saveSlotProfile = cachedSaveGameProfileList[actualSaveSlot.currSaveSlotIndex]; 
        
        // New Game Plus disables saves that cannot convert; reward mode disables saves that cannot
        // receive the Mew reward.
        if (IsStartingNewGamePlus)
        {
            if (!saveSlotProfile.CanConvertNewGamePlus())
            {
                element.Disable(0.5f);
                element.GreyOut = true;
                return;
            }
        }
        else if (IsMewGameRewardPanel && !saveSlotProfile.CanGiveMewGameReward())
        {
            element.Disable(0.5f);
            element.GreyOut = true;
        }
    }
    
    /// <summary>
    /// Handles the left arrow (direction 1). A gamepad press after a mouse scroll first scrolls
    /// back to the tracked slot; otherwise it scrolls one step, and for a mouse it enters
    /// scroll-view mode.
    /// </summary>
    private void SelectNextLeftSlot(bool isButtonHeld, UIButton activateBtn, bool isMouseInput, int playerIndex)
    {
        actualSaveSlot.ResetCharacterRenderPreview();

        // A one-shot hook plays the arrow's feedback animation only if the scroll actually moves
        // elements.
        scrollHandler.onScrollAnimPreStartCallback.AddOnce(hasScrollElements => {
            if (hasScrollElements)
            {
                indicateScrollBtnAnim.PlaySelectConfirm(leftBtn.gameObject);
            }
        }, false);
        
        // Gamepad input after a mouse scroll returns to the tracked slot instead of stepping
        // further.
        if (!isMouseInput && isInScrollViewMode)
        {
            // Uses the first element showing the tracked slot; the right arrow uses FindLastIndex
            // instead.
            int selectedItemIndex = scrollHandler.contentElements.FindIndex(slot => slot.currSaveSlotIndex == cachedTrackedSaveGameIndex);
            scrollHandler.ScrollToSelectedContinuous(selectedItemIndex, 1, hasScrolledElements =>
            {
                OnScrollCompletedCallback(hasScrolledElements, 1, playerIndex, isMouseInput);
            }, () =>
            {
                var activatedBtnSync = guiContext.GetEntityWithPlayerUIButtonSelection(playerIndex);
                activatedBtnSync?.playerUIButtonSelection.button?.Deselect();
                guiContext.UpdatePlayerUIButtonSelections(playerIndex, scrollHandler.SelectedElement, isMouseInput);
                guiContext.ReplaceLastSelectedUIButtonInfo(playerIndex, scrollHandler.SelectedElement);
                isInScrollViewMode = false;
                
                ShowDeleteButton(!actualSaveSlot.IsNewSave);
            });
            
            return;
        }

        // A mouse scroll drops the current selection and hand icons, so the highlight no longer
        // follows the tracked slot until input returns.
        if (isMouseInput)
        {
            scrollHandler.SelectedElement.Deselect();
            controllerPanel.navigationTracker.HideHandIcons();
            controllerPanel.navigationTracker.selections[playerIndex].targetBtn = null;
            
            isInScrollViewMode = true;
            ShowDeleteButton(false);
        }

        // The hold duration is passed through so held scrolling can adjust its pace.
        scrollHandler.Scroll(1, isButtonHeld, activateBtn.selectConfirmHeldDuration, isMouseInput, (hasScrolledElements) =>
        {
            OnScrollCompletedCallback(hasScrolledElements, 1, playerIndex, isMouseInput);
        });
    }

    /// <summary>
    /// Mirror of SelectNextLeftSlot for the right arrow, scrolling with direction -1.
    /// </summary>
    private void SelectNextRightSlot(bool isButtonHeld, UIButton activateBtn, bool isMouseInput, int playerIndex)
    {
        actualSaveSlot.ResetCharacterRenderPreview();
        
        scrollHandler.onScrollAnimPreStartCallback.AddOnce(hasScrollElements => {
            if (hasScrollElements)
            {
                indicateScrollBtnAnim.PlaySelectConfirm(rightBtn.gameObject);
            }
        }, false);

        if (!isMouseInput && isInScrollViewMode)
        {
            // Picks the last element showing the tracked slot.
            int selectedItemIndex = scrollHandler.contentElements.FindLastIndex(slot => slot.currSaveSlotIndex == cachedTrackedSaveGameIndex);
            scrollHandler.ScrollToSelectedContinuous(selectedItemIndex, -1, hasScrolledElements =>
            {
                OnScrollCompletedCallback(hasScrolledElements, -1, playerIndex, isMouseInput);
            }, () =>
            {
                var activatedBtnSync = guiContext.GetEntityWithPlayerUIButtonSelection(playerIndex);
                activatedBtnSync?.playerUIButtonSelection.button?.Deselect();
                guiContext.UpdatePlayerUIButtonSelections(playerIndex, scrollHandler.SelectedElement, isMouseInput);
                guiContext.ReplaceLastSelectedUIButtonInfo(playerIndex, scrollHandler.SelectedElement);
                isInScrollViewMode = false;
                
                ShowDeleteButton(!actualSaveSlot.IsNewSave);
            });
            
            return;
        }

        if (isMouseInput)
        {
            scrollHandler.SelectedElement.Deselect();
            controllerPanel.navigationTracker.HideHandIcons();
            controllerPanel.navigationTracker.selections[playerIndex].targetBtn = null;
            
            isInScrollViewMode = true;
            ShowDeleteButton(false);
        }
        
        scrollHandler.Scroll(-1, isButtonHeld, activateBtn.selectConfirmHeldDuration, isMouseInput, (hasScrolledElements) =>
        {
            OnScrollCompletedCallback(hasScrolledElements, -1, playerIndex, isMouseInput);
        });
    }

    /// <summary>
    /// Called when any scroll ends. It releases the navigation halt and raycast block set in
    /// OnUICommand, then either recycles the edge element or, if nothing moved, refreshes the
    /// current selection's display.
    /// </summary>
    private void OnScrollCompletedCallback(bool hasScrolledElements, int direction, int playerIndex, bool isMouseInput, bool isSwapProfileWhileOutOfScreen = false)
    {
        controllerPanel.navigationTracker.haltNavigation = false;
        canvasGroup.blocksRaycasts = true;
        
        var currSelected = scrollHandler.SelectedElement;

        // When elements shifted, the recycled edge element must be re-rendered with its new slot
        // before the selection is refreshed.
        if (hasScrolledElements)
        {
            StartCoroutine(UpdateSlotsAfterScroll(direction, isMouseInput, isSwapProfileWhileOutOfScreen));
            return;
        }
        
        actualSaveSlot.UpdateDisplayDetailsBasedOnLastInteraction(cachedSaveGameProfileList[currSelected.currSaveSlotIndex], cachedLastInteractedSaveSlotState);
                        
        actualSaveSlotRenderCam.targetTexture = currSelected.renderTexture;
        cachedTrackedSaveGameIndex = actualSaveSlot.currSaveSlotIndex;
        ShowDeleteButton(!actualSaveSlot.IsNewSave);
    }

    /// <summary>
    /// After a shift, gives the element moved to the far edge its new slot and renders it, then
    /// re-renders the selection for non-mouse scrolls or a swap scroll-back.
    /// </summary>
    private IEnumerator UpdateSlotsAfterScroll(int scrollDirection, bool isMouseInput, bool isSwapProfileWhileOutOfScreen = false)
    {
        var currSelected = scrollHandler.SelectedElement;
        // Direction -1 recycles the last element to show the slot two past the rightmost visible
        // one. For example, if the rightmost shows numSaveFiles-1, the last element gets slot 1.
        if (scrollDirection == -1)
        {
            var lastElement = scrollHandler.contentElements[scrollHandler.contentElements.Count - 1];
            int saveIndex = scrollHandler.RightMostVisibleElement.currSaveSlotIndex + 2;
            saveIndex = saveIndex >= Constants.numSaveFiles ? saveIndex - Constants.numSaveFiles : saveIndex;
                        
            actualSaveSlot.UpdateDisplayDetailsBasedOnLastInteraction(cachedSaveGameProfileList[saveIndex], cachedLastInteractedSaveSlotState);
            actualSaveSlotRenderCam.targetTexture = lastElement.renderTexture;
            lastElement.currSaveSlotIndex = saveIndex;
            lastElement.GreyOut = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode && !actualSaveSlot.IsDemoSave && !actualSaveSlot.IsNewSave;

            yield return null;

            lastElement.Enable(0.5f);
            if (!IsStartingNewGame)
            {
                if (actualSaveSlot.IsNewSave || lastElement.GreyOut)
                    lastElement.Disable(0.5f);
            }
            
            ValidateSaveSlotStatesBasedOnMode(lastElement, actualSaveSlot);
        }
        else if (scrollDirection == 1)
        {
            // Direction 1 recycles the first element to show the slot two before the leftmost
            // visible one. For example, if the leftmost shows slot 1, the first element gets
            // numSaveFiles-1.
            var lastElement = scrollHandler.contentElements[0];
            int saveIndex = scrollHandler.LeftMostVisibleElement.currSaveSlotIndex - 2;
            saveIndex = saveIndex < 0 ? Constants.numSaveFiles + saveIndex : saveIndex;
                        
            actualSaveSlot.UpdateDisplayDetailsBasedOnLastInteraction(cachedSaveGameProfileList[saveIndex], cachedLastInteractedSaveSlotState);
            actualSaveSlotRenderCam.targetTexture = lastElement.renderTexture;
            lastElement.currSaveSlotIndex = saveIndex;
            lastElement.GreyOut = AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode && !actualSaveSlot.IsDemoSave && !actualSaveSlot.IsNewSave;
            
            yield return null;

            lastElement.Enable(0.5f);
            if (!IsStartingNewGame)
            {
                if (actualSaveSlot.IsNewSave || lastElement.GreyOut)
                    lastElement.Disable(0.5f);
            }
            
            ValidateSaveSlotStatesBasedOnMode(lastElement, actualSaveSlot);
        }
                        
        // A mouse scroll leaves the tracked slot and its display unchanged, so scroll-view mode
        // can return to it later.
        if (!isMouseInput || isSwapProfileWhileOutOfScreen)
        {
            actualSaveSlot.UpdateDisplayDetailsBasedOnLastInteraction(cachedSaveGameProfileList[currSelected.currSaveSlotIndex], cachedLastInteractedSaveSlotState);
            actualSaveSlotRenderCam.targetTexture = currSelected.renderTexture;
            cachedTrackedSaveGameIndex = actualSaveSlot.currSaveSlotIndex;
            ShowDeleteButton(!actualSaveSlot.IsNewSave);
        }
    }
    
    /// <summary>
    /// Maps raw UI commands to panel actions. A mouse command shows the cursor, while scroll and
    /// swap commands hide it again.
    /// </summary>
    public void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        if (isMouseInput)
        {
            inputContext.ShowCursor();
            guiContext.isUIMouseInteractionMode = true;
        }
        
        // No input is handled while a message panel is open or while scrolling, halted or
        // swapping.
        if (guiContext.messagePanelEntity.uIPanelDisplayStatus.isShowing)
            return;
        
        if (!controllerPanel.isShowing || controllerPanel.navigationTracker.haltNavigation || scrollHandler.isScrolling || actualSaveSlot.IsCurrentlySwappingProfiles)
        {
            return;
        }

        bool hideCursor = false;
        switch (inputTypeID)
        {
            // This case runs only for non-mouse input in scroll-view mode when the player has no
            // target button; any other command 14 is ignored.
            case 14 when !isMouseInput && isInScrollViewMode && controllerPanel.navigationTracker.selections[player.playerId.value].targetBtn == null:
                SwapProfilesInCurrentSelectedSlot(player.playerId.value, isMouseInput);
                break;
            
            case 26:  //Scroll left / right
                hideCursor = true;
                if (negativeInput)
                {
                    if (repeating)
                    {
                        leftBtn.SelectionConfirmedHeld(player.playerId.value, isMouseInput);
                    }
                    else
                    {
                        leftBtn.SelectConfirm(player.playerId.value, isMouseInput);
                    }
                }
                else
                {
                    if (repeating)
                    {
                        rightBtn.SelectionConfirmedHeld(player.playerId.value, isMouseInput);
                    }
                    else
                    {
                        rightBtn.SelectConfirm(player.playerId.value, isMouseInput);
                    }
                }
                
                // Input stays locked until OnScrollCompletedCallback releases it.
                controllerPanel.navigationTracker.haltNavigation = true;
                canvasGroup.blocksRaycasts = false;
                break;
            
            //Swap Profile
            case 27:
            // All three codes trigger the same swap.
            case 37:
            case 69:
                hideCursor = true;
                SwapProfilesInCurrentSelectedSlot(player.playerId.value, isMouseInput);
                break;
            
            //Delete Key
            case 76:
                // Nothing can be deleted from an empty slot.
                if (actualSaveSlot.IsNewSave)
                    return;

                deleteBtn.SelectConfirm(player.playerId.value, isMouseInput);
                break;
        }

        if (hideCursor)
        {
            inputContext.HideCursor();
            guiContext.isUIMouseInteractionMode = false;
        }
    }

    /// <summary>
    /// Outside scroll-view mode, toggles the selected slot between manual and auto save. In
    /// scroll-view mode it only scrolls back to the tracked slot and selects it.
    /// </summary>
    private void SwapProfilesInCurrentSelectedSlot(int playerId, bool isMouseInput)
    {
        if (isInScrollViewMode)
        {
            int selectedItemIndex = scrollHandler.contentElements.FindIndex(slot => slot.currSaveSlotIndex == cachedTrackedSaveGameIndex);
            // Scrolls in direction 1 when the tracked element sits at or left of the left shift
            // edge, and in direction -1 otherwise.
            int nearestDir = selectedItemIndex <= scrollHandler.shiftEdgeLeftIndex ? 1 : -1;
            
            // Passing true makes UpdateSlotsAfterScroll re-render the selection even for mouse
            // input.
            scrollHandler.ScrollToSelectedContinuous(selectedItemIndex, nearestDir, hasScrolledElements =>
            {
                OnScrollCompletedCallback(hasScrolledElements, nearestDir, playerId, isMouseInput, true);
            }, () =>
            {
                scrollHandler.SelectedElement.Select(playerId, isMouseInput);
                isInScrollViewMode = false;
            });

            // Cleared at once as well as in the callback, so input during the scroll does not
            // repeat the scroll-back.
            isInScrollViewMode = false;
            return;
        }
        
        var btn = actualSaveSlot;
        if (!btn.IsAbleToSwapProfiles)
            return;
                
        btn.swapButton.SelectConfirm(playerId, isMouseInput);
        // The bitmask flip keeps later confirms and re-renders on the swapped save; for slot 3,
        // the mask is XOR-ed with 8.
        cachedLastInteractedSaveSlotState ^= 1u << btn.currSaveSlotIndex;

        // Released by the OnSwapProfilesCompleted listener set in InitializeScreen.
        UpdateNavigationInputs(true);
    }
    
    /// <summary>
    /// Fades the mouse delete button in or out over 0.1 seconds; it does nothing in reward mode,
    /// where deletion is never wired up.
    /// </summary>
    private void ShowDeleteButton(bool show)
    {
        if (IsMewGameRewardPanel)
            return;
        
        // Raycast blocking switches immediately, so the button stops taking clicks before the fade
        // ends.
        mouseDeleteBtn.canvasGroup.blocksRaycasts = show;
        
        if (show)
        {
            mouseDeleteBtn.gameObject.SetActive(show);
            mouseDeleteBtn.canvasGroup.DOFade(1f, 0.1f);
        }
        else
        {
            // Once the fade-out tween completes, deleteBtn's GameObject is deactivated.
            mouseDeleteBtn.canvasGroup.DOFade(0f, 0.1f).OnComplete(() => deleteBtn.gameObject.SetActive(show));
        }
    }
    
    /// <summary>
    /// Asks for confirmation before deleting. Inputs are switched back with false whether the
    /// player confirms or cancels.
    /// </summary>
    private void DeleteSelectedSaveSlot(UIButton btn, int playerIndex)
    {
        ShowConfirmationPanel(btn, playerIndex, ScriptLocalizedTerms.CONFIRMATION_DELETE_SAVE, null, ProcessDeletion, (isConfirmSelected) =>
        {
            UpdateNavigationInputs(false);
        });
    }

    /// <summary>
    /// Deletes the selected slot's file, reloads the profile list so the cache matches disk, and
    /// re-renders the slot as empty.
    /// </summary>
    private void ProcessDeletion()
    {    
        actualSaveSlot.DeleteExistingSaveFile();
        ShowDeleteButton(false);
        
        cachedSaveGameProfileList = SingletonMonoBehaviour<SaveGameManager>.Instance.GetSaveProfiles();
        actualSaveSlot.UpdateDisplayDetails(cachedSaveGameProfileList[actualSaveSlot.currSaveSlotIndex]);
        audioContext.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.inventoryClose, default(Vector3), float.PositiveInfinity);

        // Listeners receive the deleted save slot index.
        OnSaveSlotDeleted.Dispatch(actualSaveSlot.currSaveSlotIndex);

        // An emptied slot can only be used to start a new game, so in other modes its element is
        // disabled.
        if (!IsStartingNewGame)
            scrollHandler.SelectedElement.Disable(0.5f);
        
        //This is just to refresh it properly again
        scrollHandler.RefreshElementDisplayStatus(scrollHandler.selectedElementIndex, true);
    }

    /// <summary>
    /// In reward mode, copies equipment rewards from the current Mew Game save into each existing
    /// save of the chosen slot. It then marks the current Mew save file as rewarded and records its
    /// modifiers as completed in the settings.
    /// </summary>
    private void ProcessMewGameAwardRewards()
    {
        if (!IsMewGameRewardPanel)
            return;
            
        // The target is the tracked slot; the source is the save currently loaded in
        // SaveGameManager.
        var saveData = cachedSaveGameProfileList[cachedTrackedSaveGameIndex];
        var currMewGameSaveData = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
        
        // The manual save is handled through SavePath and the auto save through autoSavePath;
        // either can be absent.
        if (saveData.manualSave != null)
        {
            GameplayHelper.MewGameAwardEquipmentRewards(currMewGameSaveData, saveData.manualSave.SavePath);
            // The flag is set on a freshly loaded copy of the current save and written back to the
            // same path.
            var foundTgtSaveSlot = SaveGameManager.LoadFromFile(currMewGameSaveData.SavePath);
            if (foundTgtSaveSlot != null)
            {
                foundTgtSaveSlot.givenMewGameReward = true;
                foundTgtSaveSlot.SaveToFile(currMewGameSaveData.SavePath, false);
            }
        }

        if (saveData.autoSave != null)
        {
            GameplayHelper.MewGameAwardEquipmentRewards(currMewGameSaveData, saveData.autoSave.autoSavePath);
            var foundTgtSaveSlot = SaveGameManager.LoadFromFile(currMewGameSaveData.autoSavePath);
            if (foundTgtSaveSlot != null)
            {
                foundTgtSaveSlot.givenMewGameReward = true;
                foundTgtSaveSlot.SaveToFile(currMewGameSaveData.autoSavePath, false);
            }
        }
        
        // Completed modifiers accumulate across runs with a bitwise OR.
        var saveSettings = SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings;
        if (saveSettings != null)
        {
            saveSettings.completedMewGameModifiers |= currMewGameSaveData.mewGameFlags;
            saveSettings.SaveSettings();
        }
    }
    
    /// <summary>
    /// Shows the description only in New Game Plus or reward mode; the text is assigned even when
    /// hidden.
    /// </summary>
    private void DisplayMessageBasedOnGameMode()
    {
        gameModeDescription.enabled = IsShowGameModeDescription;
        
        // The text priority is reward, then Mew Game, then the New Game Plus default; MEW with
        // MEW_GIVE_REWARD therefore shows the reward text.
        ScriptLocalizedTerms localizedTerm = ScriptLocalizedTerms.NEW_GAME_PLUS_SAVELOADPANEL_DESCRIPTION;
        if (IsMewGameRewardPanel)
            localizedTerm = ScriptLocalizedTerms.MEW_GAME_CHOOSE_SAVE;
        else if (IsStartingMewGame)
            localizedTerm = ScriptLocalizedTerms.MEW_GAME_SAVELOADPANEL_DESCRIPTION;

        
        gameModeDescription.text = LocalizationTools.TranslateOrDefault(localizedTerm, "");
    }

    /// <summary>
    /// Shared teardown for OnDestroy, Hide and TransitToGame. Stopping coroutines also abandons any
    /// slot rendering in progress.
    /// </summary>
    private void CleanupListenersAndCoroutines()
    {
        if (guiContext != null && guiContext.uICommandOwnerEntity != null)
            guiContext.uICommandOwnerEntity.RemoveUICommandListener(this, true);
        
        // The scroll handler is shut down here, and Show calls its Init before use.
        scrollHandler.Shutdown();
        StopAllCoroutines();
    }
}
