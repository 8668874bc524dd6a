using System.Collections.Generic;
using Entitas;
using ProjectStar;

/// <summary>
/// These are generated per-entity accessors over a fixed component layout with indices 0 to 30.
/// Data components get a getter, a has-check and Add, Replace and Remove operations. Flag
/// components (Destroyed and StopInputVibration) are exposed as bool properties. Listener
/// components also get single-listener add and remove helpers.
/// </summary>
public sealed class InputEntity : Entity, IAudioSourceEntity, IAudioSourceIdEntity, IDestroyedEntity, IFadeDurationEntity, IInputStateCommandEntity, IInteractCommandEntity, IInteractCommandUpdateEntity, IPlayingAudioEntityEntity, ITransformEntity {

    /// <summary>
    /// This is one shared instance for every entity that gets the Destroyed flag while the
    /// component pool is empty. It is only safe because the component has no fields.
    /// </summary>
    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();
    /// <summary>
    /// This is one shared instance for the StopInputVibration flag, reused the same way as
    /// destroyedComponent. It must stay field-free.
    /// </summary>
    static readonly StopInputVibrationComponent stopInputVibrationComponent = new StopInputVibrationComponent();

    // AnyInputSystemTypeListener

    public AnyInputSystemTypeListenerComponent anyInputSystemTypeListener { get { return (AnyInputSystemTypeListenerComponent)GetComponent(0); } }
    /// <summary>
    /// Each component has a fixed index, 0 here. The getter, has-check, Add, Replace and Remove
    /// must all use the same number, or they would read and write a different component slot.
    /// </summary>
    public bool hasAnyInputSystemTypeListener { get { return HasComponent(0); } }

