/*
 * Builds and runs the modifier selection panel. Awake creates one profile button per configured
 * modifier, ticks the completed ones, sizes the scroll area to fit and registers the panel in the
 * GUI context. Each show clears the shared flag set and resets every profile. Each flag change
 * rewires navigation among the profiles, the confirm button and its neighbours, and refreshes the
 * rewards header and the selected count. Accepting the confirmation message shows the save/load
 * panel after this panel finishes hiding.
 */
using ProjectStar;
using UnityEngine;
using System;
using System.Collections.Generic;
using ProjectStar.Localization;
using TMPro;
using Gardaro;
using UnityEngine.UI;

public class UIMewGameModifierPanel : UIScreen
{
    [Header("[ Mew Game Details ]")]
    [SerializeField] private List<UIMewGameModifierProfile> modifierProfiles;
    [SerializeField] private GameObject mewGameModifierProfilePrefab;
    [SerializeField] private Transform mewGameModifierProfilesParent;
    [SerializeField] private UIButton confirmationButton;
    [SerializeField] private GridLayoutGroup layoutGroup;
    [SerializeField] private AutoScrollRect autoScrollRect;
    [SerializeField] private TextMeshProUGUI eligibleRewardsHeader;
    [SerializeField] private TextMeshProUGUI selectedModifiersCounter;

    #region INITIALIZATION

    private void PopulateMewGameModifiers()
    {
        // This is called before the loop reads completedMewGameModifiers from the save settings to
        // decide each profile's tick icon.
        GameplayHelper.UpdateCompletedMewGameModifiers();
        MewGameConfig mewGameConfig = AddressableSingletonScriptableObject<MewGameConfig>.Instance;

        foreach (MewGameModifierData mewGameModifierData in mewGameConfig.mewGameModifiers)
        {
            UIMewGameModifierProfile mewGameModifierProfile = Instantiate(mewGameModifierProfilePrefab, mewGameModifierProfilesParent).GetComponent<UIMewGameModifierProfile>();
            mewGameModifierProfile.PopulateModifierDetails(mewGameModifierData);
            // Selecting a profile makes it the confirm button's left target, so moving left from
            // confirm returns to the last selected profile.
            mewGameModifierProfile.OnSelection.AddListener(UpdateNavigationConfirmationButton);
            mewGameModifierProfile.DisplayCompletedIcon(Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.saveSettings.completedMewGameModifiers.HasFlag(mewGameModifierData.modifierFlag));

            // Track this profiles...
            modifierProfiles.Add(mewGameModifierProfile);
        }

        CalculateAndResizeScrollableArea();
    }

    /// <summary>
    /// Height is the top and bottom padding, plus one cell per profile, plus one spacing between
    /// each pair. Each profile counts as its own row. For example, padding 20 and 20, cells 100
    /// tall, spacing 10 and 8 profiles give 40 + 70 + 800 = 910.
    /// </summary>
    private void CalculateAndResizeScrollableArea()
    {
        float scrollContentHeight = 0.0f;

        //Add top padding in scroll area
        scrollContentHeight += layoutGroup.padding.top;

        //Add bottom padding in scroll area
        scrollContentHeight += layoutGroup.padding.bottom;

        //Add space between rows
        float spacing = layoutGroup.spacing.y;
        Vector2 cellSize = layoutGroup.cellSize;

        scrollContentHeight += (spacing * (modifierProfiles.Count - 1)) + (modifierProfiles.Count * cellSize.y);

        // Resize scrollable area
        RectTransform scrollArea = mewGameModifierProfilesParent.GetComponent<RectTransform>();
        // Only the height changes; the width keeps its layout value.
        Vector2 scrollSize = scrollArea.sizeDelta;
        scrollSize.y = scrollContentHeight;
        scrollArea.sizeDelta = scrollSize;
    }

    protected override void Awake()
    {
        base.Awake();
        PopulateMewGameModifiers();

        guiContext.ReplaceUIMewGameModifierPanel(this);
        // The panel is registered as not displayed until it is shown.
        guiContext.uIMewGameModifierPanelEntity.ReplaceUIPanelDisplayStatus(false);

        confirmationButton.OnSelectionConfirmed.AddListener(DisplayModifierConfirmationPanel);
        // Every change to the shared modifier flags rewires navigation and refreshes the header
        // and counter through this listener.
        guiContext.uIMewGameFlagsInfo.value.onUIMewGameFlagsUpdated.AddListener(UpdateNavigationOnUIMewGameFlagsModifierUpdated);

        // For each player with a button selection, the default button is selected with that
        // player's id and input type, and all hand icons snap to it. Navigation is then released;
        // it was halted during the pre-show step.
        onPanelShowCompleted.AddListener(() =>
        {
            // Update Hands
            var entities = Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection);
            foreach (var entity in entities)
            {
                PlayerUIButtonSelectionComponent buttonSelection = entity.playerUIButtonSelection;

                UIButton defaultButtonSelection = GetDefaultButtonSelection();

                if (buttonSelection != null && defaultButtonSelection != null)
                {
                    defaultButtonSelection.Select(buttonSelection.playerID, buttonSelection.isMouseInput);
                    controllerPanel.navigationTracker.SnapAllHandIcons(defaultButtonSelection);

                    UpdateNavigationInputs(false);
                }
            }
           
        });

