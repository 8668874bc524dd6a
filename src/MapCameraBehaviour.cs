/*
 * Holds the map view's cameras and the box collider used as the Cinemachine confiner, and reshapes
 * that box as the map zooms or follows a target. Awake records the original damping and box size
 * and center, then switches the cameras off. RefreshCinemachineConfinerBoundsCollider tweens the
 * box back to its original center at the current zoom tier's size.
 * ExpandConfinerBoundsColliderForCameraFollowTarget grows it at once to take in the follow target.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;

public class MapCameraBehaviour : EntitasMono<ViewEntity, ViewContext>
{
    public GameObject root;
    public Transform followTarget;
    public Camera mapMainCam;
    public CinemachineVirtualCamera virtualCam;

    public Camera renderToTextureCam;

    public BoxCollider cinemachineConfineBounds;
    public CinemachineConfiner confiner;
    public Vector3 originalDampValues;
    Vector3 originalConfinerBoundsSize;
    Vector3 originalConfinerBoundsCenter;
    public static Vector3 testDebugPt;
    public static Vector3 testDebugRay;

    private void Awake()
    {
        CinemachineFramingTransposer cft = virtualCam.GetCinemachineComponent<CinemachineFramingTransposer>();
        originalDampValues.x = cft.m_XDamping;
        originalDampValues.y = cft.m_YDamping;
        originalDampValues.z = cft.m_ZDamping;
        originalConfinerBoundsSize = cinemachineConfineBounds.size;
        originalConfinerBoundsCenter = cinemachineConfineBounds.center;
        // The cameras start off until something calls ToggleCameraAssets(true).
        ToggleCameraAssets(false);
    }

    private void Start()
    {
        MapHelper.ResetMapUICamToOverworld();
    }

    public void RefreshCinemachineConfinerBoundsCollider(bool playAnim)
    {
        ViewEntity mapCamEntity = Contexts.sharedInstance.view.mapCameraEntity;
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;

        int zoomTierIndex = mapCamEntity.mapCameraZoom.zoomTierIndex;
        MapConfig.MapZoomTierInfo zoomTierInfo = mapConfig.mapZoomTierInfoTable[zoomTierIndex];


        MapCameraBehaviour mapCamBeh = Contexts.sharedInstance.view.mapCamera.value;

        // A zero duration applies the new box without animation.
        float dur = playAnim ? mapConfig.confinerTweenDuration : 0f;

        // Set here and cleared by the size tween's OnComplete below.
        Contexts.sharedInstance.gUI.isMapUIRestoringConfiner = true;
        cinemachineConfineBounds.DOKill();
        // While touch scrolling is active, the box is left as it is.
        if (!MapHelper.IsMapTouchScrollingActive())
        {
            mapCamBeh.virtualCam.GetComponent<CinemachineConfiner>().m_Damping = mapConfig.refocusPostZoomDamping;
            mapCamBeh.cinemachineConfineBounds.transform.DOKill();
            float multiplierScaleX = zoomTierInfo.confineBoundsScale.x;
            float multiplierScaleZ = zoomTierInfo.confineBoundsScale.z;
            // Low-resolution screens use their own per-axis scale: a width under 1280 replaces the
            // x scale and a height under 720 replaces the z scale, each checked separately.
            if (Screen.width < 1280)
            {
                multiplierScaleX = zoomTierInfo.lowResConfineBoundsScaleX;
            }
            if (Screen.height < 720)
            {
                multiplierScaleZ = zoomTierInfo.lowResConfineBoundsScaleZ;
            }
            // Height is set to zero; e.g. original size (100, 10, 80) with scales 1.5 and 2 gives
            // (150, 0, 160).
            Vector3 newZoomTierSize = new Vector3(originalConfinerBoundsSize.x * multiplierScaleX, 0, originalConfinerBoundsSize.z * multiplierScaleZ);
            // SetUpdate(true) runs these tweens on unscaled time, so they still play when the time
            // scale is zero.
            DOTween.To(
                () => cinemachineConfineBounds.center,
                x => cinemachineConfineBounds.center = x,
                originalConfinerBoundsCenter, dur).SetUpdate(true);
            DOTween.To(
                () => cinemachineConfineBounds.size,
                x => cinemachineConfineBounds.size = x,
                newZoomTierSize, dur).SetUpdate(true)
            .OnUpdate(() =>
            {
                // Each step of the size tween sets the confiner damping to zero, replacing the
                // refocus damping set above.
                mapCamBeh.virtualCam.GetComponent<CinemachineConfiner>().m_Damping = 0;

            }).OnComplete(() =>
            {
                Contexts.sharedInstance.gUI.isMapUIRestoringConfiner = false;
            });
        }


    }

    public void ExpandConfinerBoundsColliderForCameraFollowTarget()
    {
        MapConfig mapConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig;
        ViewEntity mapCamEntity = Contexts.sharedInstance.view.mapCameraEntity;
        MapUIWorldSceneController mapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;
        int zoomTierIndex = mapCamEntity.mapCameraZoom.zoomTierIndex;

        MapCameraBehaviour mapCamBeh = Contexts.sharedInstance.view.mapCamera.value;
        Transform focusTarget = mapCamBeh.followTarget;

        mapUIWorldSceneController.mapCamFollowTargetConfiner.DOKill();
        cinemachineConfineBounds.DOKill();
        BoxCollider b = mapCamBeh.cinemachineConfineBounds;
        Vector3 focusTargetPos = focusTarget.position;
        // The target is moved to the box's height so that encapsulating it widens the box only in
        // x and z; e.g. a box spanning x -50 to 50 and a target at x 70 ends with size 120 and
        // center 10.
        focusTargetPos.y = mapCamBeh.cinemachineConfineBounds.transform.position.y;
        Bounds assembledBounds = b.bounds;

        assembledBounds.Encapsulate(focusTargetPos);
        b.center = new Vector3(assembledBounds.center.x, 0, assembledBounds.center.z);
        // The center's y is reset to zero and the height restored to the original, so only the
        // horizontal footprint changes.
        b.size = new Vector3(assembledBounds.size.x, originalConfinerBoundsSize.y, assembledBounds.size.z);

        mapCamBeh.cinemachineConfineBounds = b;
    }

    public void ToggleCameraAssets(bool value)
    {
        virtualCam.enabled = value;
        mapMainCam.enabled = value;
    }

    protected override void Link(ViewEntity entity)
    {
        entity.AddMapCamera(this);
        entity.AddCamera(mapMainCam);
        entity.AddMapCameraMovement(0, new Vector3(0, 0, 0));
        entity.AddMapCameraZoom(0, 0);
        entity.AddMapIconSnapCandidates(new System.Collections.Generic.HashSet<MapIcon>());
        // Starts inactive, so systems whose groups exclude Inactive, such as the map collider
        // handler, skip it until the flag is cleared.
        entity.isInactive = true;
    }

    private void OnDrawGizmos()
    {
        // Draws blue spheres at each adjusted frustum point and a white one at the static debug
        // point.
        Vector3[] actualFrustum = MapHelper.GetMapCameraAdjustedFrustum();
        foreach (var pt in actualFrustum)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(pt, 2.5f);
        }

        Gizmos.color = Color.white;
        Gizmos.DrawSphere(testDebugPt, 3f);

    }
}
