/// <summary>
/// Builds and caches one matcher per View component, each matching entities that have that single
/// component, and forwards combined AllOf and AnyOf requests to Entitas. Each static property fills
/// its backing field on first read through CreateMatcher and returns that same instance on later
/// reads. ViewContext's GetGroup calls therefore keep getting one matcher object per component.
/// CreateMatcher attaches the lookup's componentNames so the matcher can show component names
/// instead of bare indices.
/// </summary>
public sealed class ViewMatcher {


    /// <summary>
    /// Backing fields for the lazily built matchers; each stays null until its property is first
    /// read, and the shown code never resets them.
    /// </summary>
    static Entitas.IMatcher<ViewEntity> _matcherCamera;
    static Entitas.IMatcher<ViewEntity> _matcherCameraRoot;
    static Entitas.IMatcher<ViewEntity> _matcherCameraShake;
    static Entitas.IMatcher<ViewEntity> _matcherCameraShakeIntensity;
    static Entitas.IMatcher<ViewEntity> _matcherCameraStacks;
    static Entitas.IMatcher<ViewEntity> _matcherCurrentCameraInfo;
    static Entitas.IMatcher<ViewEntity> _matcherImpulseSource;
    static Entitas.IMatcher<ViewEntity> _matcherInactive;
    static Entitas.IMatcher<ViewEntity> _matcherMainCamera;
    static Entitas.IMatcher<ViewEntity> _matcherMapCamera;
    static Entitas.IMatcher<ViewEntity> _matcherMapCameraMovement;
    static Entitas.IMatcher<ViewEntity> _matcherMapCameraSnapping;
    static Entitas.IMatcher<ViewEntity> _matcherMapCameraZoom;
    static Entitas.IMatcher<ViewEntity> _matcherMapCameraZoomListener;
    static Entitas.IMatcher<ViewEntity> _matcherMapIconSnapCandidates;
    static Entitas.IMatcher<ViewEntity> _matcherOverrideCameraEffect;
    static Entitas.IMatcher<ViewEntity> _matcherPosition;
    static Entitas.IMatcher<ViewEntity> _matcherVirtualCamera;

    /// <summary>
    /// Wraps Entitas AllOf for a single index and casts the result to the concrete Matcher type so
    /// it can set componentNames on it.
    /// </summary>
    static Entitas.IMatcher<ViewEntity> CreateMatcher(int index) {
        var matcher = (Entitas.Matcher<ViewEntity>)Entitas.Matcher<ViewEntity>.AllOf(index);
        // Assigns the lookup array itself rather than a copy, so names follow ViewComponentsLookup
        // order: index 11 shows as MapCameraSnapping.
        matcher.componentNames = ViewComponentsLookup.componentNames;
        return matcher;
    }

