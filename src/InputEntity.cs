/*
 * Gives each entity of the input context typed access to its components, with one accessor set per
 * component kind, each keyed by that kind's integer index in InputComponentsLookup. Add and
 * Replace get an instance from CreateComponent, which reuses one from the Entitas component pool
 * for that index when it has one. They overwrite every field from their arguments and only then
 * attach the instance, so a component that is already attached is never edited in place. The two
 * field-less kinds, Destroyed and StopInputVibration, are exposed as bool properties instead. The
 * three listener-list kinds also get single-listener helpers that edit the attached list and then
 * replace the component.
 */
using System.Collections.Generic;
using Entitas;
using ProjectStar;

/// <summary>
/// The interfaces listed here are satisfied by the members below, so code written against them can
/// use this entity type without knowing the rest of the class. Every component kind follows the
/// same rules: Add expects the kind to be absent, Remove expects it to be present, and Replace
/// works in either case, adding the component when it is missing.
/// </summary>
public sealed class InputEntity : Entity, IAudioSourceEntity, IAudioSourceIdEntity, IDestroyedEntity, IFadeDurationEntity, IInputStateCommandEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IPlayingAudioEntityEntity, ITransformEntity {

    /// <summary>
    /// A single shared instance is used by all InputEntity objects whenever the Destroyed pool is
    /// empty. The component is only a marker with no fields, so sharing it changes no data, and
    /// setting the flag costs no allocation.
    /// </summary>
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    /// <summary>
    /// Shared marker instance for the StopInputVibration flag, used the same way as the Destroyed
    /// one when the pool for that index is empty.
    /// </summary>
    static readonly StopInputVibrationComponent stopInputVibrationComponent = new StopInputVibrationComponent();

    // AnyInputSystemTypeListener

    public AnyInputSystemTypeListenerComponent anyInputSystemTypeListener { get { return (AnyInputSystemTypeListenerComponent)GetComponent(InputComponentsLookup.AnyInputSystemTypeListener); } }
    /// <summary>
    /// Only checks whether a component is attached at this index. Check it before reading the
    /// getter above, because Entitas throws when asked for a component that is missing.
    /// </summary>
    public bool hasAnyInputSystemTypeListener { get { return HasComponent(InputComponentsLookup.AnyInputSystemTypeListener); } }

