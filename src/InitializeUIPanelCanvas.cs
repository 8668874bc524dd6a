/*
 * Spawns every UI panel canvas at startup, gives each the main camera and a gUI entity, and tags
 * the few that are looked up by their own components. CreateCanvasHelper does the shared work and
 * records each spawned root object, so TearDown can destroy them in reverse order of creation.
 * Only the panel root and the world text canvas end up enabled. Once all canvases exist, it
 * installs fresh button mouse relays and refreshes the camera presets.
 */
using System.Collections.Generic;
using Entitas;
using Gardaro;
using UnityEngine;
using UnityEngine.UI;

public class InitializeUIPanelCanvas : IInitializeSystem, ITearDownSystem
{
    private GUIContext GUIContextRef;

    // track spawned panels for teardown
    List<GameObject> spawnedCanvasTable = new List<GameObject>();
    
    public InitializeUIPanelCanvas(Contexts contexts)
    {
        this.GUIContextRef = contexts.gUI;
    }

    public void Initialize()
    {
        spawnedCanvasTable.Clear();
        GUIEntity tempGUIEntity = null;
        Canvas tempSpawnedCanvas = null;

        CreateCanvasHelper("UIPanelCanvasRoot", out tempGUIEntity, out tempSpawnedCanvas);
        // The helper leaves every canvas disabled, so the root has to be switched on explicitly.
        tempSpawnedCanvas.enabled = true;
        tempGUIEntity.AddUIPanelRootCanvas(tempSpawnedCanvas);
        
        CreateCanvasHelper("WorldDialogueCanvas", out tempGUIEntity, out tempSpawnedCanvas);
        // The scale cache holds the local scale the canvas had when it was spawned.
        tempGUIEntity.AddScaleCache(tempSpawnedCanvas.transform.localScale);
        tempGUIEntity.AddWorldDialogueCanvas(tempSpawnedCanvas);
        
        
        CreateCanvasHelper("WorldTextCanvas", out tempGUIEntity, out tempSpawnedCanvas);
        tempGUIEntity.AddWorldTextCanvas(tempSpawnedCanvas);
       tempGUIEntity.AddScaleCache(tempSpawnedCanvas.transform.localScale);
       tempSpawnedCanvas.enabled = true;
        
        CreateCanvasHelper("UIInventoryPanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempGUIEntity.AddUIInventoryPanelCanvas(tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        // Prewarm runs while the inventory canvas is still disabled.
        Contexts.sharedInstance.gUI.inventoryPanel.value.Prewarm();
        
        CreateCanvasHelper("EquipmentUpgradePanel", out tempGUIEntity, out tempSpawnedCanvas);
        // These panels get only the generic Canvas component and no tag of their own.
        tempSpawnedCanvas.enabled = false;

        CreateCanvasHelper("MagicUpgradePanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("MagicMirrorPanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("OptionsPanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("LanguageSelectPanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("CreditsPanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("PlayerPromptHUD", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        // initialize main menu splash also together
        CreateCanvasHelper("SplashTitleBackground", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("CallToActionPanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("SystemMessagePanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;
        
        CreateCanvasHelper("SaveMigrationMessagePanel", out tempGUIEntity, out tempSpawnedCanvas);
        tempSpawnedCanvas.enabled = false;

        // Replace rather than Add, so a repeated Initialize overwrites the existing relays instead
        // of failing on a duplicate component.
        Contexts.sharedInstance.gUI.ReplaceUIButtonMouseEvents(new UIButtonMouseEventRelays());
        
        // Runs last so that every canvas spawned above exists when the camera presets are applied.
        CameraHelper.UpdateCameraPresetUICanvases();
    }

    public void TearDown()
    {
        // Destroys in reverse order of spawning, then empties the list so a later Initialize
        // starts from nothing.
        for (int i = spawnedCanvasTable.Count - 1; i >= 0; i--)
        {
            UnityEntitasHelper.MarkEntityDestroy(spawnedCanvasTable[i]);
        }
        spawnedCanvasTable.Clear();
    }

    private void CreateCanvasHelper(string canvasGOName, out GUIEntity entity, out Canvas spawnedCanvas)
    {
        var mainCam = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
        GameObject spawnedCanvasGO = Gardaro.SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn(canvasGOName, true, true);
        // The Canvas may sit on a child of the spawned object, and it is the root object, not the
        // Canvas, that is recorded for teardown.
        spawnedCanvas = spawnedCanvasGO.GetComponentInChildren<Canvas>();
        spawnedCanvas.worldCamera = mainCam;
        // Disabled by default, so callers enable the ones that should be visible.
        spawnedCanvas.enabled = false;
        
        entity = GUIContextRef.CreateEntity();
        entity.AddCanvas(spawnedCanvas);
        
        spawnedCanvasTable.Add(spawnedCanvasGO);
    }
}
