/*
 * Wires a scene into the world context. Awake finds the scene's Grid and PlayMakerGUI among its
 * root objects and caches the zone triggers, largest first. OnEnable requests a respawn and
 * publishes the zone, this controller, a fog multiplier of 1, the scene visuals and the tilemap
 * grid. It also applies the visuals to the camera when a camera root exists, refreshes the players
 * and sets the widescreen blocker. Start reapplies the visuals and registers the first overworld
 * scene as the main overworld. lateUpdateRan turns true after the first LateUpdate.
 */
using Gardaro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;

public class SceneController : EntitasMono<WorldEntity, WorldContext>
{
    private List<ChestID> chestList = new List<ChestID>();
    [Space]
    public SceneData sceneData;
    public List<AdjustTrigger> adjustTriggersCache = new List<AdjustTrigger>();
    public List<GameObject> DisableInDemo = new List<GameObject>();

    public GameObject sceneZoneTriggersRoot;
    public Grid tileMapGrid;
    PlayMakerGUI playermakerGUI;

    /// <summary>
    /// False from Awake until the first LateUpdate; the shown code never sets it back.
    /// </summary>
    public bool lateUpdateRan { get; private set; }

    /// <summary>
    /// Runs as a coroutine on this component, so it stops if the object is deactivated or
    /// destroyed. For framesDuration 2 the callback runs two frames later. Zero or a negative value
    /// runs it at once, inside this call.
    /// </summary>
    public void WaitForFrames(int framesDuration, Action callback)
    {
        StartCoroutine(WaitForFramesRoutine(framesDuration, callback));
    }

    IEnumerator WaitForFramesRoutine(int framesDuration, Action callback)
    {
        int framesCounter = framesDuration;
        while (framesCounter > 0)
        {
            yield return null;
            framesCounter--;
        }

        callback?.Invoke();
    }

    void Awake()
    {
        foreach (GameObject go in gameObject.scene.GetRootGameObjects())
        {
            // The last root that has a Grid wins. Roots without one leave the field as it is.
            if (go.TryGetComponent(out Grid grid))
            {
                tileMapGrid = grid;
            }

            // TryGetComponent writes null when a root lacks the component, so the field ends up
            // holding the last root's result.
            if (go.TryGetComponent(out playermakerGUI))
            {
                playermakerGUI.enabled = false;
                playermakerGUI.controlMouseCursor = false;
            }
        }

        // Collect all triggers in the scene and sort from largest to smallest
        adjustTriggersCache = sceneZoneTriggersRoot.GetComponentsInChildren<AdjustTrigger>().ToList();
        // Sorts by bounds diagonal, largest first, so a trigger of size 20 comes before one of
        // size 5. GetTriggerBoundSize reads collider references set in each trigger's own Awake,
        // so a trigger whose Awake has not run yet reports 0. Triggers on inactive objects are not
        // collected.
        adjustTriggersCache.Sort(delegate (AdjustTrigger x, AdjustTrigger y) {
            return y.GetTriggerBoundSize().CompareTo(x.GetTriggerBoundSize());
        });
            
        lateUpdateRan = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // request respawn upon enter
        Contexts.sharedInstance.world.isRespawnSceneCommand = true;
        Contexts.sharedInstance.world.ReplaceCurrentZone(sceneData.zone);
        Contexts.sharedInstance.world.ReplaceSceneController(this);
        Contexts.sharedInstance.world.ReplaceFogMultiplier(1);

        Debug.Log($"Setting next scene visuals");
        Contexts.sharedInstance.world.PopulateCurrentSceneZoneVisual(sceneData.sceneZoneVisualsData);

        //Change settings for the main camera
        if (Contexts.sharedInstance.view.hasCameraRoot)
        {
            // Skipped when no camera root exists yet; Start applies the visuals again without this
            // check.
            SceneZoneVisualHandler.ChangeVisualSettingsHelper(sceneData.sceneZoneVisualsData, 0f, false);
        }

        UpdatePlayerVisuals();

        Contexts.sharedInstance.world.ReplaceTilemapGrid(tileMapGrid);

        RefreshWideScreenBlocker(sceneData);
    }

    /// <summary>
    /// Shows the blocker only for game scenes that are not the overworld and have
    /// useWideScreenBlocker set. Null scene data hides it.
    /// </summary>
    public static void RefreshWideScreenBlocker(SceneData sceneData)
    {
        if (Contexts.sharedInstance.view.hasCameraRoot)
        {
            if (sceneData != null && sceneData.isGameScene && !sceneData.isOverworld && sceneData.useWideScreenBlocker)
            {
                Contexts.sharedInstance.view.cameraRoot.value.wideScreenBlocker.SetActive(true);
            }
            else
            {
                Contexts.sharedInstance.view.cameraRoot.value.wideScreenBlocker.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        // Each link of the camera root is checked before the blocker is hidden.
        if (Contexts.sharedInstance.view.hasCameraRoot && Contexts.sharedInstance.view.cameraRoot.value != null && Contexts.sharedInstance.view.cameraRoot.value.gameObject != null && Contexts.sharedInstance.view.cameraRoot.value.wideScreenBlocker != null)
        {
            Contexts.sharedInstance.view.cameraRoot.value.wideScreenBlocker.SetActive(false);
        }
    }

    void LateUpdate()
    {
        lateUpdateRan = true;
    }

    /// <summary>
    /// Visits player ids 0 to playerNum-1 and skips any without an entity. Each player found is
    /// expected to have a CharacterSkin child and a PlayerBehaviour.
    /// </summary>
    private void UpdatePlayerVisuals()
    {
        var visualData = sceneData.sceneZoneVisualsData;
        bool catState = visualData.showCatReflection;

        for (int i = 0; i < ControllerManager.Instance.playerNum; i++)
        {
            var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(i);
            if (player != null)
            {
                // trigger material refresh to fix the disappearing skinned mesh bug
                player.transform.value.GetComponentInChildren<CharacterSkin>().UpdateMaterial();
                player.transform.value.GetComponent<ProjectStar.PlayerBehaviour>().ToggleCatWaterReflection(catState);
            }
        }
    }

    void Start()
    {

        SceneZoneVisualHandler.ChangeVisualSettingsHelper(sceneData.sceneZoneVisualsData, 0, false);
        UpdatePlayerVisuals();

        if (sceneData.isOverworld)
        {
            // The first overworld scene to start stays the main overworld; later ones do not
            // replace it.
            if (!Contexts.sharedInstance.world.hasMainOverworld)
            {
                Contexts.sharedInstance.world.SetMainOverworld(this);
            }
        }

    }

    /// <summary>
    /// Instead of adding a component to the entity, linking publishes this controller on the world
    /// context again.
    /// </summary>
    protected override void Link(WorldEntity entity)
    {
        Contexts.sharedInstance.world.ReplaceSceneController(this);
    }

    public void RefreshCulling()
    {
        // SendMessage reaches components on this GameObject only. With the default options, Unity
        // logs an error if none of them has RefreshBounds.
        gameObject.SendMessage("RefreshBounds");
    }
}
