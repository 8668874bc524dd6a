/*
 * A save slot button that shows either an empty-slot card or a details card holding two profiles,
 * manual save and autosave, with one in front. UpdateDisplayDetails puts the newer save in front.
 * UpdateDisplayDetailsBasedOnLastInteraction instead chooses from a per-slot bitmask, whose bit
 * GetLastInteractedProfile produces. The swap button animates the two profiles past each other.
 * latestSaveProfile and latestSaveData track the front profile and its data, and they feed the
 * difficulty text, New Game Plus tag, Mew game modifiers and character previews. During a swap,
 * input on the button is blocked until a timer sequence ends.
 */
using DG.Tweening;
using ProjectStar;
using ProjectStar.Data;
using ProjectStar.Localization;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Gardaro;

public class UISaveSlotButton : UIButton
{
    [Header(" [ Selection Details ] ")]
    [SerializeField] private float swapProfileBlendDuration = 0.5f;

    public Relay OnSwapProfilesCompleted = new Relay();

    [Header(" [ Header Details ] ")]
    [SerializeField] private TextMeshProUGUI emptySlotTitle;
    [SerializeField] private TextMeshProUGUI detailsSlotTitle;

    [Header(" [ Empty Display ] ")]
    public Canvas emptyDisplay;
    public UISaveProfile newGameProfile;

    [Header(" [ Details Display ] ")]
    public Canvas detailsDisplay;
    public UISaveProfile saveProfile;
    public UISaveProfile autosaveProfile;
    /// <summary>
    /// The profile currently in front. Awake sets it to newGameProfile, and it returns to that for
    /// empty slots.
    /// </summary>
    private UISaveProfile latestSaveProfile;

    [SerializeField] private RectTransform iconPlacementRect;
    [SerializeField] private TextMeshProUGUI difficultyDisplay;

    [Header(" [ Character Render Display ] ")]
    [SerializeField] private CharacterRenderUIAnchorInfo[] multiplayerCharacterRenderUIAnchoredInfos;
    [SerializeField] private CharacterRenderUIAnchorInfo[] singleplayerCharacterRenderUIAnchoredInfos;
    [SerializeField] private Color originalGreyedOutColor;

    public UIButton swapButton;
    /// <summary>
    /// Home positions captured in Awake: index 0 is the front spot (the manual profile's layout
    /// position) and index 1 is the back spot (the autosave's).
    /// </summary>
    private Vector2[] swapProfilePositions;

    /// <summary>
    /// True from the start of a swap until its timer sequence completes, which blocks a second swap
    /// meanwhile.
    /// </summary>
    private bool isSwappingProfiles;

    public int currSaveSlotIndex;
    public SaveGameProfile referencedSaveGameProfile { get; set; } = null;
    public SaveGameData latestSaveData { get; set; } = null;

    /// <summary>
    /// These four flags are read from latestSaveData, so they reflect whichever profile is in
    /// front.
    /// </summary>
    public bool IsLatestSaveDataMewGame { get => latestSaveData != null && latestSaveData.IsMewGame; }
    public bool IsLatestSaveMewGameAndGivenReward { get => IsLatestSaveDataMewGame && latestSaveData.givenMewGameReward; }
    public bool IsLatestSaveDataNewGamePlus { get => latestSaveData != null && latestSaveData.isNewGamePlusSave; }
    public bool IsLatestSaveDataCanConvertNewGamePlus { get => !IsLatestSaveDataMewGame && latestSaveData.canConvertToNewGamePlus; }

    public TextMeshProUGUI newGamePlusTag;

    public GameObject completedTagRoot;

    public UIMewGameModifiersDisplay UIMewGameModifiersDisplayRef;

    /// <summary>
    /// New-save state is read from whether the empty canvas is enabled. The setter shows or hides
    /// the new-game profile. On the empty card it enables or disables the button to match value. On
    /// the details card it clears Disabled and restores raycasts and interaction whatever value is.
    /// </summary>
    public bool IsNewSave
    {
        get => emptyDisplay.enabled;
        set
        {
            newGameProfile.gameObject.SetActive(value);
            if (emptyDisplay.enabled)
            {
                if (value)
                {
                    Enable();
                }
                else
                {
                    Disable();
                }
            }
            else if (detailsDisplay.enabled)
            {
                this.canvasGroup.blocksRaycasts = true;
                this.canvasGroup.interactable = true;
                buttonState &= ~ButtonState.Disabled;
            }
        }
    }

    public bool IsDemoSave
    {
        get
        {
            if (latestSaveData == null)
            {
                return false;
            }
            return latestSaveData.demoSave;
        }
        private set { }
    }

