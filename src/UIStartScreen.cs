/*
 * Runs the title "press any button" screen. When the panel finishes showing, a coroutine either
 * waits one second and shows the save migration message, or starts polling Rewired straight away.
 * After any scene change command clears and a short cooldown, the prompt fades in. On the first
 * button release the screen plays sound and rumble, pushes the UI input state, and starts a chain
 * of one-time New Game Plus and Mew Game unlock splashes, each guarded by a flag saved in the
 * settings. At initialisation, a just-completed game with a Mew Game reward hides the key art and
 * plays a reward splash that leads into the save/load panel; otherwise the title music starts.
 */
using System;
using System.Collections;
using System.Text;
using DG.Tweening;
using Gardaro;
using ProjectStar.Haptics;
using ProjectStar.Localization;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using ProjectStar.UI;

public class UIStartScreen : UIScreen
{
    [Header(" [ Feedbacks ] ")]
    public SoundData pressStartSFX;
    public VibrationPresetReferences pressStartRumble;

    [Header(" [ Display ] ")]
    public CanvasGroup keyArt;
    public UIAnchorMoveAnim keyArtAnim;
    public CanvasGroup title;
    public UIFadeAnim titleFadeAnim;
    public UIButton hiddenBtn;
    public CanvasGroup pressToStartButtonPromptRoot;
    public MewGameRewardPanelSplashBehaviour mewGameRewardPanelSplashBehaviour;

    public override UIButton GetDefaultButtonSelection()
    {
        // No button is preselected; input is read by polling rather than by navigation.
        return null;
    }

    public override void InitializeScreen()
    {
        base.InitializeScreen();
        onPanelShowCompleted.AddListener(
            () =>
            {
                // After a save migration, the prompt only starts once the system message has been
                // shown.
                if (ProjectStar.Main.SaveMigrated)
                    // delay this a bit due to
                    // the start of this session beginning with a system message instead
                    StartCoroutine(ShowSaveMigrationNotificationMessaageRoutine());
                else
                    PollForAnyInputReleasedHelper();
            }
        );
        controllerPanel.onReadyForInput.AddListener(
            () =>
            {
                controllerPanel.navigationTracker.HideHandIcons(); // just in case.
            }
        );

        // The prompt starts hidden and inactive; the polling routine fades it in.
        pressToStartButtonPromptRoot.alpha = 0;
        pressToStartButtonPromptRoot.gameObject.SetActive(false);
        controllerPanel.closePanelBtn.gameObject.SetActive(false);
        // Runs during initialisation, so the choice between the reward splash and the title music
        // is made before the screen is shown.
        ValidateMewGameGiveReward();
    }

