/*
 * Gives view-context entities typed access to camera, map-camera and position data, with each
 * component kept at a fixed slot index from ViewComponentsLookup. Data components share one shape:
 * a has-property tests the slot and a getter casts it. Add fills a pooled instance and throws if
 * the slot is taken; Replace fills a pooled instance and either adds or swaps; Remove clears the
 * slot. Flag components are bool properties that add or remove a shared instance only when the
 * value really changes. The map-camera zoom listener list also has per-listener helpers that
 * change the stored list in place and then replace the component, so a replaced event still fires.
 */
using System.Collections.Generic;
using Cinemachine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

public sealed class ViewEntity : Entity, IInactiveEntity, IPositionEntity
{
    /// <summary>
    /// These four single instances are shared by every ViewEntity. A flag setter falls back to one
    /// of them only when the context's pool for that index is empty, so turning a flag on never
    /// allocates.
    /// </summary>
    private static readonly InactiveComponent inactiveComponent = new InactiveComponent();
    private static readonly MainCameraComponent mainCameraComponent = new MainCameraComponent();
    private static readonly MapCameraSnappingComponent mapCameraSnappingComponent = new MapCameraSnappingComponent();
    private static readonly OverrideCameraEffectComponent overrideCameraEffectComponent = new OverrideCameraEffectComponent();

    //Camera
    public CameraComponent camera { get { return (CameraComponent)GetComponent(ViewComponentsLookup.Camera); } }
    /// <summary>
    /// Test hasCamera before reading camera, because Entitas' GetComponent throws when the slot is
    /// empty instead of returning null.
    /// </summary>
    public bool hasCamera { get { return HasComponent(ViewComponentsLookup.Camera); } }

