/*
 * Maps each Input component to a fixed integer index, and keeps name and type tables in that same
 * order. InputContext hands these tables to the context, and InputMatcher uses them to build and
 * label its matchers. The index constants, both arrays and TotalComponents must stay in step:
 * entry i of componentNames and of componentTypes describes the component whose constant is i.
 */
using ProjectStar;
public static class InputComponentsLookup {

    /// <summary>
    /// Indices run from 0 to 30 in alphabetical order of component name. Inserting a component
    /// shifts every later index. C# inlines const values at compile time, so all code using these
    /// constants must be rebuilt together.
    /// </summary>
    public const int AnyInputSystemTypeListener = 0;
    public const int AudioSource = 1;
    public const int AudioSourceId = 2;
    public const int CameraPanInputAxis = 3;
    public const int Cursor = 4;
    public const int Destroyed = 5;
    public const int FadeDuration = 6;
    public const int InputAction = 7;
    public const int InputActionData = 8;
    public const int InputAxis = 9;
    public const int InputDestroyedListener = 10;
    public const int InputMotor = 11;
    public const int InputPlayerId = 12;
    public const int InputStack = 13;
    public const int InputStackLastUpdatedTimer = 14;
    public const int InputStackListener = 15;
    public const int InputStackUpdatedEvent = 16;
    public const int InputStateCommand = 17;
    public const int InputSystemType = 18;
    public const int InputVibration = 19;
    public const int InputVibrationContainer = 20;
    public const int InputVibrationId = 21;
    public const int InputVibrationName = 22;
    public const int InputVibrationSensitivity = 23;
    public const int InteractCommand = 24;
    public const int InteractCommandUpdate = 25;
    public const int MapUIInputAxis = 26;
    public const int MapUIInputZoomAxis = 27;
    public const int PlayingAudioEntity = 28;
    public const int StopInputVibration = 29;
    public const int Transform = 30;

    /// <summary>
    /// Equals the number of index constants and the length of both arrays. InputContext sizes each
    /// entity's component storage from it, so an index of 31 or more is out of range.
    /// </summary>
    public const int TotalComponents = 31;

    /// <summary>
    /// Readable names in index order. For example, componentNames[5] is "Destroyed", which matches
    /// the Destroyed constant. Matchers take this array so that their text output can show names
    /// instead of numbers.
    /// </summary>
    public static readonly string[] componentNames = {
        "AnyInputSystemTypeListener",
        "AudioSource",
        "AudioSourceId",
        "CameraPanInputAxis",
        "Cursor",
        "Destroyed",
        "FadeDuration",
        "InputAction",
        "InputActionData",
        "InputAxis",
        "InputDestroyedListener",
        "InputMotor",
        "InputPlayerId",
        "InputStack",
        "InputStackLastUpdatedTimer",
        "InputStackListener",
        "InputStackUpdatedEvent",
        "InputStateCommand",
        "InputSystemType",
        "InputVibration",
        "InputVibrationContainer",
        "InputVibrationId",
        "InputVibrationName",
        "InputVibrationSensitivity",
        "InteractCommand",
        "InteractCommandUpdate",
        "MapUIInputAxis",
        "MapUIInputZoomAxis",
        "PlayingAudioEntity",
        "StopInputVibration",
        "Transform"
    };

    /// <summary>
    /// Component types in the same index order. For example, componentTypes[17] is
    /// InputStateCommandComponent, which matches InputStateCommand = 17. Reordering only this array
    /// would make the context pair an index with the wrong type.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AnyInputSystemTypeListenerComponent),
        typeof(AudioSourceComponent),
        typeof(AudioSourceIdComponent),
        typeof(CameraPanInputAxisComponent),
        typeof(CursorComponent),
        typeof(DestroyedComponent),
        typeof(FadeDurationComponent),
        typeof(InputActionComponent),
        typeof(InputActionDataComponent),
        typeof(InputAxisComponent),
        typeof(InputDestroyedListenerComponent),
        typeof(InputMotorComponent),
        typeof(InputPlayerIdComponent),
        typeof(InputStackComponent),
        typeof(InputStackLastUpdatedTimerComponent),
        typeof(InputStackListenerComponent),
        typeof(InputStackUpdatedEventComponent),
        typeof(InputStateCommandComponent),
        typeof(InputSystemTypeComponent),
        typeof(InputVibrationComponent),
        typeof(InputVibrationContainerComponent),
        typeof(InputVibrationIdComponent),
        typeof(InputVibrationNameComponent),
        typeof(InputVibrationSensitivityComponent),
        typeof(InteractCommandComponent),
        typeof(InteractCommandUpdateComponent),
        typeof(MapUIInputAxisComponent),
        typeof(MapUIInputZoomAxisComponent),
        typeof(PlayingAudioEntityComponent),
        typeof(StopInputVibrationComponent),
        typeof(TransformComponent)
    };
}
