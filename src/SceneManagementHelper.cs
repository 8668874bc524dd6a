/*
 * Static scene utilities built on Unity's SceneManager and Addressables. The load, unload and
 * reset helpers start asynchronous operations and record each in a caller-owned list of
 * LoadOpInfo, keyed by scene name, which GetLoadProgress averages. Other helpers locate overworld
 * scenes, toggle or clean root objects, and build ChangeSceneInfo requests that replace the unique
 * change-scene command on the framework context, usually together with setting the remove-player
 * flag.
 */
using System;
using System.Collections.Generic;
using Gardaro;
using DG.Tweening;
using ProjectStar;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Main = ProjectStar.Main;

public static class SceneManagementHelper
{
    /// <summary>
    /// An unknown name yields an invalid Scene, so both validity and isLoaded must hold.
    /// </summary>
    public static bool IsSceneLoaded(this SceneData sceneData)
    {
        Scene scene = SceneManager.GetSceneByName(sceneData.GetSceneName());
        return (scene.IsValid() && scene.isLoaded);
    }

    /// <summary>
    /// Falls back to any present overworld scene only when the name matches nothing and the data is
    /// marked overworld; otherwise the result may be an invalid Scene.
    /// </summary>
    public static Scene GetLoadedSceneByName(SceneData sceneData)
    {
        var scene = SceneManager.GetSceneByName(sceneData.GetSceneName());
        if (!scene.IsValid() && sceneData.isOverworld)
        {
            scene = GetLoadedOverworldSceneFromDatabase();
        }

        return scene;
    }

    /// <summary>
    /// Returns the first non-null database overworld entry that SceneManager knows by name;
    /// default(Scene) is invalid, so callers can test IsValid.
    /// </summary>
    public static Scene GetLoadedOverworldSceneFromDatabase()
    {
        var loadedOverworldScenes = SceneDatabase.Instance.GetOverworldSceneData();
        foreach (SceneData sceneData in loadedOverworldScenes)
        {
            if (sceneData != null)
            {
                var scene = SceneManager.GetSceneByName(sceneData.GetSceneName());
                if (scene.IsValid()) return scene;
            }
        }
        return default;
    }
    
    /// <summary>
    /// Same search, but returns the SceneData and falls back to the configured overworld scene data
    /// instead of null.
    /// </summary>
    public static SceneData GetLoadedOverworldSceneDataFromDatabase()
    {
        var loadedOverworldScenes = SceneDatabase.Instance.GetOverworldSceneData();
        foreach (SceneData sceneData in loadedOverworldScenes)
        {
            if (sceneData != null)
            {
                var scene = SceneManager.GetSceneByName(sceneData.GetSceneName());
                if (scene.IsValid()) return sceneData;
            }
        }
        return GameConfig.Instance.scenePortalConfig.overworldSceneData;
    }

    /// <summary>
    /// One tracked operation per scene name; entries from AddOperations have a null operation for
    /// addressable scenes and a default handle for regular ones.
    /// </summary>
    public class LoadOpInfo
    {
        public string           sceneName;
        // Regular Sceneee
        public AsyncOperation   operation;
        // Addressable Scene
        public AsyncOperationHandle<SceneInstance> addressableSceneOperation;
        
        public LoadOpInfo(string sceneNameValue, AsyncOperation op, AsyncOperationHandle<SceneInstance> addressableSceneOperationRef)
        {
            sceneName               = sceneNameValue;
            operation               = op;
            addressableSceneOperation = addressableSceneOperationRef;
        }
    }

