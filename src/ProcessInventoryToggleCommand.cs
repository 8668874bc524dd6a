/*
 * Opens and closes the inventory panel in response to ToggleInventoryCommand GUI entities, in game
 * scenes only. Initialize loads the map UI scene additively and hides its root objects. Opening
 * pushes the UI input state, pauses, sets time scale to 0, turns on the map camera and switches
 * off the active URP renderer features while recording them. Closing pops input, unpauses,
 * restores those features and reactivates the main camera root. The opener's player id is kept,
 * and another player may close the panel only after a DOTween wait.
 */
using System.Collections.Generic;
using DG.Tweening;
using ProjectStar;
using Entitas;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;

using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using Gardaro.ProjectStar;

public class ProcessInventoryToggleCommand : IInitializeSystem, IExecuteSystem {
    readonly IGroup<GUIEntity> entities;
    readonly IGroup<InputEntity> inputStackChangedEntityEvents;
    
    /// <summary>
    /// Set by MapSceneLoaded once the async load completes. Until then it holds a default Scene
    /// value.
    /// </summary>
    Scene mapUIScene;
    bool mapUIScenePopulated;
    /// <summary>
    /// Reset to false on each open and set to true after the configured wait. While it is false,
    /// only the opener can close the panel.
    /// </summary>
    bool allowOtherUserToggle;

    /// <summary>
    /// The player id that opened the panel. -1 means none is recorded, which lets any player close
    /// it.
    /// </summary>
    int inventoryToggleUserPlayerID = -1;
    List<Canvas> toggledCanvasList = new();
    /// <summary>
    /// The renderer features that were active at opening and were switched off. HideInventoryPanel
    /// re-enables exactly these and clears the list.
    /// </summary>
    List<ScriptableRendererFeature> activeRendererFeatureCacheTable = new();
    
    // ============
    // constructors
    // ============
    public ProcessInventoryToggleCommand(Contexts contexts) {
        entities = contexts.gUI.GetGroup(GUIMatcher.AnyOf(GUIMatcher.ToggleInventoryCommand));
        inputStackChangedEntityEvents = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
    }

    // ======================
    // unity methods/messages
    // ======================
    public void Execute() {
        foreach (var e in entities) {
            // This return leaves the command entity alive, so it is seen again next frame. The
            // game-over or scene-change case below destroys it instead.
            if (!Contexts.sharedInstance.world.hasSceneController || !Contexts.sharedInstance.world.sceneController.value.sceneData.isGameScene) {
                // do nothing for non-gameplay scenes
                return;
            }
            
            // remove command on game over/scene change
            if (Contexts.sharedInstance.framework.isGameOver || Contexts.sharedInstance.framework.hasChangeSceneCommand) {
                e.isDestroyed = true;
                
                return;
            }
            
            // remove command if both players is dead
            bool bothPlayersDead = true;
            
            // Starts true and flips on the first living player. With no PlayerId entities at all,
            // it stays true and the command is dropped.
            foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId)) {
                if (!playerEntity.isKilled) {
                    bothPlayersDead = false;
                    break;
                }
            }
            
            if (bothPlayersDead) {
                e.isDestroyed = true;

                return;
            }

