/*
 * Crosshair for the map UI that moves to the map camera's follow target after every Cinemachine
 * camera update. It tweens to a larger scale when focused on a map icon and back down on defocus,
 * with both scales multiplied by the zoom-tier multiplier. While enabled it listens for map camera
 * zoom and reapplies the defocus scale unless an icon is focused. Show and Hide toggle its
 * canvas-group alpha and displayStatus.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using ProjectStar;

public class MapUICenterCrosshair : EntitasMono<GUIEntity, GUIContext>, IMapCameraZoomListener
{
    public Transform crosshair;
    CanvasGroup canvasGroup;
    public bool displayStatus { get; private set; } = false;
    bool focusOnMapIcon = false;
    MapIcon focusedMapIcon = null;

    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        // Subscribed in Awake and removed in OnDestroy, so the crosshair keeps tracking the camera
        // even while disabled.
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraUpdated);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if(Contexts.sharedInstance.view.hasMapCamera)
        {
            Contexts.sharedInstance.view.mapCameraEntity.AddMapCameraZoomListener(this);
        }
        // Each enable starts from the defocused scale.
        Defocus();
    }

    void OnDisable()
    {
        if(Contexts.sharedInstance.view.hasMapCameraZoom)
        {
            if(Contexts.sharedInstance.view.mapCameraEntity.hasMapCameraZoomListener)
            {
                Contexts.sharedInstance.view.mapCameraEntity.RemoveMapCameraZoomListener(this);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraUpdated);
    }

    protected override void Link(GUIEntity entity)
    {
        entity.AddMapUICenterCrosshair(this);
    }

    private void OnCameraUpdated(CinemachineBrain arg0)
    {
        UpdateCenterCrosshairScreenPosition();
    }

    private void UpdateCenterCrosshairScreenPosition()
    {
        // Without a map camera entity there is no follow target to copy, so the crosshair stays
        // where it is.
        if (!Contexts.sharedInstance.view.hasMapCamera) return;

        Transform followTarget = Contexts.sharedInstance.view.mapCamera.value.followTarget;
        crosshair.transform.position = followTarget.transform.position;
    }

    /// <summary>
    /// Used for animations when mouse point is gonna to point on a map icon...
    /// </summary>
    public void FocusOnMapIcon(MapIcon mapIcon)
    {
        transform.DOKill();
        float mapZoomTierInfoCrosshairScaleMultiplier = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.GetMapZoomTierInfoCrosshairScaleMultiplier();
        // Example: a focusScale of 1.5 with a tier multiplier of 2 tweens the scale to 3 over 0.12
        // s on unscaled time.
        float scale = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.focusScale * mapZoomTierInfoCrosshairScaleMultiplier;
        transform.DOScale(scale, 0.12f).SetUpdate(true);
        focusOnMapIcon = true;
        focusedMapIcon = mapIcon;
    }

    /// <summary>
    /// Used for animations when mouse point is gonna to point far away from the map icons...
    /// </summary>
    public void Defocus()
    {
        transform.DOKill();
        float mapZoomTierInfoCrosshairScaleMultiplier = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.GetMapZoomTierInfoCrosshairScaleMultiplier();
        float scale = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.defocusScale * mapZoomTierInfoCrosshairScaleMultiplier;
        transform.DOScale(scale, 0.12f).SetUpdate(true);
        focusOnMapIcon = false;
        focusedMapIcon = null;
    }

    public void Show()
    {
        if (canvasGroup!=null)
        {
            // Show changes only visibility and flags; the current scale is left as it is.
            canvasGroup.alpha = 1;
        }
        displayStatus = true;
        focusOnMapIcon = false;
    }

    public void Hide()
    {
        if (canvasGroup != null)
        {
            canvasGroup.alpha = 0;
        }
        // Hide snaps straight to the defocused scale instead of tweening, so the crosshair is
        // already at rest size when shown again.
        DefocusImmediate();
        displayStatus = false;
        focusOnMapIcon = false;
    }

    private void DefocusImmediate()
    {
        transform.DOKill();
        float mapZoomTierInfoCrosshairScaleMultiplier = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.GetMapZoomTierInfoCrosshairScaleMultiplier();
        float defocusScale = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.defocusScale * mapZoomTierInfoCrosshairScaleMultiplier;
        transform.localScale = new Vector3(defocusScale, defocusScale, defocusScale);
        focusOnMapIcon = false;
    }

    void IMapCameraZoomListener.OnMapCameraZoom(ViewEntity entity, float value, int zoomTierIndex)
    {
        // A zoom reapplies the defocus scale only when neither the focus flag nor a stored icon is
        // set; otherwise the focus scale is kept.
        if(!focusOnMapIcon && focusedMapIcon == null)
        {
            Defocus();
        }
    }
}