    public override void Show(UIButton activateBtn)
    {
        controllerPanel.navigationTracker.HideHandIcons();
        base.Show(activateBtn);
        // The key art plays its outro when the screen shows and its intro when it hides, the
        // reverse of the title's pairing.
        keyArtAnim.PlayOutro(keyArt.gameObject);
        titleFadeAnim.PlayIntro(title.gameObject);
    }

    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        base.Hide(playAnim, hideAnimCompleted);
        keyArtAnim.PlayIntro(keyArt.gameObject);
        titleFadeAnim.PlayOutro(title.gameObject);
    }

    private IEnumerator ShowSaveMigrationNotificationMessaageRoutine()
    {
        // Real-time seconds, so the one-second delay does not depend on the time scale.
        yield return new WaitForSecondsRealtime(1f);
        // The polling helper is handed to the system message call instead of being started here.
        UIPanelHelper.ShowSaveMigrationNotificationSystemMessage(PollForAnyInputReleasedHelper);
    }

    private void PollForAnyInputReleasedHelper()
    {
        StartCoroutine(PollForAnyInputReleased());
    }

    private IEnumerator PollForAnyInputReleased()
    {
        // Resets the prompt each time the routine starts, in case an earlier fade is still
        // running.
        pressToStartButtonPromptRoot.DOKill();
        pressToStartButtonPromptRoot.gameObject.SetActive(false);
        pressToStartButtonPromptRoot.alpha = 0;

        // Waits frame by frame until no scene change is pending, then adds half a second before
        // showing the prompt.
        while (Contexts.sharedInstance.framework.hasChangeSceneCommand)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f); // just a brief cooldown time

        pressToStartButtonPromptRoot.DOKill();
        pressToStartButtonPromptRoot.gameObject.SetActive(true);
        pressToStartButtonPromptRoot.DOFade(1f, 0.35f);

        while (true)
        {
            // Reacts to a button release, not a press, so a button still held from the previous
            // screen only counts once it is let go.
            if (ReInput.controllers.GetAnyButtonUp())
            {
                hiddenBtn.SelectConfirm();
                Contexts.sharedInstance.audio.PlaySound(pressStartSFX);
                InputContext inputContext = Contexts.sharedInstance.input;
                inputContext.SetVibrationToAll(
                    pressStartRumble,
                    Motor.BothMotor
                ); // Get B pressed rumble from preset then apply
                // The fade overlay is restored over 0.2 seconds, and only if its black fade object
                // is active.
                if (Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out ScreenEffectCanvasBehaviour screenEffectCanvasBehaviour))
                {
                    if (
                        screenEffectCanvasBehaviour
                        && screenEffectCanvasBehaviour.fadeBlack.gameObject.activeInHierarchy
                    )
                    {
                        screenEffectCanvasBehaviour.RestoreFadeOverlay(0.2f);
                    }
                }

                // The UI input state is pushed only when no scene change is already pending.
                if (!Contexts.sharedInstance.framework.hasChangeSceneCommand)
                {
                    // prevent double CDs, in case player spam presses B or something
                    inputContext.CreateInputStateCommand(
                        InputStateCommand.Push,
                        InputState.UI
                    );
                }

                pressToStartButtonPromptRoot.DOKill();
                pressToStartButtonPromptRoot.DOFade(0f, 0.35f);

                ValidateNewGameAndMewGamePlusSplash();
                // Ends the coroutine after the first accepted release.
                break;
            }

            yield return null;
        }
    }

    private void ValidateNewGameAndMewGamePlusSplash()
    {
        SaveSettingsData saveSettings = SaveGameManager.Instance.saveSettings;
        // The New Game Plus splash needs both an unshown flag of 0 and a slot that can convert;
        // otherwise an unlocked New Game Plus goes straight to the Mew Game check.
        if (
            saveSettings.shownNewGamePlusUnlockedSplash == 0
            && GameplayHelper.AnyCanConvertToNewGamePlusSaveSlots()
        )
        {
            if (saveSettings.highestNewGamePlusSplashLevelShown <= Constants.MAX_NGPLUS_LEVEL)
            {
                // A level of 0 or 1 shows the unlock text; from 2 up to the maximum, for example
                // 3, it shows the level-increase text.
                long translateID =
                    saveSettings.highestNewGamePlusSplashLevelShown <= 1
                        ? (long)ScriptLocalizedTerms.NEW_GAME_PLUS_UNLOCK
                        : (long)ScriptLocalizedTerms.NEW_GAME_PLUS_LEVEL_INCREASE; // 2nd splash re-iteration display is different.

                Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.newGamePlusUnlockedSplashChime);

                string extraContent = GetNewGamePlusDetailsAppendLine();

                UIPanelHelper.ShowSystemMessage((ScriptLocalizedTerms)translateID, null, extraContent);
                // The flag is saved right away, before the message is dismissed, so the splash is
                // not repeated later.
                saveSettings.shownNewGamePlusUnlockedSplash = 1;
                saveSettings.SaveSettings();
                SystemMessagePanel systemMessagePanel = Contexts.sharedInstance.gUI.systemMessagePanel.value;
                if (systemMessagePanel != null)
                {
                    // The Mew Game check is chained to the message's hide outro and runs once.
                    systemMessagePanel.onHideOutroCompletedEvt.AddOnce(ValidateMewGameSplash);
                }
            }
        }
        else if (GameplayHelper.IsNewGamePlusUnlocked())
        {
            ValidateMewGameSplash();
        }
    }

    private void ValidateMewGameSplash()
    {
        SaveSettingsData saveSettings = SaveGameManager.Instance.saveSettings;
        // Shown once, while the saved flag is 0; the message is passed MewGameFlags.All.
        if (saveSettings.shownMewGameUnlockedSplash == 0)
        {
            long translateID = (long)ScriptLocalizedTerms.MEW_GAME_UNLOCK;
            Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.newGamePlusUnlockedSplashChime);
            UIPanelHelper.ShowSystemMessage(
                (ScriptLocalizedTerms)translateID,
                null,
                "",
                false,
                MewGameFlags.All
            );
            saveSettings.shownMewGameUnlockedSplash = 1;
            saveSettings.SaveSettings();
        }
    }

    /// <summary>
    /// Builds a newline, then the player icon tag, " &gt; ", the translated MAX term, the cap and "
    /// lv", eight spaces, the enemy icon tag, " + ", the increment and " lv"; a cap of 60 and an
    /// increment of 10 give "&lt;player tag&gt; &gt; &lt;max&gt; 60 lv        &lt;enemy tag&gt; +
    /// 10 lv".
    /// </summary>
    public string GetNewGamePlusDetailsAppendLine()
    {
        int playerBonusLevelCap = GameplayHelper.GetNextNewGamePlusPlayerBonusLevelCap();
        int enemyBonusLevel = GameConfig.Instance.newGamePlusConfig.EnemyNGPlusLevelIncrement;
        StringBuilder builder = new StringBuilder();
        UIInfoConfig uiConfig = GameConfig.Instance.UIInfoConfig;
        string maxGo = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.MAX);

        builder.AppendLine();
        builder.Append(uiConfig.playerEquipmentCombinedIconSpriteSheetTag);
        builder.Append(" > ");
        builder.Append(maxGo);
        builder.Append(" ");
        builder.Append(playerBonusLevelCap);
        builder.Append(" lv");
        builder.Append("        ");
        builder.Append(uiConfig.enemyIconSpriteSheetTag);
        builder.Append(" + ");
        builder.Append(enemyBonusLevel);
        builder.Append(" lv");

        return builder.ToString();
    }

    public void ValidateMewGameGiveReward()
    {
        GameStateContext gameState = Contexts.sharedInstance.gameState;
        SaveGameData currSaveSlot = SaveGameManager.Instance.currSaveSlot;
        if (gameState.isGameJustCompleted && GameplayHelper.MewGameCanGiveReward(currSaveSlot))
        {
            keyArt.alpha = 0f;

            shownOnStart = false;
            // The completion handler is subscribed before the splash is triggered, so it is in
            // place when the presentation ends.
            mewGameRewardPanelSplashBehaviour.onPresentationCompleted.AddOnce(() =>
            {
                SaveLoadPanel saveLoadPanel = guiContext.saveLoadPanel.value;
                saveLoadPanel.startingGameMode = SaveLoadPanel.StartingGameMode.MEW_GIVE_REWARD;
                saveLoadPanel.Show(null);
                saveLoadPanel.onPanelShowCompleted.AddOnce(() =>
                {
                    // The same guard as the start prompt: no input state push while a scene change
                    // is pending.
                    if (!Contexts.sharedInstance.framework.hasChangeSceneCommand)
                    {
                        inputContext.CreateInputStateCommand(
                            InputStateCommand.Push,
                            InputState.UI
                        );
                    }
                });
            });

            mewGameRewardPanelSplashBehaviour.ValidateMewGameRewardPanelSplash();
        }
        else
        {
            // if mewGameRewardPanelSplash isn't going to show, we need to start the music on start
            audioContext.PlayAudio(
                AudioCommand.Set,
                AudioType.Music,
                GameConfig.Instance.audioConfig.title
            );
        }

        // Cleared on both paths, so the reward check only reacts to one completion.
        gameState.isGameJustCompleted = false; // reset this here regardless
    }
}