    public bool IsAbleToSwapProfiles
    {
        // A swap needs the details card, both profiles active and no swap running.
        get => !isSwappingProfiles && !IsNewSave && saveProfile.gameObject.activeSelf && autosaveProfile.gameObject.activeSelf;
        private set { }
    }

    public bool IsCurrentlySwappingProfiles
    {
        get => isSwappingProfiles;
    }

    Vector3[] corners = new Vector3[4];
    public override Vector3 GetHandIconSelectionPosition()
    {
        // corners is reused across calls. GetWorldCorners fills bottom-left, top-left, top-right,
        // bottom-right, so index 1 is the top-left corner of iconPlacementRect.
        iconPlacementRect.GetComponent<RectTransform>().GetWorldCorners(corners);

        return corners[1];
    }

    protected override void Awake()
    {
        base.Awake();

        // Read from the layout before any swap moves the profiles, so these are the home
        // positions.
        swapProfilePositions = new Vector2[]
        {
            saveProfile.GetComponent<RectTransform>().anchoredPosition,
            autosaveProfile.GetComponent<RectTransform>().anchoredPosition
        };

        isSwappingProfiles = false;
        // Confirmations are ignored while a swap runs or unless both profiles are shown.
        swapButton.OnSelectionConfirmed.AddListener((btn, playerIndex) =>
        {
            if (isSwappingProfiles)
            {
                return;
            }

            if (!saveProfile.gameObject.activeSelf || !autosaveProfile.gameObject.activeSelf)
            {
                return;
            }

            SwapBetweenProfilesForSelection(playerIndex);
        });

        latestSaveProfile = newGameProfile;
    }

    public void UpdateDisplayDetails(SaveGameProfile profile)
    {
        currSaveSlotIndex = profile.manualSave.saveSlotIndex;
        referencedSaveGameProfile = profile;

        // The slot counts as empty only when the manual save is new and the autosave is missing or
        // new too.
        SetDisplayAccordingToNewSave(profile.manualSave.isNewSave && (profile.autoSave == null || profile.autoSave.isNewSave));

        if (emptyDisplay.enabled)
        {
            // Shown slot numbers are one-based, so index 2 reads as the translated EMPTY term
            // followed by 3.
            emptySlotTitle.text = $"{ScriptLocalizedTerms.EMPTY.TranslateOrDefault("")} {this.currSaveSlotIndex + 1}";
            difficultyDisplay.enabled = false;
            latestSaveProfile = newGameProfile;
            latestSaveProfile.EnableRenderCameras(false, false);
        }
        else if (detailsDisplay.enabled)
        {
            detailsSlotTitle.text = $"{ScriptLocalizedTerms.SLOT.TranslateOrDefault("")} {this.currSaveSlotIndex + 1}";
            difficultyDisplay.enabled = true;

            saveProfile.RefreshDisplay(profile.manualSave);
            autosaveProfile.RefreshDisplay(profile.autoSave);

            // The swap button shows only when both profiles stayed active in RefreshDisplay,
            // meaning neither save was null or new.
            this.swapButton.gameObject.SetActive(saveProfile.gameObject.activeSelf && autosaveProfile.gameObject.activeSelf);

            bool isCoopMode = Contexts.sharedInstance.gameState.isCoOpMode;

            ValidateCharacterRenderPreview(isCoopMode);

            // The autosave goes in front when the manual save is new or the autosave is strictly
            // newer. On equal times the manual save wins. Example: manual at tick 100 and autosave
            // at tick 150 puts the autosave in front.
            if (profile.manualSave.isNewSave || (profile.autoSave != null && profile.autoSave.lastSavedTime > profile.manualSave.lastSavedTime))
            {
                latestSaveProfile = autosaveProfile;

                // Zero durations snap both profiles into place. The back profile is moved first
                // among its siblings so it draws behind.
                autosaveProfile.SwapCurrentProfile(swapProfilePositions[0], Color.white, 0.0f);
                saveProfile.SwapCurrentProfile(swapProfilePositions[1], originalGreyedOutColor, 0.0f);
                
                saveProfile.transform.SetAsFirstSibling();

                latestSaveData = profile.autoSave;
            }
            else
            {
                latestSaveProfile = saveProfile;

                saveProfile.SwapCurrentProfile(swapProfilePositions[0], Color.white, 0.0f);
                autosaveProfile.SwapCurrentProfile(swapProfilePositions[1], originalGreyedOutColor, 0.0f);

                autosaveProfile.transform.SetAsFirstSibling();

                latestSaveData = profile.manualSave;
            }

            // The front profile's previews are refreshed and its cameras enabled. Outside co-op,
            // only its first camera is switched on, and the previews are then put back to idle.
            latestSaveProfile.RefreshCharactersRenderPreview(true, latestSaveData);
            latestSaveProfile.EnableRenderCameras(true, !isCoopMode);
            ResetCharacterRenderPreview();

            ValidateDifficultyDisplay();
            ValidateNewGamePlusTag();
            ValidateMewGameModifiersDisplay();
        }
    }

