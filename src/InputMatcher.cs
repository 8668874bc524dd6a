/// <summary>
/// Builds and caches the matchers that select Input entities by component. The four AllOf and AnyOf
/// methods forward straight to Entitas.Matcher for combined conditions. Each named property builds
/// an all-of matcher for one index from InputComponentsLookup on first read, gives it the lookup's
/// names for readable output, and stores it in a static field. Later reads return that same
/// instance, which InputContext passes to GetGroup.
/// </summary>
public sealed class InputMatcher {

    /// <summary>
    /// Matches entities that have every listed index. For example,
    /// AllOf(InputComponentsLookup.InputAxis, InputComponentsLookup.InputPlayerId) keeps only
    /// entities holding both 9 and 12. Unlike the named properties, this method sets no component
    /// names and caches nothing.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, for instance InputMatcher.Cursor and InputMatcher.Transform,
    /// into one that requires all of their indices.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one listed index. For example, AnyOf(3, 26) selects any
    /// entity with CameraPanInputAxis or MapUIInputAxis.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher-based any-of form; the indices of all the given matchers are merged into one any-of
    /// set.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Cache for the listener matcher; it stays null until the property below is first read.
    /// </summary>
    static Entitas.IMatcher<InputEntity> _matcherAnyInputSystemTypeListener;

