/*
 * Runs the game over sequence for each GameOverEvent entity. For the first second of the event's
 * elapsed time, the music stops and the game slows. After that, a nine lives charge is taken, the
 * time scale eases back, open panels and the HUD close and input is pushed to None. Then either
 * the game over panel is shown or the scene change starts at once. OnGameOverPanelShowComplete
 * pops that input state and does one of three things: reload the last save, send players to an
 * override portal, or leave to the main menu when no lives remain. Separately, at the intro end of
 * any scene transition, players are moved out of view and a showing game over panel is closed.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;

public class ProcessGameOverEvent : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private IGroup<FrameworkEntity> sceneChangeEntities;
    private GameContext context;
    private const float gameOverPreshowDelay = 1.0f;

    public ProcessGameOverEvent(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.GameOverEvent);
        sceneChangeEntities = contexts.framework.GetGroup(FrameworkMatcher.SceneChangeStatus);
    }
    public void Execute()
    {
        foreach (GameEntity reactiveEntity in entities)
        {
            // Wait for a bit.
            if (reactiveEntity.gameOverEvent.elapsed < gameOverPreshowDelay)
            {
                // Elapsed is exactly zero only on the event's first frame, so the music fade,
                // priority reset and slow motion start once.
                if (reactiveEntity.gameOverEvent.elapsed == 0.0f)
                {
                    Contexts.sharedInstance.audio.StopAudio(AudioType.Music, 1.0f);
                    Contexts.sharedInstance.audio.audioPriority.value = AudioPriority.None;
                    StartSlowMotion();
                }
                // Elapsed grows by scaled frame time, so if the slow motion lowers Time.timeScale,
                // the one-second delay lasts longer in real time.
                reactiveEntity.gameOverEvent.elapsed += Time.deltaTime;
            }
            else
            {
                // Handle 9 lives modifier.
                if (!Contexts.sharedInstance.game.hasGameOverNoSaveOverride && 
                    GameplayHelper.HasMewGameFlag(MewGameFlags.NineLives))
                {
                    // A life is charged only without the no-save override; when the count reaches
                    // zero the save slot is deleted, and OnGameOverPanelShowComplete later sends
                    // the player to the main menu.
                    GameplayHelper.MewGameNineLivesDeductLives();
                    if (GameplayHelper.MewGameGetNineLivesRemaining() <= 0)
                    {
                        SaveGameManager.Instance.DeleteSaveFromDisk(SaveGameManager.Instance.currSaveSlot.saveSlotIndex);
                    }
                }
                
                CleanupPlayers();
                
                EndSlowMotion();
                
                foreach (GUIEntity guiEntity in Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true))
                {
                    if (guiEntity.hasUIPanelBaseView && guiEntity.uIPanelBaseView.value != null)
                    {
                        guiEntity.uIPanelBaseView.value.CompletePresentation(true, null);
                    }
                }
                Contexts.sharedInstance.gUI.playerHUD.value.FadeOut();
                // This None state is pushed here and popped in OnGameOverPanelShowComplete, so
                // input stays blocked while the panel shows.
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.framework.isGameOver = true;
                // Load Game Over Panel
                if (!context.hasGameOverNoSaveOverride)
                {
                    Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.gameOver);
                    // The scene change begins only from the panel's show callback; with the
                    // no-save override there is no panel or sound, and it starts immediately.
                    Contexts.sharedInstance.gUI.gameOverPanel.value.Show(() =>
                    {
                        OnGameOverPanelShowComplete();
                    });
                }
                else
                {
                    OnGameOverPanelShowComplete();
                }

                reactiveEntity.isDestroyed = true;
            }
        }

        foreach (FrameworkEntity entity in sceneChangeEntities)
        {
            if (entity.sceneChangeStatus.status == SceneChangeStatus.TransitIntroEnd)
            {
                GameplayHelper.TeleportPlayersOutOfCameraView();

                if (Contexts.sharedInstance.gUI.gameOverPanelEntity.uIPanelDisplayStatus.isShowing)
                {
                    Contexts.sharedInstance.gUI.gameOverPanel.value.CompletePresentation(false);
                }
            }
        }
    }

    private void StartSlowMotion()
    {
        GameplayHelper.SetTimeScale(0.5f);
    }

    private void EndSlowMotion()
    {
        DOTween
            .To(
                (value) =>
                {
                    // The tween writes Time.timeScale directly, and SetUpdate(true) runs it on
                    // unscaled time, so the easing is not slowed by the time scale it is changing.
                    Time.timeScale = value;
                },
                Time.timeScale,
                GameplayHelper.GetTimeScale(),
                AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalDuration
                )
            .SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.revertNormalEase)
                .SetUpdate(true);
    }

    private void CleanupPlayers()
    {
        TavernTalesTeardownModifiers.Cleanup();
    }

    private void OnGameOverPanelShowComplete()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);

        ChangeSceneInfo transInfo = new ChangeSceneInfo();
        transInfo.transitOutro = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.gameOverPostLoadTransition;

        // Without the nine lives flag, or with lives left, a scene change is issued; otherwise the
        // game exits to the main menu.
        if (!GameplayHelper.HasMewGameFlag(MewGameFlags.NineLives) || GameplayHelper.MewGameGetNineLivesRemaining() > 0)
        {
            // Back to final save.
            // Check current scene:
            SceneData target;
            if (!context.hasGameOverNoSaveOverride)
            {
                SaveGameManager.Instance.ReloadPreviousSaveFromFile(transInfo.overrideSpawnPos, out target);
                // The previous save fills the spawn positions and target scene; if either is
                // missing, the loaded overworld and the default start portal are used instead.
                if (target == null || transInfo.overrideSpawnPos.Count == 0)
                {
                    target = SceneManagementHelper.GetLoadedOverworldSceneDataFromDatabase();
                    //Overridden as previous scene could have been questified and mismatched with this scene
                    transInfo.targetPortal = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.defaultGameStartPortal;
                }
            }
            else
            {
                // The no-save override always returns to the overworld at its own portal, with
                // spawn positions computed from that portal, plus its own transitions and optional
                // audio.
                target = SceneManagementHelper.GetLoadedOverworldSceneDataFromDatabase();
                //Overridden as previous scene could have been questified and mismatched with this scene
                transInfo.targetPortal = context.gameOverNoSaveOverride.targetPortal;
                // Logic to override return point
                RespawnPlayersOrientationHelper.CalculateAllSpawnPos(transInfo.targetPortal, transInfo.overrideSpawnPos);
                           
                //Set music, we will not re-initialize the save slots wwith where we left off.
                SoundData gameOverAudio = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.infinityTowerGameOverOverrideAudio;
                if (gameOverAudio != null)
                {
                    Contexts.sharedInstance.audio.PlaySound(gameOverAudio);
                }
                transInfo.transitIntro = AddressableSingletonScriptableObject<GameConfig>
                    .Instance.scenePortalConfig.infinityTowerGameOverTransitionIntro;
                transInfo.transitOutro = AddressableSingletonScriptableObject<GameConfig>
                    .Instance.scenePortalConfig.infinityTowerGameOverTransitionOutro;
            }
            
            transInfo.currSceneData = Contexts.sharedInstance.world.sceneController.value.sceneData;
            transInfo.targetSceneData = target;
            // A forced reload happens only for a game scene reached through a save; target must be
            // non-null here, since isGameScene is read without a check.
            transInfo.forceReload = target.isGameScene && !context.hasGameOverNoSaveOverride;
            Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(transInfo);
        }
        else
        {
            Debug.Log("Return to Title");
            SceneManagementHelper.ExitToMainMenu();
        }
    }
}