    /// <summary>
    /// CreateComponent pops a recycled CameraComponent from this index's pool or makes a new one,
    /// so every field must be written here or a former owner's value would survive. AddComponent
    /// throws if the entity already has a camera or is no longer enabled.
    /// </summary>
    public void AddCamera(Camera newValue)
    {
        var index = ViewComponentsLookup.Camera;
        var component = (CameraComponent)CreateComponent(index, typeof(CameraComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not a camera is present. ReplaceComponent adds when the slot is empty;
    /// otherwise it swaps in the new instance, pushes the old one back to the pool and raises a
    /// replaced event even if the value is unchanged.
    /// </summary>
    public void ReplaceCamera(Camera newValue)
    {
        var index = ViewComponentsLookup.Camera;
        var component = (CameraComponent)CreateComponent(index, typeof(CameraComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Throws if no camera component is present. The removed instance goes back to the pool, where
    /// a later CreateComponent for this index can reuse it.
    /// </summary>
    public void RemoveCamera()
    {
        RemoveComponent(ViewComponentsLookup.Camera);
    }

    //CameraRoot
    public CameraRootComponent cameraRoot { get { return (CameraRootComponent)GetComponent(ViewComponentsLookup.CameraRoot); } }
    public bool hasCameraRoot { get { return HasComponent(ViewComponentsLookup.CameraRoot); } }

    public void AddCameraRoot(CameraRootBehaviour newValue)
    {
        var index = ViewComponentsLookup.CameraRoot;
        var component = (CameraRootComponent)CreateComponent(index, typeof(CameraRootComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing the same behaviour again still builds a fresh component instance, so groups and
    /// listeners that watch CameraRoot register a change.
    /// </summary>
    public void ReplaceCameraRoot(CameraRootBehaviour newValue)
    {
        var index = ViewComponentsLookup.CameraRoot;
        var component = (CameraRootComponent)CreateComponent(index, typeof(CameraRootComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraRoot()
    {
        RemoveComponent(ViewComponentsLookup.CameraRoot);
    }

    //CameraShake
    public CameraShakeComponent cameraShake { get { return (CameraShakeComponent)GetComponent(ViewComponentsLookup.CameraShake); } }
    public bool hasCameraShake { get { return HasComponent(ViewComponentsLookup.CameraShake); } }

    /// <summary>
    /// Stores all six shake parameters in one component. To change one field, call
    /// ReplaceCameraShake and pass the other five back from cameraShake; for example,
    /// ReplaceCameraShake(0.5f, cameraShake.frequencyGain, cameraShake.velocity,
    /// cameraShake.attackTime, cameraShake.sustainTime, cameraShake.decayTime) lowers only the
    /// amplitude gain.
    /// </summary>
    public void AddCameraShake(float newAmplitudeGain, float newFrequencyGain, Vector3 newVelocity, float newAttackTime, float newSustainTime, float newDecayTime)
    {
        var index = ViewComponentsLookup.CameraShake;
        var component = (CameraShakeComponent)CreateComponent(index, typeof(CameraShakeComponent));
        component.amplitudeGain = newAmplitudeGain;
        component.frequencyGain = newFrequencyGain;
        component.velocity = newVelocity;
        component.attackTime = newAttackTime;
        component.sustainTime = newSustainTime;
        component.decayTime = newDecayTime;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is set on the new instance before ReplaceComponent runs, so observers of the
    /// replaced event never see a half-filled shake.
    /// </summary>
    public void ReplaceCameraShake(float newAmplitudeGain, float newFrequencyGain, Vector3 newVelocity, float newAttackTime, float newSustainTime, float newDecayTime)
    {
        var index = ViewComponentsLookup.CameraShake;
        var component = (CameraShakeComponent)CreateComponent(index, typeof(CameraShakeComponent));
        component.amplitudeGain = newAmplitudeGain;
        component.frequencyGain = newFrequencyGain;
        component.velocity = newVelocity;
        component.attackTime = newAttackTime;
        component.sustainTime = newSustainTime;
        component.decayTime = newDecayTime;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraShake()
    {
        RemoveComponent(ViewComponentsLookup.CameraShake);
    }

    //CameraShakeIntensity
    public CameraShakeIntensityComponent cameraShakeIntensity { get { return (CameraShakeIntensityComponent)GetComponent(ViewComponentsLookup.CameraShakeIntensity); } }
    public bool hasCameraShakeIntensity { get { return HasComponent(ViewComponentsLookup.CameraShakeIntensity); } }

    /// <summary>
    /// Intensity lives in its own component, apart from CameraShake, so it can be added, replaced
    /// or removed without touching the shake parameters.
    /// </summary>
    public void AddCameraShakeIntensity(float newValue)
    {
        var index = ViewComponentsLookup.CameraShakeIntensity;
        var component = (CameraShakeIntensityComponent)CreateComponent(index, typeof(CameraShakeIntensityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCameraShakeIntensity(float newValue)
    {
        var index = ViewComponentsLookup.CameraShakeIntensity;
        var component = (CameraShakeIntensityComponent)CreateComponent(index, typeof(CameraShakeIntensityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraShakeIntensity()
    {
        RemoveComponent(ViewComponentsLookup.CameraShakeIntensity);
    }

    //CameraStacks
    public CameraStacksComponent cameraStacks { get { return (CameraStacksComponent)GetComponent(ViewComponentsLookup.CameraStacks); } }
    public bool hasCameraStacks { get { return HasComponent(ViewComponentsLookup.CameraStacks); } }

    /// <summary>
    /// Offset, FOV and rotation stacks are stored side by side. A replace swaps all three at once,
    /// so pass the current ones back for any stack that should stay.
    /// </summary>
    public void AddCameraStacks(CameraOffsetStack newOffsetStack, CameraFovStack newFovStack, CameraRotationStack newRotationStack)
    {
        var index = ViewComponentsLookup.CameraStacks;
        var component = (CameraStacksComponent)CreateComponent(index, typeof(CameraStacksComponent));
        component.offsetStack = newOffsetStack;
        component.fovStack = newFovStack;
        component.rotationStack = newRotationStack;
        AddComponent(index, component);
    }

    public void ReplaceCameraStacks(CameraOffsetStack newOffsetStack, CameraFovStack newFovStack, CameraRotationStack newRotationStack)
    {
        var index = ViewComponentsLookup.CameraStacks;
        var component = (CameraStacksComponent)CreateComponent(index, typeof(CameraStacksComponent));
        component.offsetStack = newOffsetStack;
        component.fovStack = newFovStack;
        component.rotationStack = newRotationStack;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraStacks()
    {
        RemoveComponent(ViewComponentsLookup.CameraStacks);
    }

    //CurrentCameraInfo
    public CurrentCameraInfoComponent currentCameraInfo { get { return (CurrentCameraInfoComponent)GetComponent(ViewComponentsLookup.CurrentCameraInfo); } }
    public bool hasCurrentCameraInfo { get { return HasComponent(ViewComponentsLookup.CurrentCameraInfo); } }

    /// <summary>
    /// Several arguments share a type: three FOV infos, three offset infos and two rotation infos.
    /// Only their order, zone then ship then multiplayer, tells the sets apart.
    /// </summary>
    public void AddCurrentCameraInfo(CameraFovStackInfo newZoneFovInfo, CameraOffsetStackInfo newZoneOffsetInfo, CameraRotationStackInfo newZoneRotationInfo, CameraFovStackInfo newShipFovInfo, CameraOffsetStackInfo newShipOffsetInfo, CameraRotationStackInfo newShipRotationInfo, CameraFovStackInfo newMultiplayerFovInfo, CameraOffsetStackInfo newMultiplayerOffsetStackInfo)
    {
        var index = ViewComponentsLookup.CurrentCameraInfo;
        var component = (CurrentCameraInfoComponent)CreateComponent(index, typeof(CurrentCameraInfoComponent));
        component.zoneFovInfo = newZoneFovInfo;
        component.zoneOffsetInfo = newZoneOffsetInfo;
        component.zoneRotationInfo = newZoneRotationInfo;
        component.shipFovInfo = newShipFovInfo;
        component.shipOffsetInfo = newShipOffsetInfo;
        component.shipRotationInfo = newShipRotationInfo;
        component.multiplayerFovInfo = newMultiplayerFovInfo;
        component.multiplayerOffsetStackInfo = newMultiplayerOffsetStackInfo;
        AddComponent(index, component);
    }

    /// <summary>
    /// Multiplayer carries no rotation info. A replace writes all eight fields together, so a
    /// caller that updates only the ship set must pass the zone and multiplayer values back from
    /// currentCameraInfo.
    /// </summary>
    public void ReplaceCurrentCameraInfo(CameraFovStackInfo newZoneFovInfo, CameraOffsetStackInfo newZoneOffsetInfo, CameraRotationStackInfo newZoneRotationInfo, CameraFovStackInfo newShipFovInfo, CameraOffsetStackInfo newShipOffsetInfo, CameraRotationStackInfo newShipRotationInfo, CameraFovStackInfo newMultiplayerFovInfo, CameraOffsetStackInfo newMultiplayerOffsetStackInfo)
    {
        var index = ViewComponentsLookup.CurrentCameraInfo;
        var component = (CurrentCameraInfoComponent)CreateComponent(index, typeof(CurrentCameraInfoComponent));
        component.zoneFovInfo = newZoneFovInfo;
        component.zoneOffsetInfo = newZoneOffsetInfo;
        component.zoneRotationInfo = newZoneRotationInfo;
        component.shipFovInfo = newShipFovInfo;
        component.shipOffsetInfo = newShipOffsetInfo;
        component.shipRotationInfo = newShipRotationInfo;
        component.multiplayerFovInfo = newMultiplayerFovInfo;
        component.multiplayerOffsetStackInfo = newMultiplayerOffsetStackInfo;
        ReplaceComponent(index, component);
    }

    public void RemoveCurrentCameraInfo()
    {
        RemoveComponent(ViewComponentsLookup.CurrentCameraInfo);
    }

    //ImpulseSource
    public ImpulseSourceComponent impulseSource { get { return (ImpulseSourceComponent)GetComponent(ViewComponentsLookup.ImpulseSource); } }
    public bool hasImpulseSource { get { return HasComponent(ViewComponentsLookup.ImpulseSource); } }

    public void AddImpulseSource(CinemachineImpulseSource newValue)
    {
        // The lookup index selects both the entity slot and the component pool, so Add, Replace
        // and Remove for one component must all use the same index.
        var index = ViewComponentsLookup.ImpulseSource;
        var component = (ImpulseSourceComponent)CreateComponent(index, typeof(ImpulseSourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceImpulseSource(CinemachineImpulseSource newValue)
    {
        var index = ViewComponentsLookup.ImpulseSource;
        var component = (ImpulseSourceComponent)CreateComponent(index, typeof(ImpulseSourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveImpulseSource()
    {
        RemoveComponent(ViewComponentsLookup.ImpulseSource);
    }

    //Inactive
    public bool isInactive
    {
        get { return HasComponent(ViewComponentsLookup.Inactive); }
        set
        {
            // Comparing first makes the setter idempotent, since AddComponent would throw on a
            // second true and RemoveComponent on a second false. For example, setting isInactive
            // to true twice adds the flag once, and the second assignment does nothing.
            if (value != isInactive)
            {
                var index = ViewComponentsLookup.Inactive;
                if (value)
                {
                    // Pops a pooled instance if this index's pool has one, otherwise uses the
                    // static shared instance. Nothing is written to it, so the same object can sit
                    // on many entities at once.
                    var stack = GetComponentPool(index);
                    var component = stack.Count > 0
                            ? stack.Pop()
                            : inactiveComponent;

                    AddComponent(index, component);
                }
                else
                {
                    // Removal pushes the instance back into the pool, so the static shared object
                    // can later be popped from there by any view entity.
                    RemoveComponent(index);
                }
            }
        }
    }

    //MainCamera
    public bool isMainCamera
    {
        // Reading a flag never throws, unlike the data getters, because it only tests whether the
        // slot is filled.
        get { return HasComponent(ViewComponentsLookup.MainCamera); }
        set
        {
            // The same guarded toggle as isInactive. Only this entity's flag is checked, so more
            // than one entity can carry MainCamera at the same time.
            if (value != isMainCamera)
            {
                var index = ViewComponentsLookup.MainCamera;
                if (value)
                {
                    var stack = GetComponentPool(index);
                    var component = stack.Count > 0
                            ? stack.Pop()
                            : mainCameraComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    //MapCamera
    public MapCameraComponent mapCamera { get { return (MapCameraComponent)GetComponent(ViewComponentsLookup.MapCamera); } }
    public bool hasMapCamera { get { return HasComponent(ViewComponentsLookup.MapCamera); } }

    /// <summary>
    /// Stores a reference to the MapCameraBehaviour; as with the other Add methods, a second add on
    /// the same entity throws.
    /// </summary>
    public void AddMapCamera(MapCameraBehaviour newValue)
    {
        var index = ViewComponentsLookup.MapCamera;
        var component = (MapCameraComponent)CreateComponent(index, typeof(MapCameraComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapCamera(MapCameraBehaviour newValue)
    {
        var index = ViewComponentsLookup.MapCamera;
        var component = (MapCameraComponent)CreateComponent(index, typeof(MapCameraComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapCamera()
    {
        RemoveComponent(ViewComponentsLookup.MapCamera);
    }

    //MapCameraMovement
    public MapCameraMovementComponent mapCameraMovement { get { return (MapCameraMovementComponent)GetComponent(ViewComponentsLookup.MapCameraMovement); } }
    public bool hasMapCameraMovement { get { return HasComponent(ViewComponentsLookup.MapCameraMovement); } }

    /// <summary>
    /// Speed and direction are set together. To change one, pass the other back; for example,
    /// ReplaceMapCameraMovement(0f, mapCameraMovement.dir) sets speed to 0 and keeps the direction.
    /// </summary>
    public void AddMapCameraMovement(float newSpeed, Vector3 newDir)
    {
        var index = ViewComponentsLookup.MapCameraMovement;
        var component = (MapCameraMovementComponent)CreateComponent(index, typeof(MapCameraMovementComponent));
        component.speed = newSpeed;
        component.dir = newDir;
        AddComponent(index, component);
    }

    public void ReplaceMapCameraMovement(float newSpeed, Vector3 newDir)
    {
        var index = ViewComponentsLookup.MapCameraMovement;
        var component = (MapCameraMovementComponent)CreateComponent(index, typeof(MapCameraMovementComponent));
        component.speed = newSpeed;
        component.dir = newDir;
        ReplaceComponent(index, component);
    }

    public void RemoveMapCameraMovement()
    {
        RemoveComponent(ViewComponentsLookup.MapCameraMovement);
    }

    //MapCameraSnapping
    public bool isMapCameraSnapping
    {
        get { return HasComponent(ViewComponentsLookup.MapCameraSnapping); }
        set
        {
            // The same toggle pattern: assigning the current value is a no-op, so this can be set
            // every frame without throwing.
            if (value != isMapCameraSnapping)
            {
                var index = ViewComponentsLookup.MapCameraSnapping;
                if (value)
                {
                    var stack = GetComponentPool(index);
                    var component = stack.Count > 0
                            ? stack.Pop()
                            : mapCameraSnappingComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    //MapCameraZoom
    public MapCameraZoomComponent mapCameraZoom { get { return (MapCameraZoomComponent)GetComponent(ViewComponentsLookup.MapCameraZoom); } }
    public bool hasMapCameraZoom { get { return HasComponent(ViewComponentsLookup.MapCameraZoom); } }

    /// <summary>
    /// The zoom value and zoomTierIndex are stored independently. Nothing here checks that the
    /// index matches the value or falls within any range.
    /// </summary>
    public void AddMapCameraZoom(float newValue, int newZoomTierIndex)
    {
        var index = ViewComponentsLookup.MapCameraZoom;
        var component = (MapCameraZoomComponent)CreateComponent(index, typeof(MapCameraZoomComponent));
        component.value = newValue;
        component.zoomTierIndex = newZoomTierIndex;
        AddComponent(index, component);
    }

    public void ReplaceMapCameraZoom(float newValue, int newZoomTierIndex)
    {
        var index = ViewComponentsLookup.MapCameraZoom;
        var component = (MapCameraZoomComponent)CreateComponent(index, typeof(MapCameraZoomComponent));
        component.value = newValue;
        component.zoomTierIndex = newZoomTierIndex;
        ReplaceComponent(index, component);
    }

    public void RemoveMapCameraZoom()
    {
        RemoveComponent(ViewComponentsLookup.MapCameraZoom);
    }

    //MapCameraZoomListener
    public MapCameraZoomListenerComponent mapCameraZoomListener { get { return (MapCameraZoomListenerComponent)GetComponent(ViewComponentsLookup.MapCameraZoomListener); } }
    public bool hasMapCameraZoomListener { get { return HasComponent(ViewComponentsLookup.MapCameraZoomListener); } }

    /// <summary>
    /// The list passed in is stored by reference, and the two helper overloads below change that
    /// same list in place.
    /// </summary>
    public void AddMapCameraZoomListener(List<IMapCameraZoomListener> newValue)
    {
        var index = ViewComponentsLookup.MapCameraZoomListener;
        var component = (MapCameraZoomListenerComponent)CreateComponent(index, typeof(MapCameraZoomListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapCameraZoomListener(List<IMapCameraZoomListener> newValue)
    {
        var index = ViewComponentsLookup.MapCameraZoomListener;
        var component = (MapCameraZoomListenerComponent)CreateComponent(index, typeof(MapCameraZoomListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapCameraZoomListener()
    {
        RemoveComponent(ViewComponentsLookup.MapCameraZoomListener);
    }

    /// <summary>
    /// Reuses the stored list if the component exists, or starts a new one. It then replaces the
    /// component, so a replaced event fires even though the list object is the same. List.Add does
    /// not filter duplicates, so adding one listener twice stores it twice.
    /// </summary>
    public void AddMapCameraZoomListener(IMapCameraZoomListener value)
    {
        var list = hasMapCameraZoomListener
            ? mapCameraZoomListener.value
            : new List<IMapCameraZoomListener>();
        list.Add(value);
        ReplaceMapCameraZoomListener(list);
    }

    /// <summary>
    /// Requires the component to exist, because the mapCameraZoomListener getter throws otherwise.
    /// List.Remove drops only the first match and ignores a listener that is missing. For example,
    /// with the list [a], removing a with the default argument leaves a count of 0, so the
    /// component is removed; passing false keeps the component with an empty list.
    /// </summary>
    public void RemoveMapCameraZoomListener(IMapCameraZoomListener value, bool removeComponentWhenEmpty = true)
    {
        var list = mapCameraZoomListener.value;
        list.Remove(value);
        if (removeComponentWhenEmpty && list.Count == 0)
        {
            RemoveMapCameraZoomListener();
        }
        else
        {
            // Replaces the component even when nothing was removed, and this still raises a
            // replaced event.
            ReplaceMapCameraZoomListener(list);
        }
    }

    //MapIconSnapCandidates
    public MapIconSnapCandidatesComponent mapIconSnapCandidates { get { return (MapIconSnapCandidatesComponent)GetComponent(ViewComponentsLookup.MapIconSnapCandidates); } }
    public bool hasMapIconSnapCandidates { get { return HasComponent(ViewComponentsLookup.MapIconSnapCandidates); } }

    /// <summary>
    /// The HashSet is stored as given. Adding to or removing from the set later raises no event
    /// until the component is replaced.
    /// </summary>
    public void AddMapIconSnapCandidates(HashSet<MapIcon> newValue)
    {
        var index = ViewComponentsLookup.MapIconSnapCandidates;
        var component = (MapIconSnapCandidatesComponent)CreateComponent(index, typeof(MapIconSnapCandidatesComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapIconSnapCandidates(HashSet<MapIcon> newValue)
    {
        var index = ViewComponentsLookup.MapIconSnapCandidates;
        var component = (MapIconSnapCandidatesComponent)CreateComponent(index, typeof(MapIconSnapCandidatesComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapIconSnapCandidates()
    {
        RemoveComponent(ViewComponentsLookup.MapIconSnapCandidates);
    }

    //OverrideCameraEffect
    public bool isOverrideCameraEffect
    {
        get { return HasComponent(ViewComponentsLookup.OverrideCameraEffect); }
        set
        {
            // Guarded like the other flags, so repeated assignments of the same value change
            // nothing and raise no events.
            if (value != isOverrideCameraEffect)
            {
                var index = ViewComponentsLookup.OverrideCameraEffect;
                if (value)
                {
                    var stack = GetComponentPool(index);
                    var component = stack.Count > 0
                            ? stack.Pop()
                            : overrideCameraEffectComponent;

                    AddComponent(index, component);
                }
                else
                {
                    RemoveComponent(index);
                }
            }
        }
    }

    //Position
    public PositionComponent position { get { return (PositionComponent)GetComponent(ViewComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(ViewComponentsLookup.Position); } }

    /// <summary>
    /// Vector3 is a struct, so the value is copied into the component. Writing position.value
    /// directly changes the component without any event; reactive systems see only changes made
    /// through ReplacePosition.
    /// </summary>
    public void AddPosition(Vector3 newValue)
    {
        var index = ViewComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePosition(Vector3 newValue)
    {
        var index = ViewComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition()
    {
        RemoveComponent(ViewComponentsLookup.Position);
    }

    //VirtualCamera
    public VirtualCameraComponent virtualCamera { get { return (VirtualCameraComponent)GetComponent(ViewComponentsLookup.VirtualCamera); } }
    public bool hasVirtualCamera { get { return HasComponent(ViewComponentsLookup.VirtualCamera); } }

    /// <summary>
    /// Stores the Cinemachine virtual camera reference. Use ReplaceVirtualCamera when a camera may
    /// already be present, because this method throws in that case.
    /// </summary>
    public void AddVirtualCamera(CinemachineVirtualCamera newValue)
    {
        var index = ViewComponentsLookup.VirtualCamera;
        var component = (VirtualCameraComponent)CreateComponent(index, typeof(VirtualCameraComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceVirtualCamera(CinemachineVirtualCamera newValue)
    {
        var index = ViewComponentsLookup.VirtualCamera;
        var component = (VirtualCameraComponent)CreateComponent(index, typeof(VirtualCameraComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Clears the virtual camera slot and throws when it is empty, so check hasVirtualCamera first
    /// if you are not sure the component is there.
    /// </summary>
    public void RemoveVirtualCamera()
    {
        RemoveComponent(ViewComponentsLookup.VirtualCamera);
    }
}
