/*
 * Gives GameEntity typed access to a run of components, each addressed by its fixed index in
 * GameComponentsLookup. Data components get a getter that casts whatever is stored at the index, a
 * has-check, and Add, Replace and Remove methods. Add and Replace get an instance from
 * CreateComponent, copy the arguments into its fields, then pass it to AddComponent or
 * ReplaceComponent. Flag components get one bool property whose setter adds or removes the
 * component. The gun-ammo listener component also has single-listener overloads that edit its list
 * and then replace the component.
 */
using ProjectStar;
public sealed partial class GameEntity {

    /// <summary>
    /// Flag property: its presence on the entity is the whole value, so the getter is only a
    /// HasComponent test on the UndamageableUnit index.
    /// </summary>
    public bool isUndamageableUnit {
        get { return HasComponent(GameComponentsLookup.UndamageableUnit); }
        set {
            // Acting only when the requested state differs from the current one means setting true
            // twice never reaches AddComponent again, and setting false on an entity without the
            // flag never reaches RemoveComponent.
            if (value != isUndamageableUnit) {
                var index = GameComponentsLookup.UndamageableUnit;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Prefers an instance popped from the index's component pool; only when the
                    // pool holds none (Count is 0) does it fall back to the
                    // undamageableUnitComponent member.
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : undamageableUnitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The cast assumes the object stored at the UnequipItemCommand index is an UnequipItemCommand;
    /// hasUnequipItemCommand reports whether any component sits at that index.
    /// </summary>
    public UnequipItemCommand unequipItemCommand { get { return (UnequipItemCommand)GetComponent(GameComponentsLookup.UnequipItemCommand); } }
    public bool hasUnequipItemCommand { get { return HasComponent(GameComponentsLookup.UnequipItemCommand); } }

    /// <summary>
    /// Both fields come from the arguments in order, player id first and then the equipment. The
    /// finished instance goes to AddComponent, while the Replace variant below fills an instance
    /// the same way but hands it to ReplaceComponent.
    /// </summary>
    public void AddUnequipItemCommand(int newPlayerID, Equipment newTargetEquipment) {
        var index = GameComponentsLookup.UnequipItemCommand;
        var component = (UnequipItemCommand)CreateComponent(index, typeof(UnequipItemCommand));
        component.playerID = newPlayerID;
        component.targetEquipment = newTargetEquipment;
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a new instance from CreateComponent with the same two fields instead of editing the
    /// one already stored, then passes it to ReplaceComponent.
    /// </summary>
    public void ReplaceUnequipItemCommand(int newPlayerID, Equipment newTargetEquipment) {
        var index = GameComponentsLookup.UnequipItemCommand;
        var component = (UnequipItemCommand)CreateComponent(index, typeof(UnequipItemCommand));
        component.playerID = newPlayerID;
        component.targetEquipment = newTargetEquipment;
        ReplaceComponent(index, component);
    }

    public void RemoveUnequipItemCommand() {
        RemoveComponent(GameComponentsLookup.UnequipItemCommand);
    }

    /// <summary>
    /// Wraps a UnitConfig value. The getter returns the component, so callers reach the config
    /// itself through its value field.
    /// </summary>
    public UnitConfigComponent unitConfig { get { return (UnitConfigComponent)GetComponent(GameComponentsLookup.UnitConfig); } }
    public bool hasUnitConfig { get { return HasComponent(GameComponentsLookup.UnitConfig); } }

    /// <summary>
    /// The UnitConfig argument is stored as passed into the component's value field; no check is
    /// made on it here.
    /// </summary>
    public void AddUnitConfig(UnitConfig newValue) {
        var index = GameComponentsLookup.UnitConfig;
        var component = (UnitConfigComponent)CreateComponent(index, typeof(UnitConfigComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnitConfig(UnitConfig newValue) {
        var index = GameComponentsLookup.UnitConfig;
        var component = (UnitConfigComponent)CreateComponent(index, typeof(UnitConfigComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitConfig() {
        RemoveComponent(GameComponentsLookup.UnitConfig);
    }

    /// <summary>
    /// Holds the unit level as a plain int in value. Nothing here limits its range, so zero or
    /// negative levels are stored as given.
    /// </summary>
    public UnitLevelComponent unitLevel { get { return (UnitLevelComponent)GetComponent(GameComponentsLookup.UnitLevel); } }
    public bool hasUnitLevel { get { return HasComponent(GameComponentsLookup.UnitLevel); } }

    public void AddUnitLevel(int newValue) {
        var index = GameComponentsLookup.UnitLevel;
        var component = (UnitLevelComponent)CreateComponent(index, typeof(UnitLevelComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnitLevel(int newValue) {
        var index = GameComponentsLookup.UnitLevel;
        var component = (UnitLevelComponent)CreateComponent(index, typeof(UnitLevelComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnitLevel() {
        RemoveComponent(GameComponentsLookup.UnitLevel);
    }

    /// <summary>
    /// The component keeps a reference to the List&lt;Equipment&gt; it was given, not a copy.
    /// Changes a caller makes to that list later show up through unlockedEquipmentList.value
    /// without any Replace call.
    /// </summary>
    public UnlockedEquipmentListComponent unlockedEquipmentList { get { return (UnlockedEquipmentListComponent)GetComponent(GameComponentsLookup.UnlockedEquipmentList); } }
    public bool hasUnlockedEquipmentList { get { return HasComponent(GameComponentsLookup.UnlockedEquipmentList); } }

    public void AddUnlockedEquipmentList(System.Collections.Generic.List<Equipment> newValue) {
        var index = GameComponentsLookup.UnlockedEquipmentList;
        var component = (UnlockedEquipmentListComponent)CreateComponent(index, typeof(UnlockedEquipmentListComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnlockedEquipmentList(System.Collections.Generic.List<Equipment> newValue) {
        var index = GameComponentsLookup.UnlockedEquipmentList;
        var component = (UnlockedEquipmentListComponent)CreateComponent(index, typeof(UnlockedEquipmentListComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnlockedEquipmentList() {
        RemoveComponent(GameComponentsLookup.UnlockedEquipmentList);
    }

    /// <summary>
    /// Holds a ShipBlueprintCollection in value. Add and Replace differ only in whether the filled
    /// instance goes to AddComponent or ReplaceComponent.
    /// </summary>
    public UnlockedShipBlueprintsComponent unlockedShipBlueprints { get { return (UnlockedShipBlueprintsComponent)GetComponent(GameComponentsLookup.UnlockedShipBlueprints); } }
    public bool hasUnlockedShipBlueprints { get { return HasComponent(GameComponentsLookup.UnlockedShipBlueprints); } }

    public void AddUnlockedShipBlueprints(ShipBlueprintCollection newValue) {
        var index = GameComponentsLookup.UnlockedShipBlueprints;
        var component = (UnlockedShipBlueprintsComponent)CreateComponent(index, typeof(UnlockedShipBlueprintsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnlockedShipBlueprints(ShipBlueprintCollection newValue) {
        var index = GameComponentsLookup.UnlockedShipBlueprints;
        var component = (UnlockedShipBlueprintsComponent)CreateComponent(index, typeof(UnlockedShipBlueprintsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnlockedShipBlueprints() {
        RemoveComponent(GameComponentsLookup.UnlockedShipBlueprints);
    }

    /// <summary>
    /// Same pattern as the other collection components, here holding a ShipSpellCollection.
    /// </summary>
    public UnlockedShipSpellTableComponent unlockedShipSpellTable { get { return (UnlockedShipSpellTableComponent)GetComponent(GameComponentsLookup.UnlockedShipSpellTable); } }
    public bool hasUnlockedShipSpellTable { get { return HasComponent(GameComponentsLookup.UnlockedShipSpellTable); } }

    public void AddUnlockedShipSpellTable(ShipSpellCollection newValue) {
        var index = GameComponentsLookup.UnlockedShipSpellTable;
        var component = (UnlockedShipSpellTableComponent)CreateComponent(index, typeof(UnlockedShipSpellTableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnlockedShipSpellTable(ShipSpellCollection newValue) {
        var index = GameComponentsLookup.UnlockedShipSpellTable;
        var component = (UnlockedShipSpellTableComponent)CreateComponent(index, typeof(UnlockedShipSpellTableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnlockedShipSpellTable() {
        RemoveComponent(GameComponentsLookup.UnlockedShipSpellTable);
    }

    /// <summary>
    /// Same pattern again, holding a SpellCollection, a separate type from the ShipSpellCollection
    /// stored above.
    /// </summary>
    public UnlockedSpellTableComponent unlockedSpellTable { get { return (UnlockedSpellTableComponent)GetComponent(GameComponentsLookup.UnlockedSpellTable); } }
    public bool hasUnlockedSpellTable { get { return HasComponent(GameComponentsLookup.UnlockedSpellTable); } }

    public void AddUnlockedSpellTable(SpellCollection newValue) {
        var index = GameComponentsLookup.UnlockedSpellTable;
        var component = (UnlockedSpellTableComponent)CreateComponent(index, typeof(UnlockedSpellTableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceUnlockedSpellTable(SpellCollection newValue) {
        var index = GameComponentsLookup.UnlockedSpellTable;
        var component = (UnlockedSpellTableComponent)CreateComponent(index, typeof(UnlockedSpellTableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUnlockedSpellTable() {
        RemoveComponent(GameComponentsLookup.UnlockedSpellTable);
    }

    /// <summary>
    /// Carries three ints for one ammo change: the earlier count, the new count and the maximum.
    /// </summary>
    public UpdatedGunAmmoComponent updatedGunAmmo { get { return (UpdatedGunAmmoComponent)GetComponent(GameComponentsLookup.UpdatedGunAmmo); } }
    public bool hasUpdatedGunAmmo { get { return HasComponent(GameComponentsLookup.UpdatedGunAmmo); } }

    /// <summary>
    /// Arguments map by position to prevValue, newValue and maxValue. For example,
    /// AddUpdatedGunAmmo(5, 4, 10) stores prevValue 5, newValue 4 and maxValue 10. Nothing checks
    /// that newValue stays within 0 and maxValue, and since all three are ints, swapped arguments
    /// compile silently.
    /// </summary>
    public void AddUpdatedGunAmmo(int newPrevValue, int newNewValue, int newMaxValue) {
        var index = GameComponentsLookup.UpdatedGunAmmo;
        var component = (UpdatedGunAmmoComponent)CreateComponent(index, typeof(UpdatedGunAmmoComponent));
        component.prevValue = newPrevValue;
        component.newValue = newNewValue;
        component.maxValue = newMaxValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Fills all three fields on a fresh instance, so each Replace call must pass the previous, new
    /// and maximum values again, not only the one that changed.
    /// </summary>
    public void ReplaceUpdatedGunAmmo(int newPrevValue, int newNewValue, int newMaxValue) {
        var index = GameComponentsLookup.UpdatedGunAmmo;
        var component = (UpdatedGunAmmoComponent)CreateComponent(index, typeof(UpdatedGunAmmoComponent));
        component.prevValue = newPrevValue;
        component.newValue = newNewValue;
        component.maxValue = newMaxValue;
        ReplaceComponent(index, component);
    }

    public void RemoveUpdatedGunAmmo() {
        RemoveComponent(GameComponentsLookup.UpdatedGunAmmo);
    }

    /// <summary>
    /// Its value is the list of IUpdatedGunAmmoListener objects kept on this entity. The
    /// single-listener helpers below edit that list.
    /// </summary>
    public UpdatedGunAmmoListenerComponent updatedGunAmmoListener { get { return (UpdatedGunAmmoListenerComponent)GetComponent(GameComponentsLookup.UpdatedGunAmmoListener); } }
    public bool hasUpdatedGunAmmoListener { get { return HasComponent(GameComponentsLookup.UpdatedGunAmmoListener); } }

    /// <summary>
    /// This overload takes a whole list and installs it as the component's value. It is chosen over
    /// the single-listener overload by argument type.
    /// </summary>
    public void AddUpdatedGunAmmoListener(System.Collections.Generic.List<IUpdatedGunAmmoListener> newValue) {
        var index = GameComponentsLookup.UpdatedGunAmmoListener;
        var component = (UpdatedGunAmmoListenerComponent)CreateComponent(index, typeof(UpdatedGunAmmoListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps in the given list as the component's value. The helpers below call it with the same
    /// list they just changed.
    /// </summary>
    public void ReplaceUpdatedGunAmmoListener(System.Collections.Generic.List<IUpdatedGunAmmoListener> newValue) {
        var index = GameComponentsLookup.UpdatedGunAmmoListener;
        var component = (UpdatedGunAmmoListenerComponent)CreateComponent(index, typeof(UpdatedGunAmmoListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// The parameterless Remove drops the whole component, and with it every listener.
    /// RemoveUpdatedGunAmmoListener(value) below removes just one listener.
    /// </summary>
    public void RemoveUpdatedGunAmmoListener() {
        RemoveComponent(GameComponentsLookup.UpdatedGunAmmoListener);
    }

    /// <summary>
    /// Adds one listener, creating the component if it is absent. Duplicates are kept, because
    /// List.Add does not check membership: adding the same listener twice puts it in the list
    /// twice.
    /// </summary>
    public void AddUpdatedGunAmmoListener(IUpdatedGunAmmoListener value) {
        // Reuses the stored list when the component exists. Otherwise it starts a new empty list,
        // so the first listener added creates the component through the Replace call below.
        var listeners = hasUpdatedGunAmmoListener
            ? updatedGunAmmoListener.value
            : new System.Collections.Generic.List<IUpdatedGunAmmoListener>();
        listeners.Add(value);
        // The edited list is sent back through ReplaceComponent rather than left in place. That
        // way even an in-place change to the existing list goes through the same path as any other
        // replacement.
        ReplaceUpdatedGunAmmoListener(listeners);
    }

    /// <summary>
    /// Removes one listener. By default it also drops the component once no listeners remain. With
    /// removeComponentWhenEmpty set to false, the component stays with an empty list.
    /// </summary>
    public void RemoveUpdatedGunAmmoListener(IUpdatedGunAmmoListener value, bool removeComponentWhenEmpty = true) {
        // Reads the component without a has-check, so the component must already exist when this
        // is called.
        var listeners = updatedGunAmmoListener.value;
        // List.Remove drops only the first matching entry and changes nothing if the listener is
        // absent. A listener added twice therefore needs two removals.
        listeners.Remove(value);
        // Worked case: with listeners [a, b], removing a leaves [b], and the list is replaced.
        // Removing b then leaves Count 0, so by default the component itself is removed.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveUpdatedGunAmmoListener();
        } else {
            // Reached for a non-empty list, or for an empty one when removeComponentWhenEmpty is
            // false. Either way the component is replaced with the same list object.
            ReplaceUpdatedGunAmmoListener(listeners);
        }
    }

    /// <summary>
    /// Holds a UnityEngine.Vector3. Because Vector3 is a struct, the stored value is a copy, and
    /// later changes to the caller's variable do not reach the component.
    /// </summary>
    public VelocityBufferComponent velocityBuffer { get { return (VelocityBufferComponent)GetComponent(GameComponentsLookup.VelocityBuffer); } }
    public bool hasVelocityBuffer { get { return HasComponent(GameComponentsLookup.VelocityBuffer); } }

    public void AddVelocityBuffer(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.VelocityBuffer;
        var component = (VelocityBufferComponent)CreateComponent(index, typeof(VelocityBufferComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceVelocityBuffer(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.VelocityBuffer;
        var component = (VelocityBufferComponent)CreateComponent(index, typeof(VelocityBufferComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveVelocityBuffer() {
        RemoveComponent(GameComponentsLookup.VelocityBuffer);
    }

    /// <summary>
    /// Holds six fields that describe how a VFX instance is placed. One of them, source, references
    /// another GameEntity.
    /// </summary>
    public VFXFollowParent vFXFollowParent { get { return (VFXFollowParent)GetComponent(GameComponentsLookup.VFXFollowParent); } }
    public bool hasVFXFollowParent { get { return HasComponent(GameComponentsLookup.VFXFollowParent); } }

    /// <summary>
    /// Arguments map in order to behaviour, refObj, spawnPosition, source, offsetByLocalForward and
    /// localDirectionOffsetDistance. Each is assigned as passed, with no null or range check.
    /// </summary>
    public void AddVFXFollowParent(ProjectStar.VFXBehaviour newBehaviour, UnityEngine.GameObject newRefObj, VFXSpawnPosition newSpawnPosition, GameEntity newSource, bool newOffsetByLocalForward, float newLocalDirectionOffsetDistance) {
        var index = GameComponentsLookup.VFXFollowParent;
        var component = (VFXFollowParent)CreateComponent(index, typeof(VFXFollowParent));
        component.behaviour = newBehaviour;
        component.refObj = newRefObj;
        component.spawnPosition = newSpawnPosition;
        component.source = newSource;
        component.offsetByLocalForward = newOffsetByLocalForward;
        component.localDirectionOffsetDistance = newLocalDirectionOffsetDistance;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace must be given all six values again, because it fills a new instance rather than
    /// changing individual fields of the stored one.
    /// </summary>
    public void ReplaceVFXFollowParent(ProjectStar.VFXBehaviour newBehaviour, UnityEngine.GameObject newRefObj, VFXSpawnPosition newSpawnPosition, GameEntity newSource, bool newOffsetByLocalForward, float newLocalDirectionOffsetDistance) {
        var index = GameComponentsLookup.VFXFollowParent;
        var component = (VFXFollowParent)CreateComponent(index, typeof(VFXFollowParent));
        component.behaviour = newBehaviour;
        component.refObj = newRefObj;
        component.spawnPosition = newSpawnPosition;
        component.source = newSource;
        component.offsetByLocalForward = newOffsetByLocalForward;
        component.localDirectionOffsetDistance = newLocalDirectionOffsetDistance;
        ReplaceComponent(index, component);
    }

    public void RemoveVFXFollowParent() {
        RemoveComponent(GameComponentsLookup.VFXFollowParent);
    }

    /// <summary>
    /// Keeps a UnityEngine.Transform reference in value.
    /// </summary>
    public VFXSpawnpointComponent vFXSpawnpoint { get { return (VFXSpawnpointComponent)GetComponent(GameComponentsLookup.VFXSpawnpoint); } }
    public bool hasVFXSpawnpoint { get { return HasComponent(GameComponentsLookup.VFXSpawnpoint); } }

    public void AddVFXSpawnpoint(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.VFXSpawnpoint;
        var component = (VFXSpawnpointComponent)CreateComponent(index, typeof(VFXSpawnpointComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceVFXSpawnpoint(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.VFXSpawnpoint;
        var component = (VFXSpawnpointComponent)CreateComponent(index, typeof(VFXSpawnpointComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveVFXSpawnpoint() {
        RemoveComponent(GameComponentsLookup.VFXSpawnpoint);
    }

    /// <summary>
    /// The component holds a reference to the collider list it was given, so later changes to that
    /// list by a caller are visible through wallColliders.value.
    /// </summary>
    public WallCollidersComponent wallColliders { get { return (WallCollidersComponent)GetComponent(GameComponentsLookup.WallColliders); } }
    public bool hasWallColliders { get { return HasComponent(GameComponentsLookup.WallColliders); } }

    public void AddWallColliders(System.Collections.Generic.List<UnityEngine.Collider> newValue) {
        var index = GameComponentsLookup.WallColliders;
        var component = (WallCollidersComponent)CreateComponent(index, typeof(WallCollidersComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWallColliders(System.Collections.Generic.List<UnityEngine.Collider> newValue) {
        var index = GameComponentsLookup.WallColliders;
        var component = (WallCollidersComponent)CreateComponent(index, typeof(WallCollidersComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWallColliders() {
        RemoveComponent(GameComponentsLookup.WallColliders);
    }

    /// <summary>
    /// Holds a UnityEngine.ParticleSystem reference in value.
    /// </summary>
    public WaterRipplesParticlesComponent waterRipplesParticles { get { return (WaterRipplesParticlesComponent)GetComponent(GameComponentsLookup.WaterRipplesParticles); } }
    public bool hasWaterRipplesParticles { get { return HasComponent(GameComponentsLookup.WaterRipplesParticles); } }

    public void AddWaterRipplesParticles(UnityEngine.ParticleSystem newValue) {
        var index = GameComponentsLookup.WaterRipplesParticles;
        var component = (WaterRipplesParticlesComponent)CreateComponent(index, typeof(WaterRipplesParticlesComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWaterRipplesParticles(UnityEngine.ParticleSystem newValue) {
        var index = GameComponentsLookup.WaterRipplesParticles;
        var component = (WaterRipplesParticlesComponent)CreateComponent(index, typeof(WaterRipplesParticlesComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWaterRipplesParticles() {
        RemoveComponent(GameComponentsLookup.WaterRipplesParticles);
    }

    /// <summary>
    /// Flag property with the same rules as isUndamageableUnit. It acts only on a state change and
    /// uses a pooled instance when one exists, falling back to waterTraitComponent.
    /// </summary>
    public bool isWaterTrait {
        get { return HasComponent(GameComponentsLookup.WaterTrait); }
        set {
            if (value != isWaterTrait) {
                var index = GameComponentsLookup.WaterTrait;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : waterTraitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for the Waypoint index. When its pool is empty it falls back to
    /// waypointComponent, and it skips work when the value does not change.
    /// </summary>
    public bool isWaypoint {
        get { return HasComponent(GameComponentsLookup.Waypoint); }
        set {
            if (value != isWaypoint) {
                var index = GameComponentsLookup.Waypoint;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : waypointComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Stores two Vector2 offsets, showOffset and cannotEnterOffset.
    /// </summary>
    public WorldUIButtonAnchorPosOffsetComponent worldUIButtonAnchorPosOffset { get { return (WorldUIButtonAnchorPosOffsetComponent)GetComponent(GameComponentsLookup.WorldUIButtonAnchorPosOffset); } }
    public bool hasWorldUIButtonAnchorPosOffset { get { return HasComponent(GameComponentsLookup.WorldUIButtonAnchorPosOffset); } }

    /// <summary>
    /// Both parameters are Vector2, so passing them in the wrong order compiles silently. The first
    /// goes to showOffset and the second to cannotEnterOffset.
    /// </summary>
    public void AddWorldUIButtonAnchorPosOffset(UnityEngine.Vector2 newShowOffset, UnityEngine.Vector2 newCannotEnterOffset) {
        var index = GameComponentsLookup.WorldUIButtonAnchorPosOffset;
        var component = (WorldUIButtonAnchorPosOffsetComponent)CreateComponent(index, typeof(WorldUIButtonAnchorPosOffsetComponent));
        component.showOffset = newShowOffset;
        component.cannotEnterOffset = newCannotEnterOffset;
        AddComponent(index, component);
    }

    public void ReplaceWorldUIButtonAnchorPosOffset(UnityEngine.Vector2 newShowOffset, UnityEngine.Vector2 newCannotEnterOffset) {
        var index = GameComponentsLookup.WorldUIButtonAnchorPosOffset;
        var component = (WorldUIButtonAnchorPosOffsetComponent)CreateComponent(index, typeof(WorldUIButtonAnchorPosOffsetComponent));
        component.showOffset = newShowOffset;
        component.cannotEnterOffset = newCannotEnterOffset;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldUIButtonAnchorPosOffset() {
        RemoveComponent(GameComponentsLookup.WorldUIButtonAnchorPosOffset);
    }

    /// <summary>
    /// Holds a single bool, flipDisplayedIcon. Unlike the flag properties, this component is
    /// present even when the bool is false, so hasWorldUIButtonAttachFlipSprite and the bool answer
    /// different questions.
    /// </summary>
    public WorldUIButtonAttachFlipSpriteComponent worldUIButtonAttachFlipSprite { get { return (WorldUIButtonAttachFlipSpriteComponent)GetComponent(GameComponentsLookup.WorldUIButtonAttachFlipSprite); } }
    public bool hasWorldUIButtonAttachFlipSprite { get { return HasComponent(GameComponentsLookup.WorldUIButtonAttachFlipSprite); } }

    public void AddWorldUIButtonAttachFlipSprite(bool newFlipDisplayedIcon) {
        var index = GameComponentsLookup.WorldUIButtonAttachFlipSprite;
        var component = (WorldUIButtonAttachFlipSpriteComponent)CreateComponent(index, typeof(WorldUIButtonAttachFlipSpriteComponent));
        component.flipDisplayedIcon = newFlipDisplayedIcon;
        AddComponent(index, component);
    }

    public void ReplaceWorldUIButtonAttachFlipSprite(bool newFlipDisplayedIcon) {
        var index = GameComponentsLookup.WorldUIButtonAttachFlipSprite;
        var component = (WorldUIButtonAttachFlipSpriteComponent)CreateComponent(index, typeof(WorldUIButtonAttachFlipSpriteComponent));
        component.flipDisplayedIcon = newFlipDisplayedIcon;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldUIButtonAttachFlipSprite() {
        RemoveComponent(GameComponentsLookup.WorldUIButtonAttachFlipSprite);
    }

    /// <summary>
    /// Holds a UnityEngine.Transform reference in value, in the same way as vFXSpawnpoint.
    /// </summary>
    public WorldUIButtonAttachParentComponent worldUIButtonAttachParent { get { return (WorldUIButtonAttachParentComponent)GetComponent(GameComponentsLookup.WorldUIButtonAttachParent); } }
    public bool hasWorldUIButtonAttachParent { get { return HasComponent(GameComponentsLookup.WorldUIButtonAttachParent); } }

    public void AddWorldUIButtonAttachParent(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.WorldUIButtonAttachParent;
        var component = (WorldUIButtonAttachParentComponent)CreateComponent(index, typeof(WorldUIButtonAttachParentComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWorldUIButtonAttachParent(UnityEngine.Transform newValue) {
        var index = GameComponentsLookup.WorldUIButtonAttachParent;
        var component = (WorldUIButtonAttachParentComponent)CreateComponent(index, typeof(WorldUIButtonAttachParentComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWorldUIButtonAttachParent() {
        RemoveComponent(GameComponentsLookup.WorldUIButtonAttachParent);
    }

    /// <summary>
    /// Last flag property, on the XAxisOnly index. It adds or removes the component only on a
    /// change of state and uses xAxisOnlyComponent when the pool is empty.
    /// </summary>
    public bool isXAxisOnly {
        get { return HasComponent(GameComponentsLookup.XAxisOnly); }
        set {
            if (value != isXAxisOnly) {
                var index = GameComponentsLookup.XAxisOnly;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = (componentPool.Count > 0)
                            ? componentPool.Pop()
                            : xAxisOnlyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
