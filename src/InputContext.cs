/// <summary>
/// Holds the Input entities and gives seven components a get, has, Set, Replace and Remove set
/// each; each of these components may sit on at most one entity. Each getter finds the holder
/// through a matcher from InputMatcher and the group the context keeps for that matcher, so all
/// these members depend on the group holding zero or one entity. Set creates a new entity and
/// throws if one already holds the component. Replace updates the holder, or falls back to Set when
/// there is none. Remove destroys the holder entity.
/// </summary>
public sealed class InputContext : Entitas.Context<InputEntity> {

    /// <summary>
    /// Gives each entity 31 component slots from TotalComponents and starts creation indexes at 0.
    /// It passes the name and type tables so that errors and tools can name components by index,
    /// gives each entity a SafeAERC reference counter, and builds new entities with the InputEntity
    /// constructor.
    /// </summary>
    public InputContext()
        : base(
            InputComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Input",
                InputComponentsLookup.componentNames,
                InputComponentsLookup.componentTypes
            ),
            entity => new Entitas.SafeAERC(entity),
            () => new InputEntity()
        ) {
    }

    /// <summary>
    /// GetGroup returns the group the context keeps for this matcher. GetSingleEntity yields null
    /// when that group is empty and throws when it holds more than one entity, so a second entity
    /// given Cursor through AddCursor breaks every member below.
    /// </summary>
    public InputEntity cursorEntity { get { return GetGroup(InputMatcher.Cursor).GetSingleEntity(); } }
    /// <summary>
    /// Reads through cursorEntity without a check, so it throws NullReferenceException when no
    /// entity has a Cursor; test hasCursor first.
    /// </summary>
    public CursorComponent cursor { get { return cursorEntity.cursor; } }
    /// <summary>
    /// False when no entity holds Cursor; with two or more holders, cursorEntity throws before the
    /// comparison runs.
    /// </summary>
    public bool hasCursor { get { return cursorEntity != null; } }

    /// <summary>
    /// Returns the new entity so the caller can add further components to it.
    /// </summary>
    public InputEntity SetCursor(bool newEnabled) {
        // This guard keeps the one-holder rule. The exception's second argument carries the hint
        // text shown with the message.
        if (hasCursor) {
            throw new Entitas.EntitasException("Could not set Cursor!\n" + this + " already has an entity with CursorComponent!",
                "You should check if the context already has a cursorEntity before setting it or use context.ReplaceCursor().");
        }
        var entity = CreateEntity();
        entity.AddCursor(newEnabled);
        return entity;
    }

    /// <summary>
    /// Works in both states: with no holder it goes through SetCursor, otherwise it replaces the
    /// component on the existing entity, which keeps that entity and its other components.
    /// </summary>
    public void ReplaceCursor(bool newEnabled) {
        var entity = cursorEntity;
        if (entity == null) {
            entity = SetCursor(newEnabled);
        } else {
            entity.ReplaceCursor(newEnabled);
        }
    }

    /// <summary>
    /// Destroys the whole entity, not just the Cursor component, so any other components on it go
    /// too. With no holder, cursorEntity is null and this throws NullReferenceException.
    /// </summary>
    public void RemoveCursor() {
        cursorEntity.Destroy();
    }

    /// <summary>
    /// Same single-holder pattern for InputStack. The inputStack property throws when hasInputStack
    /// is false.
    /// </summary>
    public InputEntity inputStackEntity { get { return GetGroup(InputMatcher.InputStack).GetSingleEntity(); } }
    public InputStackComponent inputStack { get { return inputStackEntity.inputStack; } }
    public bool hasInputStack { get { return inputStackEntity != null; } }

    /// <summary>
    /// Throws when an InputStack entity already exists; ReplaceInputStack is the call that works in
    /// both states.
    /// </summary>
    public InputEntity SetInputStack(InputStack newValue) {
        if (hasInputStack) {
            throw new Entitas.EntitasException("Could not set InputStack!\n" + this + " already has an entity with InputStackComponent!",
                "You should check if the context already has a inputStackEntity before setting it or use context.ReplaceInputStack().");
        }
        var entity = CreateEntity();
        entity.AddInputStack(newValue);
        return entity;
    }

    public void ReplaceInputStack(InputStack newValue) {
        var entity = inputStackEntity;
        if (entity == null) {
            entity = SetInputStack(newValue);
        } else {
            entity.ReplaceInputStack(newValue);
        }
    }

    /// <summary>
    /// Destroys the entity holding the stack, so any other component on that entity is lost with
    /// it.
    /// </summary>
    public void RemoveInputStack() {
        inputStackEntity.Destroy();
    }

    /// <summary>
    /// Timer singleton; its getter, has-check and throwing cases match the Cursor members.
    /// </summary>
    public InputEntity inputStackLastUpdatedTimerEntity { get { return GetGroup(InputMatcher.InputStackLastUpdatedTimer).GetSingleEntity(); } }
    public InputStackLastUpdatedTimerComponent inputStackLastUpdatedTimer { get { return inputStackLastUpdatedTimerEntity.inputStackLastUpdatedTimer; } }
    public bool hasInputStackLastUpdatedTimer { get { return inputStackLastUpdatedTimerEntity != null; } }

    /// <summary>
    /// Takes the time of the last update and a frame count together, and both go into one component
    /// through a single Add call.
    /// </summary>
    public InputEntity SetInputStackLastUpdatedTimer(float newTimeOfLastUpdate, int newFramesSinceLastUpdate) {
        if (hasInputStackLastUpdatedTimer) {
            throw new Entitas.EntitasException("Could not set InputStackLastUpdatedTimer!\n" + this + " already has an entity with InputStackLastUpdatedTimerComponent!",
                "You should check if the context already has a inputStackLastUpdatedTimerEntity before setting it or use context.ReplaceInputStackLastUpdatedTimer().");
        }
        var entity = CreateEntity();
        entity.AddInputStackLastUpdatedTimer(newTimeOfLastUpdate, newFramesSinceLastUpdate);
        return entity;
    }

    /// <summary>
    /// Replacing passes both values at once, so a caller that changes only the frame count must
    /// pass the current time value back in.
    /// </summary>
    public void ReplaceInputStackLastUpdatedTimer(float newTimeOfLastUpdate, int newFramesSinceLastUpdate) {
        var entity = inputStackLastUpdatedTimerEntity;
        if (entity == null) {
            entity = SetInputStackLastUpdatedTimer(newTimeOfLastUpdate, newFramesSinceLastUpdate);
        } else {
            entity.ReplaceInputStackLastUpdatedTimer(newTimeOfLastUpdate, newFramesSinceLastUpdate);
        }
    }

    /// <summary>
    /// Throws NullReferenceException when no timer entity exists.
    /// </summary>
    public void RemoveInputStackLastUpdatedTimer() {
        inputStackLastUpdatedTimerEntity.Destroy();
    }

    /// <summary>
    /// Event singleton that carries two InputState values.
    /// </summary>
    public InputEntity inputStackUpdatedEventEntity { get { return GetGroup(InputMatcher.InputStackUpdatedEvent).GetSingleEntity(); } }
    public InputStackUpdatedEventComponent inputStackUpdatedEvent { get { return inputStackUpdatedEventEntity.inputStackUpdatedEvent; } }
    public bool hasInputStackUpdatedEvent { get { return inputStackUpdatedEventEntity != null; } }

    /// <summary>
    /// The first argument lands in newPrev and the second in newCurr; swapping them reverses the
    /// recorded change.
    /// </summary>
    public InputEntity SetInputStackUpdatedEvent(InputState newPrev, InputState newCurr) {
        if (hasInputStackUpdatedEvent) {
            throw new Entitas.EntitasException("Could not set InputStackUpdatedEvent!\n" + this + " already has an entity with InputStackUpdatedEventComponent!",
                "You should check if the context already has a inputStackUpdatedEventEntity before setting it or use context.ReplaceInputStackUpdatedEvent().");
        }
        var entity = CreateEntity();
        entity.AddInputStackUpdatedEvent(newPrev, newCurr);
        return entity;
    }

    /// <summary>
    /// Replace overwrites both states on the existing holder, so an earlier unread pair is lost.
    /// </summary>
    public void ReplaceInputStackUpdatedEvent(InputState newPrev, InputState newCurr) {
        var entity = inputStackUpdatedEventEntity;
        if (entity == null) {
            entity = SetInputStackUpdatedEvent(newPrev, newCurr);
        } else {
            entity.ReplaceInputStackUpdatedEvent(newPrev, newCurr);
        }
    }

    /// <summary>
    /// Destroying this entity clears the event, so the next SetInputStackUpdatedEvent succeeds
    /// instead of throwing.
    /// </summary>
    public void RemoveInputStackUpdatedEvent() {
        inputStackUpdatedEventEntity.Destroy();
    }

    /// <summary>
    /// InputSystemType singleton, found through the matcher for component index 18.
    /// </summary>
    public InputEntity inputSystemTypeEntity { get { return GetGroup(InputMatcher.InputSystemType).GetSingleEntity(); } }
    public InputSystemTypeComponent inputSystemType { get { return inputSystemTypeEntity.inputSystemType; } }
    public bool hasInputSystemType { get { return inputSystemTypeEntity != null; } }

    public InputEntity SetInputSystemType(InputSystemType newValue) {
        if (hasInputSystemType) {
            throw new Entitas.EntitasException("Could not set InputSystemType!\n" + this + " already has an entity with InputSystemTypeComponent!",
                "You should check if the context already has a inputSystemTypeEntity before setting it or use context.ReplaceInputSystemType().");
        }
        var entity = CreateEntity();
        entity.AddInputSystemType(newValue);
        return entity;
    }

    /// <summary>
    /// Creates the holder on first use; later calls swap the value on the same entity.
    /// </summary>
    public void ReplaceInputSystemType(InputSystemType newValue) {
        var entity = inputSystemTypeEntity;
        if (entity == null) {
            entity = SetInputSystemType(newValue);
        } else {
            entity.ReplaceInputSystemType(newValue);
        }
    }

    public void RemoveInputSystemType() {
        inputSystemTypeEntity.Destroy();
    }

    /// <summary>
    /// Vibration container singleton, found through the matcher for index 20.
    /// </summary>
    public InputEntity inputVibrationContainerEntity { get { return GetGroup(InputMatcher.InputVibrationContainer).GetSingleEntity(); } }
    public InputVibrationContainerComponent inputVibrationContainer { get { return inputVibrationContainerEntity.inputVibrationContainer; } }
    public bool hasInputVibrationContainer { get { return inputVibrationContainerEntity != null; } }

    public InputEntity SetInputVibrationContainer(InputVibrationContainer newValue) {
        if (hasInputVibrationContainer) {
            throw new Entitas.EntitasException("Could not set InputVibrationContainer!\n" + this + " already has an entity with InputVibrationContainerComponent!",
                "You should check if the context already has a inputVibrationContainerEntity before setting it or use context.ReplaceInputVibrationContainer().");
        }
        var entity = CreateEntity();
        entity.AddInputVibrationContainer(newValue);
        return entity;
    }

    /// <summary>
    /// Replace keeps the holder entity, so other components placed on it survive the change.
    /// </summary>
    public void ReplaceInputVibrationContainer(InputVibrationContainer newValue) {
        var entity = inputVibrationContainerEntity;
        if (entity == null) {
            entity = SetInputVibrationContainer(newValue);
        } else {
            entity.ReplaceInputVibrationContainer(newValue);
        }
    }

    public void RemoveInputVibrationContainer() {
        inputVibrationContainerEntity.Destroy();
    }

    /// <summary>
    /// Sensitivity singleton that stores one float.
    /// </summary>
    public InputEntity inputVibrationSensitivityEntity { get { return GetGroup(InputMatcher.InputVibrationSensitivity).GetSingleEntity(); } }
    public InputVibrationSensitivityComponent inputVibrationSensitivity { get { return inputVibrationSensitivityEntity.inputVibrationSensitivity; } }
    public bool hasInputVibrationSensitivity { get { return inputVibrationSensitivityEntity != null; } }

    /// <summary>
    /// Whatever float is passed, negative or zero included, is stored as given; no clamping happens
    /// here.
    /// </summary>
    public InputEntity SetInputVibrationSensitivity(float newValue) {
        if (hasInputVibrationSensitivity) {
            throw new Entitas.EntitasException("Could not set InputVibrationSensitivity!\n" + this + " already has an entity with InputVibrationSensitivityComponent!",
                "You should check if the context already has a inputVibrationSensitivityEntity before setting it or use context.ReplaceInputVibrationSensitivity().");
        }
        var entity = CreateEntity();
        entity.AddInputVibrationSensitivity(newValue);
        return entity;
    }

    public void ReplaceInputVibrationSensitivity(float newValue) {
        var entity = inputVibrationSensitivityEntity;
        if (entity == null) {
            entity = SetInputVibrationSensitivity(newValue);
        } else {
            entity.ReplaceInputVibrationSensitivity(newValue);
        }
    }

    /// <summary>
    /// Like the other Remove methods, throws NullReferenceException when no sensitivity entity
    /// exists.
    /// </summary>
    public void RemoveInputVibrationSensitivity() {
        inputVibrationSensitivityEntity.Destroy();
    }
}
