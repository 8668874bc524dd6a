/*
 * Fixes the numbering of the audio context's component types: each constant is the slot index for
 * one component, and the two arrays map those same indices to a display name and to the
 * component's Type. The three tables are parallel, so inserting a component means renumbering
 * every constant after it, adding its name and type at the same position in both arrays, and
 * raising TotalComponents to match.
 */
using System;
using ProjectStar;

public static class AudioComponentsLookup {

    /// <summary>
    /// Indices run from 0 to 41 without gaps, so each one is a valid position in both arrays; for
    /// example Destroyed is 17, componentNames[17] is "Destroyed" and componentTypes[17] is
    /// typeof(DestroyedComponent).
    /// </summary>
    public const int Ambience = 0;
    public const int AmbienceVolume = 1;
    public const int AudioCommand = 2;
    public const int AudioDestroyedListener = 3;
    public const int AudioFilterStack = 4;
    public const int AudioListeningRadius = 5;
    public const int AudioMixer = 6;
    public const int AudioPriority = 7;
    public const int AudioQueuedMusic = 8;
    public const int AudioQueuedSounds = 9;
    public const int AudioSource = 10;
    public const int AudioSourceId = 11;
    public const int AudioStack = 12;
    public const int AudioType = 13;
    public const int BlendAudio = 14;
    public const int CheckAudioStatus = 15;
    public const int DelayAudio = 16;
    public const int Destroyed = 17;
    public const int FadeAudio = 18;
    public const int FadeDuration = 19;
    public const int FilterAudio = 20;
    public const int Id = 21;
    public const int Loop = 22;
    public const int MasterVolume = 23;
    public const int Music = 24;
    public const int MusicVolume = 25;
    public const int OverrideAmbience = 26;
    public const int OverrideMusic = 27;
    public const int PersistCurrentMusic = 28;
    public const int PitchAudio = 29;
    public const int PlayingAudioEntity = 30;
    public const int Positional = 31;
    /// <summary>
    /// Positional and Position are separate components with the neighbouring indices 31 and 32;
    /// both arrays must keep them in that same order.
    /// </summary>
    public const int Position = 32;
    public const int ProximityCheck = 33;
    public const int Sound = 34;
    public const int SoundData = 35;
    public const int SoundVolume = 36;
    public const int StopAudio = 37;
    public const int StopSound = 38;
    public const int SwapAudio = 39;
    public const int Transform = 40;
    public const int Volume = 41;

    /// <summary>
    /// One more than the highest index (Volume = 41), giving 42, the count of component indices,
    /// which each of the two arrays must match in length.
    /// </summary>
    public const int TotalComponents = 42;

    /// <summary>
    /// Read by index, so entry n names the component whose constant equals n; matchers and debug
    /// output can use it to show names instead of numbers.
    /// </summary>
    public static readonly string[] componentNames = {
        "Ambience",
        "AmbienceVolume",
        "AudioCommand",
        "AudioDestroyedListener",
        "AudioFilterStack",
        "AudioListeningRadius",
        "AudioMixer",
        "AudioPriority",
        "AudioQueuedMusic",
        "AudioQueuedSounds",
        "AudioSource",
        "AudioSourceId",
        "AudioStack",
        "AudioType",
        "BlendAudio",
        "CheckAudioStatus",
        "DelayAudio",
        "Destroyed",
        "FadeAudio",
        "FadeDuration",
        "FilterAudio",
        "Id",
        "Loop",
        "MasterVolume",
        "Music",
        "MusicVolume",
        "OverrideAmbience",
        "OverrideMusic",
        "PersistCurrentMusic",
        "PitchAudio",
        "PlayingAudioEntity",
        "Positional",
        "Position",
        "ProximityCheck",
        "Sound",
        "SoundData",
        "SoundVolume",
        "StopAudio",
        "StopSound",
        "SwapAudio",
        "Transform",
        "Volume"
    };

    /// <summary>
    /// Entry n is the type behind index n, so reordering this list without also reordering the
    /// constants would pair an index with the wrong component type.
    /// </summary>
    public static readonly Type[] componentTypes = {
        typeof(AmbienceComponent),
        typeof(AmbienceVolumeComponent),
        typeof(AudioCommandComponent),
        typeof(AudioDestroyedListenerComponent),
        typeof(AudioFilterStackComponent),
        typeof(AudioListeningRadiusComponent),
        typeof(AudioMixerComponent),
        typeof(AudioPriorityComponent),
        typeof(AudioQueuedMusicComponent),
        typeof(AudioQueuedSoundsComponent),
        typeof(AudioSourceComponent),
        typeof(AudioSourceIdComponent),
        typeof(AudioStackComponent),
        typeof(AudioTypeComponent),
        typeof(BlendAudioComponent),
        typeof(CheckAudioStatus),
        typeof(DelayAudioComponent),
        typeof(DestroyedComponent),
        typeof(FadeAudioComponent),
        typeof(FadeDurationComponent),
        typeof(FilterAudioComponent),
        typeof(IdComponent),
        typeof(LoopComponent),
        typeof(MasterVolumeComponent),
        typeof(MusicComponent),
        typeof(MusicVolumeComponent),
        typeof(OverrideAmbienceComponent),
        typeof(OverrideMusicComponent),
        typeof(PersistCurrentMusicComponent),
        typeof(PitchAudioComponent),
        typeof(PlayingAudioEntityComponent),
        typeof(PositionalComponent),
        typeof(PositionComponent),
        typeof(ProximityCheckComponent),
        typeof(SoundComponent),
        typeof(SoundDataComponent),
        typeof(SoundVolumeComponent),
        typeof(StopAudioComponent),
        typeof(StopSoundComponent),
        typeof(SwapAudioComponent),
        typeof(TransformComponent),
        typeof(VolumeComponent)
    };
}
