/*
 * Gives GameEntity typed access to a run of components, each stored in the entity slot numbered by
 * its GameComponentsLookup constant. Data components get a cast getter, a has-check, and Add,
 * Replace and Remove methods; Add and Replace build a component with CreateComponent, fill every
 * field from the arguments, then pass it to AddComponent or ReplaceComponent. Flag components have
 * no data and appear as bool properties whose setter attaches or detaches the component. The two
 * listener components keep a List of listeners, with helpers that add or remove one listener and
 * write the list back through Replace, or Remove once it is empty.
 */
using ProjectStar;
public sealed partial class GameEntity {

    /// <summary>
    /// Casts whatever is stored at the EquippedPlayerShipSpells index, so it is only meaningful
    /// while that component is attached; callers unsure of that should test
    /// hasEquippedPlayerShipSpells first.
    /// </summary>
    public EquippedPlayerShipSpellsComponent equippedPlayerShipSpells { get { return (EquippedPlayerShipSpellsComponent)GetComponent(GameComponentsLookup.EquippedPlayerShipSpells); } }
    public bool hasEquippedPlayerShipSpells { get { return HasComponent(GameComponentsLookup.EquippedPlayerShipSpells); } }

    /// <summary>
    /// Reads the index once and uses it for both CreateComponent and AddComponent, so the slot
    /// being filled and the component type being built always refer to the same lookup entry.
    /// </summary>
    public void AddEquippedPlayerShipSpells(EquippedSpells newValue) {
        var index = GameComponentsLookup.EquippedPlayerShipSpells;
        // The cast relies on the type argument and the lookup index naming the same component
        // class; if either is changed alone, this cast is where the mismatch shows up.
        var component = (EquippedPlayerShipSpellsComponent)CreateComponent(index, typeof(EquippedPlayerShipSpellsComponent));
        // The field is set before the component is attached, so the entity never holds this
        // component with its value unassigned.
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Does the same steps as AddEquippedPlayerShipSpells and differs only in the last call: the
    /// previous component is not edited in place; a fresh one carrying newValue is handed to
    /// ReplaceComponent.
    /// </summary>
    public void ReplaceEquippedPlayerShipSpells(EquippedSpells newValue) {
        var index = GameComponentsLookup.EquippedPlayerShipSpells;
        var component = (EquippedPlayerShipSpellsComponent)CreateComponent(index, typeof(EquippedPlayerShipSpellsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Needs only the index, because the removed component's contents are not read here.
    /// </summary>
    public void RemoveEquippedPlayerShipSpells() {
        RemoveComponent(GameComponentsLookup.EquippedPlayerShipSpells);
    }

    public EquippedShipBlueprintsComponent equippedShipBlueprints { get { return (EquippedShipBlueprintsComponent)GetComponent(GameComponentsLookup.EquippedShipBlueprints); } }
    public bool hasEquippedShipBlueprints { get { return HasComponent(GameComponentsLookup.EquippedShipBlueprints); } }

    /// <summary>
    /// The ShipBlueprintCollection reference is stored as given, so later changes made through that
    /// same reference are visible through equippedShipBlueprints.value.
    /// </summary>
    public void AddEquippedShipBlueprints(ShipBlueprintCollection newValue) {
        var index = GameComponentsLookup.EquippedShipBlueprints;
        var component = (EquippedShipBlueprintsComponent)CreateComponent(index, typeof(EquippedShipBlueprintsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Same pattern as ReplaceEquippedPlayerShipSpells: a new component is filled with newValue and
    /// swapped in through ReplaceComponent.
    /// </summary>
    public void ReplaceEquippedShipBlueprints(ShipBlueprintCollection newValue) {
        var index = GameComponentsLookup.EquippedShipBlueprints;
        var component = (EquippedShipBlueprintsComponent)CreateComponent(index, typeof(EquippedShipBlueprintsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedShipBlueprints() {
        RemoveComponent(GameComponentsLookup.EquippedShipBlueprints);
    }

    public EquippedSpellsComponent equippedSpells { get { return (EquippedSpellsComponent)GetComponent(GameComponentsLookup.EquippedSpells); } }
    public bool hasEquippedSpells { get { return HasComponent(GameComponentsLookup.EquippedSpells); } }

    /// <summary>
    /// Unlike the player ship variant, this component also stores an owner entity next to the
    /// spells; both arguments are written before AddComponent, so the attached component carries
    /// both at once.
    /// </summary>
    public void AddEquippedSpells(GameEntity newOwner, EquippedSpells newValue) {
        var index = GameComponentsLookup.EquippedSpells;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        // The owner is stored as a plain GameEntity reference, and nothing here checks it against
        // this entity or for null.
        component.owner = newOwner;
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields must be passed again on replace, because the new component starts from
    /// CreateComponent and nothing is copied from the one it replaces.
    /// </summary>
    public void ReplaceEquippedSpells(GameEntity newOwner, EquippedSpells newValue) {
        var index = GameComponentsLookup.EquippedSpells;
        var component = (EquippedSpellsComponent)CreateComponent(index, typeof(EquippedSpellsComponent));
        component.owner = newOwner;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveEquippedSpells() {
        RemoveComponent(GameComponentsLookup.EquippedSpells);
    }

    /// <summary>
    /// Flag component: it carries no data, so presence alone is the state and the getter just asks
    /// HasComponent.
    /// </summary>
    public bool isFacePlayerWhenFlee {
        get { return HasComponent(GameComponentsLookup.FacePlayerWhenFlee); }
        set {
            // Leaving the state unchanged when value already matches keeps repeated sets from
            // adding the component twice or removing one that is not there.
            if (value != isFacePlayerWhenFlee) {
                var index = GameComponentsLookup.FacePlayerWhenFlee;
                if (value) {
                    // Reuses a pooled instance of this flag component when the pool holds one, and
                    // otherwise falls back to the facePlayerWhenFleeComponent member; a data-free
                    // flag can share one instance because there are no fields to keep apart.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : facePlayerWhenFleeComponent;

                    AddComponent(index, component);
                } else {
                    // Clearing the flag removes the component by index; nothing else on the entity
                    // is touched.
                    RemoveComponent(index);
                }
            }
        }
    }

    public FacingComponent facing { get { return (FacingComponent)GetComponent(GameComponentsLookup.Facing); } }
    public bool hasFacing { get { return HasComponent(GameComponentsLookup.Facing); } }

    /// <summary>
    /// Stores a direction vector together with two booleans; for example AddFacing(Vector3.right,
    /// true, false) attaches a Facing whose value is (1,0,0), wasFacingRight true and wasFacingBack
    /// false.
    /// </summary>
    public void AddFacing(UnityEngine.Vector3 newValue, bool newWasFacingRight, bool newWasFacingBack) {
        var index = GameComponentsLookup.Facing;
        var component = (FacingComponent)CreateComponent(index, typeof(FacingComponent));
        component.value = newValue;
        component.wasFacingRight = newWasFacingRight;
        component.wasFacingBack = newWasFacingBack;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are supplied again on replace, so a caller that wants to change only the
    /// vector must pass the current wasFacingRight and wasFacingBack from facing to keep them.
    /// </summary>
    public void ReplaceFacing(UnityEngine.Vector3 newValue, bool newWasFacingRight, bool newWasFacingBack) {
        var index = GameComponentsLookup.Facing;
        var component = (FacingComponent)CreateComponent(index, typeof(FacingComponent));
        component.value = newValue;
        component.wasFacingRight = newWasFacingRight;
        component.wasFacingBack = newWasFacingBack;
        ReplaceComponent(index, component);
    }

    public void RemoveFacing() {
        RemoveComponent(GameComponentsLookup.Facing);
    }

    public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(GameComponentsLookup.FadeDuration); } }
    public bool hasFadeDuration { get { return HasComponent(GameComponentsLookup.FadeDuration); } }

    /// <summary>
    /// Holds a single float; any range or unit for it is up to the readers of fadeDuration, since
    /// no check is made here.
    /// </summary>
    public void AddFadeDuration(float newValue) {
        var index = GameComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFadeDuration(float newValue) {
        var index = GameComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFadeDuration() {
        RemoveComponent(GameComponentsLookup.FadeDuration);
    }

    /// <summary>
    /// Same flag pattern as isFacePlayerWhenFlee: setting true attaches a pooled or shared
    /// FinalPoint instance, setting false removes it, and setting the current value does nothing.
    /// </summary>
    public bool isFinalPoint {
        get { return HasComponent(GameComponentsLookup.FinalPoint); }
        set {
            if (value != isFinalPoint) {
                var index = GameComponentsLookup.FinalPoint;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // Pop takes the instance off the pool, so it is not handed out again while it
                    // sits on this entity.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : finalPointComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FiringPointComponent firingPoint { get { return (FiringPointComponent)GetComponent(GameComponentsLookup.FiringPoint); } }
    public bool hasFiringPoint { get { return HasComponent(GameComponentsLookup.FiringPoint); } }

    /// <summary>
    /// Wraps a FiringPoint value; the component keeps whatever instance is passed in.
    /// </summary>
    public void AddFiringPoint(FiringPoint newValue) {
        var index = GameComponentsLookup.FiringPoint;
        var component = (FiringPointComponent)CreateComponent(index, typeof(FiringPointComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFiringPoint(FiringPoint newValue) {
        var index = GameComponentsLookup.FiringPoint;
        var component = (FiringPointComponent)CreateComponent(index, typeof(FiringPointComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFiringPoint() {
        RemoveComponent(GameComponentsLookup.FiringPoint);
    }

    /// <summary>
    /// Fleeing is presence-only; checking isFleeing and setting it are the whole interface, with no
    /// data to read.
    /// </summary>
    public bool isFleeing {
        get { return HasComponent(GameComponentsLookup.Fleeing); }
        set {
            if (value != isFleeing) {
                var index = GameComponentsLookup.Fleeing;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fleeingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// The component class here is FleeingDistanceFromTarget, and the getter and both builders cast
    /// to that exact type, so they must stay in step with the lookup entry.
    /// </summary>
    public FleeingDistanceFromTarget fleeingDistanceFromTarget { get { return (FleeingDistanceFromTarget)GetComponent(GameComponentsLookup.FleeingDistanceFromTarget); } }
    public bool hasFleeingDistanceFromTarget { get { return HasComponent(GameComponentsLookup.FleeingDistanceFromTarget); } }

    /// <summary>
    /// Stores one float distance without clamping, so zero or negative values are kept as given.
    /// </summary>
    public void AddFleeingDistanceFromTarget(float newValue) {
        var index = GameComponentsLookup.FleeingDistanceFromTarget;
        var component = (FleeingDistanceFromTarget)CreateComponent(index, typeof(FleeingDistanceFromTarget));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFleeingDistanceFromTarget(float newValue) {
        var index = GameComponentsLookup.FleeingDistanceFromTarget;
        var component = (FleeingDistanceFromTarget)CreateComponent(index, typeof(FleeingDistanceFromTarget));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFleeingDistanceFromTarget() {
        RemoveComponent(GameComponentsLookup.FleeingDistanceFromTarget);
    }

    /// <summary>
    /// Another presence-only flag; as with the others, pool reuse happens only on the false-to-true
    /// change because the equality guard skips every other case.
    /// </summary>
    public bool isFloatBlocked {
        get { return HasComponent(GameComponentsLookup.FloatBlocked); }
        set {
            if (value != isFloatBlocked) {
                var index = GameComponentsLookup.FloatBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : floatBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FloatTransitionEventComponent floatTransitionEvent { get { return (FloatTransitionEventComponent)GetComponent(GameComponentsLookup.FloatTransitionEvent); } }
    public bool hasFloatTransitionEvent { get { return HasComponent(GameComponentsLookup.FloatTransitionEvent); } }

    /// <summary>
    /// The single field is named transitionType, not value, so readers use
    /// floatTransitionEvent.transitionType.
    /// </summary>
    public void AddFloatTransitionEvent(FloatTransitionType newTransitionType) {
        var index = GameComponentsLookup.FloatTransitionEvent;
        var component = (FloatTransitionEventComponent)CreateComponent(index, typeof(FloatTransitionEventComponent));
        component.transitionType = newTransitionType;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing hands in a new component carrying the new transition type; the previous component
    /// object is not reused.
    /// </summary>
    public void ReplaceFloatTransitionEvent(FloatTransitionType newTransitionType) {
        var index = GameComponentsLookup.FloatTransitionEvent;
        var component = (FloatTransitionEventComponent)CreateComponent(index, typeof(FloatTransitionEventComponent));
        component.transitionType = newTransitionType;
        ReplaceComponent(index, component);
    }

    public void RemoveFloatTransitionEvent() {
        RemoveComponent(GameComponentsLookup.FloatTransitionEvent);
    }

    /// <summary>
    /// FlyingTrait follows the same add-on-true, remove-on-false pattern, falling back to the
    /// flyingTraitComponent member when the pool is empty.
    /// </summary>
    public bool isFlyingTrait {
        get { return HasComponent(GameComponentsLookup.FlyingTrait); }
        set {
            if (value != isFlyingTrait) {
                var index = GameComponentsLookup.FlyingTrait;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : flyingTraitComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FoamComponent foam { get { return (FoamComponent)GetComponent(GameComponentsLookup.Foam); } }
    public bool hasFoam { get { return HasComponent(GameComponentsLookup.Foam); } }

    /// <summary>
    /// Stores a UnityEngine.GameObject reference; removing the component only drops it from the
    /// entity and does nothing to the GameObject itself.
    /// </summary>
    public void AddFoam(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.Foam;
        var component = (FoamComponent)CreateComponent(index, typeof(FoamComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFoam(UnityEngine.GameObject newValue) {
        var index = GameComponentsLookup.Foam;
        var component = (FoamComponent)CreateComponent(index, typeof(FoamComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFoam() {
        RemoveComponent(GameComponentsLookup.Foam);
    }

    /// <summary>
    /// Following is a presence-only flag set and cleared through this property.
    /// </summary>
    public bool isFollowing {
        get { return HasComponent(GameComponentsLookup.Following); }
        set {
            if (value != isFollowing) {
                var index = GameComponentsLookup.Following;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : followingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// FreezeFacing is a presence-only flag; the guard makes setting it to its current state a
    /// no-op.
    /// </summary>
    public bool isFreezeFacing {
        get { return HasComponent(GameComponentsLookup.FreezeFacing); }
        set {
            if (value != isFreezeFacing) {
                var index = GameComponentsLookup.FreezeFacing;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : freezeFacingComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Flag for FSMInteractable; the fallback instance is the fSMInteractableComponent member.
    /// </summary>
    public bool isFSMInteractable {
        get { return HasComponent(GameComponentsLookup.FSMInteractable); }
        set {
            if (value != isFSMInteractable) {
                var index = GameComponentsLookup.FSMInteractable;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fSMInteractableComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// Holds the whole list of IGameDestroyedListener objects; the single-listener helpers further
    /// down read and write this same list.
    /// </summary>
    public GameDestroyedListenerComponent gameDestroyedListener { get { return (GameDestroyedListenerComponent)GetComponent(GameComponentsLookup.GameDestroyedListener); } }
    public bool hasGameDestroyedListener { get { return HasComponent(GameComponentsLookup.GameDestroyedListener); } }

    /// <summary>
    /// This overload attaches a ready-made list; the list object is stored itself, so the
    /// single-listener helpers later change it in place.
    /// </summary>
    public void AddGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var index = GameComponentsLookup.GameDestroyedListener;
        var component = (GameDestroyedListenerComponent)CreateComponent(index, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with a list swaps the stored reference, and the list previously held is no longer
    /// reached through this entity.
    /// </summary>
    public void ReplaceGameDestroyedListener(System.Collections.Generic.List<IGameDestroyedListener> newValue) {
        var index = GameComponentsLookup.GameDestroyedListener;
        var component = (GameDestroyedListenerComponent)CreateComponent(index, typeof(GameDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDestroyedListener() {
        RemoveComponent(GameComponentsLookup.GameDestroyedListener);
    }

    /// <summary>
    /// Reuses the stored list when the component exists and starts a new one otherwise, so the
    /// first listener also creates the component.
    /// </summary>
    public void AddGameDestroyedListener(IGameDestroyedListener value) {
        var listeners = hasGameDestroyedListener
            ? gameDestroyedListener.value
            : new System.Collections.Generic.List<IGameDestroyedListener>();
        // List.Add does not look for an existing entry, so adding the same listener twice stores
        // it twice.
        listeners.Add(value);
        // ReplaceComponent is called even when the list object is the one already stored; the
        // first time this same call attaches the component, because a new list is built when none
        // is present.
        ReplaceGameDestroyedListener(listeners);
    }

    /// <summary>
    /// Reads gameDestroyedListener directly, so the component must already be attached before a
    /// listener can be removed.
    /// </summary>
    public void RemoveGameDestroyedListener(IGameDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gameDestroyedListener.value;
        // List.Remove drops only the first matching entry and leaves the list as it was when the
        // listener is absent.
        listeners.Remove(value);
        // Example: with two listeners, removing one leaves a count of 1 and the list is written
        // back; removing the last gives 0, and the component is removed unless
        // removeComponentWhenEmpty is false, in which case an empty list stays attached.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGameDestroyedListener();
        } else {
            ReplaceGameDestroyedListener(listeners);
        }
    }

    public GameDifficultyComponent gameDifficulty { get { return (GameDifficultyComponent)GetComponent(GameComponentsLookup.GameDifficulty); } }
    public bool hasGameDifficulty { get { return HasComponent(GameComponentsLookup.GameDifficulty); } }

    /// <summary>
    /// Stores a SaveGameDifficulty value as given; no conversion or validation is done here.
    /// </summary>
    public void AddGameDifficulty(SaveGameDifficulty newValue) {
        var index = GameComponentsLookup.GameDifficulty;
        var component = (GameDifficultyComponent)CreateComponent(index, typeof(GameDifficultyComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficulty(SaveGameDifficulty newValue) {
        var index = GameComponentsLookup.GameDifficulty;
        var component = (GameDifficultyComponent)CreateComponent(index, typeof(GameDifficultyComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficulty() {
        RemoveComponent(GameComponentsLookup.GameDifficulty);
    }

    public GameDifficultyDamageModifierComponent gameDifficultyDamageModifier { get { return (GameDifficultyDamageModifierComponent)GetComponent(GameComponentsLookup.GameDifficultyDamageModifier); } }
    public bool hasGameDifficultyDamageModifier { get { return HasComponent(GameComponentsLookup.GameDifficultyDamageModifier); } }

    /// <summary>
    /// Holds one float damage modifier; how it is applied to damage is left to the code that reads
    /// gameDifficultyDamageModifier.
    /// </summary>
    public void AddGameDifficultyDamageModifier(float newValue) {
        var index = GameComponentsLookup.GameDifficultyDamageModifier;
        var component = (GameDifficultyDamageModifierComponent)CreateComponent(index, typeof(GameDifficultyDamageModifierComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficultyDamageModifier(float newValue) {
        var index = GameComponentsLookup.GameDifficultyDamageModifier;
        var component = (GameDifficultyDamageModifierComponent)CreateComponent(index, typeof(GameDifficultyDamageModifierComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficultyDamageModifier() {
        RemoveComponent(GameComponentsLookup.GameDifficultyDamageModifier);
    }

    public GameDifficultyHeathModifierComponent gameDifficultyHeathModifier { get { return (GameDifficultyHeathModifierComponent)GetComponent(GameComponentsLookup.GameDifficultyHeathModifier); } }
    public bool hasGameDifficultyHeathModifier { get { return HasComponent(GameComponentsLookup.GameDifficultyHeathModifier); } }

    /// <summary>
    /// Same single-float shape as the damage modifier, under its own lookup index
    /// GameDifficultyHeathModifier.
    /// </summary>
    public void AddGameDifficultyHeathModifier(float newValue) {
        var index = GameComponentsLookup.GameDifficultyHeathModifier;
        var component = (GameDifficultyHeathModifierComponent)CreateComponent(index, typeof(GameDifficultyHeathModifierComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameDifficultyHeathModifier(float newValue) {
        var index = GameComponentsLookup.GameDifficultyHeathModifier;
        var component = (GameDifficultyHeathModifierComponent)CreateComponent(index, typeof(GameDifficultyHeathModifierComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameDifficultyHeathModifier() {
        RemoveComponent(GameComponentsLookup.GameDifficultyHeathModifier);
    }

    public GameEntityIdComponent gameEntityId { get { return (GameEntityIdComponent)GetComponent(GameComponentsLookup.GameEntityId); } }
    public bool hasGameEntityId { get { return HasComponent(GameComponentsLookup.GameEntityId); } }

    /// <summary>
    /// Stores an int id; nothing here checks that it is unique among entities.
    /// </summary>
    public void AddGameEntityId(int newValue) {
        var index = GameComponentsLookup.GameEntityId;
        var component = (GameEntityIdComponent)CreateComponent(index, typeof(GameEntityIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameEntityId(int newValue) {
        var index = GameComponentsLookup.GameEntityId;
        var component = (GameEntityIdComponent)CreateComponent(index, typeof(GameEntityIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameEntityId() {
        RemoveComponent(GameComponentsLookup.GameEntityId);
    }

    public GameOverEventComponent gameOverEvent { get { return (GameOverEventComponent)GetComponent(GameComponentsLookup.GameOverEvent); } }
    public bool hasGameOverEvent { get { return HasComponent(GameComponentsLookup.GameOverEvent); } }

    /// <summary>
    /// The only field is elapsed, a float passed straight through.
    /// </summary>
    public void AddGameOverEvent(float newElapsed) {
        var index = GameComponentsLookup.GameOverEvent;
        var component = (GameOverEventComponent)CreateComponent(index, typeof(GameOverEventComponent));
        component.elapsed = newElapsed;
        AddComponent(index, component);
    }

    public void ReplaceGameOverEvent(float newElapsed) {
        var index = GameComponentsLookup.GameOverEvent;
        var component = (GameOverEventComponent)CreateComponent(index, typeof(GameOverEventComponent));
        component.elapsed = newElapsed;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverEvent() {
        RemoveComponent(GameComponentsLookup.GameOverEvent);
    }

    public GameOverNoSaveOverrideComponent gameOverNoSaveOverride { get { return (GameOverNoSaveOverrideComponent)GetComponent(GameComponentsLookup.GameOverNoSaveOverride); } }
    public bool hasGameOverNoSaveOverride { get { return HasComponent(GameComponentsLookup.GameOverNoSaveOverride); } }

    /// <summary>
    /// Records a target PortalID together with GameOverOverrideFlags; both are set before the
    /// component is attached.
    /// </summary>
    public void AddGameOverNoSaveOverride(PortalID newTargetPortal, GameOverOverrideFlags newGameOverOverrideFlags) {
        var index = GameComponentsLookup.GameOverNoSaveOverride;
        var component = (GameOverNoSaveOverrideComponent)CreateComponent(index, typeof(GameOverNoSaveOverrideComponent));
        component.targetPortal = newTargetPortal;
        component.gameOverOverrideFlags = newGameOverOverrideFlags;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both fields are required on replace, so changing just the flags still means passing the
    /// current targetPortal again.
    /// </summary>
    public void ReplaceGameOverNoSaveOverride(PortalID newTargetPortal, GameOverOverrideFlags newGameOverOverrideFlags) {
        var index = GameComponentsLookup.GameOverNoSaveOverride;
        var component = (GameOverNoSaveOverrideComponent)CreateComponent(index, typeof(GameOverNoSaveOverrideComponent));
        component.targetPortal = newTargetPortal;
        component.gameOverOverrideFlags = newGameOverOverrideFlags;
        ReplaceComponent(index, component);
    }

    public void RemoveGameOverNoSaveOverride() {
        RemoveComponent(GameComponentsLookup.GameOverNoSaveOverride);
    }

    /// <summary>
    /// GlobalInteractBlocked is presence-only; setting true attaches a pooled instance or
    /// globalInteractBlockedComponent, setting false removes it.
    /// </summary>
    public bool isGlobalInteractBlocked {
        get { return HasComponent(GameComponentsLookup.GlobalInteractBlocked); }
        set {
            if (value != isGlobalInteractBlocked) {
                var index = GameComponentsLookup.GlobalInteractBlocked;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : globalInteractBlockedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public GraphicObjContainerComponent graphicObjContainer { get { return (GraphicObjContainerComponent)GetComponent(GameComponentsLookup.GraphicObjContainer); } }
    public bool hasGraphicObjContainer { get { return HasComponent(GameComponentsLookup.GraphicObjContainer); } }

    /// <summary>
    /// The field is named graphic rather than value, so readers use graphicObjContainer.graphic.
    /// </summary>
    public void AddGraphicObjContainer(UnityEngine.GameObject newGraphic) {
        var index = GameComponentsLookup.GraphicObjContainer;
        var component = (GraphicObjContainerComponent)CreateComponent(index, typeof(GraphicObjContainerComponent));
        component.graphic = newGraphic;
        AddComponent(index, component);
    }

    public void ReplaceGraphicObjContainer(UnityEngine.GameObject newGraphic) {
        var index = GameComponentsLookup.GraphicObjContainer;
        var component = (GraphicObjContainerComponent)CreateComponent(index, typeof(GraphicObjContainerComponent));
        component.graphic = newGraphic;
        ReplaceComponent(index, component);
    }

    public void RemoveGraphicObjContainer() {
        RemoveComponent(GameComponentsLookup.GraphicObjContainer);
    }

    public GunAmmoComponent gunAmmo { get { return (GunAmmoComponent)GetComponent(GameComponentsLookup.GunAmmo); } }
    public bool hasGunAmmo { get { return HasComponent(GameComponentsLookup.GunAmmo); } }

    /// <summary>
    /// Pairs a ValueGauge with a separate int specialAmmoCount; the gauge reference is stored as
    /// given, and no bound between the two is enforced here.
    /// </summary>
    public void AddGunAmmo(ValueGauge newValue, int newSpecialAmmoCount) {
        var index = GameComponentsLookup.GunAmmo;
        var component = (GunAmmoComponent)CreateComponent(index, typeof(GunAmmoComponent));
        component.value = newValue;
        component.specialAmmoCount = newSpecialAmmoCount;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing needs both the gauge and the special count, since the new component copies nothing
    /// from the old one.
    /// </summary>
    public void ReplaceGunAmmo(ValueGauge newValue, int newSpecialAmmoCount) {
        var index = GameComponentsLookup.GunAmmo;
        var component = (GunAmmoComponent)CreateComponent(index, typeof(GunAmmoComponent));
        component.value = newValue;
        component.specialAmmoCount = newSpecialAmmoCount;
        ReplaceComponent(index, component);
    }

    public void RemoveGunAmmo() {
        RemoveComponent(GameComponentsLookup.GunAmmo);
    }

    public GunReloadComponent gunReload { get { return (GunReloadComponent)GetComponent(GameComponentsLookup.GunReload); } }
    public bool hasGunReload { get { return HasComponent(GameComponentsLookup.GunReload); } }

    /// <summary>
    /// Takes three float durations in a fixed order (bullet reload, clip reload, start delay); as
    /// all three are floats, swapping arguments compiles but stores each value in the wrong field.
    /// </summary>
    public void AddGunReload(float newBulletReloadDuration, float newClipReloadDuration, float newStartDelayDuration) {
        var index = GameComponentsLookup.GunReload;
        var component = (GunReloadComponent)CreateComponent(index, typeof(GunReloadComponent));
        component.bulletReloadDuration = newBulletReloadDuration;
        component.clipReloadDuration = newClipReloadDuration;
        component.startDelayDuration = newStartDelayDuration;
        AddComponent(index, component);
    }

    /// <summary>
    /// Same argument order as AddGunReload; each duration must be passed again even if unchanged.
    /// </summary>
    public void ReplaceGunReload(float newBulletReloadDuration, float newClipReloadDuration, float newStartDelayDuration) {
        var index = GameComponentsLookup.GunReload;
        var component = (GunReloadComponent)CreateComponent(index, typeof(GunReloadComponent));
        component.bulletReloadDuration = newBulletReloadDuration;
        component.clipReloadDuration = newClipReloadDuration;
        component.startDelayDuration = newStartDelayDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveGunReload() {
        RemoveComponent(GameComponentsLookup.GunReload);
    }

    public GunReloadProgressComponent gunReloadProgress { get { return (GunReloadProgressComponent)GetComponent(GameComponentsLookup.GunReloadProgress); } }
    public bool hasGunReloadProgress { get { return HasComponent(GameComponentsLookup.GunReloadProgress); } }

    /// <summary>
    /// Stores a single float progress; the range it takes is set by whoever writes it, as nothing
    /// here clamps it.
    /// </summary>
    public void AddGunReloadProgress(float newProgress) {
        var index = GameComponentsLookup.GunReloadProgress;
        var component = (GunReloadProgressComponent)CreateComponent(index, typeof(GunReloadProgressComponent));
        component.progress = newProgress;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each progress update goes through ReplaceComponent with a new component instead of editing
    /// gunReloadProgress.progress in place.
    /// </summary>
    public void ReplaceGunReloadProgress(float newProgress) {
        var index = GameComponentsLookup.GunReloadProgress;
        var component = (GunReloadProgressComponent)CreateComponent(index, typeof(GunReloadProgressComponent));
        component.progress = newProgress;
        ReplaceComponent(index, component);
    }

    public void RemoveGunReloadProgress() {
        RemoveComponent(GameComponentsLookup.GunReloadProgress);
    }

    /// <summary>
    /// Holds the list of IGunReloadProgressListener objects that the single-listener helpers below
    /// read and rewrite.
    /// </summary>
    public GunReloadProgressListenerComponent gunReloadProgressListener { get { return (GunReloadProgressListenerComponent)GetComponent(GameComponentsLookup.GunReloadProgressListener); } }
    public bool hasGunReloadProgressListener { get { return HasComponent(GameComponentsLookup.GunReloadProgressListener); } }

    /// <summary>
    /// The given list object is stored itself, so the helpers that follow change that same list.
    /// </summary>
    public void AddGunReloadProgressListener(System.Collections.Generic.List<IGunReloadProgressListener> newValue) {
        var index = GameComponentsLookup.GunReloadProgressListener;
        var component = (GunReloadProgressListenerComponent)CreateComponent(index, typeof(GunReloadProgressListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGunReloadProgressListener(System.Collections.Generic.List<IGunReloadProgressListener> newValue) {
        var index = GameComponentsLookup.GunReloadProgressListener;
        var component = (GunReloadProgressListenerComponent)CreateComponent(index, typeof(GunReloadProgressListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGunReloadProgressListener() {
        RemoveComponent(GameComponentsLookup.GunReloadProgressListener);
    }

    /// <summary>
    /// Like AddGameDestroyedListener: the first call makes a new list and attaches the component,
    /// later calls append to the stored list.
    /// </summary>
    public void AddGunReloadProgressListener(IGunReloadProgressListener value) {
        var listeners = hasGunReloadProgressListener
            ? gunReloadProgressListener.value
            : new System.Collections.Generic.List<IGunReloadProgressListener>();
        // Duplicates are not filtered, so one listener registered twice stays in the list twice.
        listeners.Add(value);
        ReplaceGunReloadProgressListener(listeners);
    }

    /// <summary>
    /// Needs the component to be present already, because it reads gunReloadProgressListener
    /// without checking hasGunReloadProgressListener.
    /// </summary>
    public void RemoveGunReloadProgressListener(IGunReloadProgressListener value, bool removeComponentWhenEmpty = true) {
        var listeners = gunReloadProgressListener.value;
        // Removes at most one matching entry; if the listener was never added, the list keeps its
        // count and is still written back below.
        listeners.Remove(value);
        // Example: removing the only listener leaves 0 entries, so by default the component is
        // removed; with removeComponentWhenEmpty false the empty list is kept attached instead.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveGunReloadProgressListener();
        } else {
            ReplaceGunReloadProgressListener(listeners);
        }
    }

    public GunReloadTimerComponent gunReloadTimer { get { return (GunReloadTimerComponent)GetComponent(GameComponentsLookup.GunReloadTimer); } }
    public bool hasGunReloadTimer { get { return HasComponent(GameComponentsLookup.GunReloadTimer); } }

    /// <summary>
    /// Seven values go into one timer component in the order timeElapsed, startDelay,
    /// timeDestination, reloadStatus, callback, pauseDuration, currReloadingGunMaxAmmo; the four
    /// floats sit apart in the list, so they must be passed in that order.
    /// </summary>
    public void AddGunReloadTimer(float newTimeElapsed, float newStartDelay, float newTimeDestination, GunReloadStatus newReloadStatus, System.Action newCallback, float newPauseDuration, int newCurrReloadingGunMaxAmmo) {
        var index = GameComponentsLookup.GunReloadTimer;
        var component = (GunReloadTimerComponent)CreateComponent(index, typeof(GunReloadTimerComponent));
        component.timeElapsed = newTimeElapsed;
        component.startDelay = newStartDelay;
        component.timeDestination = newTimeDestination;
        component.reloadStatus = newReloadStatus;
        // The System.Action is stored as given and not invoked here; running it is left to the
        // code that reads gunReloadTimer.
        component.callback = newCallback;
        component.pauseDuration = newPauseDuration;
        component.currReloadingGunMaxAmmo = newCurrReloadingGunMaxAmmo;
        // The component is attached only once all seven fields have been written, so it is never
        // on the entity partly filled.
        AddComponent(index, component);
    }
}