    /// <summary>
    /// Does nothing, and never calls completionCallback, when the scene is already loaded or
    /// already has an entry in operations.
    /// </summary>
    public static void LoadSceneAdditive(this SceneData sceneData,
                                         List<LoadOpInfo> operations,
                                         Action completionCallback)
    {
        var targetSceneName = sceneData.GetSceneName();
        bool isTargetSceneLoaded = SceneManager.GetSceneByName(targetSceneName).isLoaded;
        bool isTargetSceneAlreadyInAwaitingQueue = operations.Find(item => item.sceneName == targetSceneName) != null;
        if (!isTargetSceneLoaded && !isTargetSceneAlreadyInAwaitingQueue)
        {
            if (sceneData.isAddressableScene)
            {

                // Additive, activated on load, priority 100; the callback fires from the handle's
                // Completed event.
                AsyncOperationHandle<SceneInstance> handle = sceneData.GetAddressableScene().LoadSceneAsync(
                                                                                                            LoadSceneMode.Additive, true, 100);
                AddOperations(sceneData, operations, handle);
                handle.Completed += op => { completionCallback?.Invoke(); };
            }
            else
            {
                var sceneAsyncOp = SceneManager.LoadSceneAsync(targetSceneName, LoadSceneMode.Additive);
                AddOperations(sceneData, operations, sceneAsyncOp);
                sceneAsyncOp.allowSceneActivation = true;
                sceneAsyncOp.completed += operation => { completionCallback?.Invoke(); };
            }
        }
    }

    /// <summary>
    /// Acts only on a currently loaded scene; otherwise nothing is recorded and completionCallback
    /// is not invoked.
    /// </summary>
    public static void UnloadScene(this SceneData           sceneData,
                                   List<LoadOpInfo>    operations,
                                   Action              completionCallback)
    {
        var targetSceneName = sceneData.GetSceneName();
        if (SceneManager.GetSceneByName(targetSceneName).isLoaded)
        {
            if (sceneData.isAddressableScene)
            {
                // Unloads through the addressable reference only when its handle is valid,
                // releases the asset right after starting, and returns early to skip the
                // SceneManager path.
                if (sceneData.GetAddressableScene().OperationHandle.IsValid())
                {
                    var handle = sceneData.GetAddressableScene().UnLoadScene();
                    sceneData.GetAddressableScene().ReleaseAsset();
                    AddOperations(sceneData, operations, handle);
                    handle.Completed += op => { completionCallback?.Invoke(); };
                    return;
                }
            }
            
            {
                // Reached for regular scenes and for addressable scenes without a valid handle;
                // unloads by name.
                var asyncOp = SceneManager.UnloadSceneAsync(targetSceneName);
                AddOperations(sceneData, operations, asyncOp);
                asyncOp.completed += operation => { completionCallback?.Invoke(); };
            }

        }
    }

    /// <summary>
    /// Reloads a scene without taking a callback: addressable scenes with a valid reference are
    /// unloaded, released and loaded again, and others go through SceneManager by name. Only the
    /// new load is recorded.
    /// </summary>
    public static void ResetScene(this SceneData sceneData,
                                  List<LoadOpInfo> operations)
    {
        var targetSceneName = sceneData.GetSceneName();

        if (sceneData.isAddressableScene && sceneData.GetAddressableScene().IsValid())
        {
            var addressableScene = sceneData.GetAddressableScene();
            addressableScene.UnLoadScene();
            addressableScene.ReleaseAsset();
            // Additive when more than one scene is open; with a single scene, Single mode replaces
            // it.
            var asyncHandle = addressableScene.LoadSceneAsync(SceneManager.sceneCount > 1 ? LoadSceneMode.Additive : LoadSceneMode.Single);
            AddOperations(sceneData, operations, asyncHandle);
        }
        else
        {
            // Testing reloading current scene instead of first scene.
            if (SceneManager.sceneCount > 1)
            {
                // With other scenes open, only the target is unloaded and then additively loaded
                // again.
                SceneManager.UnloadSceneAsync(targetSceneName);
                var asyncOpLoadScene = SceneManager.LoadSceneAsync(targetSceneName, LoadSceneMode.Additive);
                AddOperations(sceneData, operations, asyncOpLoadScene);
            }
            else
            {
                var asyncOpReloadScene = SceneManager.LoadSceneAsync(targetSceneName);
                AddOperations(sceneData, operations, asyncOpReloadScene);
            }
        }
    }

