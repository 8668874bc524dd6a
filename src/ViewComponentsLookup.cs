/// <summary>
/// Assigns each View-context component a fixed integer index from 0 to 17, and keeps two parallel
/// arrays that hold each component's name and type at that same index. TotalComponents, 18, is one
/// past the highest index and is what ViewContext passes as its component count, so every index
/// must stay below it. ViewContext hands both arrays to its ContextInfo, and ViewMatcher attaches
/// componentNames to each matcher it builds, so a name is found by indexing:
/// componentNames[ViewComponentsLookup.MapCamera] gives "MapCamera". Adding, removing or reordering
/// a component means changing the constants, TotalComponents and both arrays together, or an index
/// will point at the wrong name or type.
/// </summary>
public static class ViewComponentsLookup {

    public const int Camera = 0;
    public const int CameraRoot = 1;
    public const int CameraShake = 2;
    public const int CameraShakeIntensity = 3;
    public const int CameraStacks = 4;
    public const int CurrentCameraInfo = 5;
    public const int ImpulseSource = 6;
    public const int Inactive = 7;
    public const int MainCamera = 8;
    public const int MapCamera = 9;
    public const int MapCameraMovement = 10;
    public const int MapCameraSnapping = 11;
    public const int MapCameraZoom = 12;
    public const int MapCameraZoomListener = 13;
    public const int MapIconSnapCandidates = 14;
    public const int OverrideCameraEffect = 15;
    public const int Position = 16;
    public const int VirtualCamera = 17;

    public const int TotalComponents = 18;

    public static readonly string[] componentNames = {
        "Camera",
        "CameraRoot",
        "CameraShake",
        "CameraShakeIntensity",
        "CameraStacks",
        "CurrentCameraInfo",
        "ImpulseSource",
        "Inactive",
        "MainCamera",
        "MapCamera",
        "MapCameraMovement",
        "MapCameraSnapping",
        "MapCameraZoom",
        "MapCameraZoomListener",
        "MapIconSnapCandidates",
        "OverrideCameraEffect",
        "Position",
        "VirtualCamera"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(CameraComponent),
        typeof(CameraRootComponent),
        typeof(CameraShakeComponent),
        typeof(CameraShakeIntensityComponent),
        typeof(CameraStacksComponent),
        typeof(CurrentCameraInfoComponent),
        typeof(ImpulseSourceComponent),
        typeof(InactiveComponent),
        typeof(MainCameraComponent),
        typeof(MapCameraComponent),
        typeof(MapCameraMovementComponent),
        typeof(MapCameraSnappingComponent),
        typeof(MapCameraZoomComponent),
        typeof(MapCameraZoomListenerComponent),
        typeof(MapIconSnapCandidatesComponent),
        typeof(OverrideCameraEffectComponent),
        typeof(PositionComponent),
        typeof(VirtualCameraComponent)
    };
}
