/*
 * Drives the map view shown inside the inventory panel by listening to that panel's tab link and
 * display status. Selecting the map tab turns on the raycaster, the map camera assets, the map
 * world root and the icon canvas, and selecting any other tab turns them off. A fresh map
 * selection also clears and resizes the render texture, resets the map camera to the overworld and
 * refreshes every map region. Hiding the panel resets the camera and turns the assets off. Every
 * frame, the camera's render texture is recreated when the screen size changes, and the raw image
 * showing it is scaled against the panel's reference resolution. Listeners added in Start are
 * removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapUIWorldSceneController : EntitasMono<WorldEntity, WorldContext>, IUIInventoryTabLinkListener, IUIPanelDisplayStatusListener {

    [Header("[ Display Roots ]")]
    public GameObject mapWorldRoot;
    public GameObject mapWorldMountainsRoot;

    public Grid mapWorldTilesGrid;

    public GraphicRaycaster mapUIGraphicRaycaster;

    [Tooltip("this confines the follow target, NOT the cinemachine confine bounds")]
    public BoxCollider mapCamFollowTargetConfiner;

    private RenderTexture mapUIDisplayRT;

    private Vector2Int cachedScreenDimensions;

    private List<UIMapRegion> UIMapRegionTable = new List<UIMapRegion>();

    [Header("[ Map Icons ]")]
    public Transform mapIconRoot;
    public Transform mapIconPriorityDisplayRoot;
    public Canvas mapIconCanvas;
    public CanvasScaler mapIconCanvasScaler;

    public GameObject mapTextRoot;
    public GameObject mapRegionRoot;

    public SpriteRenderer gridLines;

    /// <summary>
    /// These three values are captured once in Awake from the follow-target confiner's world bounds
    /// and local scale.
    /// </summary>
    public Vector3 originalMapCamFollowTargetConfinerScale;
    public Vector3 originalConfineBoundsMaxExtendWorld;
    public Vector3 originalConfineBoundsMinExtendWorld;

    private void Awake() {
        // The map UI takes no pointer input until ToggleMapAssets enables the raycaster.
        mapUIGraphicRaycaster.enabled = false;

        // The texture is created in ResizeMapUIRenderTexture, and only when the inventory panel
        // entity exists.
        mapUIDisplayRT = null;

        MapHelper.AssignMapUIMapTextMaterial(this);
        UIMapRegionTable.AddRange(mapRegionRoot.GetComponentsInChildren<UIMapRegion>());

        originalConfineBoundsMaxExtendWorld = mapCamFollowTargetConfiner.bounds.max;
        originalConfineBoundsMinExtendWorld = mapCamFollowTargetConfiner.bounds.min;
        originalMapCamFollowTargetConfinerScale = mapCamFollowTargetConfiner.transform.localScale;
    }

    private void Update() {
        // When the screen size is unchanged, this only reapplies the raw image scale.
        ResizeMapUIRenderTexture();
    }

    protected override void Link(WorldEntity entity) {
        entity.AddMapUIWorldSceneController(this);

        // Each Link creates a new GUI entity that carries the icon canvas and its scaler.
        Contexts.sharedInstance.gUI.CreateEntity()
            .ReplaceMapIconCanvas(mapIconCanvas, mapIconCanvasScaler);
    }

    private void Start() {
        // If the panel entity is missing here, neither listener is added and no tab or display
        // events reach this controller.
        var invPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;

        if (invPanelEntity != null) {
            invPanelEntity.AddUIInventoryTabLinkListener(this);
            invPanelEntity.AddUIPanelDisplayStatusListener(this);
        }

        ResizeMapUIRenderTexture();
        UpdateUIMapRegionTable();
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn value) {
        bool mapTabLinked = (value.tabLink == GenericTabType.Map);

        // Assets are toggled only when the button passes its implicit bool check and the panel is
        // not animating, so a tab change during an animation leaves them as they were.
        if (value && !Contexts.sharedInstance.gUI.inventoryPanel.value.isAnimating) {
            ToggleMapAssets(mapTabLinked);
        }

        // Reselecting an already chosen map tab skips OnShowMap. The texture clear, camera reset
        // and region refresh therefore happen only on a fresh selection.
        if (mapTabLinked && !value.buttonState.HasFlag(UIButton.ButtonState.ReselectedConfirmed)) {
            OnShowMap();
        }
    }

    public void OnUIPanelDisplayStatus(GUIEntity entity, bool isShowing) {
        if (!isShowing) {
            MapHelper.ResetMapUICamToOverworld();
            ToggleMapAssets(false);
        }
    }

    public void ToggleMapAssets(bool value) {
        var mapCamera = Contexts.sharedInstance.view.mapCamera.value;

        mapUIGraphicRaycaster.enabled = value;

        mapCamera.ToggleCameraAssets(value);

        mapWorldRoot.gameObject.SetActive(value);
        mapIconCanvas.enabled = value;
    }

    protected override void OnEnable() {
        base.OnEnable();

        MapHelper.ResetMapUICamToOverworld();
    }

    private void OnShowMap() {
        if (mapUIDisplayRT != null) {
            ClearOutRenderTexture(mapUIDisplayRT);
        }

        ResizeMapUIRenderTexture();
        MapHelper.ResetMapUICamToOverworld();

        UpdateUIMapRegionTable();
    }

    public void ClearOutRenderTexture(RenderTexture renderTexture) {
        // GL.Clear clears whatever target is active, so the previous active texture is restored
        // afterwards. Depth and color are both cleared to transparent.
        RenderTexture rt = RenderTexture.active;
        RenderTexture.active = renderTexture;
        GL.Clear(true, true, Color.clear);
        RenderTexture.active = rt;
    }

    public void UpdateUIMapRegionTable() {
        foreach (var mapRegion in UIMapRegionTable) {
            mapRegion.UpdateContent();
        }
    }

    private void ResizeMapUIRenderTexture() {
        // For example, if the cache holds 1920x1080 and the screen is still 1920x1080, the texture
        // is kept and only the scale is refreshed.
        if (cachedScreenDimensions.x == Screen.width && cachedScreenDimensions.y == Screen.height) {
            UpdateDisplayRawImageScale();
            return;
        }

        cachedScreenDimensions = new Vector2Int(Screen.width, Screen.height);

        if (mapUIDisplayRT != null) {
            // Release must happen before width and height are changed below, because a created
            // RenderTexture cannot be resized.
            mapUIDisplayRT.Release();
        }

        var invPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (invPanelEntity != null) {
            var mapCamera = Contexts.sharedInstance.view.mapCamera.value;

            int width = Screen.width;
            int height = Screen.height;

            Debug.Log("Recreating render texture for Map UI");

            if (mapUIDisplayRT == null) {
                mapUIDisplayRT = new RenderTexture(width, height, 0, RenderTextureFormat.ARGB32);
            }

            mapUIDisplayRT.width = width;
            mapUIDisplayRT.height = height;
            mapUIDisplayRT.Create();

            mapCamera.mapMainCam.targetTexture = mapUIDisplayRT;
            RawImage displayRawimage = invPanelEntity.inventoryPanel.value.mapRenderUIOutputDisplay;
            displayRawimage.texture = mapUIDisplayRT;
            // The image takes the texture's pixel size, which equals the screen size;
            // UpdateDisplayRawImageScale then scales it to the panel.
            displayRawimage.SetNativeSize();

            UpdateDisplayRawImageScale();
        }
    }

    private void UpdateDisplayRawImageScale() {
        var invPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (invPanelEntity != null) {
            var panelCanvasScaler = invPanelEntity.inventoryPanel.value.canvasScaler;

            _ = panelCanvasScaler.transform.localScale;

            // This is a per-axis division. A reference of 1920x1080 on a 1280x720 screen gives
            // (1.5, 1.5), so the scale is 1.5 and the 1280-pixel image spans 1920 reference units.
            // For 1280x1024, the result (1.5, about 1.05) also gives 1.5, because the larger ratio
            // wins.
            Vector2 deviceToReferenceScale = panelCanvasScaler.referenceResolution / cachedScreenDimensions;
            float newScaleSimulation = Mathf.Max(deviceToReferenceScale.x, deviceToReferenceScale.y);

            RawImage displayRawimage2 = invPanelEntity.inventoryPanel.value.mapRenderUIOutputDisplay;
            Vector3 currentScale = displayRawimage2.rectTransform.localScale;
            currentScale.x = newScaleSimulation;
            currentScale.y = newScaleSimulation;
            currentScale.z = newScaleSimulation;
            displayRawimage2.rectTransform.localScale = currentScale;
        }
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        var invPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (invPanelEntity != null) {
            // Removal is guarded because both listeners exist only if the panel entity was present
            // in Start.
            if (invPanelEntity.hasUIInventoryTabLinkListener) {
                invPanelEntity.RemoveUIInventoryTabLinkListener(this);
            }

            if (invPanelEntity.hasUIPanelDisplayStatusListener) {
                invPanelEntity.RemoveUIPanelDisplayStatusListener(this);
            }
        }
    }
}