    /// <summary>
    /// Records the operation only if no entry with this scene name exists, so a later call for the
    /// same name leaves the new operation running but untracked.
    /// </summary>
    private static void AddOperations(SceneData              sceneData,
                                      List<LoadOpInfo>       operations,
                                      AsyncOperation         asyncOp)
    {
        
        var targetSceneName = sceneData.GetSceneName();
        if (operations.Find(item => item.sceneName == targetSceneName) == null)
        {
            var newLoadOp = new LoadOpInfo(targetSceneName, asyncOp, default);
            operations.Add(newLoadOp);
        }
    }
    /// <summary>
    /// Addressable counterpart with the same name-based de-duplication, storing the handle and a
    /// null AsyncOperation.
    /// </summary>
    private static void AddOperations(SceneData                          sceneData,
                                      List<LoadOpInfo>                   operations,
                                      AsyncOperationHandle<SceneInstance> asyncOpHandle)
    {

        var targetSceneName = sceneData.GetSceneName();
        if (operations.Find(item => item.sceneName == targetSceneName) == null)
        {
            var newLoadOp = new LoadOpInfo(targetSceneName, null, asyncOpHandle);
            operations.Add(newLoadOp);
        }
    }

    /// <summary>
    /// Sums the progress of unfinished operations and divides by the total entry count, so finished
    /// entries and invalid handles count as 0. For example, one finished entry and one at 0.5 give
    /// 0.25. An empty list divides 0 by 0 and yields NaN.
    /// </summary>
    public static float GetLoadProgress(List<LoadOpInfo> currOperations)
    {
        var progress = 0f;
        foreach (var op in currOperations)
        {
            if (op.operation != null)
            {
                if (!op.operation.isDone)
                {
                    progress += op.operation.progress;
                }
            }
            else if (op.addressableSceneOperation.IsValid() && !op.addressableSceneOperation.IsDone)
            {
                progress += op.addressableSceneOperation.PercentComplete;
            }
        }
        return progress / currOperations.Count;
    }

    /// <summary>
    /// Only root objects are set; children follow through the hierarchy.
    /// </summary>
    public static void ToggleSceneRootGO(Scene targetScene, bool value)
    {
        var rootGOs = targetScene.GetRootGameObjects();
        foreach (var rootGO in rootGOs)
        {
            rootGO.gameObject.SetActive(value);
        }
    }
    
