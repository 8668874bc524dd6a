/// <summary>
/// Holds the View entities and offers context-level shortcuts for components meant to sit on at
/// most one entity at a time. Each shortcut finds that entity through GetGroup with the matching
/// ViewMatcher matcher and then GetSingleEntity, which gives null when no entity has the component
/// and throws when more than one does. Set creates a new entity and throws if one already exists.
/// Replace updates the existing entity or falls back to Set, and Remove destroys the whole entity.
/// Flag components use a bool property instead, whose setter creates or destroys an entity to match
/// the value.
/// </summary>
public sealed class ViewContext : Entitas.Context<ViewEntity> {

    /// <summary>
    /// Passes TotalComponents as the component count, 0 as the first creation index, and a
    /// ContextInfo built from the lookup's name and type arrays. It also passes a factory giving
    /// each entity a SafeAERC reference counter and a factory that makes plain ViewEntity
    /// instances.
    /// </summary>
    public ViewContext()
        : base(
            ViewComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "View",
                ViewComponentsLookup.componentNames,
                ViewComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new ViewEntity()
        ) {
    }

// singleentity

    public ViewEntity cameraRootEntity { get { return GetGroup(ViewMatcher.CameraRoot).GetSingleEntity(); } }
    /// <summary>
    /// Dereferences cameraRootEntity directly, so reading this with no CameraRoot entity throws a
    /// NullReferenceException; check hasCameraRoot first.
    /// </summary>
    public CameraRootComponent cameraRoot { get { return cameraRootEntity.cameraRoot; } }
    /// <summary>
    /// True when exactly one entity has CameraRoot; with two or more, GetSingleEntity throws
    /// instead of this returning true.
    /// </summary>
    public bool hasCameraRoot { get { return cameraRootEntity != null; } }

    /// <summary>
    /// Creates a fresh entity, adds the component and returns the entity so the caller can add more
    /// to it; if the component already exists it throws an EntitasException rather than overwrite
    /// it.
    /// </summary>
    public ViewEntity SetCameraRoot(CameraRootBehaviour newValue) {
        if (hasCameraRoot) {
            throw new Entitas.EntitasException("Could not set CameraRoot!\n" + this + " already has an entity with CameraRootComponent!",
                "You should check if the context already has a cameraRootEntity before setting it or use context.ReplaceCameraRoot().");
        }
        var entity = CreateEntity();
        entity.AddCameraRoot(newValue);
        return entity;
    }

    /// <summary>
    /// Use this when the caller does not know whether the entity exists: with none it goes through
    /// SetCameraRoot, otherwise it replaces the component on the same existing entity.
    /// </summary>
    public void ReplaceCameraRoot(CameraRootBehaviour newValue) {
        var entity = cameraRootEntity;
        if (entity == null) {
            entity = SetCameraRoot(newValue);
        } else {
            entity.ReplaceCameraRoot(newValue);
        }
    }

    /// <summary>
    /// Destroys the entity holding CameraRoot, not just the component, so any other components on
    /// that entity go with it; with no such entity this throws a NullReferenceException.
    /// </summary>
    public void RemoveCameraRoot() {
        cameraRootEntity.Destroy();
    }

// singleentity

    public ViewEntity cameraShakeIntensityEntity { get { return GetGroup(ViewMatcher.CameraShakeIntensity).GetSingleEntity(); } }
    public CameraShakeIntensityComponent cameraShakeIntensity { get { return cameraShakeIntensityEntity.cameraShakeIntensity; } }
    public bool hasCameraShakeIntensity { get { return cameraShakeIntensityEntity != null; } }