    /// <summary>
    /// The ?? assignment builds the matcher on first access; reading Camera twice calls
    /// CreateMatcher(0) once and returns the same object both times.
    /// </summary>
    public static Entitas.IMatcher<ViewEntity> Camera { get { return _matcherCamera ?? (_matcherCamera = CreateMatcher(ViewComponentsLookup.Camera)); } }
    public static Entitas.IMatcher<ViewEntity> CameraRoot { get { return _matcherCameraRoot ?? (_matcherCameraRoot = CreateMatcher(ViewComponentsLookup.CameraRoot)); } }
    public static Entitas.IMatcher<ViewEntity> CameraShake { get { return _matcherCameraShake ?? (_matcherCameraShake = CreateMatcher(ViewComponentsLookup.CameraShake)); } }
    public static Entitas.IMatcher<ViewEntity> CameraShakeIntensity { get { return _matcherCameraShakeIntensity ?? (_matcherCameraShakeIntensity = CreateMatcher(ViewComponentsLookup.CameraShakeIntensity)); } }
    public static Entitas.IMatcher<ViewEntity> CameraStacks { get { return _matcherCameraStacks ?? (_matcherCameraStacks = CreateMatcher(ViewComponentsLookup.CameraStacks)); } }
    public static Entitas.IMatcher<ViewEntity> CurrentCameraInfo { get { return _matcherCurrentCameraInfo ?? (_matcherCurrentCameraInfo = CreateMatcher(ViewComponentsLookup.CurrentCameraInfo)); } }
    public static Entitas.IMatcher<ViewEntity> ImpulseSource { get { return _matcherImpulseSource ?? (_matcherImpulseSource = CreateMatcher(ViewComponentsLookup.ImpulseSource)); } }
    public static Entitas.IMatcher<ViewEntity> Inactive { get { return _matcherInactive ?? (_matcherInactive = CreateMatcher(ViewComponentsLookup.Inactive)); } }
    public static Entitas.IMatcher<ViewEntity> MainCamera { get { return _matcherMainCamera ?? (_matcherMainCamera = CreateMatcher(ViewComponentsLookup.MainCamera)); } }
    public static Entitas.IMatcher<ViewEntity> MapCamera { get { return _matcherMapCamera ?? (_matcherMapCamera = CreateMatcher(ViewComponentsLookup.MapCamera)); } }
    public static Entitas.IMatcher<ViewEntity> MapCameraMovement { get { return _matcherMapCameraMovement ?? (_matcherMapCameraMovement = CreateMatcher(ViewComponentsLookup.MapCameraMovement)); } }
    public static Entitas.IMatcher<ViewEntity> MapCameraSnapping { get { return _matcherMapCameraSnapping ?? (_matcherMapCameraSnapping = CreateMatcher(ViewComponentsLookup.MapCameraSnapping)); } }
    public static Entitas.IMatcher<ViewEntity> MapCameraZoom { get { return _matcherMapCameraZoom ?? (_matcherMapCameraZoom = CreateMatcher(ViewComponentsLookup.MapCameraZoom)); } }
    public static Entitas.IMatcher<ViewEntity> MapCameraZoomListener { get { return _matcherMapCameraZoomListener ?? (_matcherMapCameraZoomListener = CreateMatcher(ViewComponentsLookup.MapCameraZoomListener)); } }
    public static Entitas.IMatcher<ViewEntity> MapIconSnapCandidates { get { return _matcherMapIconSnapCandidates ?? (_matcherMapIconSnapCandidates = CreateMatcher(ViewComponentsLookup.MapIconSnapCandidates)); } }
    public static Entitas.IMatcher<ViewEntity> OverrideCameraEffect { get { return _matcherOverrideCameraEffect ?? (_matcherOverrideCameraEffect = CreateMatcher(ViewComponentsLookup.OverrideCameraEffect)); } }
    public static Entitas.IMatcher<ViewEntity> Position { get { return _matcherPosition ?? (_matcherPosition = CreateMatcher(ViewComponentsLookup.Position)); } }
    /// <summary>
    /// VirtualCamera uses index 17, the last index below TotalComponents.
    /// </summary>
    public static Entitas.IMatcher<ViewEntity> VirtualCamera { get { return _matcherVirtualCamera ?? (_matcherVirtualCamera = CreateMatcher(ViewComponentsLookup.VirtualCamera)); } }

    /// <summary>
    /// Builds a matcher requiring every listed index; unlike the cached properties, this returns a
    /// new matcher on each call and does not set componentNames here.
    /// </summary>
    public static Entitas.IAllOfMatcher<ViewEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<ViewEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, such as MapCamera and Position, into one that needs both
    /// components.
    /// </summary>
    public static Entitas.IAllOfMatcher<ViewEntity> AllOf(params Entitas.IMatcher<ViewEntity>[] matchers) {
        return Entitas.Matcher<ViewEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities having at least one of the given indices, with a new matcher each call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<ViewEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<ViewEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Combines matchers so an entity matches if it has any of their components, such as Camera or
    /// VirtualCamera.
    /// </summary>
    public static Entitas.IAnyOfMatcher<ViewEntity> AnyOf(params Entitas.IMatcher<ViewEntity>[] matchers) {
        return Entitas.Matcher<ViewEntity>.AnyOf(matchers);
    }
}