        // This runs before every show, so each visit starts with no modifier picked, navigation
        // halted and the list scrolled to the top, where 1 is the top of the normalized range.
        onPanelPreshowInit.AddListener(() =>
        {
            // Clear Any flags
            Contexts.sharedInstance.gUI.uIMewGameFlagsInfo.value.ClearAllFlags();
            foreach (UIMewGameModifierProfile profile in modifierProfiles)
            {
                profile.ResetProfile();
            }

            eligibleRewardsHeader.text = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.MEW_GAME_ELIGIBLE_REWARDS, "");

            UpdateNavigationInputs(true);
            autoScrollRect.verticalNormalizedPosition = 1f;
        });
    }

    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        canvasGroup.blocksRaycasts = false;
        // The panel always hides without its animation, whatever the caller passes, and stops
        // taking raycasts first.
        playAnim = false;
        base.Hide(playAnim, hideAnimCompleted);
    }

    #endregion

    private void DisplayModifierConfirmationPanel(UIButton btn, int playerIndex)
    {
        // Block dpad navigation inside the mew game panel while confirmation panel shows up
        UpdateNavigationInputs(haltNavigation : true);

        SaveLoadPanel saveloadPanel = guiContext.saveLoadPanel.value;
        MewGameFlags flags = Contexts.sharedInstance.gUI.uIMewGameFlagsInfo.value.GetFlag();
        string question = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.MEW_GAME_CONFIRMATION, "");

        // On accept, a one-shot listener shows the save/load panel only after this panel's hide
        // completes, and it halts that panel's navigation once its show completes. The completion
        // callback releases the save/load panel's navigation on accept or restores this panel's on
        // cancel. Either way, it clears the confirm button's flags.
        UIContextExtensions.ShowConfirmationMessagePanel(playerIndex, question, null, flags, 
        onConfirmationCallback: () =>
        {
            // Show the next panel with a delay so the player doesn't skip the next panel by mistake
            onPanelHideCompleted.AddOnce(() => 
            {
                saveloadPanel.Show(confirmationButton);
                saveloadPanel.onPanelShowCompleted.AddOnce(() => 
                {
                    saveloadPanel.UpdateNavigationInputs(haltNavigation : true);
                });
            });
            confirmationButton.DeselectConfirm();
        },
        onCompletionCallback:(isConfirmSelected) => 
        {
            if(isConfirmSelected)
            {
                saveloadPanel.UpdateNavigationInputs(haltNavigation : false);
            }    
            else
            {              
                UpdateNavigationInputs(false);
            }
            confirmationButton.CleanupFlags();
        });
    }

    private void UpdateNavigationConfirmationButton(UIButton btn, int playerIndex, bool isMouseInput)
    {
        // Navigation is a struct, so it must be copied, changed and assigned back; editing the
        // copy alone would have no effect.
        UnityEngine.UI.Navigation navigation = confirmationButton.navigation;
        navigation.selectOnLeft = btn;
        confirmationButton.navigation = navigation;
    }

    // Dynamically change navigation value
    private void UpdateNavigationOnUIMewGameFlagsModifierUpdated(MewGameFlags flags)
    {
        // The confirm button's current up and down neighbours are relinked. With no flag set they
        // point at each other and skip the confirm button; with any flag set both point at it.
        Selectable filteredEntry = confirmationButton.FindSelectableOnUp();
        Selectable filteredExit = confirmationButton.FindSelectableOnDown();
        bool hasNoSelection = flags == MewGameFlags.None;

        // Exit and Start button down and up buttons are swapped accordingly if no Mew Buttons are selected
        UnityEngine.UI.Navigation navigation = filteredEntry.navigation;
        navigation.selectOnDown = hasNoSelection ? filteredExit : confirmationButton;
        filteredEntry.navigation = navigation;
        
        navigation = filteredExit.navigation;
        navigation.selectOnUp = hasNoSelection ? filteredEntry : confirmationButton;
        filteredExit.navigation = navigation;

        // Start Button Navigation Control // Swap Start Button Navigation Accordingly
        UIButton directionalDisableButtonSelection = hasNoSelection ? null : confirmationButton;
        if (modifierProfiles[0] != null && modifierProfiles[0].FindSelectableOnRight() != directionalDisableButtonSelection)
        {
            foreach (UIMewGameModifierProfile profile in modifierProfiles)
            {
                navigation = profile.navigation;
                navigation.selectOnRight = directionalDisableButtonSelection;
                profile.navigation = navigation;
            }
        }

        MewGameConfig mewGameConfig = AddressableSingletonScriptableObject<MewGameConfig>.Instance;

        eligibleRewardsHeader.text = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.MEW_GAME_ELIGIBLE_REWARDS, "");
        // For a flag combination that GetImpawsibleChallenge reports, a warning is appended to the
        // freshly reset header after a space.
        if (mewGameConfig.GetImpawsibleChallenge(flags))
        {
            string impawsibleWarningText = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.MEW_GAME_IMPAWSIBLE, "");
            eligibleRewardsHeader.text += " ";
            eligibleRewardsHeader.text += impawsibleWarningText;
        }

        // The counter shows picked over total: three picked out of eight configured modifiers
        // reads "3/8".
        selectedModifiersCounter.text = string.Format("{0}/{1}", mewGameConfig.GetMewGameModifierCount(flags), mewGameConfig.mewGameModifiers.Count);
    }
}