    /// <summary>
    /// Calling this a second time without removing the first entity throws, so repeated updates
    /// should go through ReplaceCameraShakeIntensity.
    /// </summary>
    public ViewEntity SetCameraShakeIntensity(float newValue) {
        if (hasCameraShakeIntensity) {
            throw new Entitas.EntitasException("Could not set CameraShakeIntensity!\n" + this + " already has an entity with CameraShakeIntensityComponent!",
                "You should check if the context already has a cameraShakeIntensityEntity before setting it or use context.ReplaceCameraShakeIntensity().");
        }
        var entity = CreateEntity();
        entity.AddCameraShakeIntensity(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the entity on the first call and replaces its value on later calls; calling with 1f
    /// and then 0.5f leaves one entity, now holding 0.5f.
    /// </summary>
    public void ReplaceCameraShakeIntensity(float newValue) {
        var entity = cameraShakeIntensityEntity;
        if (entity == null) {
            entity = SetCameraShakeIntensity(newValue);
        } else {
            entity.ReplaceCameraShakeIntensity(newValue);
        }
    }

    public void RemoveCameraShakeIntensity() {
        cameraShakeIntensityEntity.Destroy();
    }

// singleentity

    public ViewEntity cameraStacksEntity { get { return GetGroup(ViewMatcher.CameraStacks).GetSingleEntity(); } }
    public CameraStacksComponent cameraStacks { get { return cameraStacksEntity.cameraStacks; } }
    public bool hasCameraStacks { get { return cameraStacksEntity != null; } }

    /// <summary>
    /// The three stacks go to AddCameraStacks in the order offset, FOV, rotation.
    /// </summary>
    public ViewEntity SetCameraStacks(CameraOffsetStack newOffsetStack, CameraFovStack newFovStack, CameraRotationStack newRotationStack) {
        if (hasCameraStacks) {
            throw new Entitas.EntitasException("Could not set CameraStacks!\n" + this + " already has an entity with CameraStacksComponent!",
                "You should check if the context already has a cameraStacksEntity before setting it or use context.ReplaceCameraStacks().");
        }
        var entity = CreateEntity();
        entity.AddCameraStacks(newOffsetStack, newFovStack, newRotationStack);
        return entity;
    }

    /// <summary>
    /// All three stacks are replaced on every call, so changing one means passing the current
    /// values of the other two.
    /// </summary>
    public void ReplaceCameraStacks(CameraOffsetStack newOffsetStack, CameraFovStack newFovStack, CameraRotationStack newRotationStack) {
        var entity = cameraStacksEntity;
        if (entity == null) {
            entity = SetCameraStacks(newOffsetStack, newFovStack, newRotationStack);
        } else {
            entity.ReplaceCameraStacks(newOffsetStack, newFovStack, newRotationStack);
        }
    }

    public void RemoveCameraStacks() {
        cameraStacksEntity.Destroy();
    }

// singleentity

    public ViewEntity currentCameraInfoEntity { get { return GetGroup(ViewMatcher.CurrentCameraInfo).GetSingleEntity(); } }
    public CurrentCameraInfoComponent currentCameraInfo { get { return currentCameraInfoEntity.currentCameraInfo; } }
    public bool hasCurrentCameraInfo { get { return currentCameraInfoEntity != null; } }

    /// <summary>
    /// Passes the eight values in the order zone FOV, offset and rotation, then ship FOV, offset
    /// and rotation, then multiplayer FOV and offset. Several share a type, so two swapped
    /// arguments still compile.
    /// </summary>
    public ViewEntity SetCurrentCameraInfo(CameraFovStackInfo newZoneFovInfo, CameraOffsetStackInfo newZoneOffsetInfo, CameraRotationStackInfo newZoneRotationInfo, CameraFovStackInfo newShipFovInfo, CameraOffsetStackInfo newShipOffsetInfo, CameraRotationStackInfo newShipRotationInfo, CameraFovStackInfo newMultiplayerFovInfo, CameraOffsetStackInfo newMultiplayerOffsetStackInfo) {
        if (hasCurrentCameraInfo) {
            throw new Entitas.EntitasException("Could not set CurrentCameraInfo!\n" + this + " already has an entity with CurrentCameraInfoComponent!",
                "You should check if the context already has a currentCameraInfoEntity before setting it or use context.ReplaceCurrentCameraInfo().");
        }
        var entity = CreateEntity();
        entity.AddCurrentCameraInfo(newZoneFovInfo, newZoneOffsetInfo, newZoneRotationInfo, newShipFovInfo, newShipOffsetInfo, newShipRotationInfo, newMultiplayerFovInfo, newMultiplayerOffsetStackInfo);
        return entity;
    }

    /// <summary>
    /// All eight values are replaced together, so changing one means resupplying the other seven.
    /// </summary>
    public void ReplaceCurrentCameraInfo(CameraFovStackInfo newZoneFovInfo, CameraOffsetStackInfo newZoneOffsetInfo, CameraRotationStackInfo newZoneRotationInfo, CameraFovStackInfo newShipFovInfo, CameraOffsetStackInfo newShipOffsetInfo, CameraRotationStackInfo newShipRotationInfo, CameraFovStackInfo newMultiplayerFovInfo, CameraOffsetStackInfo newMultiplayerOffsetStackInfo) {
        var entity = currentCameraInfoEntity;
        if (entity == null) {
            entity = SetCurrentCameraInfo(newZoneFovInfo, newZoneOffsetInfo, newZoneRotationInfo, newShipFovInfo, newShipOffsetInfo, newShipRotationInfo, newMultiplayerFovInfo, newMultiplayerOffsetStackInfo);
        } else {
            entity.ReplaceCurrentCameraInfo(newZoneFovInfo, newZoneOffsetInfo, newZoneRotationInfo, newShipFovInfo, newShipOffsetInfo, newShipRotationInfo, newMultiplayerFovInfo, newMultiplayerOffsetStackInfo);
        }
    }

    public void RemoveCurrentCameraInfo() {
        currentCameraInfoEntity.Destroy();
    }

// singleentity

    public ViewEntity mainCameraEntity { get { return GetGroup(ViewMatcher.MainCamera).GetSingleEntity(); } }
    /// <summary>
    /// MainCamera carries no data, so it is exposed as a bool that tells whether a flagged entity
    /// exists.
    /// </summary>
    public bool isMainCamera {
        get { return mainCameraEntity != null; }
        set {
            var entity = mainCameraEntity;
            // Acts only when the requested value differs from the current state, so setting true
            // twice makes one entity, not two, and setting false with none present does nothing.
            if (value != (entity != null)) {
                if (value) {
                    // The flag goes on a brand-new entity, not on any existing camera entity.
                    CreateEntity().isMainCamera = true;
                } else {
                    // Turning the flag off destroys that entity, so any other components added to
                    // it are lost too.
                    entity.Destroy();
                }
            }
        }
    }

// singleentity

    public ViewEntity mapCameraEntity { get { return GetGroup(ViewMatcher.MapCamera).GetSingleEntity(); } }
    public MapCameraComponent mapCamera { get { return mapCameraEntity.mapCamera; } }
    public bool hasMapCamera { get { return mapCameraEntity != null; } }

    /// <summary>
    /// Throws an EntitasException if a MapCamera entity already exists.
    /// </summary>
    public ViewEntity SetMapCamera(MapCameraBehaviour newValue) {
        if (hasMapCamera) {
            throw new Entitas.EntitasException("Could not set MapCamera!\n" + this + " already has an entity with MapCameraComponent!",
                "You should check if the context already has a mapCameraEntity before setting it or use context.ReplaceMapCamera().");
        }
        var entity = CreateEntity();
        entity.AddMapCamera(newValue);
        return entity;
    }

    public void ReplaceMapCamera(MapCameraBehaviour newValue) {
        var entity = mapCameraEntity;
        if (entity == null) {
            entity = SetMapCamera(newValue);
        } else {
            entity.ReplaceMapCamera(newValue);
        }
    }

    public void RemoveMapCamera() {
        mapCameraEntity.Destroy();
    }

// singleentity

    public ViewEntity mapCameraMovementEntity { get { return GetGroup(ViewMatcher.MapCameraMovement).GetSingleEntity(); } }
    public MapCameraMovementComponent mapCameraMovement { get { return mapCameraMovementEntity.mapCameraMovement; } }
    public bool hasMapCameraMovement { get { return mapCameraMovementEntity != null; } }

    /// <summary>
    /// Speed and direction are stored together, and a second call throws instead of updating.
    /// </summary>
    public ViewEntity SetMapCameraMovement(float newSpeed, UnityEngine.Vector3 newDir) {
        if (hasMapCameraMovement) {
            throw new Entitas.EntitasException("Could not set MapCameraMovement!\n" + this + " already has an entity with MapCameraMovementComponent!",
                "You should check if the context already has a mapCameraMovementEntity before setting it or use context.ReplaceMapCameraMovement().");
        }
        var entity = CreateEntity();
        entity.AddMapCameraMovement(newSpeed, newDir);
        return entity;
    }

    /// <summary>
    /// Both fields are replaced each call, so changing only the direction still needs the current
    /// speed.
    /// </summary>
    public void ReplaceMapCameraMovement(float newSpeed, UnityEngine.Vector3 newDir) {
        var entity = mapCameraMovementEntity;
        if (entity == null) {
            entity = SetMapCameraMovement(newSpeed, newDir);
        } else {
            entity.ReplaceMapCameraMovement(newSpeed, newDir);
        }
    }

    public void RemoveMapCameraMovement() {
        mapCameraMovementEntity.Destroy();
    }

// singleentity

    public ViewEntity mapCameraSnappingEntity { get { return GetGroup(ViewMatcher.MapCameraSnapping).GetSingleEntity(); } }
    public bool isMapCameraSnapping {
        get { return mapCameraSnappingEntity != null; }
        set {
            var entity = mapCameraSnappingEntity;
            // Same pattern as isMainCamera: true creates an entity only if none exists, false
            // destroys it only if one does.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isMapCameraSnapping = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

// singleentity

    public ViewEntity mapCameraZoomEntity { get { return GetGroup(ViewMatcher.MapCameraZoom).GetSingleEntity(); } }
    public MapCameraZoomComponent mapCameraZoom { get { return mapCameraZoomEntity.mapCameraZoom; } }
    public bool hasMapCameraZoom { get { return mapCameraZoomEntity != null; } }

    /// <summary>
    /// Stores the float value and the tier index in one component.
    /// </summary>
    public ViewEntity SetMapCameraZoom(float newValue, int newZoomTierIndex) {
        if (hasMapCameraZoom) {
            throw new Entitas.EntitasException("Could not set MapCameraZoom!\n" + this + " already has an entity with MapCameraZoomComponent!",
                "You should check if the context already has a mapCameraZoomEntity before setting it or use context.ReplaceMapCameraZoom().");
        }
        var entity = CreateEntity();
        entity.AddMapCameraZoom(newValue, newZoomTierIndex);
        return entity;
    }

    /// <summary>
    /// Replaces value and tier index together, so callers updating either pass both.
    /// </summary>
    public void ReplaceMapCameraZoom(float newValue, int newZoomTierIndex) {
        var entity = mapCameraZoomEntity;
        if (entity == null) {
            entity = SetMapCameraZoom(newValue, newZoomTierIndex);
        } else {
            entity.ReplaceMapCameraZoom(newValue, newZoomTierIndex);
        }
    }

    public void RemoveMapCameraZoom() {
        mapCameraZoomEntity.Destroy();
    }

// singleentity

    public ViewEntity mapIconSnapCandidatesEntity { get { return GetGroup(ViewMatcher.MapIconSnapCandidates).GetSingleEntity(); } }
    public MapIconSnapCandidatesComponent mapIconSnapCandidates { get { return mapIconSnapCandidatesEntity.mapIconSnapCandidates; } }
    public bool hasMapIconSnapCandidates { get { return mapIconSnapCandidatesEntity != null; } }

    /// <summary>
    /// Hands the given HashSet straight to AddMapIconSnapCandidates; this method makes no copy of
    /// it.
    /// </summary>
    public ViewEntity SetMapIconSnapCandidates(System.Collections.Generic.HashSet<MapIcon> newValue) {
        if (hasMapIconSnapCandidates) {
            throw new Entitas.EntitasException("Could not set MapIconSnapCandidates!\n" + this + " already has an entity with MapIconSnapCandidatesComponent!",
                "You should check if the context already has a mapIconSnapCandidatesEntity before setting it or use context.ReplaceMapIconSnapCandidates().");
        }
        var entity = CreateEntity();
        entity.AddMapIconSnapCandidates(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the entity on the first call, otherwise replaces the set on it.
    /// </summary>
    public void ReplaceMapIconSnapCandidates(System.Collections.Generic.HashSet<MapIcon> newValue) {
        var entity = mapIconSnapCandidatesEntity;
        if (entity == null) {
            entity = SetMapIconSnapCandidates(newValue);
        } else {
            entity.ReplaceMapIconSnapCandidates(newValue);
        }
    }

    /// <summary>
    /// Destroys the whole entity and throws a NullReferenceException when none exists.
    /// </summary>
    public void RemoveMapIconSnapCandidates() {
        mapIconSnapCandidatesEntity.Destroy();
    }

// singleentity

    public ViewEntity overrideCameraEffectEntity { get { return GetGroup(ViewMatcher.OverrideCameraEffect).GetSingleEntity(); } }
    public bool isOverrideCameraEffect {
        get { return overrideCameraEffectEntity != null; }
        set {
            var entity = overrideCameraEffectEntity;
            // Switching on creates a new flagged entity, and switching off destroys it with any
            // other components it has; setting the current value again does nothing.
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isOverrideCameraEffect = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }
}