    /// <summary>
    /// Stores the caller's list by reference, not by copy, so later edits to that list show up in
    /// the component. Entitas throws if this entity already has the component; use the Replace
    /// overload or the single-listener helper in that case.
    /// </summary>
    public void AddAnyInputSystemTypeListener(List<IAnyInputSystemTypeListener> newValue) {
        var index = InputComponentsLookup.AnyInputSystemTypeListener;
        // The instance may come from the pool and still hold an old list from an earlier use. The
        // assignment that follows always overwrites it before the component is attached.
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Attaches a new component instance rather than editing the current one. Entitas returns the
    /// previous instance to this index's pool and raises a replaced event, which groups and
    /// reactive systems watching this kind receive.
    /// </summary>
    public void ReplaceAnyInputSystemTypeListener(List<IAnyInputSystemTypeListener> newValue) {
        var index = InputComponentsLookup.AnyInputSystemTypeListener;
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if this component is not present. The detached instance goes back to the pool
    /// for later reuse by CreateComponent.
    /// </summary>
    public void RemoveAnyInputSystemTypeListener() {
        RemoveComponent(InputComponentsLookup.AnyInputSystemTypeListener);
    }

    /// <summary>
    /// Example: with no component attached, a new list is made and gets the listener, and the
    /// Replace call adds the component holding one listener. On a second call the existing list is
    /// reused, grows to two entries, and is handed back through Replace.
    /// </summary>
    public void AddAnyInputSystemTypeListener(IAnyInputSystemTypeListener value) {
        var listeners = hasAnyInputSystemTypeListener
            ? anyInputSystemTypeListener.value
            : new List<IAnyInputSystemTypeListener>();
        // List allows duplicates, so adding the same listener twice stores it twice. Nothing here
        // checks whether the listener is already present.
        listeners.Add(value);
        // Even when the list object is unchanged, Replace attaches a new component that holds it.
        // That raises the replaced event, so anything observing this kind learns that the listener
        // set changed.
        ReplaceAnyInputSystemTypeListener(listeners);
    }

    /// <summary>
    /// The getter is read with no has-check, so the component must already be attached. Calling
    /// this on an entity without it makes Entitas throw before any list work is done.
    /// </summary>
    public void RemoveAnyInputSystemTypeListener(IAnyInputSystemTypeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyInputSystemTypeListener.value;
        // List.Remove drops only the first matching entry and returns false when there is none.
        // The result is ignored, so a listener that is not present still leads to a replace below.
        listeners.Remove(value);
        // Example: one listener remains and is removed, so the count becomes 0. With the default
        // flag the whole component is detached. With false, an empty list stays attached, so the
        // has-check keeps returning true.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyInputSystemTypeListener();
        } else {
            // Reached when the list still has entries, or when the caller asked to keep an empty
            // component. The replace raises the change event, as in the add helper.
            ReplaceAnyInputSystemTypeListener(listeners);
        }
    }

    // AudioSource

    public AudioSourceComponent audioSource { get { return (AudioSourceComponent)GetComponent(InputComponentsLookup.AudioSource); } }
    public bool hasAudioSource { get { return HasComponent(InputComponentsLookup.AudioSource); } }

    /// <summary>
    /// Stores a reference to the Unity AudioSource object. The component does not own or create the
    /// object.
    /// </summary>
    public void AddAudioSource(UnityEngine.AudioSource newValue) {
        var index = InputComponentsLookup.AudioSource;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing only swaps the stored reference. The AudioSource that was referenced before is
    /// left as it is.
    /// </summary>
    public void ReplaceAudioSource(UnityEngine.AudioSource newValue) {
        var index = InputComponentsLookup.AudioSource;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSource() {
        RemoveComponent(InputComponentsLookup.AudioSource);
    }

    // AudioSourceId

    public AudioSourceIdComponent audioSourceId { get { return (AudioSourceIdComponent)GetComponent(InputComponentsLookup.AudioSourceId); } }
    public bool hasAudioSourceId { get { return HasComponent(InputComponentsLookup.AudioSourceId); } }

    /// <summary>
    /// The id is unsigned, so a negative value cannot be stored. Entitas throws if an AudioSourceId
    /// is already attached.
    /// </summary>
    public void AddAudioSourceId(uint newValue) {
        var index = InputComponentsLookup.AudioSourceId;
        var component = (AudioSourceIdComponent)CreateComponent(index, typeof(AudioSourceIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAudioSourceId(uint newValue) {
        var index = InputComponentsLookup.AudioSourceId;
        var component = (AudioSourceIdComponent)CreateComponent(index, typeof(AudioSourceIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSourceId() {
        RemoveComponent(InputComponentsLookup.AudioSourceId);
    }

    // CameraPanInputAxis

    public CameraPanInputAxisComponent cameraPanInputAxis { get { return (CameraPanInputAxisComponent)GetComponent(InputComponentsLookup.CameraPanInputAxis); } }
    public bool hasCameraPanInputAxis { get { return HasComponent(InputComponentsLookup.CameraPanInputAxis); } }

    /// <summary>
    /// All three fields are set together. Changing only pitch or yaw still means passing the
    /// current playerId and the other axis through Replace.
    /// </summary>
    public void AddCameraPanInputAxis(int newPlayerId, float newPitch, float newYaw) {
        var index = InputComponentsLookup.CameraPanInputAxis;
        var component = (CameraPanInputAxisComponent)CreateComponent(index, typeof(CameraPanInputAxisComponent));
        component.playerId = newPlayerId;
        component.pitch = newPitch;
        component.yaw = newYaw;
        AddComponent(index, component);
    }

    /// <summary>
    /// The pooled instance is fully rewritten before it is attached, so no stale pitch, yaw or
    /// player id from earlier pooled use is carried over.
    /// </summary>
    public void ReplaceCameraPanInputAxis(int newPlayerId, float newPitch, float newYaw) {
        var index = InputComponentsLookup.CameraPanInputAxis;
        var component = (CameraPanInputAxisComponent)CreateComponent(index, typeof(CameraPanInputAxisComponent));
        component.playerId = newPlayerId;
        component.pitch = newPitch;
        component.yaw = newYaw;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraPanInputAxis() {
        RemoveComponent(InputComponentsLookup.CameraPanInputAxis);
    }

    // Cursor

    public CursorComponent cursor { get { return (CursorComponent)GetComponent(InputComponentsLookup.Cursor); } }
    public bool hasCursor { get { return HasComponent(InputComponentsLookup.Cursor); } }

    /// <summary>
    /// Two separate states exist: whether a Cursor component is attached at all, and the enabled
    /// value it carries. An attached component with enabled set to false is not the same as no
    /// component.
    /// </summary>
    public void AddCursor(bool newEnabled) {
        var index = InputComponentsLookup.Cursor;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        AddComponent(index, component);
    }

    /// <summary>
    /// Use this to toggle enabled on an entity that already has a Cursor. AddCursor would throw in
    /// that case.
    /// </summary>
    public void ReplaceCursor(bool newEnabled) {
        var index = InputComponentsLookup.Cursor;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        ReplaceComponent(index, component);
    }

    public void RemoveCursor() {
        RemoveComponent(InputComponentsLookup.Cursor);
    }

    // Destroyed

    public bool isDestroyed {
        // Presence alone carries the flag. The marker component has no data to read.
        get { return HasComponent(InputComponentsLookup.Destroyed); }
        set {
            // Guarding on the current state makes repeated assignment harmless. Without it,
            // setting true twice would call AddComponent on a component already present, and
            // setting false twice would call RemoveComponent on one that is missing, and Entitas
            // throws in both cases.
            if (value != isDestroyed) {
                var index = InputComponentsLookup.Destroyed;
                if (value) {
                    // A pooled instance is used first. Once a removed marker has been pushed back
                    // into the pool, later sets take it from there instead of using the static
                    // shared one.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : destroyedComponent;
                    // Adding the marker raises the component-added event, which groups that match
                    // on Destroyed react to.
                    AddComponent(index, component);
                } else {
                    // Detaching returns the marker instance to the pool, so the next set of true
                    // pops it rather than falling back to the shared field.
                    RemoveComponent(index);
                }
            }
        }
    }

    // FadeDuration

    public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(InputComponentsLookup.FadeDuration); } }
    public bool hasFadeDuration { get { return HasComponent(InputComponentsLookup.FadeDuration); } }

    /// <summary>
    /// Holds one float. No range is checked, so a zero or negative duration is stored as given.
    /// </summary>
    public void AddFadeDuration(float newValue) {
        var index = InputComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFadeDuration(float newValue) {
        var index = InputComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFadeDuration() {
        RemoveComponent(InputComponentsLookup.FadeDuration);
    }

    // InputAction

    public InputActionComponent inputAction { get { return (InputActionComponent)GetComponent(InputComponentsLookup.InputAction); } }
    public bool hasInputAction { get { return HasComponent(InputComponentsLookup.InputAction); } }

    /// <summary>
    /// Stores only an integer action id. Any meaning is given by the code that reads it.
    /// </summary>
    public void AddInputAction(int newActionId) {
        var index = InputComponentsLookup.InputAction;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        AddComponent(index, component);
    }

    public void ReplaceInputAction(int newActionId) {
        var index = InputComponentsLookup.InputAction;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAction() {
        RemoveComponent(InputComponentsLookup.InputAction);
    }

    // InputActionData

    public InputActionDataComponent inputActionData { get { return (InputActionDataComponent)GetComponent(InputComponentsLookup.InputActionData); } }
    public bool hasInputActionData { get { return HasComponent(InputComponentsLookup.InputActionData); } }

    /// <summary>
    /// Holds Rewired's event data for an action as passed in. It is a separate kind from
    /// InputAction, so an entity can carry either one, or both.
    /// </summary>
    public void AddInputActionData(Rewired.InputActionEventData newValue) {
        var index = InputComponentsLookup.InputActionData;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The data is written into a fresh or pooled instance before the replace, so systems see the
    /// new event data only through the replaced event.
    /// </summary>
    public void ReplaceInputActionData(Rewired.InputActionEventData newValue) {
        var index = InputComponentsLookup.InputActionData;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputActionData() {
        RemoveComponent(InputComponentsLookup.InputActionData);
    }

    // InputAxis

    public InputAxisComponent inputAxis { get { return (InputAxisComponent)GetComponent(InputComponentsLookup.InputAxis); } }
    public bool hasInputAxis { get { return HasComponent(InputComponentsLookup.InputAxis); } }

    /// <summary>
    /// Groups a player id with two axis values in one component. A replace always supplies all
    /// three, even when only x or y changed.
    /// </summary>
    public void AddInputAxis(int newPlayerId, float newX, float newY) {
        var index = InputComponentsLookup.InputAxis;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        AddComponent(index, component);
    }

    public void ReplaceInputAxis(int newPlayerId, float newX, float newY) {
        var index = InputComponentsLookup.InputAxis;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAxis() {
        RemoveComponent(InputComponentsLookup.InputAxis);
    }

    // InputDestroyedListener

    public InputDestroyedListenerComponent inputDestroyedListener { get { return (InputDestroyedListenerComponent)GetComponent(InputComponentsLookup.InputDestroyedListener); } }
    public bool hasInputDestroyedListener { get { return HasComponent(InputComponentsLookup.InputDestroyedListener); } }

    /// <summary>
    /// Same pattern as the AnyInputSystemTypeListener list: the list is stored by reference, and
    /// Entitas throws if the component is already present.
    /// </summary>
    public void AddInputDestroyedListener(List<IInputDestroyedListener> newValue) {
        var index = InputComponentsLookup.InputDestroyedListener;
        var component = (InputDestroyedListenerComponent)CreateComponent(index, typeof(InputDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with the same list object still attaches a new component and raises the replaced
    /// event.
    /// </summary>
    public void ReplaceInputDestroyedListener(List<IInputDestroyedListener> newValue) {
        var index = InputComponentsLookup.InputDestroyedListener;
        var component = (InputDestroyedListenerComponent)CreateComponent(index, typeof(InputDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputDestroyedListener() {
        RemoveComponent(InputComponentsLookup.InputDestroyedListener);
    }

    /// <summary>
    /// Creates the list on first use and otherwise appends to the attached list, then replaces the
    /// component so observers see the change. Duplicates are kept.
    /// </summary>
    public void AddInputDestroyedListener(IInputDestroyedListener value) {
        var listeners = hasInputDestroyedListener
            ? inputDestroyedListener.value
            : new List<IInputDestroyedListener>();
        listeners.Add(value);
        ReplaceInputDestroyedListener(listeners);
    }

    /// <summary>
    /// Needs the component to be attached. Removing the last listener detaches the component unless
    /// removeComponentWhenEmpty is false, in which case an empty list remains.
    /// </summary>
    public void RemoveInputDestroyedListener(IInputDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = inputDestroyedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInputDestroyedListener();
        } else {
            ReplaceInputDestroyedListener(listeners);
        }
    }

    // InputMotor

    public InputMotorComponent inputMotor { get { return (InputMotorComponent)GetComponent(InputComponentsLookup.InputMotor); } }
    public bool hasInputMotor { get { return HasComponent(InputComponentsLookup.InputMotor); } }

    /// <summary>
    /// Holds a Haptics Motor value. This context keeps it alongside the vibration components below
    /// as separate kinds.
    /// </summary>
    public void AddInputMotor(ProjectStar.Haptics.Motor newValue) {
        var index = InputComponentsLookup.InputMotor;
        var component = (InputMotorComponent)CreateComponent(index, typeof(InputMotorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputMotor(ProjectStar.Haptics.Motor newValue) {
        var index = InputComponentsLookup.InputMotor;
        var component = (InputMotorComponent)CreateComponent(index, typeof(InputMotorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputMotor() {
        RemoveComponent(InputComponentsLookup.InputMotor);
    }

    // InputPlayerId

    public InputPlayerIdComponent inputPlayerId { get { return (InputPlayerIdComponent)GetComponent(InputComponentsLookup.InputPlayerId); } }
    public bool hasInputPlayerId { get { return HasComponent(InputComponentsLookup.InputPlayerId); } }

    /// <summary>
    /// Stores a plain int player id as its own component. Axis components such as InputAxis and
    /// CameraPanInputAxis carry their own playerId field instead.
    /// </summary>
    public void AddInputPlayerId(int newValue) {
        var index = InputComponentsLookup.InputPlayerId;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputPlayerId(int newValue) {
        var index = InputComponentsLookup.InputPlayerId;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputPlayerId() {
        RemoveComponent(InputComponentsLookup.InputPlayerId);
    }

    // InputStack

    public InputStackComponent inputStack { get { return (InputStackComponent)GetComponent(InputComponentsLookup.InputStack); } }
    public bool hasInputStack { get { return HasComponent(InputComponentsLookup.InputStack); } }

    /// <summary>
    /// Stores the InputStack passed in. Replace attaches a new component, so observers see a change
    /// even if the same stack object is passed again.
    /// </summary>
    public void AddInputStack(InputStack newValue) {
        var index = InputComponentsLookup.InputStack;
        var component = (InputStackComponent)CreateComponent(index, typeof(InputStackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputStack(InputStack newValue) {
        var index = InputComponentsLookup.InputStack;
        var component = (InputStackComponent)CreateComponent(index, typeof(InputStackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStack() {
        RemoveComponent(InputComponentsLookup.InputStack);
    }

    // InputStackLastUpdatedTimer

    public InputStackLastUpdatedTimerComponent inputStackLastUpdatedTimer { get { return (InputStackLastUpdatedTimerComponent)GetComponent(InputComponentsLookup.InputStackLastUpdatedTimer); } }
    public bool hasInputStackLastUpdatedTimer { get { return HasComponent(InputComponentsLookup.InputStackLastUpdatedTimer); } }

    /// <summary>
    /// Both values are always written together. A replace has to pass the frame count and the time,
    /// even when only one of them moved.
    /// </summary>
    public void AddInputStackLastUpdatedTimer(float newTimeOfLastUpdate, int newFramesSinceLastUpdate) {
        var index = InputComponentsLookup.InputStackLastUpdatedTimer;
        var component = (InputStackLastUpdatedTimerComponent)CreateComponent(index, typeof(InputStackLastUpdatedTimerComponent));
        component.timeOfLastUpdate = newTimeOfLastUpdate;
        component.framesSinceLastUpdate = newFramesSinceLastUpdate;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing on every update raises a replaced event each time. A system that reacts to this
    /// kind runs again on each such update.
    /// </summary>
    public void ReplaceInputStackLastUpdatedTimer(float newTimeOfLastUpdate, int newFramesSinceLastUpdate) {
        var index = InputComponentsLookup.InputStackLastUpdatedTimer;
        var component = (InputStackLastUpdatedTimerComponent)CreateComponent(index, typeof(InputStackLastUpdatedTimerComponent));
        component.timeOfLastUpdate = newTimeOfLastUpdate;
        component.framesSinceLastUpdate = newFramesSinceLastUpdate;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStackLastUpdatedTimer() {
        RemoveComponent(InputComponentsLookup.InputStackLastUpdatedTimer);
    }

    // InputStackListener

    public InputStackListenerComponent inputStackListener { get { return (InputStackListenerComponent)GetComponent(InputComponentsLookup.InputStackListener); } }
    public bool hasInputStackListener { get { return HasComponent(InputComponentsLookup.InputStackListener); } }

    /// <summary>
    /// Stores the listener list by reference. The single-listener helpers below rely on editing
    /// this same list and then replacing the component.
    /// </summary>
    public void AddInputStackListener(List<IInputStackListener> newValue) {
        var index = InputComponentsLookup.InputStackListener;
        var component = (InputStackListenerComponent)CreateComponent(index, typeof(InputStackListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputStackListener(List<IInputStackListener> newValue) {
        var index = InputComponentsLookup.InputStackListener;
        var component = (InputStackListenerComponent)CreateComponent(index, typeof(InputStackListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStackListener() {
        RemoveComponent(InputComponentsLookup.InputStackListener);
    }

    /// <summary>
    /// Same add-then-replace pattern as the other listener kinds. A new list is created only when
    /// no component is attached yet.
    /// </summary>
    public void AddInputStackListener(IInputStackListener value) {
        var listeners = hasInputStackListener
            ? inputStackListener.value
            : new List<IInputStackListener>();
        listeners.Add(value);
        ReplaceInputStackListener(listeners);
    }

    /// <summary>
    /// Needs an attached component. When removeComponentWhenEmpty is true, a list that becomes
    /// empty detaches the component, so the has-check then reads false.
    /// </summary>
    public void RemoveInputStackListener(IInputStackListener value, bool removeComponentWhenEmpty = true) {
        var listeners = inputStackListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInputStackListener();
        } else {
            ReplaceInputStackListener(listeners);
        }
    }

    // InputStackUpdatedEvent

    public InputStackUpdatedEventComponent inputStackUpdatedEvent { get { return (InputStackUpdatedEventComponent)GetComponent(InputComponentsLookup.InputStackUpdatedEvent); } }
    public bool hasInputStackUpdatedEvent { get { return HasComponent(InputComponentsLookup.InputStackUpdatedEvent); } }

    /// <summary>
    /// Carries a pair of states, prev and curr, in one component, so a reader can compare them
    /// without holding any other state of its own.
    /// </summary>
    public void AddInputStackUpdatedEvent(InputState newPrev, InputState newCurr) {
        var index = InputComponentsLookup.InputStackUpdatedEvent;
        var component = (InputStackUpdatedEventComponent)CreateComponent(index, typeof(InputStackUpdatedEventComponent));
        component.prev = newPrev;
        component.curr = newCurr;
        AddComponent(index, component);
    }

    /// <summary>
    /// Both states are overwritten in the pooled instance, so a replaced event never carries a prev
    /// or curr left over from an earlier use.
    /// </summary>
    public void ReplaceInputStackUpdatedEvent(InputState newPrev, InputState newCurr) {
        var index = InputComponentsLookup.InputStackUpdatedEvent;
        var component = (InputStackUpdatedEventComponent)CreateComponent(index, typeof(InputStackUpdatedEventComponent));
        component.prev = newPrev;
        component.curr = newCurr;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStackUpdatedEvent() {
        RemoveComponent(InputComponentsLookup.InputStackUpdatedEvent);
    }

    // InputStateCommand

    public InputStateCommandComponent inputStateCommand { get { return (InputStateCommandComponent)GetComponent(InputComponentsLookup.InputStateCommand); } }
    public bool hasInputStateCommand { get { return HasComponent(InputComponentsLookup.InputStateCommand); } }

    /// <summary>
    /// The state is nullable, so a command can be stored without any InputState attached. Readers
    /// have to handle state being null.
    /// </summary>
    public void AddInputStateCommand(InputStateCommand newValue, InputState? newState) {
        var index = InputComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        AddComponent(index, component);
    }

    public void ReplaceInputStateCommand(InputStateCommand newValue, InputState? newState) {
        var index = InputComponentsLookup.InputStateCommand;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateCommand() {
        RemoveComponent(InputComponentsLookup.InputStateCommand);
    }

    // InputSystemType

    public InputSystemTypeComponent inputSystemType { get { return (InputSystemTypeComponent)GetComponent(InputComponentsLookup.InputSystemType); } }
    public bool hasInputSystemType { get { return HasComponent(InputComponentsLookup.InputSystemType); } }

    /// <summary>
    /// Holds a single InputSystemType value. Changing it on an entity that already has one must go
    /// through Replace, or Add throws.
    /// </summary>
    public void AddInputSystemType(InputSystemType newValue) {
        var index = InputComponentsLookup.InputSystemType;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputSystemType(InputSystemType newValue) {
        var index = InputComponentsLookup.InputSystemType;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSystemType() {
        RemoveComponent(InputComponentsLookup.InputSystemType);
    }

    // InputVibration

    public InputVibrationComponent inputVibration { get { return (InputVibrationComponent)GetComponent(InputComponentsLookup.InputVibration); } }
    public bool hasInputVibration { get { return HasComponent(InputComponentsLookup.InputVibration); } }

    /// <summary>
    /// Holds the vibration data as passed in. It is a separate component from InputVibrationId and
    /// InputVibrationName, each added and removed on its own.
    /// </summary>
    public void AddInputVibration(ProjectStar.Haptics.VibrationData newValue) {
        var index = InputComponentsLookup.InputVibration;
        var component = (InputVibrationComponent)CreateComponent(index, typeof(InputVibrationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibration(ProjectStar.Haptics.VibrationData newValue) {
        var index = InputComponentsLookup.InputVibration;
        var component = (InputVibrationComponent)CreateComponent(index, typeof(InputVibrationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibration() {
        RemoveComponent(InputComponentsLookup.InputVibration);
    }

    // InputVibrationContainer

    public InputVibrationContainerComponent inputVibrationContainer { get { return (InputVibrationContainerComponent)GetComponent(InputComponentsLookup.InputVibrationContainer); } }
    public bool hasInputVibrationContainer { get { return HasComponent(InputComponentsLookup.InputVibrationContainer); } }

    /// <summary>
    /// Stores the container object given by the caller. Replace swaps the stored object and raises
    /// the replaced event.
    /// </summary>
    public void AddInputVibrationContainer(InputVibrationContainer newValue) {
        var index = InputComponentsLookup.InputVibrationContainer;
        var component = (InputVibrationContainerComponent)CreateComponent(index, typeof(InputVibrationContainerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationContainer(InputVibrationContainer newValue) {
        var index = InputComponentsLookup.InputVibrationContainer;
        var component = (InputVibrationContainerComponent)CreateComponent(index, typeof(InputVibrationContainerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationContainer() {
        RemoveComponent(InputComponentsLookup.InputVibrationContainer);
    }

    // InputVibrationId

    public InputVibrationIdComponent inputVibrationId { get { return (InputVibrationIdComponent)GetComponent(InputComponentsLookup.InputVibrationId); } }
    public bool hasInputVibrationId { get { return HasComponent(InputComponentsLookup.InputVibrationId); } }

    /// <summary>
    /// The field is named id, not value, unlike most single-field components in this class.
    /// </summary>
    public void AddInputVibrationId(int newId) {
        var index = InputComponentsLookup.InputVibrationId;
        var component = (InputVibrationIdComponent)CreateComponent(index, typeof(InputVibrationIdComponent));
        component.id = newId;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationId(int newId) {
        var index = InputComponentsLookup.InputVibrationId;
        var component = (InputVibrationIdComponent)CreateComponent(index, typeof(InputVibrationIdComponent));
        component.id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationId() {
        RemoveComponent(InputComponentsLookup.InputVibrationId);
    }

    // InputVibrationName

    public InputVibrationNameComponent inputVibrationName { get { return (InputVibrationNameComponent)GetComponent(InputComponentsLookup.InputVibrationName); } }
    public bool hasInputVibrationName { get { return HasComponent(InputComponentsLookup.InputVibrationName); } }

    /// <summary>
    /// Stores the string as given. Null is not rejected here.
    /// </summary>
    public void AddInputVibrationName(string newValue) {
        var index = InputComponentsLookup.InputVibrationName;
        var component = (InputVibrationNameComponent)CreateComponent(index, typeof(InputVibrationNameComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationName(string newValue) {
        var index = InputComponentsLookup.InputVibrationName;
        var component = (InputVibrationNameComponent)CreateComponent(index, typeof(InputVibrationNameComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationName() {
        RemoveComponent(InputComponentsLookup.InputVibrationName);
    }

    // InputVibrationSensitivity

    public InputVibrationSensitivityComponent inputVibrationSensitivity { get { return (InputVibrationSensitivityComponent)GetComponent(InputComponentsLookup.InputVibrationSensitivity); } }
    public bool hasInputVibrationSensitivity { get { return HasComponent(InputComponentsLookup.InputVibrationSensitivity); } }

    /// <summary>
    /// No clamping is done, so any float, including zero or a negative value, is stored unchanged.
    /// </summary>
    public void AddInputVibrationSensitivity(float newValue) {
        var index = InputComponentsLookup.InputVibrationSensitivity;
        var component = (InputVibrationSensitivityComponent)CreateComponent(index, typeof(InputVibrationSensitivityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationSensitivity(float newValue) {
        var index = InputComponentsLookup.InputVibrationSensitivity;
        var component = (InputVibrationSensitivityComponent)CreateComponent(index, typeof(InputVibrationSensitivityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationSensitivity() {
        RemoveComponent(InputComponentsLookup.InputVibrationSensitivity);
    }

    // InteractCommand

    public InteractCommandComponent interactCommand { get { return (InteractCommandComponent)GetComponent(InputComponentsLookup.InteractCommand); } }
    public bool hasInteractCommand { get { return HasComponent(InputComponentsLookup.InteractCommand); } }

    /// <summary>
    /// Four fields are set together, including the processed flag. To change one of them, pass the
    /// other three through Replace with their current values.
    /// </summary>
    public void AddInteractCommand(float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID) {
        var index = InputComponentsLookup.InteractCommand;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        component.pressMode = newPressMode;
        component.inputActionID = newInputActionID;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace detaches the previous component and attaches a new one, so the old instance's
    /// lifetime and processed values are not carried over. It goes back to the pool and is
    /// overwritten on its next use.
    /// </summary>
    public void ReplaceInteractCommand(float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID) {
        var index = InputComponentsLookup.InteractCommand;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        component.pressMode = newPressMode;
        component.inputActionID = newInputActionID;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractCommand() {
        RemoveComponent(InputComponentsLookup.InteractCommand);
    }

    // InteractCommandUpdate

    public InteractCommandUpdateComponent interactCommandUpdate { get { return (InteractCommandUpdateComponent)GetComponent(InputComponentsLookup.InteractCommandUpdate); } }
    public bool hasInteractCommandUpdate { get { return HasComponent(InputComponentsLookup.InteractCommandUpdate); } }

    /// <summary>
    /// The player id, completion value, held time and validity flag always travel together. No
    /// range is enforced on completionParam or timeHeld.
    /// </summary>
    public void AddInteractCommandUpdate(int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid) {
        var index = InputComponentsLookup.InteractCommandUpdate;
        var component = (InteractCommandUpdateComponent)CreateComponent(index, typeof(InteractCommandUpdateComponent));
        component.playerID = newPlayerID;
        component.completionParam = newCompletionParam;
        component.timeHeld = newTimeHeld;
        component.isValid = newIsValid;
        AddComponent(index, component);
    }

    public void ReplaceInteractCommandUpdate(int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid) {
        var index = InputComponentsLookup.InteractCommandUpdate;
        var component = (InteractCommandUpdateComponent)CreateComponent(index, typeof(InteractCommandUpdateComponent));
        component.playerID = newPlayerID;
        component.completionParam = newCompletionParam;
        component.timeHeld = newTimeHeld;
        component.isValid = newIsValid;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractCommandUpdate() {
        RemoveComponent(InputComponentsLookup.InteractCommandUpdate);
    }

    // MapUIInputAxis

    public MapUIInputAxisComponent mapUIInputAxis { get { return (MapUIInputAxisComponent)GetComponent(InputComponentsLookup.MapUIInputAxis); } }
    public bool hasMapUIInputAxis { get { return HasComponent(InputComponentsLookup.MapUIInputAxis); } }

    /// <summary>
    /// Same layout as InputAxis but a separate component kind, so an entity can hold both, and the
    /// two are matched by different groups.
    /// </summary>
    public void AddMapUIInputAxis(int newPlayerId, float newX, float newY) {
        var index = InputComponentsLookup.MapUIInputAxis;
        var component = (MapUIInputAxisComponent)CreateComponent(index, typeof(MapUIInputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        AddComponent(index, component);
    }

    public void ReplaceMapUIInputAxis(int newPlayerId, float newX, float newY) {
        var index = InputComponentsLookup.MapUIInputAxis;
        var component = (MapUIInputAxisComponent)CreateComponent(index, typeof(MapUIInputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        ReplaceComponent(index, component);
    }

    public void RemoveMapUIInputAxis() {
        RemoveComponent(InputComponentsLookup.MapUIInputAxis);
    }

    // MapUIInputZoomAxis

    public MapUIInputZoomAxisComponent mapUIInputZoomAxis { get { return (MapUIInputZoomAxisComponent)GetComponent(InputComponentsLookup.MapUIInputZoomAxis); } }
    public bool hasMapUIInputZoomAxis { get { return HasComponent(InputComponentsLookup.MapUIInputZoomAxis); } }

    /// <summary>
    /// Pairs a player id with one float. There is no second axis, unlike MapUIInputAxis.
    /// </summary>
    public void AddMapUIInputZoomAxis(int newPlayerId, float newValue) {
        var index = InputComponentsLookup.MapUIInputZoomAxis;
        var component = (MapUIInputZoomAxisComponent)CreateComponent(index, typeof(MapUIInputZoomAxisComponent));
        component.playerId = newPlayerId;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapUIInputZoomAxis(int newPlayerId, float newValue) {
        var index = InputComponentsLookup.MapUIInputZoomAxis;
        var component = (MapUIInputZoomAxisComponent)CreateComponent(index, typeof(MapUIInputZoomAxisComponent));
        component.playerId = newPlayerId;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapUIInputZoomAxis() {
        RemoveComponent(InputComponentsLookup.MapUIInputZoomAxis);
    }

    // PlayingAudioEntity

    public PlayingAudioEntityComponent playingAudioEntity { get { return (PlayingAudioEntityComponent)GetComponent(InputComponentsLookup.PlayingAudioEntity); } }
    public bool hasPlayingAudioEntity { get { return HasComponent(InputComponentsLookup.PlayingAudioEntity); } }

    /// <summary>
    /// Stores an integer id, not an entity reference. Nothing here checks that an entity with that
    /// id exists.
    /// </summary>
    public void AddPlayingAudioEntity(int newPlayedEntityID) {
        var index = InputComponentsLookup.PlayingAudioEntity;
        var component = (PlayingAudioEntityComponent)CreateComponent(index, typeof(PlayingAudioEntityComponent));
        component.playedEntityID = newPlayedEntityID;
        AddComponent(index, component);
    }

    public void ReplacePlayingAudioEntity(int newPlayedEntityID) {
        var index = InputComponentsLookup.PlayingAudioEntity;
        var component = (PlayingAudioEntityComponent)CreateComponent(index, typeof(PlayingAudioEntityComponent));
        component.playedEntityID = newPlayedEntityID;
        ReplaceComponent(index, component);
    }

    public void RemovePlayingAudioEntity() {
        RemoveComponent(InputComponentsLookup.PlayingAudioEntity);
    }

    // StopInputVibration

    public bool isStopInputVibration {
        // Presence is the whole flag, as with isDestroyed, and the marker has no fields.
        get { return HasComponent(InputComponentsLookup.StopInputVibration); }
        set {
            // Same guard as isDestroyed: assigning the current value does nothing, which avoids
            // the Entitas exceptions for a duplicate add or a missing remove.
            if (value != isStopInputVibration) {
                var index = InputComponentsLookup.StopInputVibration;
                if (value) {
                    // The pooled instance is taken first. The static shared instance is used only
                    // when the pool for this index is empty.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : stopInputVibrationComponent;
                    AddComponent(index, component);
                } else {
                    // Detaching returns the marker to this index's pool and raises the removed
                    // event for systems that watch the flag.
                    RemoveComponent(index);
                }
            }
        }
    }

    // Transform

    public TransformComponent transform { get { return (TransformComponent)GetComponent(InputComponentsLookup.Transform); } }
    public bool hasTransform { get { return HasComponent(InputComponentsLookup.Transform); } }

    /// <summary>
    /// Stores a reference to the Unity Transform. The getter above is named transform, like Unity's
    /// own property, but here it returns the component wrapper, not the Transform itself.
    /// </summary>
    public void AddTransform(UnityEngine.Transform newValue) {
        var index = InputComponentsLookup.Transform;
        var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTransform(UnityEngine.Transform newValue) {
        var index = InputComponentsLookup.Transform;
        var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Entitas throws if no Transform component is attached. The Transform object itself is left
    /// untouched.
    /// </summary>
    public void RemoveTransform() {
        RemoveComponent(InputComponentsLookup.Transform);
    }
}