    public void UpdateDisplayDetailsBasedOnLastInteraction(SaveGameProfile profile, uint interactedState)
    {
        currSaveSlotIndex = profile.manualSave.saveSlotIndex;
        referencedSaveGameProfile = profile;

        SetDisplayAccordingToNewSave(profile.manualSave.isNewSave && (profile.autoSave == null || profile.autoSave.isNewSave));

        if (emptyDisplay.enabled)
        {
            emptySlotTitle.text = $"{ScriptLocalizedTerms.EMPTY.TranslateOrDefault("")} {this.currSaveSlotIndex + 1}";
            difficultyDisplay.enabled = false;
            latestSaveProfile = newGameProfile;
            latestSaveProfile.EnableRenderCameras(false, false);
        }
        else if (detailsDisplay.enabled)
        {
            detailsSlotTitle.text = $"{ScriptLocalizedTerms.SLOT.TranslateOrDefault("")} {this.currSaveSlotIndex + 1}";
            difficultyDisplay.enabled = true;

            saveProfile.RefreshDisplay(profile.manualSave);
            autosaveProfile.RefreshDisplay(profile.autoSave);

            this.swapButton.gameObject.SetActive(saveProfile.gameObject.activeSelf && autosaveProfile.gameObject.activeSelf);

            // interactedState holds one bit per slot, set when that slot was last left on its
            // autosave. Example: for slot 2, a state of 4 (bit 2 set) brings the autosave forward,
            // and a state of 0 brings the manual save.
            bool _needsManualSave = (interactedState & (1U << currSaveSlotIndex)) == 0U;

            UISaveProfile _swapTo = null;
            UISaveProfile _swapBack = null;

            if (_needsManualSave)
            {
                _swapTo = saveProfile;
                _swapBack = autosaveProfile;

                latestSaveData = profile.manualSave;
            }
            else
            {
                _swapTo = autosaveProfile;
                _swapBack = saveProfile;

                latestSaveData = profile.autoSave;
            }

            _swapTo.SwapCurrentProfile(swapProfilePositions[0], Color.white, 0.0f);
            _swapBack.SwapCurrentProfile(swapProfilePositions[1], originalGreyedOutColor, 0.0f);
            // Unlike UpdateDisplayDetails, this path does not reapply the render anchor layout or
            // reset previews to idle.
            _swapBack.transform.SetAsFirstSibling();

            latestSaveProfile = _swapTo;

            latestSaveProfile.RefreshCharactersRenderPreview(true, latestSaveData);
            latestSaveProfile.EnableRenderCameras(true, !Contexts.sharedInstance.gameState.isCoOpMode);
            ValidateDifficultyDisplay();
            ValidateNewGamePlusTag();
            ValidateMewGameModifiersDisplay();
        }
    }

    private void ValidateNewGamePlusTag()
    {
        newGamePlusTag.gameObject.SetActive(IsLatestSaveDataNewGamePlus);

        var _NGPlusWord = ScriptLocalizedTerms.NEWGAMEPLUS.TranslateOrDefault("");

        // The text is built even when the tag is hidden.
        newGamePlusTag.text = _NGPlusWord + GameplayHelper.GetNGPlusLevelSuffix(latestSaveData);
        // The completed tag shows for a Mew game save whose reward was given, or for a non-Mew
        // save that can convert to New Game Plus.
        completedTagRoot.SetActive(IsLatestSaveMewGameAndGivenReward || IsLatestSaveDataCanConvertNewGamePlus);
    }

    private void ValidateMewGameModifiersDisplay()
    {
        UIMewGameModifiersDisplayRef.gameObject.SetActive(IsLatestSaveDataMewGame);
        // RefreshContent runs whether or not the display is shown.
        UIMewGameModifiersDisplayRef.RefreshContent(latestSaveData);
    }

    public void DeleteExistingSaveFile()
    {
        var saveManager = SingletonMonoBehaviour<SaveGameManager>.Instance;

        // After deleting, both the manual save and the autosave for this slot are reloaded from
        // file into the manager.
        saveManager.DeleteSaveFromDisk(currSaveSlotIndex);

        saveManager.ReloadAndSyncSaveFromFile(currSaveSlotIndex);
        saveManager.ReloadAndSyncAutoSaveFromFile(currSaveSlotIndex);
    }