    /// <summary>
    /// AddComponent throws if this entity already has the component at this index. Use Replace when
    /// the component may already be present. The list is stored by reference, not copied.
    /// </summary>
    public void AddAnyInputSystemTypeListener(List<IAnyInputSystemTypeListener> newValue) {
        var index = 0;
        // CreateComponent may hand back a pooled instance whose fields hold values from a previous
        // use. Every field is therefore assigned before the component is attached.
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace works whether or not the component exists, adding it if absent. It raises a replaced
    /// event even when the new list is the same object as the old one.
    /// </summary>
    public void ReplaceAnyInputSystemTypeListener(List<IAnyInputSystemTypeListener> newValue) {
        var index = 0;
        var component = (AnyInputSystemTypeListenerComponent)CreateComponent(index, typeof(AnyInputSystemTypeListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAnyInputSystemTypeListener() {
        // RemoveComponent throws if the component is not present. Check
        // hasAnyInputSystemTypeListener first when that is uncertain.
        RemoveComponent(0);
    }

    /// <summary>
    /// This adds one listener. If the component is absent, a new list is created. Otherwise the
    /// existing list is modified in place and then re-set through Replace. That Replace is what
    /// raises the replaced event, so observers see the change. Adding the same listener twice
    /// leaves two entries, and it will be notified twice.
    /// </summary>
    public void AddAnyInputSystemTypeListener(IAnyInputSystemTypeListener value) {
        var listeners = hasAnyInputSystemTypeListener
            ? anyInputSystemTypeListener.value
            : new List<IAnyInputSystemTypeListener>();
        listeners.Add(value);
        ReplaceAnyInputSystemTypeListener(listeners);
    }

    /// <summary>
    /// The component must already be present, because reading anyInputSystemTypeListener on an
    /// entity without it throws in Entitas. Removing a listener that is not in the list changes
    /// nothing but still triggers a Replace, or a Remove if the list was already empty. Only the
    /// first matching entry is removed.
    /// </summary>
    public void RemoveAnyInputSystemTypeListener(IAnyInputSystemTypeListener value, bool removeComponentWhenEmpty = true) {
        var listeners = anyInputSystemTypeListener.value;
        listeners.Remove(value);
        // By default the component is dropped once the last listener leaves, so
        // hasAnyInputSystemTypeListener becomes false. Pass false to keep an empty list attached.
        // For example, one listener removed with the default leaves no component, while with false
        // it leaves Count == 0.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveAnyInputSystemTypeListener();
        } else {
            ReplaceAnyInputSystemTypeListener(listeners);
        }
    }

    // AudioSource

    public AudioSourceComponent audioSource { get { return (AudioSourceComponent)GetComponent(1); } }
    public bool hasAudioSource { get { return HasComponent(1); } }

    /// <summary>
    /// The Unity AudioSource is stored by reference. Its lifetime is governed by Unity, not by this
    /// entity.
    /// </summary>
    public void AddAudioSource(UnityEngine.AudioSource newValue) {
        var index = 1;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAudioSource(UnityEngine.AudioSource newValue) {
        var index = 1;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSource() {
        RemoveComponent(1);
    }

    // AudioSourceId

    public AudioSourceIdComponent audioSourceId { get { return (AudioSourceIdComponent)GetComponent(2); } }
    public bool hasAudioSourceId { get { return HasComponent(2); } }

    /// <summary>
    /// The id is unsigned. Negative values cannot be stored, and callers passing an int must
    /// convert it explicitly.
    /// </summary>
    public void AddAudioSourceId(uint newValue) {
        var index = 2;
        var component = (AudioSourceIdComponent)CreateComponent(index, typeof(AudioSourceIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAudioSourceId(uint newValue) {
        var index = 2;
        var component = (AudioSourceIdComponent)CreateComponent(index, typeof(AudioSourceIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSourceId() {
        RemoveComponent(2);
    }

    // CameraPanInputAxis

    public CameraPanInputAxisComponent cameraPanInputAxis { get { return (CameraPanInputAxisComponent)GetComponent(3); } }
    public bool hasCameraPanInputAxis { get { return HasComponent(3); } }

    public void AddCameraPanInputAxis(int newPlayerId, float newPitch, float newYaw) {
        var index = 3;
        var component = (CameraPanInputAxisComponent)CreateComponent(index, typeof(CameraPanInputAxisComponent));
        component.playerId = newPlayerId;
        component.pitch = newPitch;
        component.yaw = newYaw;
        AddComponent(index, component);
    }

    /// <summary>
    /// All three fields are written before ReplaceComponent. Observers triggered by the replace
    /// therefore never see a mix of old and new pitch, yaw and player id.
    /// </summary>
    public void ReplaceCameraPanInputAxis(int newPlayerId, float newPitch, float newYaw) {
        var index = 3;
        var component = (CameraPanInputAxisComponent)CreateComponent(index, typeof(CameraPanInputAxisComponent));
        component.playerId = newPlayerId;
        component.pitch = newPitch;
        component.yaw = newYaw;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraPanInputAxis() {
        RemoveComponent(3);
    }

    // Cursor

    public CursorComponent cursor { get { return (CursorComponent)GetComponent(4); } }
    public bool hasCursor { get { return HasComponent(4); } }

    /// <summary>
    /// Cursor visibility is stored as a plain bool. Replace it to toggle, because Add throws if a
    /// Cursor component already exists.
    /// </summary>
    public void AddCursor(bool newEnabled) {
        var index = 4;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        AddComponent(index, component);
    }

    public void ReplaceCursor(bool newEnabled) {
        var index = 4;
        var component = (CursorComponent)CreateComponent(index, typeof(CursorComponent));
        component.enabled = newEnabled;
        ReplaceComponent(index, component);
    }

    public void RemoveCursor() {
        RemoveComponent(4);
    }

    // Destroyed

    public bool isDestroyed {
        // The flag is represented purely by the presence of a component at index 5, so isDestroyed
        // is the same as HasComponent(5).
        get { return HasComponent(5); }
        set {
            // The guard keeps the setter idempotent: assigning the current value adds or removes
            // nothing and raises no component events. Without it, setting true twice would call
            // AddComponent on an index already present, which Entitas rejects with an exception.
            if (value != isDestroyed) {
                var index = 5;
                if (value) {
                    // Flag components carry no data, so any instance will do. A pooled instance is
                    // reused when one is available. Otherwise the single static instance is added,
                    // which means many entities may hold the same DestroyedComponent object. Never
                    // store state on it.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : destroyedComponent;
                    AddComponent(index, component);
                } else {
                    // This removal is reached only when the flag is currently set, so it cannot
                    // hit the "component missing" exception.
                    RemoveComponent(index);
                }
            }
        }
    }

    // FadeDuration

    public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(6); } }
    public bool hasFadeDuration { get { return HasComponent(6); } }

    /// <summary>
    /// The fade duration is stored as given, without a range check. Zero or negative values pass
    /// through unchanged.
    /// </summary>
    public void AddFadeDuration(float newValue) {
        var index = 6;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFadeDuration(float newValue) {
        var index = 6;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFadeDuration() {
        RemoveComponent(6);
    }

    // InputAction

    public InputActionComponent inputAction { get { return (InputActionComponent)GetComponent(7); } }
    public bool hasInputAction { get { return HasComponent(7); } }

    public void AddInputAction(int newActionId) {
        var index = 7;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        AddComponent(index, component);
    }

    public void ReplaceInputAction(int newActionId) {
        var index = 7;
        var component = (InputActionComponent)CreateComponent(index, typeof(InputActionComponent));
        component.actionId = newActionId;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAction() {
        RemoveComponent(7);
    }

    // InputActionData

    public InputActionDataComponent inputActionData { get { return (InputActionDataComponent)GetComponent(8); } }
    public bool hasInputActionData { get { return HasComponent(8); } }

    /// <summary>
    /// InputActionEventData is stored as given. Only the value captured at add or replace time is
    /// kept on the entity.
    /// </summary>
    public void AddInputActionData(Rewired.InputActionEventData newValue) {
        var index = 8;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputActionData(Rewired.InputActionEventData newValue) {
        var index = 8;
        var component = (InputActionDataComponent)CreateComponent(index, typeof(InputActionDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputActionData() {
        RemoveComponent(8);
    }

    // InputAxis

    public InputAxisComponent inputAxis { get { return (InputAxisComponent)GetComponent(9); } }
    public bool hasInputAxis { get { return HasComponent(9); } }

    public void AddInputAxis(int newPlayerId, float newX, float newY) {
        var index = 9;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        AddComponent(index, component);
    }

    /// <summary>
    /// Player id and both axes are set together before replacing. Reacting systems read a
    /// consistent snapshot of this frame's movement input.
    /// </summary>
    public void ReplaceInputAxis(int newPlayerId, float newX, float newY) {
        var index = 9;
        var component = (InputAxisComponent)CreateComponent(index, typeof(InputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        ReplaceComponent(index, component);
    }

    public void RemoveInputAxis() {
        RemoveComponent(9);
    }

    // InputDestroyedListener

    public InputDestroyedListenerComponent inputDestroyedListener { get { return (InputDestroyedListenerComponent)GetComponent(10); } }
    public bool hasInputDestroyedListener { get { return HasComponent(10); } }

    public void AddInputDestroyedListener(List<IInputDestroyedListener> newValue) {
        var index = 10;
        var component = (InputDestroyedListenerComponent)CreateComponent(index, typeof(InputDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputDestroyedListener(List<IInputDestroyedListener> newValue) {
        var index = 10;
        var component = (InputDestroyedListenerComponent)CreateComponent(index, typeof(InputDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputDestroyedListener() {
        RemoveComponent(10);
    }

    /// <summary>
    /// This is the same single-listener add as for AnyInputSystemTypeListener. The shared list is
    /// mutated in place and then replaced so that a replaced event fires. Duplicates are not
    /// filtered.
    /// </summary>
    public void AddInputDestroyedListener(IInputDestroyedListener value) {
        var listeners = hasInputDestroyedListener
            ? inputDestroyedListener.value
            : new List<IInputDestroyedListener>();
        listeners.Add(value);
        ReplaceInputDestroyedListener(listeners);
    }

    /// <summary>
    /// This requires the InputDestroyedListener component to be present, otherwise the getter
    /// throws. Removing an absent listener still re-sets the component.
    /// </summary>
    public void RemoveInputDestroyedListener(IInputDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = inputDestroyedListener.value;
        listeners.Remove(value);
        // With the default argument, an empty list removes the component entirely. Pass false when
        // more listeners are expected soon and the component should survive.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveInputDestroyedListener();
        } else {
            ReplaceInputDestroyedListener(listeners);
        }
    }

    // InputMotor

    public InputMotorComponent inputMotor { get { return (InputMotorComponent)GetComponent(11); } }
    public bool hasInputMotor { get { return HasComponent(11); } }

    public void AddInputMotor(ProjectStar.Haptics.Motor newValue) {
        var index = 11;
        var component = (InputMotorComponent)CreateComponent(index, typeof(InputMotorComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputMotor(ProjectStar.Haptics.Motor newValue) {
        var index = 11;
        var component = (InputMotorComponent)CreateComponent(index, typeof(InputMotorComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputMotor() {
        RemoveComponent(11);
    }

    // InputPlayerId

    public InputPlayerIdComponent inputPlayerId { get { return (InputPlayerIdComponent)GetComponent(12); } }
    public bool hasInputPlayerId { get { return HasComponent(12); } }

    public void AddInputPlayerId(int newValue) {
        var index = 12;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputPlayerId(int newValue) {
        var index = 12;
        var component = (InputPlayerIdComponent)CreateComponent(index, typeof(InputPlayerIdComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputPlayerId() {
        RemoveComponent(12);
    }

    // InputStack

    public InputStackComponent inputStack { get { return (InputStackComponent)GetComponent(13); } }
    public bool hasInputStack { get { return HasComponent(13); } }

    public void AddInputStack(InputStack newValue) {
        var index = 13;
        var component = (InputStackComponent)CreateComponent(index, typeof(InputStackComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputStack(InputStack newValue) {
        var index = 13;
        var component = (InputStackComponent)CreateComponent(index, typeof(InputStackComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStack() {
        RemoveComponent(13);
    }

    // InputStackLastUpdatedTimer

    public InputStackLastUpdatedTimerComponent inputStackLastUpdatedTimer { get { return (InputStackLastUpdatedTimerComponent)GetComponent(14); } }
    public bool hasInputStackLastUpdatedTimer { get { return HasComponent(14); } }

    /// <summary>
    /// The time and the frame count are stored side by side. Both must be passed on every add or
    /// replace, since neither field is carried over from the earlier component.
    /// </summary>
    public void AddInputStackLastUpdatedTimer(float newTimeOfLastUpdate, int newFramesSinceLastUpdate) {
        var index = 14;
        var component = (InputStackLastUpdatedTimerComponent)CreateComponent(index, typeof(InputStackLastUpdatedTimerComponent));
        component.timeOfLastUpdate = newTimeOfLastUpdate;
        component.framesSinceLastUpdate = newFramesSinceLastUpdate;
        AddComponent(index, component);
    }

    public void ReplaceInputStackLastUpdatedTimer(float newTimeOfLastUpdate, int newFramesSinceLastUpdate) {
        var index = 14;
        var component = (InputStackLastUpdatedTimerComponent)CreateComponent(index, typeof(InputStackLastUpdatedTimerComponent));
        component.timeOfLastUpdate = newTimeOfLastUpdate;
        component.framesSinceLastUpdate = newFramesSinceLastUpdate;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStackLastUpdatedTimer() {
        RemoveComponent(14);
    }

    // InputStackListener

    public InputStackListenerComponent inputStackListener { get { return (InputStackListenerComponent)GetComponent(15); } }
    public bool hasInputStackListener { get { return HasComponent(15); } }

    public void AddInputStackListener(List<IInputStackListener> newValue) {
        var index = 15;
        var component = (InputStackListenerComponent)CreateComponent(index, typeof(InputStackListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputStackListener(List<IInputStackListener> newValue) {
        var index = 15;
        var component = (InputStackListenerComponent)CreateComponent(index, typeof(InputStackListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStackListener() {
        RemoveComponent(15);
    }

    /// <summary>
    /// This is a single-listener add for InputStack listeners. The existing list object is reused,
    /// so any code still holding the old list reference sees the new entry too.
    /// </summary>
    public void AddInputStackListener(IInputStackListener value) {
        var listeners = hasInputStackListener
            ? inputStackListener.value
            : new List<IInputStackListener>();
        listeners.Add(value);
        ReplaceInputStackListener(listeners);
    }

    /// <summary>
    /// This requires the InputStackListener component to be present. Only the first matching
    /// listener is removed, and the component is removed when the list empties unless
    /// removeComponentWhenEmpty is false.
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

    public InputStackUpdatedEventComponent inputStackUpdatedEvent { get { return (InputStackUpdatedEventComponent)GetComponent(16); } }
    public bool hasInputStackUpdatedEvent { get { return HasComponent(16); } }

    /// <summary>
    /// Prev and curr are written before the component is attached. Listeners reacting to the add
    /// see both states at once.
    /// </summary>
    public void AddInputStackUpdatedEvent(InputState newPrev, InputState newCurr) {
        var index = 16;
        var component = (InputStackUpdatedEventComponent)CreateComponent(index, typeof(InputStackUpdatedEventComponent));
        component.prev = newPrev;
        component.curr = newCurr;
        AddComponent(index, component);
    }

    public void ReplaceInputStackUpdatedEvent(InputState newPrev, InputState newCurr) {
        var index = 16;
        var component = (InputStackUpdatedEventComponent)CreateComponent(index, typeof(InputStackUpdatedEventComponent));
        component.prev = newPrev;
        component.curr = newCurr;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStackUpdatedEvent() {
        RemoveComponent(16);
    }

    // InputStateCommand

    public InputStateCommandComponent inputStateCommand { get { return (InputStateCommandComponent)GetComponent(17); } }
    public bool hasInputStateCommand { get { return HasComponent(17); } }

    /// <summary>
    /// State is nullable, so a command can be issued with no accompanying InputState. Consumers
    /// must check HasValue before reading it.
    /// </summary>
    public void AddInputStateCommand(InputStateCommand newValue, InputState? newState) {
        var index = 17;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        AddComponent(index, component);
    }

    public void ReplaceInputStateCommand(InputStateCommand newValue, InputState? newState) {
        var index = 17;
        var component = (InputStateCommandComponent)CreateComponent(index, typeof(InputStateCommandComponent));
        component.value = newValue;
        component.state = newState;
        ReplaceComponent(index, component);
    }

    public void RemoveInputStateCommand() {
        RemoveComponent(17);
    }

    // InputSystemType

    public InputSystemTypeComponent inputSystemType { get { return (InputSystemTypeComponent)GetComponent(18); } }
    public bool hasInputSystemType { get { return HasComponent(18); } }

    public void AddInputSystemType(InputSystemType newValue) {
        var index = 18;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputSystemType(InputSystemType newValue) {
        var index = 18;
        var component = (InputSystemTypeComponent)CreateComponent(index, typeof(InputSystemTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputSystemType() {
        RemoveComponent(18);
    }

    // InputVibration

    public InputVibrationComponent inputVibration { get { return (InputVibrationComponent)GetComponent(19); } }
    public bool hasInputVibration { get { return HasComponent(19); } }

    public void AddInputVibration(ProjectStar.Haptics.VibrationData newValue) {
        var index = 19;
        var component = (InputVibrationComponent)CreateComponent(index, typeof(InputVibrationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibration(ProjectStar.Haptics.VibrationData newValue) {
        var index = 19;
        var component = (InputVibrationComponent)CreateComponent(index, typeof(InputVibrationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibration() {
        RemoveComponent(19);
    }

    // InputVibrationContainer

    public InputVibrationContainerComponent inputVibrationContainer { get { return (InputVibrationContainerComponent)GetComponent(20); } }
    public bool hasInputVibrationContainer { get { return HasComponent(20); } }

    public void AddInputVibrationContainer(InputVibrationContainer newValue) {
        var index = 20;
        var component = (InputVibrationContainerComponent)CreateComponent(index, typeof(InputVibrationContainerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationContainer(InputVibrationContainer newValue) {
        var index = 20;
        var component = (InputVibrationContainerComponent)CreateComponent(index, typeof(InputVibrationContainerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationContainer() {
        RemoveComponent(20);
    }

    // InputVibrationId

    public InputVibrationIdComponent inputVibrationId { get { return (InputVibrationIdComponent)GetComponent(21); } }
    public bool hasInputVibrationId { get { return HasComponent(21); } }

    public void AddInputVibrationId(int newId) {
        var index = 21;
        var component = (InputVibrationIdComponent)CreateComponent(index, typeof(InputVibrationIdComponent));
        component.id = newId;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationId(int newId) {
        var index = 21;
        var component = (InputVibrationIdComponent)CreateComponent(index, typeof(InputVibrationIdComponent));
        component.id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationId() {
        RemoveComponent(21);
    }

    // InputVibrationName

    public InputVibrationNameComponent inputVibrationName { get { return (InputVibrationNameComponent)GetComponent(22); } }
    public bool hasInputVibrationName { get { return HasComponent(22); } }

    /// <summary>
    /// A null or empty name is stored as is. Nothing here validates it.
    /// </summary>
    public void AddInputVibrationName(string newValue) {
        var index = 22;
        var component = (InputVibrationNameComponent)CreateComponent(index, typeof(InputVibrationNameComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationName(string newValue) {
        var index = 22;
        var component = (InputVibrationNameComponent)CreateComponent(index, typeof(InputVibrationNameComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationName() {
        RemoveComponent(22);
    }

    // InputVibrationSensitivity

    public InputVibrationSensitivityComponent inputVibrationSensitivity { get { return (InputVibrationSensitivityComponent)GetComponent(23); } }
    public bool hasInputVibrationSensitivity { get { return HasComponent(23); } }

    /// <summary>
    /// The sensitivity is stored unclamped. Any range limits must be applied by the code that reads
    /// it.
    /// </summary>
    public void AddInputVibrationSensitivity(float newValue) {
        var index = 23;
        var component = (InputVibrationSensitivityComponent)CreateComponent(index, typeof(InputVibrationSensitivityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceInputVibrationSensitivity(float newValue) {
        var index = 23;
        var component = (InputVibrationSensitivityComponent)CreateComponent(index, typeof(InputVibrationSensitivityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveInputVibrationSensitivity() {
        RemoveComponent(23);
    }

    // InteractCommand

    public InteractCommandComponent interactCommand { get { return (InteractCommandComponent)GetComponent(24); } }
    public bool hasInteractCommand { get { return HasComponent(24); } }

    /// <summary>
    /// All four fields are set before AddComponent, because a reused pooled component would
    /// otherwise keep the previous command's lifetime, processed flag, press mode and action id.
    /// </summary>
    public void AddInteractCommand(float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID) {
        var index = 24;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        component.pressMode = newPressMode;
        component.inputActionID = newInputActionID;
        AddComponent(index, component);
    }

    public void ReplaceInteractCommand(float newLifetime, bool newProcessed, PressMode newPressMode, int newInputActionID) {
        var index = 24;
        var component = (InteractCommandComponent)CreateComponent(index, typeof(InteractCommandComponent));
        component.lifetime = newLifetime;
        component.processed = newProcessed;
        component.pressMode = newPressMode;
        component.inputActionID = newInputActionID;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractCommand() {
        RemoveComponent(24);
    }

    // InteractCommandUpdate

    public InteractCommandUpdateComponent interactCommandUpdate { get { return (InteractCommandUpdateComponent)GetComponent(25); } }
    public bool hasInteractCommandUpdate { get { return HasComponent(25); } }

    /// <summary>
    /// Player id, completion, hold time and validity are written as one unit. A partial update
    /// would leave stale values from a pooled instance.
    /// </summary>
    public void AddInteractCommandUpdate(int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid) {
        var index = 25;
        var component = (InteractCommandUpdateComponent)CreateComponent(index, typeof(InteractCommandUpdateComponent));
        component.playerID = newPlayerID;
        component.completionParam = newCompletionParam;
        component.timeHeld = newTimeHeld;
        component.isValid = newIsValid;
        AddComponent(index, component);
    }

    public void ReplaceInteractCommandUpdate(int newPlayerID, float newCompletionParam, float newTimeHeld, bool newIsValid) {
        var index = 25;
        var component = (InteractCommandUpdateComponent)CreateComponent(index, typeof(InteractCommandUpdateComponent));
        component.playerID = newPlayerID;
        component.completionParam = newCompletionParam;
        component.timeHeld = newTimeHeld;
        component.isValid = newIsValid;
        ReplaceComponent(index, component);
    }

    public void RemoveInteractCommandUpdate() {
        RemoveComponent(25);
    }

    // MapUIInputAxis

    public MapUIInputAxisComponent mapUIInputAxis { get { return (MapUIInputAxisComponent)GetComponent(26); } }
    public bool hasMapUIInputAxis { get { return HasComponent(26); } }

    public void AddMapUIInputAxis(int newPlayerId, float newX, float newY) {
        var index = 26;
        var component = (MapUIInputAxisComponent)CreateComponent(index, typeof(MapUIInputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        AddComponent(index, component);
    }

    public void ReplaceMapUIInputAxis(int newPlayerId, float newX, float newY) {
        var index = 26;
        var component = (MapUIInputAxisComponent)CreateComponent(index, typeof(MapUIInputAxisComponent));
        component.playerId = newPlayerId;
        component.x = newX;
        component.y = newY;
        ReplaceComponent(index, component);
    }

    public void RemoveMapUIInputAxis() {
        RemoveComponent(26);
    }

    // MapUIInputZoomAxis

    public MapUIInputZoomAxisComponent mapUIInputZoomAxis { get { return (MapUIInputZoomAxisComponent)GetComponent(27); } }
    public bool hasMapUIInputZoomAxis { get { return HasComponent(27); } }

    public void AddMapUIInputZoomAxis(int newPlayerId, float newValue) {
        var index = 27;
        var component = (MapUIInputZoomAxisComponent)CreateComponent(index, typeof(MapUIInputZoomAxisComponent));
        component.playerId = newPlayerId;
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMapUIInputZoomAxis(int newPlayerId, float newValue) {
        var index = 27;
        var component = (MapUIInputZoomAxisComponent)CreateComponent(index, typeof(MapUIInputZoomAxisComponent));
        component.playerId = newPlayerId;
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMapUIInputZoomAxis() {
        RemoveComponent(27);
    }

    // PlayingAudioEntity

    public PlayingAudioEntityComponent playingAudioEntity { get { return (PlayingAudioEntityComponent)GetComponent(28); } }
    public bool hasPlayingAudioEntity { get { return HasComponent(28); } }

    /// <summary>
    /// The played entity is referenced by an integer id rather than by an entity reference, so the
    /// id can outlive the entity it names.
    /// </summary>
    public void AddPlayingAudioEntity(int newPlayedEntityID) {
        var index = 28;
        var component = (PlayingAudioEntityComponent)CreateComponent(index, typeof(PlayingAudioEntityComponent));
        component.playedEntityID = newPlayedEntityID;
        AddComponent(index, component);
    }

    public void ReplacePlayingAudioEntity(int newPlayedEntityID) {
        var index = 28;
        var component = (PlayingAudioEntityComponent)CreateComponent(index, typeof(PlayingAudioEntityComponent));
        component.playedEntityID = newPlayedEntityID;
        ReplaceComponent(index, component);
    }

    public void RemovePlayingAudioEntity() {
        RemoveComponent(28);
    }

    // StopInputVibration

    public bool isStopInputVibration {
        get { return HasComponent(29); }
        set {
            // This uses the same idempotent guard as isDestroyed. Setting the flag to its current
            // value is a no-op and fires no add or remove events.
            if (value != isStopInputVibration) {
                var index = 29;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // The pooled instance is preferred. Otherwise the static
                    // stopInputVibrationComponent is shared across entities, which is fine only
                    // because the flag has no fields.
                    var component = componentPool.Count > 0
                        ? componentPool.Pop()
                        : stopInputVibrationComponent;
                    AddComponent(index, component);
                } else {
                    // This is reached only when the flag is set, so the component is known to be
                    // present.
                    RemoveComponent(index);
                }
            }
        }
    }

    // Transform

    public TransformComponent transform { get { return (TransformComponent)GetComponent(30); } }
    public bool hasTransform { get { return HasComponent(30); } }

    /// <summary>
    /// The Unity Transform is stored by reference. If the GameObject is destroyed, the component
    /// still holds the destroyed object until it is replaced or removed.
    /// </summary>
    public void AddTransform(UnityEngine.Transform newValue) {
        var index = 30;
        var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTransform(UnityEngine.Transform newValue) {
        var index = 30;
        var component = (TransformComponent)CreateComponent(index, typeof(TransformComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransform() {
        RemoveComponent(30);
    }
}