    /// <summary>
    /// Same as ToggleSceneRootGO but skips any root carrying a MapCameraBehaviour.
    /// </summary>
    public static void ToggleMapSceneRootGO(Scene targetScene, bool value)
    {
        var rootGOs = targetScene.GetRootGameObjects();
        foreach (var rootGO in rootGOs)
        {
            if (rootGO.GetComponent<MapCameraBehaviour>()) continue;
            rootGO.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// For each root, destroys the object holding the first active Main and the first active
    /// Rewired InputManager_Base found in its hierarchy; Unity performs these destroys after the
    /// current frame's update.
    /// </summary>
    public static void ValidateScene(Scene targetScene)
    {
        var rootGOs = targetScene.GetRootGameObjects();
        foreach (var rootGO in rootGOs)
        {
            var gameConstants = rootGO.GetComponentInChildren<Main>();
            if (gameConstants)
            {
                GameObject.Destroy(gameConstants.gameObject);
            }
            var rewInputManager = rootGO.GetComponentInChildren<InputManager_Base>();
            if (rewInputManager)
            {
                GameObject.Destroy(rewInputManager.gameObject);
            }
        }
    }

    /// <summary>
    /// Requests a change, with no portals, from the world scene controller's scene, which must
    /// exist, to the configured splash screen. Transitions are set only when given. Replacing the
    /// unique command overwrites any pending request, and the remove-player flag is raised.
    /// </summary>
    public static void ExitToSplashScreen(ScreenEffectPlayer customIntro = null, ScreenEffectPlayer customOutro = null)
    {
        SceneData currSceneData   = Contexts.sharedInstance.world.sceneController.value.sceneData;
        var targetSceneData = GameConfig.Instance.scenePortalConfig.splashScreenSceneData;

        var changeSceneInfo = new ChangeSceneInfo
        {
            currPortal      = null,
            targetPortal    = null,
            currSceneData   = currSceneData,
            targetSceneData = targetSceneData,
        };
        if (customIntro != null) changeSceneInfo.transitIntro = customIntro;
        if (customOutro != null) changeSceneInfo.transitOutro = customOutro;
        
        
        Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);
        Contexts.sharedInstance.game.isRemovePlayerEvent = true;
    }

    /// <summary>
    /// True only while a change-scene command exists and a VideoPlayer on the main camera is
    /// playing; a missing camera root, main camera or VideoPlayer gives false.
    /// </summary>
    public static bool IsVideoPlayingWithSceneChange()
    {
        if (Contexts.sharedInstance.view.hasCameraRoot == false ||
            Contexts.sharedInstance.view.cameraRoot.value.mainCam == null) return false;
        
        if (Contexts.sharedInstance.framework.hasChangeSceneCommand == false) return false;
        
        
        var changeSceneCommand = Contexts.sharedInstance.framework.changeSceneCommand;

        VideoPlayer mainCamVideoPlayer = Contexts.sharedInstance.view.cameraRoot.value.mainCam
                                                 .GetComponent<VideoPlayer>();
        if (changeSceneCommand!=null && mainCamVideoPlayer != null && mainCamVideoPlayer.isPlaying)
        {
            return true;
        }


        return false;

    }
    
    /// <summary>
    /// Current and target are both the title scene, so forceReload is what makes
    /// IsSceneReInitialized return true. Missing transitions fall back to the default fade-black
    /// pair through Unity object truthiness.
    /// </summary>
    public static void ForceRestartTitleScene(ScreenEffectPlayer customIntro = null, ScreenEffectPlayer customOutro = null)
    {        
        var currSceneData   = GameConfig.Instance.scenePortalConfig.titleSceneSceneData;
        var targetSceneData = GameConfig.Instance.scenePortalConfig.titleSceneSceneData;

        CleanUpRestartGameHelper(new ChangeSceneInfo()
        {
            currPortal      = null,
            targetPortal    = null,
            currSceneData   = currSceneData,
            targetSceneData = targetSceneData,
            forceReload     = true,
            transitIntro    = customIntro ? customIntro : GameConfig.Instance.scenePortalConfig.defaultPreLoadTransitionFadeBlack,
            transitOutro    = customOutro ? customOutro : GameConfig.Instance.scenePortalConfig.defaultPostLoadTransitionFadeBlack,
        });
    }




    /// <summary>
    /// Starts from the controller's scene, or null when there is no controller, with default fade
    /// transitions and no forceReload. If that scene already is the title scene,
    /// IsSceneReInitialized returns false.
    /// </summary>
    public static void ForceRestartToMainMenuScene()
    {
        var currSceneData   = Contexts.sharedInstance.world.hasSceneController ? Contexts.sharedInstance.world.sceneController.value.sceneData : null;
        var targetSceneData = GameConfig.Instance.scenePortalConfig.titleSceneSceneData;

        CleanUpRestartGameHelper(new ChangeSceneInfo()
        {
            currPortal      = null,
            targetPortal    = null,
            currSceneData   = currSceneData,
            targetSceneData = targetSceneData,
            transitIntro    = GameConfig.Instance.scenePortalConfig.defaultPreLoadTransitionFadeBlack,
            transitOutro    = GameConfig.Instance.scenePortalConfig.defaultPostLoadTransitionFadeBlack,
        });
    }

    /// <summary>
    /// Closes or force-finishes options, credits, message panels, displayed panel views, the
    /// inventory and upgrade panels, then raises the remove-player flag and sends the change-scene
    /// command.
    /// </summary>
    private static void CleanUpRestartGameHelper(ChangeSceneInfo changeSceneInfo)
    {
        var optionsPanel = Contexts.sharedInstance.gUI.optionsPanel.value;
        if (optionsPanel != null && optionsPanel.isShowing)
        {
            optionsPanel.Exit();
        }
        
        var creditsPanel = Contexts.sharedInstance.gUI.creditsPanel.value;
        if (creditsPanel != null && creditsPanel.isShowing)
        {
            creditsPanel.Hide(true);
        }
        

        // These unique panels are read without a has-check, so they must already be set.
        Contexts.sharedInstance.gUI.systemMessagePanel.value.ForceCompletePresentation(true);
        Contexts.sharedInstance.gUI.messagePanel.value.ForceCompletePresentation(true);
        Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(
                                                                                    MessagePanelPromptPlayersConnectionState.NONE);

        foreach (GUIEntity ent in Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true))
        {
            if (ent.hasUIPanelBaseView)
            {
                ent.uIPanelBaseView.value.ForceCompletePresentation(true);
            }
        }
        
        
        
        // Close inventory if it is opened
        var invPanel = Contexts.sharedInstance.gUI.inventoryPanel.value;
        if (invPanel.isShowing)
        {
            // Closing is requested by creating a toggle-inventory command entity rather than by
            // hiding the panel directly.
            Contexts.sharedInstance.gUI.CreateEntity().ReplaceToggleInventoryCommand(0, GenericTabType.None);
        }
        
        
        // Close upgrade panels
        foreach (GUIEntity upgradeGUI in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UpgradePanel))
        {
            if (upgradeGUI.upgradePanel.value.isShowing)
            {
                upgradeGUI.upgradePanel.value.Exit();
            }
        }