    void SwapBetweenProfilesForSelection(int playerIndex)
    {
        // Flips the front profile. If the manual save is in front, the autosave comes forward, and
        // otherwise the manual save does. latestSaveData switches at once, so reads during the
        // animation already see the target.
        var profileToSwapTo = latestSaveProfile == saveProfile ? autosaveProfile : saveProfile;
        var profileToSwapFrom = latestSaveProfile == saveProfile ? saveProfile : autosaveProfile;

        latestSaveProfile = profileToSwapTo;
        latestSaveData = profileToSwapTo == autosaveProfile ? referencedSaveGameProfile.autoSave : referencedSaveGameProfile.manualSave; 

        // The button stops taking input, and the swap button fades out over half the blend time
        // (0.25 s at the default 0.5) while the profiles tween.
        this.canvasGroup.interactable = false;
        this.canvasGroup.blocksRaycasts = false;
        swapButton.canvasGroup.DOFade(0.0f, swapProfileBlendDuration * 0.5f);

        isSwappingProfiles = true;

        profileToSwapTo.SwapCurrentProfile(swapProfilePositions[0], Color.white, swapProfileBlendDuration);
        profileToSwapFrom.SwapCurrentProfile(swapProfilePositions[1], originalGreyedOutColor, swapProfileBlendDuration);
        profileToSwapFrom.transform.SetAsFirstSibling();

        // An empty sequence lasting swapProfileBlendDuration acts as a timer matched to the
        // profile tweens. On completion it clears the flag, notifies listeners, fades the swap
        // button back in, deselects it, restores input and refreshes the preview and difficulty
        // for the new front save.
        DOTween.Sequence()
            .AppendInterval(swapProfileBlendDuration)
            .OnComplete(() =>
            {
                isSwappingProfiles = false;
                OnSwapProfilesCompleted?.Dispatch();

                swapButton.canvasGroup.DOFade(1.0f, swapProfileBlendDuration * 0.5f);

                swapButton.DeselectConfirm();

                this.canvasGroup.interactable = true;
                this.canvasGroup.blocksRaycasts = true;

                latestSaveProfile.RefreshCharactersRenderPreview(true, latestSaveData);
                ValidateDifficultyDisplay();
            })
            .Play();
    }

    void SetDisplayAccordingToNewSave(bool isNewSave)
    {
        this.emptyDisplay.enabled = isNewSave;
        this.detailsDisplay.enabled = !isNewSave;
    }

    public uint GetLastInteractedProfile()
    {
        // One bit per slot: autosave in front sets bit currSaveSlotIndex, and manual gives 0.
        // Example: slot 3 on autosave returns 8. OR-ing these results across slots gives the mask
        // read by UpdateDisplayDetailsBasedOnLastInteraction.
        return (uint)((latestSaveProfile == autosaveProfile ? 1 : 0) << currSaveSlotIndex);
    }

    public void ResetCharacterRenderPreview()
    {
        latestSaveProfile.ResetCharacterRenderPreview();
    }

    void ValidateDifficultyDisplay()
    {
        // savedDifficulty indexes difficultyInfos directly, so it has to lie within that table.
        var _difficultyInfo = AddressableSingletonScriptableObject<GameConfig>.Instance
            .gameDifficultyTable.difficultyInfos[latestSaveData.savedDifficulty];

        difficultyDisplay.text = _difficultyInfo.modeTerm.TranslateOrDefault(_difficultyInfo.modeName);
        // Mew game saves show the Mew game label in place of the difficulty name.
        if (latestSaveData.IsMewGame)
        {
            difficultyDisplay.text = ScriptLocalizedTerms.MEWGAME.TranslateOrDefault("");
        }
    }

    void ValidateCharacterRenderPreview(bool isCoopMode = false)
    {
        // Co-op and single-player have separate layouts. Each entry gives one render transform the
        // anchored position and size to apply.
        CharacterRenderUIAnchorInfo[] _anchoredInfos = isCoopMode
                ? multiplayerCharacterRenderUIAnchoredInfos
                : singleplayerCharacterRenderUIAnchoredInfos;

        foreach (var renderUIAnchoredInfos in _anchoredInfos)
        {
            CharacterRenderUIAnchorInfo anchoredInfo = renderUIAnchoredInfos;

            var characterRenderRectTransform = anchoredInfo.characterRenderTransform;

            characterRenderRectTransform.anchoredPosition = anchoredInfo.anchoredPosition;

            characterRenderRectTransform.SetSizeWithCurrentAnchors(
                RectTransform.Axis.Horizontal,
                anchoredInfo.anchoredSize.x);

            characterRenderRectTransform.SetSizeWithCurrentAnchors(
                RectTransform.Axis.Vertical,
                anchoredInfo.anchoredSize.y);
        }
    }
}