    /// <summary>
    /// Index 0. The cast to the concrete Entitas.Matcher type gives access to its componentNames
    /// member, which the returned interface does not expose.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> AnyInputSystemTypeListener { get {
        if (_matcherAnyInputSystemTypeListener == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.AnyInputSystemTypeListener);
            // Lets the matcher's text form show component names rather than bare indices.
            matcher.componentNames = InputComponentsLookup.componentNames;
            // The field is assigned only after the names are set, so a cached matcher always
            // carries them.
            _matcherAnyInputSystemTypeListener = matcher;
        }

        // Every later read returns this same object.
        return _matcherAnyInputSystemTypeListener;
    } }

    static Entitas.IMatcher<InputEntity> _matcherAudioSource;

    /// <summary>
    /// Index 1; like every named property here, it is built on first read and the cached instance
    /// is returned afterwards.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> AudioSource { get {
        if (_matcherAudioSource == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.AudioSource);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherAudioSource = matcher;
        }

        return _matcherAudioSource;
    } }

    static Entitas.IMatcher<InputEntity> _matcherAudioSourceId;

    /// <summary>
    /// Index 2; an entity matches by having the component at all, whatever the stored value.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> AudioSourceId { get {
        if (_matcherAudioSourceId == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.AudioSourceId);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherAudioSourceId = matcher;
        }

        return _matcherAudioSourceId;
    } }

    static Entitas.IMatcher<InputEntity> _matcherCameraPanInputAxis;

    /// <summary>
    /// Index 3; an entity joins the matching group when this component is added and leaves when it
    /// is removed.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> CameraPanInputAxis { get {
        if (_matcherCameraPanInputAxis == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.CameraPanInputAxis);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherCameraPanInputAxis = matcher;
        }

        return _matcherCameraPanInputAxis;
    } }

    static Entitas.IMatcher<InputEntity> _matcherCursor;

    /// <summary>
    /// Index 4; InputContext.cursorEntity uses it, and its group must hold no more than one entity
    /// for GetSingleEntity to succeed.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> Cursor { get {
        if (_matcherCursor == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Cursor);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherCursor = matcher;
        }

        return _matcherCursor;
    } }

    static Entitas.IMatcher<InputEntity> _matcherDestroyed;

    /// <summary>
    /// Index 5; this is a single-index matcher, so entities with any mix of other components still
    /// match while they hold Destroyed.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> Destroyed { get {
        if (_matcherDestroyed == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Destroyed);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherDestroyed = matcher;
        }

        return _matcherDestroyed;
    } }

    static Entitas.IMatcher<InputEntity> _matcherFadeDuration;

    /// <summary>
    /// Index 6; combine it through AllOf or AnyOf above when a system needs this component
    /// alongside others.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> FadeDuration { get {
        if (_matcherFadeDuration == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.FadeDuration);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherFadeDuration = matcher;
        }

        return _matcherFadeDuration;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputAction;

    /// <summary>
    /// Index 7; this is distinct from InputActionData at index 8, so having one does not satisfy
    /// the other.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputAction { get {
        if (_matcherInputAction == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputAction);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputAction = matcher;
        }

        return _matcherInputAction;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputActionData;

    /// <summary>
    /// Index 8; entities holding only InputAction are not in this group.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputActionData { get {
        if (_matcherInputActionData == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputActionData);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputActionData = matcher;
        }

        return _matcherInputActionData;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputAxis;

    /// <summary>
    /// Index 9; CameraPanInputAxis at 3 and MapUIInputAxis at 26 are separate indices and are not
    /// matched by this.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputAxis { get {
        if (_matcherInputAxis == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputAxis);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputAxis = matcher;
        }

        return _matcherInputAxis;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputDestroyedListener;

    /// <summary>
    /// Index 10; it matches only this listener component, not entities that hold Destroyed.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputDestroyedListener { get {
        if (_matcherInputDestroyedListener == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputDestroyedListener);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputDestroyedListener = matcher;
        }

        return _matcherInputDestroyedListener;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputMotor;

    /// <summary>
    /// Index 11; the matcher is created lazily, so no cost is paid until a system first asks for
    /// it.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputMotor { get {
        if (_matcherInputMotor == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputMotor);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputMotor = matcher;
        }

        return _matcherInputMotor;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputPlayerId;

    /// <summary>
    /// Index 12; pair it with other indices through AllOf to narrow by player id holders.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputPlayerId { get {
        if (_matcherInputPlayerId == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputPlayerId);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputPlayerId = matcher;
        }

        return _matcherInputPlayerId;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputStack;

    /// <summary>
    /// Index 13; InputContext.inputStackEntity depends on it and expects at most one match.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStack { get {
        if (_matcherInputStack == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStack);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputStack = matcher;
        }

        return _matcherInputStack;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputStackLastUpdatedTimer;

    /// <summary>
    /// Index 14; backs InputContext.inputStackLastUpdatedTimerEntity under the same one-holder
    /// rule.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStackLastUpdatedTimer { get {
        if (_matcherInputStackLastUpdatedTimer == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStackLastUpdatedTimer);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputStackLastUpdatedTimer = matcher;
        }

        return _matcherInputStackLastUpdatedTimer;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputStackListener;

    /// <summary>
    /// Index 15; it is separate from InputStack at 13, so listener entities do not count as stack
    /// holders.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStackListener { get {
        if (_matcherInputStackListener == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStackListener);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputStackListener = matcher;
        }

        return _matcherInputStackListener;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputStackUpdatedEvent;

    /// <summary>
    /// Index 16; backs inputStackUpdatedEventEntity, whose group empties again once
    /// RemoveInputStackUpdatedEvent destroys the holder.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStackUpdatedEvent { get {
        if (_matcherInputStackUpdatedEvent == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStackUpdatedEvent);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputStackUpdatedEvent = matcher;
        }

        return _matcherInputStackUpdatedEvent;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputStateCommand;

    /// <summary>
    /// Index 17; the same index that componentTypes maps to InputStateCommandComponent.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputStateCommand { get {
        if (_matcherInputStateCommand == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStateCommand);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputStateCommand = matcher;
        }

        return _matcherInputStateCommand;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputSystemType;

    /// <summary>
    /// Index 18; backs inputSystemTypeEntity. AnyInputSystemTypeListener at index 0 is a different
    /// component and does not match here.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputSystemType { get {
        if (_matcherInputSystemType == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSystemType);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputSystemType = matcher;
        }

        return _matcherInputSystemType;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputVibration;

    /// <summary>
    /// Index 19; separate from the container, id, name and sensitivity components at 20 to 23.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputVibration { get {
        if (_matcherInputVibration == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputVibration);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputVibration = matcher;
        }

        return _matcherInputVibration;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputVibrationContainer;

    /// <summary>
    /// Index 20; backs inputVibrationContainerEntity, which throws if this group ever holds two
    /// entities.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputVibrationContainer { get {
        if (_matcherInputVibrationContainer == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputVibrationContainer);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputVibrationContainer = matcher;
        }

        return _matcherInputVibrationContainer;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputVibrationId;

    /// <summary>
    /// Index 21; it selects holders of the id component only, independent of the component's value.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputVibrationId { get {
        if (_matcherInputVibrationId == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputVibrationId);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputVibrationId = matcher;
        }

        return _matcherInputVibrationId;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputVibrationName;

    /// <summary>
    /// Index 22; entities holding only the id at 21 are not included.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputVibrationName { get {
        if (_matcherInputVibrationName == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputVibrationName);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputVibrationName = matcher;
        }

        return _matcherInputVibrationName;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInputVibrationSensitivity;

    /// <summary>
    /// Index 23; backs inputVibrationSensitivityEntity under the single-holder rule.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InputVibrationSensitivity { get {
        if (_matcherInputVibrationSensitivity == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InputVibrationSensitivity);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInputVibrationSensitivity = matcher;
        }

        return _matcherInputVibrationSensitivity;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInteractCommand;

    /// <summary>
    /// Index 24; InteractCommandUpdate at 25 is a separate component and does not satisfy this
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InteractCommand { get {
        if (_matcherInteractCommand == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InteractCommand);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInteractCommand = matcher;
        }

        return _matcherInteractCommand;
    } }

    static Entitas.IMatcher<InputEntity> _matcherInteractCommandUpdate;

    /// <summary>
    /// Index 25; holders of only InteractCommand at 24 fall outside this group.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> InteractCommandUpdate { get {
        if (_matcherInteractCommandUpdate == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.InteractCommandUpdate);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherInteractCommandUpdate = matcher;
        }

        return _matcherInteractCommandUpdate;
    } }

    static Entitas.IMatcher<InputEntity> _matcherMapUIInputAxis;

    /// <summary>
    /// Index 26; this is not the zoom axis, which has its own matcher at 27.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> MapUIInputAxis { get {
        if (_matcherMapUIInputAxis == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.MapUIInputAxis);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherMapUIInputAxis = matcher;
        }

        return _matcherMapUIInputAxis;
    } }

    static Entitas.IMatcher<InputEntity> _matcherMapUIInputZoomAxis;

    /// <summary>
    /// Index 27; use AnyOf with MapUIInputAxis to catch entities holding either map axis.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> MapUIInputZoomAxis { get {
        if (_matcherMapUIInputZoomAxis == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.MapUIInputZoomAxis);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherMapUIInputZoomAxis = matcher;
        }

        return _matcherMapUIInputZoomAxis;
    } }

    static Entitas.IMatcher<InputEntity> _matcherPlayingAudioEntity;

    /// <summary>
    /// Index 28; it matches the component by index, not by any entity the component may refer to.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> PlayingAudioEntity { get {
        if (_matcherPlayingAudioEntity == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.PlayingAudioEntity);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherPlayingAudioEntity = matcher;
        }

        return _matcherPlayingAudioEntity;
    } }

    static Entitas.IMatcher<InputEntity> _matcherStopInputVibration;

    /// <summary>
    /// Index 29; it selects only entities holding this component, not those that merely hold
    /// InputVibration.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> StopInputVibration { get {
        if (_matcherStopInputVibration == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.StopInputVibration);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherStopInputVibration = matcher;
        }

        return _matcherStopInputVibration;
    } }

    static Entitas.IMatcher<InputEntity> _matcherTransform;

    /// <summary>
    /// Index 30, the last index, one below TotalComponents of 31.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> Transform { get {
        if (_matcherTransform == null) {
            var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.Transform);
            matcher.componentNames = InputComponentsLookup.componentNames;
            _matcherTransform = matcher;
        }

        // Same cached instance on every read, like all the properties above.
        return _matcherTransform;
    } }
}