        Contexts.sharedInstance.game.isRemovePlayerEvent = true;
        // If the inventory still reports showing, the command waits for its hide-completed relay
        // through AddOnce, so it is sent a single time; otherwise it is sent immediately.
        if (invPanel.isShowing)
        {
            invPanel.onPanelHideCompleted.AddOnce(() =>
            {
                Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);
            });
        }
        else
        {
            Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);
        }    
    }
    
    
    /// <summary>
    /// Targets the title scene from the controller's scene, or null without one. With isTitleScene,
    /// the title scene is used as the current scene and forceReload is set, so the scene is
    /// re-initialized. Transitions stay null unless given.
    /// </summary>
    public static void ExitToMainMenu(ScreenEffectPlayer customIntro = null,
                                      ScreenEffectPlayer customOutro = null,
                                      bool                isTitleScene = false)
    {
        SceneData currSceneData = null;
        if (Contexts.sharedInstance.world.hasSceneController)
        {
            currSceneData = Contexts.sharedInstance.world.sceneController.value.sceneData;    
        }
        
        if (isTitleScene)
        {
            currSceneData = GameConfig.Instance.scenePortalConfig.titleSceneSceneData;
        }
        var targetSceneData = GameConfig.Instance.scenePortalConfig.titleSceneSceneData;

        var changeSceneInfo = new ChangeSceneInfo()
        {
            currPortal      = null,
            targetPortal    = null,
            currSceneData   = currSceneData,
            targetSceneData = targetSceneData,
        };
        if (isTitleScene)
        {
            changeSceneInfo.forceReload = true;
        }
        
        if (customIntro != null) changeSceneInfo.transitIntro = customIntro;
        if (customOutro != null) changeSceneInfo.transitOutro = customOutro;
        
        Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);

        // reset player entity
        Contexts.sharedInstance.game.isRemovePlayerEvent = true;
        // Finishes the message presentation and clears the players-connection prompt, without
        // closing the other panels.
        Contexts.sharedInstance.gUI.messagePanel.value.ForceCompletePresentation(true);
        Contexts.sharedInstance.gUI.ReplaceMessagePanelPromptPlayersConnectionState(
                                                                                    MessagePanelPromptPlayersConnectionState.NONE);


    }
    
    
    
    /// <summary>
    /// Sets the start-game flag, creates an input command popping the UI state, optionally plays
    /// feedback, and enables the main camera, which must exist.
    /// </summary>
    public static void TransitToStartGame(bool playFeedback = true)
    {
        var contexts = Contexts.sharedInstance;
        
        contexts.framework.isStartGameCommand = true;
        contexts.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);

        if (playFeedback)
        {
            PlayTransitToStartGameFeedbacks();
        }

        Contexts.sharedInstance.view.cameraRoot.value.mainCam.enabled = true;
    }

    /// <summary>
    /// Plays the start sound, stops music with a 1.5 argument and vibrates every controller with
    /// the title-to-game preset on both motors.
    /// </summary>
    public static void PlayTransitToStartGameFeedbacks()
    {
        Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.startGameSFX);
        Contexts.sharedInstance.audio.StopAudio(AudioType.Music, 1.5f);
        Contexts.sharedInstance.input.SetVibrationToAll(VibrationPresetReferences.TitleToGame, ProjectStar.Haptics.Motor.BothMotor);
    }
}
