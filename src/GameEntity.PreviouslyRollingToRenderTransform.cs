public sealed partial class GameEntity : Entitas.Entity, IAoeCastingHitEntity, IAoeColliderTypeEntity, IAoeCollisionEntity, IAoeInfoEntity, IAoeTickEntity, IAoeTickingHitEntity, IAttackEventInfoEntity, ICombatAgentEntity, ICombatAgentListEntity, ICombatLogEntity, ICombatProxyAgentEntity, ICulledVisualsEntity, IDestroyedEntity, IDirectionEntity, IEnemyAllegianceEntity, IEnemyOwnedProxyEntity, IFadeDurationEntity, IGameEntityIdEntity, IHitTargetEntity, IIdEntity, IInactiveEntity, IInputStateCommandEntity, IIntCounterEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IManaEntity, IOnReviveCallbackEntity, IPlayerAllegianceEntity, IPlayerOwnedProxyEntity, IPositionAttachEntity, IPositionEntity, IProjectileInfoEntity, IProjectileReferenceEntity, IProxyTargetAlliesEntity, IProxyTargetEnemiesEntity, IProxyTargetSelfEntity, IShipCannonAttackConfigEntity, IShipSpecialAttackConfigEntity, ISourceEntity, ISourceTransformEntity, ISpawnerOverrideDurationEntity, ISpawnTableItemEntity, ITargetEntity, ITargetListEntity, ITargetPositionEntity, ITargetTransformEntity, ITimedBuffEntity, ITimerCallbackEntity, ITimerEntity, ITransformEntity {

    /// <summary>
    /// Flag property for PreviouslyRolling: whether the component is present is the whole value.
    /// Reading it is a single HasComponent check, and writing it adds or removes a component
    /// without setting any data field on it.
    /// </summary>
    public bool isPreviouslyRolling {
        get { return HasComponent(GameComponentsLookup.PreviouslyRolling); }
        set {
            // This comparison makes the setter idempotent. Setting true when the flag is already
            // present, or false when it is already absent, does nothing. As a result, AddComponent
            // only runs on an empty slot and RemoveComponent only on a filled one.
            if (value != isPreviouslyRolling) {
                var index = GameComponentsLookup.PreviouslyRolling;
                if (value) {
                    // A pooled instance is reused when one is available. For example, with two
                    // instances pooled, Pop leaves one in the pool and attaches the other. With an
                    // empty pool, previouslyRollingComponent is attached instead; that works
                    // because the setter never writes a field on whichever instance it gets.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : previouslyRollingComponent;

                    // Entitas raises its component-added notification here, so groups that match
                    // on this flag see the entity from this call on.
                    AddComponent(index, component);
                } else {
                    // In Entitas, a removed component goes back to this index's pool, which is
                    // where a later Pop in the branch above finds it.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Toggled exactly like isPreviouslyRolling but on its own lookup index, so the two flags are
    /// independent and can both be set at once.
    /// </summary>
    public bool isPreviouslyRunning {
        get { return HasComponent(GameComponentsLookup.PreviouslyRunning); }
        set {
            // The same guard applies: repeating a value is a no-op, so the add and remove calls
            // below never see an unexpected slot state.
            if (value != isPreviouslyRunning) {
                var index = GameComponentsLookup.PreviouslyRunning;
                if (value) {
                    // Pool first, then previouslyRunningComponent as the fallback instance when
                    // the pool for this index is empty.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : previouslyRunningComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Assigning the same value twice in a row costs only a HasComponent lookup, because the guard
    /// returns before the pool or the entity is touched.
    /// </summary>
    public bool isProcessingDestinationRelay {
        get { return HasComponent(GameComponentsLookup.ProcessingDestinationRelay); }
        set {
            if (value != isProcessingDestinationRelay) {
                var index = GameComponentsLookup.ProcessingDestinationRelay;
                if (value) {
                    // The component's fields are never written here, so it makes no difference
                    // which pooled or fallback instance is attached.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : processingDestinationRelayComponent;

                    AddComponent(index, component);
                } else {
                    // Clearing the flag takes the component off the entity; groups filtering on
                    // ProcessingDestinationRelay stop matching from this point.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The getter casts whatever sits at the ProjectileBehaviour index and does not check presence
    /// itself, so test hasProjectileBehaviour before reading it.
    /// </summary>
    public ProjectileBehaviourComponent projectileBehaviour { get { return (ProjectileBehaviourComponent)GetComponent(GameComponentsLookup.ProjectileBehaviour); } }
    public bool hasProjectileBehaviour { get { return HasComponent(GameComponentsLookup.ProjectileBehaviour); } }

    /// <summary>
    /// CreateComponent may return a pooled instance that still holds an earlier value, so value is
    /// always assigned before attaching. Call Add only on an entity that lacks this component;
    /// where one may already exist, use ReplaceProjectileBehaviour.
    /// </summary>
    public void AddProjectileBehaviour(ProjectileBehaviour newValue) {
        var index = GameComponentsLookup.ProjectileBehaviour;
        var component = (ProjectileBehaviourComponent)CreateComponent(index, typeof(ProjectileBehaviourComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// A new component is built instead of editing the attached one, then swapped in with
    /// ReplaceComponent. Entitas also accepts that call when the component is absent, so this acts
    /// as add-or-update. Code still holding the old component object will not see newValue.
    /// </summary>
    public void ReplaceProjectileBehaviour(ProjectileBehaviour newValue) {
        var index = GameComponentsLookup.ProjectileBehaviour;
        var component = (ProjectileBehaviourComponent)CreateComponent(index, typeof(ProjectileBehaviourComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Unlike the flag setters, this has no presence guard, so call it only when
    /// hasProjectileBehaviour is true.
    /// </summary>
    public void RemoveProjectileBehaviour() {
        RemoveComponent(GameComponentsLookup.ProjectileBehaviour);
    }

    /// <summary>
    /// Flag property for ProjectileCollidable; it has the same pool-or-fallback add and guarded
    /// remove as the other flag properties here.
    /// </summary>
    public bool isProjectileCollidable {
        get { return HasComponent(GameComponentsLookup.ProjectileCollidable); }
        set {
            if (value != isProjectileCollidable) {
                var index = GameComponentsLookup.ProjectileCollidable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // projectileCollidableComponent is used only when this index's pool has
                    // nothing to reuse.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : projectileCollidableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Carries two colliders, coll and obstacleColl, as one component, so both are read from the
    /// same snapshot.
    /// </summary>
    public ProjectileColliderInfoComponent projectileColliderInfo { get { return (ProjectileColliderInfoComponent)GetComponent(GameComponentsLookup.ProjectileColliderInfo); } }
    public bool hasProjectileColliderInfo { get { return HasComponent(GameComponentsLookup.ProjectileColliderInfo); } }

    /// <summary>
    /// Both colliders are set in one call, so the pair is never attached half-filled. Each argument
    /// is stored exactly as passed, and nothing here checks them against each other or for null.
    /// </summary>
    public void AddProjectileColliderInfo(UnityEngine.SphereCollider newColl, UnityEngine.SphereCollider newObstacleColl) {
        var index = GameComponentsLookup.ProjectileColliderInfo;
        var component = (ProjectileColliderInfoComponent)CreateComponent(index, typeof(ProjectileColliderInfoComponent));
        component.coll = newColl;
        component.obstacleColl = newObstacleColl;
        AddComponent(index, component);
    }

    /// <summary>
    /// To swap only one collider, pass the current other one back in, for example
    /// ReplaceProjectileColliderInfo(newColl, projectileColliderInfo.obstacleColl). The fresh
    /// component does not inherit fields from the attached one.
    /// </summary>
    public void ReplaceProjectileColliderInfo(UnityEngine.SphereCollider newColl, UnityEngine.SphereCollider newObstacleColl) {
        var index = GameComponentsLookup.ProjectileColliderInfo;
        var component = (ProjectileColliderInfoComponent)CreateComponent(index, typeof(ProjectileColliderInfoComponent));
        component.coll = newColl;
        component.obstacleColl = newObstacleColl;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileColliderInfo() {
        RemoveComponent(GameComponentsLookup.ProjectileColliderInfo);
    }

    /// <summary>
    /// Flag property marking the entity as a projectile; setting it true twice attaches only one
    /// component because of the guard below.
    /// </summary>
    public bool isProjectile {
        get { return HasComponent(GameComponentsLookup.Projectile); }
        set {
            if (value != isProjectile) {
                var index = GameComponentsLookup.Projectile;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // projectileComponent is the fallback instance when no pooled one is left for
                    // this index.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : projectileComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Read only after hasProjectileInfo is true; the getter itself only casts the stored
    /// component.
    /// </summary>
    public ProjectileInfoComponent projectileInfo { get { return (ProjectileInfoComponent)GetComponent(GameComponentsLookup.ProjectileInfo); } }
    public bool hasProjectileInfo { get { return HasComponent(GameComponentsLookup.ProjectileInfo); } }

    /// <summary>
    /// The value is assigned after CreateComponent so that a reused pooled component cannot carry a
    /// stale ProjectileInfo onto this entity.
    /// </summary>
    public void AddProjectileInfo(ProjectileInfo newValue) {
        var index = GameComponentsLookup.ProjectileInfo;
        var component = (ProjectileInfoComponent)CreateComponent(index, typeof(ProjectileInfoComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Add-or-update: ReplaceComponent installs the new instance whether or not ProjectileInfo was
    /// already attached.
    /// </summary>
    public void ReplaceProjectileInfo(ProjectileInfo newValue) {
        var index = GameComponentsLookup.ProjectileInfo;
        var component = (ProjectileInfoComponent)CreateComponent(index, typeof(ProjectileInfoComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileInfo() {
        RemoveComponent(GameComponentsLookup.ProjectileInfo);
    }

    /// <summary>
    /// Movement settings are kept together as four fields: speed, direction, movementType and
    /// speedGraph.
    /// </summary>
    public ProjectileMovementComponent projectileMovement { get { return (ProjectileMovementComponent)GetComponent(GameComponentsLookup.ProjectileMovement); } }
    public bool hasProjectileMovement { get { return HasComponent(GameComponentsLookup.ProjectileMovement); } }

    /// <summary>
    /// All four fields are written because a pooled instance may still hold the speed, direction,
    /// movementType and speedGraph from its previous use. Leaving any of them unassigned would
    /// carry that old value onto this projectile.
    /// </summary>
    public void AddProjectileMovement(float newSpeed, UnityEngine.Vector3 newDirection, ProjectileMovementType newMovementType, UnityEngine.AnimationCurve newSpeedGraph) {
        var index = GameComponentsLookup.ProjectileMovement;
        var component = (ProjectileMovementComponent)CreateComponent(index, typeof(ProjectileMovementComponent));
        component.speed = newSpeed;
        component.direction = newDirection;
        component.movementType = newMovementType;
        component.speedGraph = newSpeedGraph;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change only the speed, pass the other three back in from projectileMovement, for example
    /// ReplaceProjectileMovement(12f, projectileMovement.direction,
    /// projectileMovement.movementType, projectileMovement.speedGraph). The new component starts
    /// from whatever CreateComponent returns, not from the attached one.
    /// </summary>
    public void ReplaceProjectileMovement(float newSpeed, UnityEngine.Vector3 newDirection, ProjectileMovementType newMovementType, UnityEngine.AnimationCurve newSpeedGraph) {
        var index = GameComponentsLookup.ProjectileMovement;
        var component = (ProjectileMovementComponent)CreateComponent(index, typeof(ProjectileMovementComponent));
        component.speed = newSpeed;
        component.direction = newDirection;
        component.movementType = newMovementType;
        component.speedGraph = newSpeedGraph;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// This call has no guard, so check hasProjectileMovement first when presence is unknown.
    /// </summary>
    public void RemoveProjectileMovement() {
        RemoveComponent(GameComponentsLookup.ProjectileMovement);
    }

    /// <summary>
    /// Stores a reference to another GameEntity, not a copy, so later changes to that entity are
    /// visible through projectileReference.value.
    /// </summary>
    public ProjectileReferenceComponent projectileReference { get { return (ProjectileReferenceComponent)GetComponent(GameComponentsLookup.ProjectileReference); } }
    public bool hasProjectileReference { get { return HasComponent(GameComponentsLookup.ProjectileReference); } }

    /// <summary>
    /// The given entity is stored as passed; nothing here checks whether it is this entity, null,
    /// or an entity that has already been retired.
    /// </summary>
    public void AddProjectileReference(GameEntity newValue) {
        var index = GameComponentsLookup.ProjectileReference;
        var component = (ProjectileReferenceComponent)CreateComponent(index, typeof(ProjectileReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileReference(GameEntity newValue) {
        var index = GameComponentsLookup.ProjectileReference;
        var component = (ProjectileReferenceComponent)CreateComponent(index, typeof(ProjectileReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveProjectileReference() {
        RemoveComponent(GameComponentsLookup.ProjectileReference);
    }

    /// <summary>
    /// Holds a UnityEngine.GameObject reference alongside the entity.
    /// </summary>
    public ProjectileVfxReferenceComponent projectileVfxReference { get { return (ProjectileVfxReferenceComponent)GetComponent(GameComponentsLookup.ProjectileVfxReference); } }
    public bool hasProjectileVfxReference { get { return HasComponent(GameComponentsLookup.ProjectileVfxReference); } }

    /// <summary>
    /// Attaching only records the reference. This method neither instantiates, parents nor
    /// activates the GameObject.
    /// </summary>
    public void AddProjectileVfxReference(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.ProjectileVfxReference;
        var component = (ProjectileVfxReferenceComponent)CreateComponent(index, typeof(ProjectileVfxReferenceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceProjectileVfxReference(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.ProjectileVfxReference;
        var component = (ProjectileVfxReferenceComponent)CreateComponent(index, typeof(ProjectileVfxReferenceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Removing the component drops the reference only; the code here does nothing to the
    /// GameObject itself.
    /// </summary>
    public void RemoveProjectileVfxReference() {
        RemoveComponent(GameComponentsLookup.ProjectileVfxReference);
    }

    /// <summary>
    /// Flag property for PromptAddPlayerEvent; presence is the only information it carries, unlike
    /// PromptRemovePlayerEvent below, which stores an id.
    /// </summary>
    public bool isPromptAddPlayerEvent {
        get { return HasComponent(GameComponentsLookup.PromptAddPlayerEvent); }
        set {
            if (value != isPromptAddPlayerEvent) {
                var index = GameComponentsLookup.PromptAddPlayerEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // promptAddPlayerEventComponent serves as the fallback instance when the pool
                    // is empty.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : promptAddPlayerEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Carries one int, initiatorPlayerID, readable through promptRemovePlayerEvent once
    /// hasPromptRemovePlayerEvent is true.
    /// </summary>
    public PromptRemovePlayerEventComponent promptRemovePlayerEvent { get { return (PromptRemovePlayerEventComponent)GetComponent(GameComponentsLookup.PromptRemovePlayerEvent); } }
    public bool hasPromptRemovePlayerEvent { get { return HasComponent(GameComponentsLookup.PromptRemovePlayerEvent); } }

    /// <summary>
    /// Any int is stored unchecked, including zero and negative values.
    /// </summary>
    public void AddPromptRemovePlayerEvent(int newInitiatorPlayerID) {
        var index = GameComponentsLookup.PromptRemovePlayerEvent;
        var component = (PromptRemovePlayerEventComponent)CreateComponent(index, typeof(PromptRemovePlayerEventComponent));
        component.initiatorPlayerID = newInitiatorPlayerID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same id still goes through ReplaceComponent; nothing here compares
    /// newInitiatorPlayerID to the current one first.
    /// </summary>
    public void ReplacePromptRemovePlayerEvent(int newInitiatorPlayerID) {
        var index = GameComponentsLookup.PromptRemovePlayerEvent;
        var component = (PromptRemovePlayerEventComponent)CreateComponent(index, typeof(PromptRemovePlayerEventComponent));
        component.initiatorPlayerID = newInitiatorPlayerID;
        ReplaceComponent(index, component);
    }

    public void RemovePromptRemovePlayerEvent() {
        RemoveComponent(GameComponentsLookup.PromptRemovePlayerEvent);
    }

    /// <summary>
    /// Flag property for ProxyDontDestroyOnCutscene. It toggles only its own component and affects
    /// no other flag.
    /// </summary>
    public bool isProxyDontDestroyOnCutscene {
        get { return HasComponent(GameComponentsLookup.ProxyDontDestroyOnCutscene); }
        set {
            if (value != isProxyDontDestroyOnCutscene) {
                var index = GameComponentsLookup.ProxyDontDestroyOnCutscene;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : proxyDontDestroyOnCutsceneComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for ProxyTargetAllies. It and the Enemies and Self flags below each have their
    /// own index, so setting one does not clear the others; these setters do not make them mutually
    /// exclusive.
    /// </summary>
    public bool isProxyTargetAllies {
        get { return HasComponent(GameComponentsLookup.ProxyTargetAllies); }
        set {
            if (value != isProxyTargetAllies) {
                var index = GameComponentsLookup.ProxyTargetAllies;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : proxyTargetAlliesComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for ProxyTargetEnemies, independent of the Allies and Self flags; an entity
    /// may carry any combination of the three.
    /// </summary>
    public bool isProxyTargetEnemies {
        get { return HasComponent(GameComponentsLookup.ProxyTargetEnemies); }
        set {
            if (value != isProxyTargetEnemies) {
                var index = GameComponentsLookup.ProxyTargetEnemies;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : proxyTargetEnemiesComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for ProxyTargetSelf; the same guarded add and remove apply, with
    /// proxyTargetSelfComponent as the fallback instance.
    /// </summary>
    public bool isProxyTargetSelf {
        get { return HasComponent(GameComponentsLookup.ProxyTargetSelf); }
        set {
            if (value != isProxyTargetSelf) {
                var index = GameComponentsLookup.ProxyTargetSelf;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : proxyTargetSelfComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Carries the GameEntity held in puzzleAnswerEntity, stored as a reference rather than a copy.
    /// </summary>
    public PuzzleAnswerCompletedEventComponent puzzleAnswerCompletedEvent { get { return (PuzzleAnswerCompletedEventComponent)GetComponent(GameComponentsLookup.PuzzleAnswerCompletedEvent); } }
    public bool hasPuzzleAnswerCompletedEvent { get { return HasComponent(GameComponentsLookup.PuzzleAnswerCompletedEvent); } }

    /// <summary>
    /// The entity argument is stored as given; it may be this entity or another one, since nothing
    /// here checks.
    /// </summary>
    public void AddPuzzleAnswerCompletedEvent(GameEntity newPuzzleAnswerEntity) {
        var index = GameComponentsLookup.PuzzleAnswerCompletedEvent;
        var component = (PuzzleAnswerCompletedEventComponent)CreateComponent(index, typeof(PuzzleAnswerCompletedEventComponent));
        component.puzzleAnswerEntity = newPuzzleAnswerEntity;
        AddComponent(index, component);
    }

    public void ReplacePuzzleAnswerCompletedEvent(GameEntity newPuzzleAnswerEntity) {
        var index = GameComponentsLookup.PuzzleAnswerCompletedEvent;
        var component = (PuzzleAnswerCompletedEventComponent)CreateComponent(index, typeof(PuzzleAnswerCompletedEventComponent));
        component.puzzleAnswerEntity = newPuzzleAnswerEntity;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzleAnswerCompletedEvent() {
        RemoveComponent(GameComponentsLookup.PuzzleAnswerCompletedEvent);
    }

    /// <summary>
    /// Three fields travel together: puzzleAnswerData, the liveAnswers list and
    /// initialActivatedPuzzlePiece.
    /// </summary>
    public PuzzleAnswerComponent puzzleAnswer { get { return (PuzzleAnswerComponent)GetComponent(GameComponentsLookup.PuzzleAnswer); } }
    public bool hasPuzzleAnswer { get { return HasComponent(GameComponentsLookup.PuzzleAnswer); } }

    /// <summary>
    /// liveAnswers is a List stored by reference, so the caller and the component share one list
    /// object. Later Add or Remove calls on either side are seen by both, and replacing with the
    /// same list does not take a snapshot.
    /// </summary>
    public void AddPuzzleAnswer(PuzzleAnswerData newPuzzleAnswerData, System.Collections.Generic.List<PuzzlePieceID> newLiveAnswers, GameEntity newInitialActivatedPuzzlePiece) {
        var index = GameComponentsLookup.PuzzleAnswer;
        var component = (PuzzleAnswerComponent)CreateComponent(index, typeof(PuzzleAnswerComponent));
        component.puzzleAnswerData = newPuzzleAnswerData;
        component.liveAnswers = newLiveAnswers;
        component.initialActivatedPuzzlePiece = newInitialActivatedPuzzlePiece;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing a new list here detaches the component from the previous list object, though anyone
    /// still holding that old list keeps it.
    /// </summary>
    public void ReplacePuzzleAnswer(PuzzleAnswerData newPuzzleAnswerData, System.Collections.Generic.List<PuzzlePieceID> newLiveAnswers, GameEntity newInitialActivatedPuzzlePiece) {
        var index = GameComponentsLookup.PuzzleAnswer;
        var component = (PuzzleAnswerComponent)CreateComponent(index, typeof(PuzzleAnswerComponent));
        component.puzzleAnswerData = newPuzzleAnswerData;
        component.liveAnswers = newLiveAnswers;
        component.initialActivatedPuzzlePiece = newInitialActivatedPuzzlePiece;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzleAnswer() {
        RemoveComponent(GameComponentsLookup.PuzzleAnswer);
    }

    /// <summary>
    /// Wraps a single PuzzleAnswerState; check hasPuzzleAnswerState before reading it.
    /// </summary>
    public PuzzleAnswerStateComponent puzzleAnswerState { get { return (PuzzleAnswerStateComponent)GetComponent(GameComponentsLookup.PuzzleAnswerState); } }
    public bool hasPuzzleAnswerState { get { return HasComponent(GameComponentsLookup.PuzzleAnswerState); } }

    public void AddPuzzleAnswerState(PuzzleAnswerState newValue) {
        var index = GameComponentsLookup.PuzzleAnswerState;
        var component = (PuzzleAnswerStateComponent)CreateComponent(index, typeof(PuzzleAnswerStateComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// To change the state and have Entitas report it as a replacement, go through this method
    /// rather than writing puzzleAnswerState.value directly.
    /// </summary>
    public void ReplacePuzzleAnswerState(PuzzleAnswerState newValue) {
        var index = GameComponentsLookup.PuzzleAnswerState;
        var component = (PuzzleAnswerStateComponent)CreateComponent(index, typeof(PuzzleAnswerStateComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzleAnswerState() {
        RemoveComponent(GameComponentsLookup.PuzzleAnswerState);
    }

    /// <summary>
    /// Pairs a PuzzleLootLocation in value with a PuzzleAnswerData in answerData.
    /// </summary>
    public PuzzleLootLocationComponent puzzleLootLocation { get { return (PuzzleLootLocationComponent)GetComponent(GameComponentsLookup.PuzzleLootLocation); } }
    public bool hasPuzzleLootLocation { get { return HasComponent(GameComponentsLookup.PuzzleLootLocation); } }

    /// <summary>
    /// Both fields are written so that a pooled instance cannot keep an answerData from its
    /// previous use.
    /// </summary>
    public void AddPuzzleLootLocation(PuzzleLootLocation newValue, PuzzleAnswerData newAnswerData) {
        var index = GameComponentsLookup.PuzzleLootLocation;
        var component = (PuzzleLootLocationComponent)CreateComponent(index, typeof(PuzzleLootLocationComponent));
        component.value = newValue;
        component.answerData = newAnswerData;
        AddComponent(index, component);
    }

    public void ReplacePuzzleLootLocation(PuzzleLootLocation newValue, PuzzleAnswerData newAnswerData) {
        var index = GameComponentsLookup.PuzzleLootLocation;
        var component = (PuzzleLootLocationComponent)CreateComponent(index, typeof(PuzzleLootLocationComponent));
        component.value = newValue;
        component.answerData = newAnswerData;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzleLootLocation() {
        RemoveComponent(GameComponentsLookup.PuzzleLootLocation);
    }

    /// <summary>
    /// Holds the piece's PuzzlePieceID, the same element type that PuzzleAnswer keeps in its
    /// liveAnswers list.
    /// </summary>
    public PuzzlePieceIDComponent puzzlePieceID { get { return (PuzzlePieceIDComponent)GetComponent(GameComponentsLookup.PuzzlePieceID); } }
    public bool hasPuzzlePieceID { get { return HasComponent(GameComponentsLookup.PuzzlePieceID); } }

    /// <summary>
    /// Attach only when hasPuzzlePieceID is false; ReplacePuzzlePieceID is the form to use when one
    /// may already exist.
    /// </summary>
    public void AddPuzzlePieceID(PuzzlePieceID newValue) {
        var index = GameComponentsLookup.PuzzlePieceID;
        var component = (PuzzlePieceIDComponent)CreateComponent(index, typeof(PuzzlePieceIDComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePuzzlePieceID(PuzzlePieceID newValue) {
        var index = GameComponentsLookup.PuzzlePieceID;
        var component = (PuzzlePieceIDComponent)CreateComponent(index, typeof(PuzzlePieceIDComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzlePieceID() {
        RemoveComponent(GameComponentsLookup.PuzzlePieceID);
    }

    /// <summary>
    /// Holds a plain int count.
    /// </summary>
    public PuzzlePieceInteractedCountComponent puzzlePieceInteractedCount { get { return (PuzzlePieceInteractedCountComponent)GetComponent(GameComponentsLookup.PuzzlePieceInteractedCount); } }
    public bool hasPuzzlePieceInteractedCount { get { return HasComponent(GameComponentsLookup.PuzzlePieceInteractedCount); } }

    public void AddPuzzlePieceInteractedCount(int newValue) {
        var index = GameComponentsLookup.PuzzlePieceInteractedCount;
        var component = (PuzzlePieceInteractedCountComponent)CreateComponent(index, typeof(PuzzlePieceInteractedCountComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Incrementing means a full replace: for example,
    /// ReplacePuzzlePieceInteractedCount(puzzlePieceInteractedCount.value + 1) turns 3 into 4 and
    /// goes through ReplaceComponent. The method stores whatever int it receives, so any overflow
    /// or lower bound is the caller's concern.
    /// </summary>
    public void ReplacePuzzlePieceInteractedCount(int newValue) {
        var index = GameComponentsLookup.PuzzlePieceInteractedCount;
        var component = (PuzzlePieceInteractedCountComponent)CreateComponent(index, typeof(PuzzlePieceInteractedCountComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzlePieceInteractedCount() {
        RemoveComponent(GameComponentsLookup.PuzzlePieceInteractedCount);
    }

    /// <summary>
    /// Carries a reference to the GameEntity in puzzlePieceEntity.
    /// </summary>
    public PuzzlePieceInteractedEventComponent puzzlePieceInteractedEvent { get { return (PuzzlePieceInteractedEventComponent)GetComponent(GameComponentsLookup.PuzzlePieceInteractedEvent); } }
    public bool hasPuzzlePieceInteractedEvent { get { return HasComponent(GameComponentsLookup.PuzzlePieceInteractedEvent); } }

    /// <summary>
    /// The referenced entity is stored as passed, with no presence or null check.
    /// </summary>
    public void AddPuzzlePieceInteractedEvent(GameEntity newPuzzlePieceEntity) {
        var index = GameComponentsLookup.PuzzlePieceInteractedEvent;
        var component = (PuzzlePieceInteractedEventComponent)CreateComponent(index, typeof(PuzzlePieceInteractedEventComponent));
        component.puzzlePieceEntity = newPuzzlePieceEntity;
        AddComponent(index, component);
    }

    public void ReplacePuzzlePieceInteractedEvent(GameEntity newPuzzlePieceEntity) {
        var index = GameComponentsLookup.PuzzlePieceInteractedEvent;
        var component = (PuzzlePieceInteractedEventComponent)CreateComponent(index, typeof(PuzzlePieceInteractedEventComponent));
        component.puzzlePieceEntity = newPuzzlePieceEntity;
        ReplaceComponent(index, component);
    }

    public void RemovePuzzlePieceInteractedEvent() {
        RemoveComponent(GameComponentsLookup.PuzzlePieceInteractedEvent);
    }

    /// <summary>
    /// Flag property for QuestAutoSaveBlocked; setting it true when it is already true leaves the
    /// component that is already attached in place.
    /// </summary>
    public bool isQuestAutoSaveBlocked {
        get { return HasComponent(GameComponentsLookup.QuestAutoSaveBlocked); }
        set {
            if (value != isQuestAutoSaveBlocked) {
                var index = GameComponentsLookup.QuestAutoSaveBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // questAutoSaveBlockedComponent is attached when no pooled instance is
                    // available.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : questAutoSaveBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds a PlayMakerFSM reference in value.
    /// </summary>
    public QuestFsmComponent questFsm { get { return (QuestFsmComponent)GetComponent(GameComponentsLookup.QuestFsm); } }
    public bool hasQuestFsm { get { return HasComponent(GameComponentsLookup.QuestFsm); } }

    /// <summary>
    /// Only the reference is stored; attaching neither starts nor changes the state machine.
    /// </summary>
    public void AddQuestFsm(PlayMakerFSM newValue) {
        var index = GameComponentsLookup.QuestFsm;
        var component = (QuestFsmComponent)CreateComponent(index, typeof(QuestFsmComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceQuestFsm(PlayMakerFSM newValue) {
        var index = GameComponentsLookup.QuestFsm;
        var component = (QuestFsmComponent)CreateComponent(index, typeof(QuestFsmComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveQuestFsm() {
        RemoveComponent(GameComponentsLookup.QuestFsm);
    }

    /// <summary>
    /// Flag property for QuestFsmUpdateEveryFrame. It and the NextFrame and ThisFrame flags below
    /// are separate components, so setting one leaves the other two as they were.
    /// </summary>
    public bool isQuestFsmUpdateEveryFrame {
        get { return HasComponent(GameComponentsLookup.QuestFsmUpdateEveryFrame); }
        set {
            if (value != isQuestFsmUpdateEveryFrame) {
                var index = GameComponentsLookup.QuestFsmUpdateEveryFrame;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : questFsmUpdateEveryFrameComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for QuestFsmUpdateNextFrame. Its setter adds or removes only its own
    /// component.
    /// </summary>
    public bool isQuestFsmUpdateNextFrame {
        get { return HasComponent(GameComponentsLookup.QuestFsmUpdateNextFrame); }
        set {
            if (value != isQuestFsmUpdateNextFrame) {
                var index = GameComponentsLookup.QuestFsmUpdateNextFrame;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : questFsmUpdateNextFrameComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag property for QuestFsmUpdateThisFrame. It follows the same guarded toggle, with
    /// questFsmUpdateThisFrameComponent as the fallback instance.
    /// </summary>
    public bool isQuestFsmUpdateThisFrame {
        get { return HasComponent(GameComponentsLookup.QuestFsmUpdateThisFrame); }
        set {
            if (value != isQuestFsmUpdateThisFrame) {
                var index = GameComponentsLookup.QuestFsmUpdateThisFrame;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : questFsmUpdateThisFrameComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Four fields: stat, elapsed, AggroDelay and recoveryAmt. Three are Gardaro.FloatStat values
    /// and elapsed is a plain float.
    /// </summary>
    public RecoveryComponent recovery { get { return (RecoveryComponent)GetComponent(GameComponentsLookup.Recovery); } }
    public bool hasRecovery { get { return HasComponent(GameComponentsLookup.Recovery); } }

    /// <summary>
    /// Every field is written, including elapsed, so a pooled instance cannot carry an old elapsed
    /// time into this entity.
    /// </summary>
    public void AddRecovery(Gardaro.FloatStat newStat, float newElapsed, Gardaro.FloatStat newAggroDelay, Gardaro.FloatStat newRecoveryAmt) {
        var index = GameComponentsLookup.Recovery;
        var component = (RecoveryComponent)CreateComponent(index, typeof(RecoveryComponent));
        component.stat = newStat;
        component.elapsed = newElapsed;
        component.AggroDelay = newAggroDelay;
        component.recoveryAmt = newRecoveryAmt;
        AddComponent(index, component);
    }

    /// <summary>
    /// Advancing elapsed needs a full replace with the other three fields passed back in, for
    /// example ReplaceRecovery(recovery.stat, recovery.elapsed + 0.5f, recovery.AggroDelay,
    /// recovery.recoveryAmt), which turns 1.0 into 1.5.
    /// </summary>
    public void ReplaceRecovery(Gardaro.FloatStat newStat, float newElapsed, Gardaro.FloatStat newAggroDelay, Gardaro.FloatStat newRecoveryAmt) {
        var index = GameComponentsLookup.Recovery;
        var component = (RecoveryComponent)CreateComponent(index, typeof(RecoveryComponent));
        component.stat = newStat;
        component.elapsed = newElapsed;
        component.AggroDelay = newAggroDelay;
        component.recoveryAmt = newRecoveryAmt;
        ReplaceComponent(index, component);
    }

    public void RemoveRecovery() {
        RemoveComponent(GameComponentsLookup.Recovery);
    }

    /// <summary>
    /// Flag property for RemovePlayerEvent; it carries no id, unlike PromptRemovePlayerEvent.
    /// </summary>
    public bool isRemovePlayerEvent {
        get { return HasComponent(GameComponentsLookup.RemovePlayerEvent); }
        set {
            if (value != isRemovePlayerEvent) {
                var index = GameComponentsLookup.RemovePlayerEvent;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : removePlayerEventComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Stored as RendererTinterBase, so any subclass instance can be attached.
    /// </summary>
    public RendererTinterComponent rendererTinter { get { return (RendererTinterComponent)GetComponent(GameComponentsLookup.RendererTinter); } }
    public bool hasRendererTinter { get { return HasComponent(GameComponentsLookup.RendererTinter); } }

    /// <summary>
    /// The tinter reference is stored as given; nothing here calls into it.
    /// </summary>
    public void AddRendererTinter(RendererTinterBase newValue) {
        var index = GameComponentsLookup.RendererTinter;
        var component = (RendererTinterComponent)CreateComponent(index, typeof(RendererTinterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceRendererTinter(RendererTinterBase newValue) {
        var index = GameComponentsLookup.RendererTinter;
        var component = (RendererTinterComponent)CreateComponent(index, typeof(RendererTinterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveRendererTinter() {
        RemoveComponent(GameComponentsLookup.RendererTinter);
    }

    /// <summary>
    /// Pairs a UnityEngine.Transform with an originalScale Vector3.
    /// </summary>
    public RenderTransformComponent renderTransform { get { return (RenderTransformComponent)GetComponent(GameComponentsLookup.RenderTransform); } }
    public bool hasRenderTransform { get { return HasComponent(GameComponentsLookup.RenderTransform); } }

    /// <summary>
    /// originalScale is a Vector3, a struct, so it keeps the value passed in even if the
    /// Transform's scale changes later.
    /// </summary>
    public void AddRenderTransform(UnityEngine.Transform newValue, UnityEngine.Vector3 newOriginalScale) {
        var index = GameComponentsLookup.RenderTransform;
        var component = (RenderTransformComponent)CreateComponent(index, typeof(RenderTransformComponent));
        component.value = newValue;
        component.originalScale = newOriginalScale;
        AddComponent(index, component);
    }

    /// <summary>
    /// When only the Transform changes, pass renderTransform.originalScale back in to keep the
    /// recorded scale.
    /// </summary>
    public void ReplaceRenderTransform(UnityEngine.Transform newValue, UnityEngine.Vector3 newOriginalScale) {
        var index = GameComponentsLookup.RenderTransform;
        var component = (RenderTransformComponent)CreateComponent(index, typeof(RenderTransformComponent));
        component.value = newValue;
        component.originalScale = newOriginalScale;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// This has no guard, so call it only when hasRenderTransform is true.
    /// </summary>
    public void RemoveRenderTransform() {
        RemoveComponent(GameComponentsLookup.RenderTransform);
    }
}
