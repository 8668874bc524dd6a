/*
 * Builds one button per entry in the configured difficulty table. It shows each entry's localized
 * description while that button is selected. On confirm it stores the difficulty in the game
 * context, hides, and shows the next screen. Awake creates the buttons before base.Awake, and
 * InitializeScreen later pairs them with table entries by position through buttons[index]. Both
 * passes therefore depend on enumerating the table in the same order.
 */
using ProjectStar;
using ProjectStar.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Components;
using UnityEngine.UI;
using static UnityEngine.GraphicsBuffer;
using Gardaro;
using DG.Tweening;

public class UIDifficultyMenu : UIScreen
{
    [Header("[ Menu Buttons ]")]
    public UIButton buttonPrefab;
    public Transform buttonParent;

    public CanvasGroup descriptionTextGroup;
    public TextMeshProUGUI descriptionText;

    GameContext gameContext;

    public UIScreen showNextScreen;

    /// <summary>
    /// Each label is bound to the localization table named after the difficulty table asset, with
    /// the entry key "&lt;table name&gt;_&lt;difficulty key&gt;". For example, a table named
    /// Difficulty and the key Hard give Difficulty_Hard.
    /// </summary>
    public void GenerateDifficultyButtons()
    {
        GameDifficultyTable gameDifficultyTable = AddressableSingletonScriptableObject<GameConfig>.Instance.gameDifficultyTable;
        foreach (KeyValuePair<SaveGameDifficulty, DifficultyInfo> kvp in gameDifficultyTable.difficultyInfos)
        {
            DifficultyInfo difficultyInfo = kvp.Value;
            UIButton button = Instantiate(buttonPrefab, buttonParent);
            button.name = difficultyInfo.modeName;
            if(button.textBtn)
            {
                TextMeshProUGUI textMeshPro = button.transform.GetComponentInChildren<TextMeshProUGUI>();
                if (textMeshPro)
                {
                    textMeshPro.text = difficultyInfo.modeName;
                    LocalizeStringEvent localizeStringEvent = textMeshPro.GetComponent<LocalizeStringEvent>();
                    localizeStringEvent.SetTable(gameDifficultyTable.name);
                    localizeStringEvent.SetEntry($"{gameDifficultyTable.name}_{kvp.Key}");

                }
                Image image = button.transform.GetComponentInChildren<Image>(includeInactive: true);
                if (image)
                {
                    // An entry without a sprite hides the icon instead of showing an empty image.
                    image.enabled = difficultyInfo.modeIcon != null;
                    image.sprite = difficultyInfo.modeIcon;
                }
            }

            Navigation buttonNavigation = button.navigation;
            // Navigation is a struct, so it is copied, switched to Explicit, and assigned back;
            // Explicit mode stops Unity from linking the generated buttons automatically.
            buttonNavigation.mode = Navigation.Mode.Explicit;
            button.navigation = buttonNavigation;
            selectedConfirmedHidePanelBtns.Add(button);
        }
    }

    protected override void Awake()
    {
        // Generation runs before base.Awake so the buttons already exist when the base setup runs.
        GenerateDifficultyButtons();
        base.Awake();
    }

    public override void InitializeScreen()
    {
        gameContext = Contexts.sharedInstance.game;
        base.InitializeScreen();
        AddListenersToMenuButtons();
    }

    void AddListenersToMenuButtons()
    {
        int index = 0;
        foreach (KeyValuePair<SaveGameDifficulty, DifficultyInfo> kvp in AddressableSingletonScriptableObject<GameConfig>.Instance.gameDifficultyTable.difficultyInfos)
        {
            UIButton button = buttons[index];
            ++index;
            DifficultyInfo difficultyInfo = kvp.Value;


            button.OnSelection.AddListener((btn, playerIndex, isMouseInput) =>
            {
                descriptionText.text = LocalizationTools.TranslateOrDefault(difficultyInfo.descriptionTerm, difficultyInfo.description);
                // Killing any running fade first stops the previous selection change from fighting
                // this one over alpha.
                descriptionTextGroup.DOKill();
                descriptionTextGroup.DOFade(1.0f, 0.25f);
            });

            button.OnDeselection.AddListener((btn) =>
            {
                descriptionTextGroup.DOKill();
                descriptionTextGroup.DOFade(0.0f, 0.25f);
            });

            button.OnSelectionConfirmed.AddListener((btn, playerIndex) =>
            {
                // Each foreach iteration gets its own kvp, so every button's lambda keeps its own
                // difficulty key.
                gameContext.ModifyGameDifficulty(kvp.Key);

                Hide();
                showNextScreen.Show(button);
            });
        }
    }
}