            var inventoryPanel = Contexts.sharedInstance.gUI.inventoryPanel.value;
            // Closing is skipped while the panel animates. The command is still destroyed at the
            // end of the loop, so the request is not retried.
            if (inventoryPanel.isShowing) {
                // toggle off
                // do not allow if still in animation to prevent abuse

                if (!inventoryPanel.isAnimating) {
                    var playerID = e.toggleInventoryCommand.playerID;
                    // Example: player 1 opened, and player 0 toggles before the wait ends. The ids
                    // differ, the recorded id is not -1 and allowOtherUserToggle is false, so the
                    // command is dropped. The opener, or anyone after the wait, gets through.
                    if (inventoryToggleUserPlayerID != playerID && inventoryToggleUserPlayerID != -1 && !allowOtherUserToggle) {
                        // the playerID is different and previous playerID is not -1
                        e.isDestroyed = true;
                        
                        return;
                    }
                    
                    // The close runs in this order: map scene root off, state reset and input
                    // popped, hide animation, close sound, audio filter Pop to match the Push on
                    // opening, unpause, then the main camera root reactivated, since the open
                    // completion deactivated it.
                    SceneManagementHelper.ToggleMapSceneRootGO(mapUIScene, false);
                    
                    HideInventoryPanel();

                    inventoryPanel.Hide(true, () => {
                    });

                    AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.inventoryClose);
                    AudioContextExtensions.ApplyAudioFilter(Contexts.sharedInstance.audio, AudioCommand.Pop);

                    Contexts.sharedInstance.gameState.CreateUnpauseCommand();
                    
                    Contexts.sharedInstance.view.cameraRoot.value.gameObject.SetActive(true);
                }
            }
            else {
                // toggle on
                var tabType = e.toggleInventoryCommand.directTypeEntry;
                
                // Opening needs the panel idle, UI input not blocked and input in the World state.
                // Otherwise the command is dropped with no effect.
                if (!inventoryPanel.isAnimating && 
                    !Contexts.sharedInstance.gUI.isUIInputBlocked &&
                    Contexts.sharedInstance.input.GetCurrentInputState() == InputState.World) {
                    var playerID = e.toggleInventoryCommand.playerID;
                    
                    ShowInventoryPanel(tabType, playerID);
                    
                    AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.inventoryOpen);
                    AudioContextExtensions.ApplyAudioFilter(Contexts.sharedInstance.audio, AudioCommand.Push,
                        AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.inventoryFilter);
                }
            }
            
            e.isDestroyed = true;
        }
    }

    // =====================
    // interface statements
    // =====================
    public void Initialize() {
        // MapSceneLoaded runs when the load finishes, and mapUIScene stays unset until then.
        AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.mapUIScene.LoadSceneAsync(LoadSceneMode.Additive).Completed += MapSceneLoaded;
    }
    
    // ================
    // member functions
    // ================
    void MapSceneLoaded(AsyncOperationHandle<SceneInstance> obj) {
        obj.Completed -= MapSceneLoaded;
        
        mapUIScene = obj.Result.Scene;

        // The scene's root objects stay hidden until a panel show enables them.
        if (mapUIScene.isLoaded && mapUIScene.IsValid()) {
            SceneManagementHelper.ToggleSceneRootGO(mapUIScene, false);
        }
    }

    void ToggleOtherCanvas(bool showingInventory) {
        GUIContext guiContext = Contexts.sharedInstance.gUI;

        if (showingInventory) {
            // disable all other canvas based on active state in the scene
            toggledCanvasList.Clear();
            foreach (var canvasGUIEntity in guiContext.GetGroup(GUIMatcher.AllOf(GUIMatcher.Canvas).NoneOf(GUIMatcher.UIInventoryPanelCanvas))) {
                var canvas = canvasGUIEntity.canvas.value;
                
                if (canvas.enabled) {
                    toggledCanvasList.Add(canvas);
                    canvas.enabled = false;
                }
            }
        }
        else {
            // toggle on all disabled canvases
            foreach (var canvas in toggledCanvasList) {
                canvas.enabled = true;
            }
            
            toggledCanvasList.Clear();
        }
    }


    void HideInventoryPanel() {
        // Clearing the opener and killing the wait tween means the next open starts with no owner
        // restriction.
        inventoryToggleUserPlayerID = -1;
        DOTween.Kill("InventoryAllowOtherUserWaitTween");

        if (!Contexts.sharedInstance.game.isInCutscene) {
            var inputContext = Contexts.sharedInstance.input;
            // Pops only outside cutscenes, and only when the stack is non-empty and its current
            // state is UI.
            if (inputContext.inputStack.value.Count > 0 && inputContext.GetCurrentInputState() == InputState.UI) {
                inputContext.CreateInputStateCommand(InputStateCommand.Pop);
            }   
        }
        
        var guiContext = Contexts.sharedInstance.gUI;
        guiContext.ClearAllPlayerUIButtonSelections();
        
        if (guiContext.hasInventoryUser) {
            guiContext.inventoryUserEntity.isDestroyed = true;
        }

        // Matches the map camera activation done when showing.
        Contexts.sharedInstance.view.mapCameraEntity.isInactive = true;

        foreach (var urpFeature in activeRendererFeatureCacheTable) {
            urpFeature.SetActive(true);
        }
        activeRendererFeatureCacheTable.Clear();

        // When the ship has passengers, the disembark prompt is shown with index 0.
        if (!GameplayHelper.IsPlayerShipEmpty()) {
            Contexts.sharedInstance.gUI.playerPromptHUD.value.ShowPlayerPrompt(PlayerPromptHUD.PlayerPromptType.ShipDisembark, 0);
        }
    }

    /// <summary>
    /// Records the opener and starts the other-user wait. It then blocks UI input (a gate on
    /// opening), pushes the UI input state, clears each player's button selections, sets the
    /// inventory user, pauses with time scale 0, and starts and shows the panel on the requested
    /// tab.
    /// </summary>
    void ShowInventoryPanel(GenericTabType tabType, int playerID) {
        inventoryToggleUserPlayerID = playerID;
        AllowOtherUserToggleTimer();
        
        Contexts.sharedInstance.gUI.isUIInputBlocked = true;
        UIInventoryPanel inventoryPanel = Contexts.sharedInstance.gUI.inventoryPanel.value;
        
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);

        foreach (var playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId)) {
            Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(playerEntity.playerId.value, null, false);
        }
        Contexts.sharedInstance.gUI.ReplaceInventoryUser(playerID);
        Contexts.sharedInstance.gameState.CreatePauseCommand();
        GameplayHelper.SetTimeScale(0);
        
        inventoryPanel.ForceStartPanel(tabType, playerID);
        inventoryPanel.Show();

        // For the map tab, the icon canvas stays off until the show progress passes 0.5, when it
        // returns along with the map camera assets. The completion handler removes these progress
        // listeners.
        if (tabType == GenericTabType.Map) {
            Contexts.sharedInstance.gUI.mapIconCanvas.canvas.enabled = false;
            
            inventoryPanel.onPanelShow.AddOnce(() => {
                SceneManagementHelper.ToggleSceneRootGO(mapUIScene, true);
                Contexts.sharedInstance.world.mapUIWorldSceneController.value.ToggleMapAssets(true);
                MapHelper.ResetMapUICamToOverworld();
            });
            
            inventoryPanel.onPanelShowCompletionUpdate.AddListener((param) => {
                if (param > 0.5f) {
                    Contexts.sharedInstance.gUI.mapIconCanvas.canvas.enabled = true;                    
                    Contexts.sharedInstance.view.mapCamera.value.ToggleCameraAssets(true);
                }
            });
        }
        
        // When the show completes, the map scene root is enabled for every tab. For the map tab,
        // players are refocused only with no scene controller or in the overworld. The main camera
        // root is switched off, and the cursor is shown only if the opener's last active
        // controller is keyboard and mouse.
        inventoryPanel.onPanelShowCompleted.AddOnce(() => {
            SceneManagementHelper.ToggleSceneRootGO(mapUIScene, true);
            
            if (tabType == GenericTabType.Map) {
                if (!Contexts.sharedInstance.world.hasSceneController || Contexts.sharedInstance.world.sceneController.value == null || Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld) {
                    MapHelper.RefocusAllPlayersOnMapPanelImmediate();
                    Contexts.sharedInstance.view.mapCamera.value.ToggleCameraAssets(true);
                }
            }
            
            Contexts.sharedInstance.view.cameraRoot.value.gameObject.SetActive(false);

            var activePlayer = ReInput.players.GetPlayer(playerID);
            var controller = activePlayer.controllers.GetLastActiveController();
            bool isMouseKeyboard = false;
            if (controller != null) {
                if (controller.identifier.controllerType.IsKBM()) {
                    Contexts.sharedInstance.input.ShowCursor();
                    isMouseKeyboard = true;
                }
            }

            if (!isMouseKeyboard) {
                Contexts.sharedInstance.input.HideCursor();
            }
            
            UpdateCursorStateSystem.ResetCursorState();

            inventoryPanel.onPanelShowCompletionUpdate.RemoveAll();
        });

        // The cursor stays locked and hidden until the completion callback sets its final state.
        Cursor.lockState = CursorLockMode.Locked;
        Contexts.sharedInstance.input.HideCursor();

        // turn on map camera so that the portal ilnks will be rendered
        Contexts.sharedInstance.view.mapCameraEntity.isInactive = false;

        activeRendererFeatureCacheTable.Clear();
        
        // disable all URP renderer features
        foreach (var urpFeature in AddressableSingletonScriptableObject<SceneZoneVisualDatabase>.Instance.rendererFeatureTable) {
            // Only features that are currently active are recorded, so features already off stay
            // off after closing.
            if (urpFeature.isActive) {
                activeRendererFeatureCacheTable.Add(urpFeature);
                urpFeature.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Kills any running sequence with the same id, then sets the flag after the configured
    /// interval. SetUpdate(true) makes the wait ignore time scale, which opening sets to 0.
    /// </summary>
    void AllowOtherUserToggleTimer() {
        allowOtherUserToggle = false;
        
        DOTween.Kill("InventoryAllowOtherUserWaitTween");
            
        Sequence sequence = DOTween.Sequence().SetId("InventoryAllowOtherUserWaitTween");
        sequence.AppendInterval(AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.inventoryPanelAllowOtherUserToggleDuration);
        sequence.AppendCallback(() => { allowOtherUserToggle = true; });
        sequence.SetUpdate(true);

    }
}
