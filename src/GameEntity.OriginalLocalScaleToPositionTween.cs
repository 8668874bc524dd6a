public sealed partial class GameEntity : Entitas.Entity {

    /// <summary>
    /// RemoveComponent expects the component to be on the entity, so check its presence first when
    /// unsure. Removing it also tells any Entitas groups or systems that watch this index.
    /// </summary>
    public void RemoveOriginalLocalScale() {
        RemoveComponent(GameComponentsLookup.OriginalLocalScale);
    }

    /// <summary>
    /// The getter casts whatever is stored at the OriginalNavMeshSpeed index. Read
    /// hasOriginalNavMeshSpeed first, because Entitas's GetComponent does not return null for a
    /// missing component.
    /// </summary>
    public OriginalNavMeshSpeedComponent originalNavMeshSpeed { get { return (OriginalNavMeshSpeedComponent)GetComponent(GameComponentsLookup.OriginalNavMeshSpeed); } }
    public bool hasOriginalNavMeshSpeed { get { return HasComponent(GameComponentsLookup.OriginalNavMeshSpeed); } }

    /// <summary>
    /// AddComponent expects the index to be free on this entity. When the entity may already hold
    /// speed and acceleration, use ReplaceOriginalNavMeshSpeed instead, which covers both cases.
    /// </summary>
    public void AddOriginalNavMeshSpeed(float newSpeed, float newAcceleration) {
        var index = GameComponentsLookup.OriginalNavMeshSpeed;
        // CreateComponent may hand back a reused instance from this index's component pool rather
        // than a new object. That is why both fields are written before the component is attached:
        // nothing from the instance's earlier use survives.
        var component = (OriginalNavMeshSpeedComponent)CreateComponent(index, typeof(OriginalNavMeshSpeedComponent));
        component.speed = newSpeed;
        component.acceleration = newAcceleration;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace builds a new component instead of editing the attached one, so Entitas records a
    /// real replacement and raises its replaced event. When the entity has no component at this
    /// index yet, ReplaceComponent adds it instead, so this call also works as an add.
    /// </summary>
    public void ReplaceOriginalNavMeshSpeed(float newSpeed, float newAcceleration) {
        var index = GameComponentsLookup.OriginalNavMeshSpeed;
        var component = (OriginalNavMeshSpeedComponent)CreateComponent(index, typeof(OriginalNavMeshSpeedComponent));
        component.speed = newSpeed;
        component.acceleration = newAcceleration;
        ReplaceComponent(index, component);
    }

    public void RemoveOriginalNavMeshSpeed() {
        RemoveComponent(GameComponentsLookup.OriginalNavMeshSpeed);
    }

    /// <summary>
    /// The stored list belongs to the component. Reading overlapList.list gives the same list
    /// object that was passed in, not a copy.
    /// </summary>
    public OverlapListComponent overlapList { get { return (OverlapListComponent)GetComponent(GameComponentsLookup.OverlapList); } }
    public bool hasOverlapList { get { return HasComponent(GameComponentsLookup.OverlapList); } }

    /// <summary>
    /// The list is kept by reference. Entries the caller adds to newList later show up in the
    /// component without any event. Call ReplaceOverlapList after such a change if reactive systems
    /// must notice it.
    /// </summary>
    public void AddOverlapList(System.Collections.Generic.List<GameEntity> newList) {
        var index = GameComponentsLookup.OverlapList;
        var component = (OverlapListComponent)CreateComponent(index, typeof(OverlapListComponent));
        component.list = newList;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing the same list object that is already stored is allowed. The component is still new,
    /// so watchers see a replacement even though the list identity is unchanged.
    /// </summary>
    public void ReplaceOverlapList(System.Collections.Generic.List<GameEntity> newList) {
        var index = GameComponentsLookup.OverlapList;
        var component = (OverlapListComponent)CreateComponent(index, typeof(OverlapListComponent));
        component.list = newList;
        ReplaceComponent(index, component);
    }

    public void RemoveOverlapList() {
        RemoveComponent(GameComponentsLookup.OverlapList);
    }

    public OverrideCharacterGenderComponent overrideCharacterGender { get { return (OverrideCharacterGenderComponent)GetComponent(GameComponentsLookup.OverrideCharacterGender); } }
    public bool hasOverrideCharacterGender { get { return HasComponent(GameComponentsLookup.OverrideCharacterGender); } }

    /// <summary>
    /// playerId and value are written together. Otherwise a pooled instance from an earlier use
    /// could pair a new gender with a stale player id.
    /// </summary>
    public void AddOverrideCharacterGender(int newPlayerId, CharacterGender newValue) {
        var index = GameComponentsLookup.OverrideCharacterGender;
        var component = (OverrideCharacterGenderComponent)CreateComponent(index, typeof(OverrideCharacterGenderComponent));
        component.playerId = newPlayerId;
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing always rewrites both fields. To change only the gender, pass the current playerId
    /// back in, read from overrideCharacterGender.playerId.
    /// </summary>
    public void ReplaceOverrideCharacterGender(int newPlayerId, CharacterGender newValue) {
        var index = GameComponentsLookup.OverrideCharacterGender;
        var component = (OverrideCharacterGenderComponent)CreateComponent(index, typeof(OverrideCharacterGenderComponent));
        component.playerId = newPlayerId;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOverrideCharacterGender() {
        RemoveComponent(GameComponentsLookup.OverrideCharacterGender);
    }

    /// <summary>
    /// The owner is another entity held by reference. Nothing here updates or clears it when that
    /// entity changes or is destroyed, so a reader should check it before use.
    /// </summary>
    public OwnerComponent owner { get { return (OwnerComponent)GetComponent(GameComponentsLookup.Owner); } }
    public bool hasOwner { get { return HasComponent(GameComponentsLookup.Owner); } }

    /// <summary>
    /// Several entities can name the same owner, since this only stores a reference. The owner
    /// entity itself is not changed.
    /// </summary>
    public void AddOwner(GameEntity newValue) {
        var index = GameComponentsLookup.Owner;
        var component = (OwnerComponent)CreateComponent(index, typeof(OwnerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceOwner(GameEntity newValue) {
        var index = GameComponentsLookup.Owner;
        var component = (OwnerComponent)CreateComponent(index, typeof(OwnerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveOwner() {
        RemoveComponent(GameComponentsLookup.Owner);
    }

    /// <summary>
    /// A ParticleSystem is a Unity object that can be destroyed while this reference is still
    /// stored. A destroyed one compares equal to null under Unity's == operator, so test it before
    /// playing or stopping it.
    /// </summary>
    public ParticleEffectComponent particleEffect { get { return (ParticleEffectComponent)GetComponent(GameComponentsLookup.ParticleEffect); } }
    public bool hasParticleEffect { get { return HasComponent(GameComponentsLookup.ParticleEffect); } }

    /// <summary>
    /// The component holds only the reference. Adding or removing it neither creates nor destroys
    /// the ParticleSystem.
    /// </summary>
    public void AddParticleEffect(UnityEngine.ParticleSystem newValue) {
        var index = GameComponentsLookup.ParticleEffect;
        var component = (ParticleEffectComponent)CreateComponent(index, typeof(ParticleEffectComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceParticleEffect(UnityEngine.ParticleSystem newValue) {
        var index = GameComponentsLookup.ParticleEffect;
        var component = (ParticleEffectComponent)CreateComponent(index, typeof(ParticleEffectComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveParticleEffect() {
        RemoveComponent(GameComponentsLookup.ParticleEffect);
    }

    /// <summary>
    /// The payload is the entity that was added, stored by reference on the entity that carries the
    /// event component.
    /// </summary>
    public PlayerAddedEventComponent playerAddedEvent { get { return (PlayerAddedEventComponent)GetComponent(GameComponentsLookup.PlayerAddedEvent); } }
    public bool hasPlayerAddedEvent { get { return HasComponent(GameComponentsLookup.PlayerAddedEvent); } }

    /// <summary>
    /// AddComponent expects this index to be free on this entity. To raise the event again, replace
    /// or remove the existing one first.
    /// </summary>
    public void AddPlayerAddedEvent(GameEntity newPlayerAddedEntity) {
        var index = GameComponentsLookup.PlayerAddedEvent;
        var component = (PlayerAddedEventComponent)CreateComponent(index, typeof(PlayerAddedEventComponent));
        component.playerAddedEntity = newPlayerAddedEntity;
        AddComponent(index, component);
    }

    public void ReplacePlayerAddedEvent(GameEntity newPlayerAddedEntity) {
        var index = GameComponentsLookup.PlayerAddedEvent;
        var component = (PlayerAddedEventComponent)CreateComponent(index, typeof(PlayerAddedEventComponent));
        component.playerAddedEntity = newPlayerAddedEntity;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerAddedEvent() {
        RemoveComponent(GameComponentsLookup.PlayerAddedEvent);
    }

    /// <summary>
    /// A flag component carries no data: presence means true and absence means false. The getter
    /// therefore just asks whether the index is occupied.
    /// </summary>
    public bool isPlayerAllegiance {
        get { return HasComponent(GameComponentsLookup.PlayerAllegiance); }
        set {
            // The equality guard makes repeated assignments do nothing. Without it, setting true
            // twice would call AddComponent on an occupied index, and setting false on an absent
            // flag would call RemoveComponent with nothing to remove.
            if (value != isPlayerAllegiance) {
                var index = GameComponentsLookup.PlayerAllegiance;
                if (value) {
                    // If the pool for this index has a spare instance, it is reused. Otherwise the
                    // class-level playerAllegianceComponent instance is attached. The setter never
                    // writes any field, so either instance serves the same purpose.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerAllegianceComponent;

                    // Attaching through AddComponent rather than ReplaceComponent is fine here,
                    // because the guard above has already shown the index is empty.
                    AddComponent(index, component);
                } else {
                    // Removal returns the instance to Entitas's handling for this index, so a
                    // later set to true may pop it from the pool again.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Same flag pattern as isPlayerAllegiance: the guard skips no-op writes, a pooled or shared
    /// instance is attached on true, and the component is removed on false.
    /// </summary>
    public bool isPlayerCannotBeAggroed {
        get { return HasComponent(GameComponentsLookup.PlayerCannotBeAggroed); }
        set {
            if (value != isPlayerCannotBeAggroed) {
                var index = GameComponentsLookup.PlayerCannotBeAggroed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // The class-level playerCannotBeAggroedComponent is the fallback when the pool
                    // is empty. The flag carries no state that could differ between instances.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerCannotBeAggroedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Presence of PlayerCharacter is the whole value. Assigning false when it is already absent
    /// changes nothing, because of the guard below.
    /// </summary>
    public bool isPlayerCharacter {
        get { return HasComponent(GameComponentsLookup.PlayerCharacter); }
        set {
            if (value != isPlayerCharacter) {
                var index = GameComponentsLookup.PlayerCharacter;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // The instance is either popped from the pool or the shared
                    // playerCharacterComponent, never a new allocation in this setter.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerCharacterComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Toggling PlayerControlled adds or removes a component, so any group matching on this index
    /// gains or loses the entity at the moment of assignment.
    /// </summary>
    public bool isPlayerControlled {
        get { return HasComponent(GameComponentsLookup.PlayerControlled); }
        set {
            if (value != isPlayerControlled) {
                var index = GameComponentsLookup.PlayerControlled;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerControlledComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// PlayerFlinching follows the same add-on-true, remove-on-false pattern. Setting true while
    /// already flinching does not re-add the flag, and so does not re-trigger add reactions.
    /// </summary>
    public bool isPlayerFlinching {
        get { return HasComponent(GameComponentsLookup.PlayerFlinching); }
        set {
            if (value != isPlayerFlinching) {
                var index = GameComponentsLookup.PlayerFlinching;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerFlinchingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// playerId wraps a single int with no range check here, so zero or negative ids are stored as
    /// given.
    /// </summary>
    public PlayerIdComponent playerId { get { return (PlayerIdComponent)GetComponent(GameComponentsLookup.PlayerId); } }
    public bool hasPlayerId { get { return HasComponent(GameComponentsLookup.PlayerId); } }

    public void AddPlayerId(int newValue) {
        var index = GameComponentsLookup.PlayerId;
        var component = (PlayerIdComponent)CreateComponent(index, typeof(PlayerIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change the id, use ReplacePlayerId. It raises a replaced event, whereas writing
    /// playerId.value directly changes the stored component silently.
    /// </summary>
    public void ReplacePlayerId(int newValue) {
        var index = GameComponentsLookup.PlayerId;
        var component = (PlayerIdComponent)CreateComponent(index, typeof(PlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerId() {
        RemoveComponent(GameComponentsLookup.PlayerId);
    }

    /// <summary>
    /// The listener component stores a List of IPlayerIdListener. The two single-listener overloads
    /// further down edit this same list in place.
    /// </summary>
    public PlayerIdListenerComponent playerIdListener { get { return (PlayerIdListenerComponent)GetComponent(GameComponentsLookup.PlayerIdListener); } }
    public bool hasPlayerIdListener { get { return HasComponent(GameComponentsLookup.PlayerIdListener); } }

    /// <summary>
    /// This overload attaches a whole list and expects the index to be free. Use
    /// AddPlayerIdListener(IPlayerIdListener) to append one listener whether or not the component
    /// exists yet.
    /// </summary>
    public void AddPlayerIdListener(System.Collections.Generic.List<IPlayerIdListener> newValue) {
        var index = GameComponentsLookup.PlayerIdListener;
        var component = (PlayerIdListenerComponent)CreateComponent(index, typeof(PlayerIdListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerIdListener(System.Collections.Generic.List<IPlayerIdListener> newValue) {
        var index = GameComponentsLookup.PlayerIdListener;
        var component = (PlayerIdListenerComponent)CreateComponent(index, typeof(PlayerIdListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerIdListener() {
        RemoveComponent(GameComponentsLookup.PlayerIdListener);
    }

    public void AddPlayerIdListener(IPlayerIdListener value) {
        // When the component exists, the stored list is reused and changed in place. Otherwise a
        // new empty list is started. Either way, the same list object ends up in the new
        // component.
        var listeners = hasPlayerIdListener
            ? playerIdListener.value
            : new System.Collections.Generic.List<IPlayerIdListener>();
        // Duplicates are not checked: adding the same listener twice leaves it in the list twice.
        listeners.Add(value);
        // Going through Replace wraps the list in a new component, so the change is announced. It
        // also adds the component when none existed. Example: on an entity without listeners,
        // adding L gives a component whose list is [L].
        ReplacePlayerIdListener(listeners);
    }

    public void RemovePlayerIdListener(IPlayerIdListener value, bool removeComponentWhenEmpty = true) {
        // This reads the existing component, so the entity must already have PlayerIdListener.
        // There is no fallback to an empty list here.
        var listeners = playerIdListener.value;
        // List.Remove drops only the first matching entry and does nothing when the listener is
        // not in the list. In that case the list is unchanged but is still replaced below.
        listeners.Remove(value);
        // Example: with list [L] and the default flag, removing L leaves a count of 0, so the
        // whole component is removed. With removeComponentWhenEmpty false, the component is
        // replaced and keeps an empty list.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerIdListener();
        } else {
            ReplacePlayerIdListener(listeners);
        }
    }

    public PlayerIdReferenceComponent playerIdReference { get { return (PlayerIdReferenceComponent)GetComponent(GameComponentsLookup.PlayerIdReference); } }
    public bool hasPlayerIdReference { get { return HasComponent(GameComponentsLookup.PlayerIdReference); } }

    public void AddPlayerIdReference(int newValue) {
        var index = GameComponentsLookup.PlayerIdReference;
        var component = (PlayerIdReferenceComponent)CreateComponent(index, typeof(PlayerIdReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerIdReference(int newValue) {
        var index = GameComponentsLookup.PlayerIdReference;
        var component = (PlayerIdReferenceComponent)CreateComponent(index, typeof(PlayerIdReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerIdReference() {
        RemoveComponent(GameComponentsLookup.PlayerIdReference);
    }

    /// <summary>
    /// The removed-listener component has the same list-of-listeners shape as PlayerIdListener, but
    /// holds IPlayerIdRemovedListener entries under its own index.
    /// </summary>
    public PlayerIdRemovedListenerComponent playerIdRemovedListener { get { return (PlayerIdRemovedListenerComponent)GetComponent(GameComponentsLookup.PlayerIdRemovedListener); } }
    public bool hasPlayerIdRemovedListener { get { return HasComponent(GameComponentsLookup.PlayerIdRemovedListener); } }

    public void AddPlayerIdRemovedListener(System.Collections.Generic.List<IPlayerIdRemovedListener> newValue) {
        var index = GameComponentsLookup.PlayerIdRemovedListener;
        var component = (PlayerIdRemovedListenerComponent)CreateComponent(index, typeof(PlayerIdRemovedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerIdRemovedListener(System.Collections.Generic.List<IPlayerIdRemovedListener> newValue) {
        var index = GameComponentsLookup.PlayerIdRemovedListener;
        var component = (PlayerIdRemovedListenerComponent)CreateComponent(index, typeof(PlayerIdRemovedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerIdRemovedListener() {
        RemoveComponent(GameComponentsLookup.PlayerIdRemovedListener);
    }

    public void AddPlayerIdRemovedListener(IPlayerIdRemovedListener value) {
        // As with the PlayerId listeners, the stored list is reused when present and a new one is
        // started when absent. The listener is then appended and the result is replaced.
        var listeners = hasPlayerIdRemovedListener
            ? playerIdRemovedListener.value
            : new System.Collections.Generic.List<IPlayerIdRemovedListener>();
        listeners.Add(value);
        ReplacePlayerIdRemovedListener(listeners);
    }

    /// <summary>
    /// The entity must already have PlayerIdRemovedListener, because its list is read directly.
    /// Only the first occurrence of the listener is taken out.
    /// </summary>
    public void RemovePlayerIdRemovedListener(IPlayerIdRemovedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = playerIdRemovedListener.value;
        listeners.Remove(value);
        // With the default argument, the last removal takes the component off the entity.
        // Otherwise the emptied list is put back through a replace.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemovePlayerIdRemovedListener();
        } else {
            ReplacePlayerIdRemovedListener(listeners);
        }
    }

    /// <summary>
    /// playerKilledSource stores a GameEntity reference. Nothing here checks that the entity is
    /// still alive when it is read later.
    /// </summary>
    public PlayerKilledSourceComponent playerKilledSource { get { return (PlayerKilledSourceComponent)GetComponent(GameComponentsLookup.PlayerKilledSource); } }
    public bool hasPlayerKilledSource { get { return HasComponent(GameComponentsLookup.PlayerKilledSource); } }

    /// <summary>
    /// One source entity is recorded per entity. Recording a second one needs
    /// ReplacePlayerKilledSource, because AddComponent expects the index to be free.
    /// </summary>
    public void AddPlayerKilledSource(GameEntity newValue) {
        var index = GameComponentsLookup.PlayerKilledSource;
        var component = (PlayerKilledSourceComponent)CreateComponent(index, typeof(PlayerKilledSourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePlayerKilledSource(GameEntity newValue) {
        var index = GameComponentsLookup.PlayerKilledSource;
        var component = (PlayerKilledSourceComponent)CreateComponent(index, typeof(PlayerKilledSourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerKilledSource() {
        RemoveComponent(GameComponentsLookup.PlayerKilledSource);
    }

    /// <summary>
    /// PlayerOwnedProxy is a data-free flag: the guard, the pool-or-shared instance and the
    /// add/remove all work as for the other flags in this class.
    /// </summary>
    public bool isPlayerOwnedProxy {
        get { return HasComponent(GameComponentsLookup.PlayerOwnedProxy); }
        set {
            if (value != isPlayerOwnedProxy) {
                var index = GameComponentsLookup.PlayerOwnedProxy;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerOwnedProxyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// players is a list stored by reference, not copied. Changing its contents in place updates
    /// the component without raising any event.
    /// </summary>
    public PlayerReferenceComponent playerReference { get { return (PlayerReferenceComponent)GetComponent(GameComponentsLookup.PlayerReference); } }
    public bool hasPlayerReference { get { return HasComponent(GameComponentsLookup.PlayerReference); } }

    /// <summary>
    /// An empty list is accepted and stored as is. The component is then present with zero players,
    /// which differs from the component being absent.
    /// </summary>
    public void AddPlayerReference(System.Collections.Generic.List<GameEntity> newPlayers) {
        var index = GameComponentsLookup.PlayerReference;
        var component = (PlayerReferenceComponent)CreateComponent(index, typeof(PlayerReferenceComponent));
        component.players = newPlayers;
        AddComponent(index, component);
    }

    public void ReplacePlayerReference(System.Collections.Generic.List<GameEntity> newPlayers) {
        var index = GameComponentsLookup.PlayerReference;
        var component = (PlayerReferenceComponent)CreateComponent(index, typeof(PlayerReferenceComponent));
        component.players = newPlayers;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerReference() {
        RemoveComponent(GameComponentsLookup.PlayerReference);
    }

    /// <summary>
    /// The payload is the removed entity, kept by reference on the entity that carries this event
    /// component.
    /// </summary>
    public PlayerRemovedEventComponent playerRemovedEvent { get { return (PlayerRemovedEventComponent)GetComponent(GameComponentsLookup.PlayerRemovedEvent); } }
    public bool hasPlayerRemovedEvent { get { return HasComponent(GameComponentsLookup.PlayerRemovedEvent); } }

    public void AddPlayerRemovedEvent(GameEntity newPlayerRemovedEntity) {
        var index = GameComponentsLookup.PlayerRemovedEvent;
        var component = (PlayerRemovedEventComponent)CreateComponent(index, typeof(PlayerRemovedEventComponent));
        component.playerRemovedEntity = newPlayerRemovedEntity;
        AddComponent(index, component);
    }

    public void ReplacePlayerRemovedEvent(GameEntity newPlayerRemovedEntity) {
        var index = GameComponentsLookup.PlayerRemovedEvent;
        var component = (PlayerRemovedEventComponent)CreateComponent(index, typeof(PlayerRemovedEventComponent));
        component.playerRemovedEntity = newPlayerRemovedEntity;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerRemovedEvent() {
        RemoveComponent(GameComponentsLookup.PlayerRemovedEvent);
    }

    /// <summary>
    /// PlayerShip is a plain presence flag. True adds a pooled or shared instance, and false
    /// removes it, only when the state actually changes.
    /// </summary>
    public bool isPlayerShip {
        get { return HasComponent(GameComponentsLookup.PlayerShip); }
        set {
            if (value != isPlayerShip) {
                var index = GameComponentsLookup.PlayerShip;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerShipComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// This event flag carries no payload: only the add and remove of the component signal
    /// anything. Setting true while it is already set adds nothing new.
    /// </summary>
    public bool isPlayerShipHealthUpdatedEvent {
        get { return HasComponent(GameComponentsLookup.PlayerShipHealthUpdatedEvent); }
        set {
            if (value != isPlayerShipHealthUpdatedEvent) {
                var index = GameComponentsLookup.PlayerShipHealthUpdatedEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerShipHealthUpdatedEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// PlayerSleeping follows the same flag pattern. Reading it costs a single HasComponent check.
    /// </summary>
    public bool isPlayerSleeping {
        get { return HasComponent(GameComponentsLookup.PlayerSleeping); }
        set {
            if (value != isPlayerSleeping) {
                var index = GameComponentsLookup.PlayerSleeping;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playerSleepingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component ties a stored player entity to the entity that carries it. The reference is
    /// kept as given, and the player entity itself is not updated.
    /// </summary>
    public PlayerSleepingSaveStoneComponent playerSleepingSaveStone { get { return (PlayerSleepingSaveStoneComponent)GetComponent(GameComponentsLookup.PlayerSleepingSaveStone); } }
    public bool hasPlayerSleepingSaveStone { get { return HasComponent(GameComponentsLookup.PlayerSleepingSaveStone); } }

    /// <summary>
    /// AddComponent expects no existing PlayerSleepingSaveStone on this entity. Use the replace
    /// method to point it at a different player.
    /// </summary>
    public void AddPlayerSleepingSaveStone(GameEntity newPlayer) {
        var index = GameComponentsLookup.PlayerSleepingSaveStone;
        var component = (PlayerSleepingSaveStoneComponent)CreateComponent(index, typeof(PlayerSleepingSaveStoneComponent));
        component.player = newPlayer;
        AddComponent(index, component);
    }

    public void ReplacePlayerSleepingSaveStone(GameEntity newPlayer) {
        var index = GameComponentsLookup.PlayerSleepingSaveStone;
        var component = (PlayerSleepingSaveStoneComponent)CreateComponent(index, typeof(PlayerSleepingSaveStoneComponent));
        component.player = newPlayer;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerSleepingSaveStone() {
        RemoveComponent(GameComponentsLookup.PlayerSleepingSaveStone);
    }

    /// <summary>
    /// level and trinketSlots are plain ints with no bounds checks here. Zero and negative values
    /// are stored unchanged.
    /// </summary>
    public PlayerStatComponent playerStat { get { return (PlayerStatComponent)GetComponent(GameComponentsLookup.PlayerStat); } }
    public bool hasPlayerStat { get { return HasComponent(GameComponentsLookup.PlayerStat); } }

    public void AddPlayerStat(int newLevel, int newTrinketSlots) {
        var index = GameComponentsLookup.PlayerStat;
        var component = (PlayerStatComponent)CreateComponent(index, typeof(PlayerStatComponent));
        component.level = newLevel;
        component.trinketSlots = newTrinketSlots;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both numbers are always rewritten. To raise only the level, pass playerStat.trinketSlots
    /// back in, so that the slot count is not reset by a pooled instance's old value.
    /// </summary>
    public void ReplacePlayerStat(int newLevel, int newTrinketSlots) {
        var index = GameComponentsLookup.PlayerStat;
        var component = (PlayerStatComponent)CreateComponent(index, typeof(PlayerStatComponent));
        component.level = newLevel;
        component.trinketSlots = newTrinketSlots;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerStat() {
        RemoveComponent(GameComponentsLookup.PlayerStat);
    }

    /// <summary>
    /// playerID and value are stored side by side and set independently. Nothing in these methods
    /// checks that the int matches the entity's own player id.
    /// </summary>
    public PlayerVicinityComponent playerVicinity { get { return (PlayerVicinityComponent)GetComponent(GameComponentsLookup.PlayerVicinity); } }
    public bool hasPlayerVicinity { get { return HasComponent(GameComponentsLookup.PlayerVicinity); } }

    public void AddPlayerVicinity(int newPlayerID, GameEntity newValue) {
        var index = GameComponentsLookup.PlayerVicinity;
        var component = (PlayerVicinityComponent)CreateComponent(index, typeof(PlayerVicinityComponent));
        component.playerID = newPlayerID;
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Because the id and the entity travel together in one replace, watchers never see a new id
    /// paired with the old entity.
    /// </summary>
    public void ReplacePlayerVicinity(int newPlayerID, GameEntity newValue) {
        var index = GameComponentsLookup.PlayerVicinity;
        var component = (PlayerVicinityComponent)CreateComponent(index, typeof(PlayerVicinityComponent));
        component.playerID = newPlayerID;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePlayerVicinity() {
        RemoveComponent(GameComponentsLookup.PlayerVicinity);
    }

    /// <summary>
    /// PlayingBossDeathSlowMotion is another data-free flag. The guard stops repeated true
    /// assignments from adding the component twice.
    /// </summary>
    public bool isPlayingBossDeathSlowMotion {
        get { return HasComponent(GameComponentsLookup.PlayingBossDeathSlowMotion); }
        set {
            if (value != isPlayingBossDeathSlowMotion) {
                var index = GameComponentsLookup.PlayingBossDeathSlowMotion;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : playingBossDeathSlowMotionComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The dictionary is keyed by GameObject reference and stored as given, not copied. Entries
    /// added later through poolStatusTable.value change it without raising any event.
    /// </summary>
    public PoolStatusTableComponent poolStatusTable { get { return (PoolStatusTableComponent)GetComponent(GameComponentsLookup.PoolStatusTable); } }
    public bool hasPoolStatusTable { get { return HasComponent(GameComponentsLookup.PoolStatusTable); } }

    /// <summary>
    /// Only the dictionary reference is stored. An empty or null dictionary is accepted unchanged
    /// by this method.
    /// </summary>
    public void AddPoolStatusTable(System.Collections.Generic.Dictionary<UnityEngine.GameObject, bool> newValue) {
        var index = GameComponentsLookup.PoolStatusTable;
        var component = (PoolStatusTableComponent)CreateComponent(index, typeof(PoolStatusTableComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePoolStatusTable(System.Collections.Generic.Dictionary<UnityEngine.GameObject, bool> newValue) {
        var index = GameComponentsLookup.PoolStatusTable;
        var component = (PoolStatusTableComponent)CreateComponent(index, typeof(PoolStatusTableComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePoolStatusTable() {
        RemoveComponent(GameComponentsLookup.PoolStatusTable);
    }

    /// <summary>
    /// target is a Unity Transform reference and offset a Vector3. The offset is copied by value,
    /// since Vector3 is a struct, while the Transform stays shared.
    /// </summary>
    public PositionAttachComponent positionAttach { get { return (PositionAttachComponent)GetComponent(GameComponentsLookup.PositionAttach); } }
    public bool hasPositionAttach { get { return HasComponent(GameComponentsLookup.PositionAttach); } }

    /// <summary>
    /// The Transform may be destroyed later while this component still holds it. Under Unity's ==
    /// it then compares equal to null.
    /// </summary>
    public void AddPositionAttach(UnityEngine.Transform newTarget, UnityEngine.Vector3 newOffset) {
        var index = GameComponentsLookup.PositionAttach;
        var component = (PositionAttachComponent)CreateComponent(index, typeof(PositionAttachComponent));
        component.target = newTarget;
        component.offset = newOffset;
        AddComponent(index, component);
    }

    public void ReplacePositionAttach(UnityEngine.Transform newTarget, UnityEngine.Vector3 newOffset) {
        var index = GameComponentsLookup.PositionAttach;
        var component = (PositionAttachComponent)CreateComponent(index, typeof(PositionAttachComponent));
        component.target = newTarget;
        component.offset = newOffset;
        ReplaceComponent(index, component);
    }

    public void RemovePositionAttach() {
        RemoveComponent(GameComponentsLookup.PositionAttach);
    }

    /// <summary>
    /// position.value is a Vector3 struct copied into the component. Unlike the list-based
    /// components, the caller's later changes to its own vector do not reach the stored one.
    /// </summary>
    public PositionComponent position { get { return (PositionComponent)GetComponent(GameComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(GameComponentsLookup.Position); } }

    public void AddPosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Assigning position.value directly also works, because the component is a class, but no
    /// replaced event fires. Use ReplacePosition when reactive systems must see the move.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue) {
        var index = GameComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(GameComponentsLookup.Position);
    }

    /// <summary>
    /// The history list is stored by reference. Appending positions to it in place grows the stored
    /// history without any replace event.
    /// </summary>
    public PositionHistoryComponent positionHistory { get { return (PositionHistoryComponent)GetComponent(GameComponentsLookup.PositionHistory); } }
    public bool hasPositionHistory { get { return HasComponent(GameComponentsLookup.PositionHistory); } }

    /// <summary>
    /// Each Vector3 in the list is a value copy, but the list itself is shared with the caller.
    /// </summary>
    public void AddPositionHistory(System.Collections.Generic.List<UnityEngine.Vector3> newValue) {
        var index = GameComponentsLookup.PositionHistory;
        var component = (PositionHistoryComponent)CreateComponent(index, typeof(PositionHistoryComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePositionHistory(System.Collections.Generic.List<UnityEngine.Vector3> newValue) {
        var index = GameComponentsLookup.PositionHistory;
        var component = (PositionHistoryComponent)CreateComponent(index, typeof(PositionHistoryComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePositionHistory() {
        RemoveComponent(GameComponentsLookup.PositionHistory);
    }

    /// <summary>
    /// PositionTween keeps eight fields together: endpoints, timing, ease, pause state and a
    /// completion callback. A replace must resupply all of them.
    /// </summary>
    public PositionTweenComponent positionTween { get { return (PositionTweenComponent)GetComponent(GameComponentsLookup.PositionTween); } }
    public bool hasPositionTween { get { return HasComponent(GameComponentsLookup.PositionTween); } }

    /// <summary>
    /// from and to are copied as Vector3 values. completeCallback is stored as a delegate
    /// reference. elapsed and delay are taken as given, with no checks on their sign or size.
    /// </summary>
    public void AddPositionTween(UnityEngine.Vector3 newFrom, UnityEngine.Vector3 newTo, float newDuration, EasingFunction.Ease newEase, float newElapsed, float newDelay, bool newIsPaused, System.Action newCompleteCallback) {
        var index = GameComponentsLookup.PositionTween;
        // A pooled instance may still hold another tween's callback or elapsed time. Every field
        // is set below before the component is attached, so none of those values remain.
        var component = (PositionTweenComponent)CreateComponent(index, typeof(PositionTweenComponent));
        component.from = newFrom;
        component.to = newTo;
        component.duration = newDuration;
        component.ease = newEase;
        component.elapsed = newElapsed;
        component.delay = newDelay;
        component.isPaused = newIsPaused;
        component.completeCallback = newCompleteCallback;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change one setting, such as isPaused, every other field has to be passed back in from
    /// positionTween. Otherwise, for example, elapsed drops to whatever value the caller supplies.
    /// </summary>
    public void ReplacePositionTween(UnityEngine.Vector3 newFrom, UnityEngine.Vector3 newTo, float newDuration, EasingFunction.Ease newEase, float newElapsed, float newDelay, bool newIsPaused, System.Action newCompleteCallback) {
        var index = GameComponentsLookup.PositionTween;
        var component = (PositionTweenComponent)CreateComponent(index, typeof(PositionTweenComponent));
        component.from = newFrom;
        component.to = newTo;
        component.duration = newDuration;
        component.ease = newEase;
        component.elapsed = newElapsed;
        component.delay = newDelay;
        component.isPaused = newIsPaused;
        component.completeCallback = newCompleteCallback;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// RemovePositionTween only detaches the component. It never invokes completeCallback itself.
    /// </summary>
    public void RemovePositionTween() {
        RemoveComponent(GameComponentsLookup.PositionTween);
    }
}
