/*
 * Gives each audio component a cached matcher that selects entities holding that one component,
 * plus AllOf/AnyOf helpers for building combined matchers. Each property builds its matcher on
 * first read from the matching AudioComponentsLookup index. It then attaches the lookup's name
 * table, stores the matcher in its static field and returns that same instance on every later
 * read. The fields stay null until their property is read and are never cleared.
 * DestroyDestroyedAudioSystem shows the intended use: it passes one of these matchers to the audio
 * context's GetGroup.
 */
using Entitas;
public sealed class AudioMatcher {
    /// <summary>
    /// Cache for the Ambience matcher. It is null until Ambience is first read and then keeps the
    /// built instance. Every _matcher field below pairs the same way with the property of the same
    /// name, and no code here sets any of them back to null.
    /// </summary>
    static Entitas.IMatcher<AudioEntity> _matcherAmbience;
    static Entitas.IMatcher<AudioEntity> _matcherAmbienceVolume;
    static Entitas.IMatcher<AudioEntity> _matcherAudioCommand;
    static Entitas.IMatcher<AudioEntity> _matcherAudioDestroyedListener;
    static Entitas.IMatcher<AudioEntity> _matcherAudioFilterStack;
    static Entitas.IMatcher<AudioEntity> _matcherAudioListeningRadius;
    static Entitas.IMatcher<AudioEntity> _matcherAudioMixer;
    static Entitas.IMatcher<AudioEntity> _matcherAudioPriority;
    static Entitas.IMatcher<AudioEntity> _matcherAudioQueuedMusic;
    static Entitas.IMatcher<AudioEntity> _matcherAudioQueuedSounds;
    static Entitas.IMatcher<AudioEntity> _matcherAudioSource;
    static Entitas.IMatcher<AudioEntity> _matcherAudioSourceId;
    static Entitas.IMatcher<AudioEntity> _matcherAudioStack;
    static Entitas.IMatcher<AudioEntity> _matcherAudioType;
    static Entitas.IMatcher<AudioEntity> _matcherBlendAudio;
    static Entitas.IMatcher<AudioEntity> _matcherCheckAudioStatus;
    static Entitas.IMatcher<AudioEntity> _matcherDelayAudio;
    static Entitas.IMatcher<AudioEntity> _matcherDestroyed;
    static Entitas.IMatcher<AudioEntity> _matcherFadeAudio;
    static Entitas.IMatcher<AudioEntity> _matcherFadeDuration;
    static Entitas.IMatcher<AudioEntity> _matcherFilterAudio;
    static Entitas.IMatcher<AudioEntity> _matcherId;
    static Entitas.IMatcher<AudioEntity> _matcherLoop;
    static Entitas.IMatcher<AudioEntity> _matcherMasterVolume;
    static Entitas.IMatcher<AudioEntity> _matcherMusic;
    static Entitas.IMatcher<AudioEntity> _matcherMusicVolume;
    static Entitas.IMatcher<AudioEntity> _matcherOverrideAmbience;
    static Entitas.IMatcher<AudioEntity> _matcherOverrideMusic;
    static Entitas.IMatcher<AudioEntity> _matcherPersistCurrentMusic;
    static Entitas.IMatcher<AudioEntity> _matcherPitchAudio;
    static Entitas.IMatcher<AudioEntity> _matcherPlayingAudioEntity;
    static Entitas.IMatcher<AudioEntity> _matcherPositional;
    static Entitas.IMatcher<AudioEntity> _matcherPosition;
    static Entitas.IMatcher<AudioEntity> _matcherProximityCheck;
    static Entitas.IMatcher<AudioEntity> _matcherSound;
    static Entitas.IMatcher<AudioEntity> _matcherSoundData;
    static Entitas.IMatcher<AudioEntity> _matcherSoundVolume;
    static Entitas.IMatcher<AudioEntity> _matcherStopAudio;
    static Entitas.IMatcher<AudioEntity> _matcherStopSound;
    static Entitas.IMatcher<AudioEntity> _matcherSwapAudio;
    static Entitas.IMatcher<AudioEntity> _matcherTransform;
    static Entitas.IMatcher<AudioEntity> _matcherVolume;
    /// <summary>
    /// Forwards to Entitas' Matcher&lt;AudioEntity&gt;.AllOf and builds a new matcher that requires
    /// every given component index. Unlike the properties below, it caches nothing and sets no
    /// componentNames. For example, AllOf(AudioComponentsLookup.Music, AudioComponentsLookup.Loop)
    /// matches only entities that hold both components.
    /// </summary>
    public static Entitas.IAllOfMatcher<AudioEntity> AllOf(params int[] indices) {
        return Matcher<AudioEntity>.AllOf(indices);
    }
    /// <summary>
    /// Matcher overload of AllOf. Entitas merges the indices of all the given matchers into one
    /// all-of matcher, so AllOf(AudioMatcher.Music, AudioMatcher.Loop) requires both components,
    /// just as the index form does.
    /// </summary>
    public static Entitas.IAllOfMatcher<AudioEntity> AllOf(params IMatcher<AudioEntity>[] matchers) {
        return Matcher<AudioEntity>.AllOf(matchers);
    }
    /// <summary>
    /// Builds a matcher that accepts an entity holding at least one of the given indices. Given the
    /// Sound and Music indices, it matches sound-only entities, music-only entities and entities
    /// that hold both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AudioEntity> AnyOf(params int[] indices) {
        return Matcher<AudioEntity>.AnyOf(indices);
    }
    /// <summary>
    /// Matcher overload of AnyOf. The passed matchers' indices are merged, so
    /// AnyOf(AudioMatcher.StopAudio, AudioMatcher.StopSound) matches entities that carry either of
    /// those components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AudioEntity> AnyOf(params IMatcher<AudioEntity>[] matchers) {
        return Matcher<AudioEntity>.AnyOf(matchers);
    }
    /// <summary>
    /// Single-component matcher on AudioComponentsLookup.Ambience. The first read builds and caches
    /// it, and later reads return the same instance.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Ambience {
        get {
            // This null check makes the build block run only on the first read of the property.
            if (_matcherAmbience == null) {
                // The cast is needed because componentNames is a member of the concrete
                // Matcher<AudioEntity> class, not of the IAllOfMatcher interface that AllOf
                // returns.
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Ambience);
                // Attaches the audio index-to-name table so the matcher can describe itself by
                // component names instead of bare numbers. This works only while the table's order
                // matches AudioComponentsLookup's numbering.
                matcher.componentNames = AudioComponentsLookup.componentNames;
                // Once this field is stored, the null check above fails on every later read, so
                // the build runs once.
                _matcherAmbience = matcher;
            }
            // The same object comes back on every read, so repeated GetGroup calls with this
            // property pass an identical matcher.
            return _matcherAmbience;
        }
    }
    /// <summary>
    /// Tests only the AmbienceVolume index. An entity with Ambience but no AmbienceVolume does not
    /// match, because each property here checks a single index.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AmbienceVolume {
        get {
            if (_matcherAmbienceVolume == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AmbienceVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAmbienceVolume = matcher;
            }
            return _matcherAmbienceVolume;
        }
    }
    /// <summary>
    /// Cached all-of matcher on AudioComponentsLookup.AudioCommand, built the same way as Ambience
    /// above.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioCommand {
        get {
            if (_matcherAudioCommand == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioCommand);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioCommand = matcher;
            }
            return _matcherAudioCommand;
        }
    }
    /// <summary>
    /// Matches by the AudioDestroyedListener index alone. It is independent of the Destroyed
    /// matcher further down, since each wraps its own index.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioDestroyedListener {
        get {
            if (_matcherAudioDestroyedListener == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioDestroyedListener);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioDestroyedListener = matcher;
            }
            return _matcherAudioDestroyedListener;
        }
    }
    /// <summary>
    /// Cached matcher for the AudioFilterStack index. To require it together with other components,
    /// pass it with them to AllOf above.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioFilterStack {
        get {
            if (_matcherAudioFilterStack == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioFilterStack);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioFilterStack = matcher;
            }
            return _matcherAudioFilterStack;
        }
    }
    /// <summary>
    /// Lazily built matcher for AudioListeningRadius. Its field stays null until this getter first
    /// runs.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioListeningRadius {
        get {
            if (_matcherAudioListeningRadius == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioListeningRadius);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioListeningRadius = matcher;
            }
            return _matcherAudioListeningRadius;
        }
    }
    /// <summary>
    /// Single-index matcher on AudioMixer, cast to the concrete Matcher type so the name table can
    /// be attached before caching.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioMixer {
        get {
            if (_matcherAudioMixer == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioMixer);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioMixer = matcher;
            }
            return _matcherAudioMixer;
        }
    }
    /// <summary>
    /// Matcher on the AudioPriority index. Reading it again costs only the null check.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioPriority {
        get {
            if (_matcherAudioPriority == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioPriority);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioPriority = matcher;
            }
            return _matcherAudioPriority;
        }
    }
    /// <summary>
    /// Matches entities holding AudioQueuedMusic. AudioQueuedSounds below has a different index, so
    /// neither matcher picks up the other's entities.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioQueuedMusic {
        get {
            if (_matcherAudioQueuedMusic == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioQueuedMusic);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioQueuedMusic = matcher;
            }
            return _matcherAudioQueuedMusic;
        }
    }
    /// <summary>
    /// Cached single-index matcher for AudioQueuedSounds.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioQueuedSounds {
        get {
            if (_matcherAudioQueuedSounds == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioQueuedSounds);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioQueuedSounds = matcher;
            }
            return _matcherAudioQueuedSounds;
        }
    }
    /// <summary>
    /// Matcher on the AudioSource index. An entity that holds only AudioSourceId, the next
    /// property, does not match it.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioSource {
        get {
            if (_matcherAudioSource == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioSource);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioSource = matcher;
            }
            return _matcherAudioSource;
        }
    }
    /// <summary>
    /// Cached matcher on AudioSourceId, built on first read like every property in this class.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioSourceId {
        get {
            if (_matcherAudioSourceId == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioSourceId);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioSourceId = matcher;
            }
            return _matcherAudioSourceId;
        }
    }
    /// <summary>
    /// Single-component matcher for AudioStack. It is distinct from AudioFilterStack above because
    /// the two use different lookup indices.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioStack {
        get {
            if (_matcherAudioStack == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioStack);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioStack = matcher;
            }
            return _matcherAudioStack;
        }
    }
    /// <summary>
    /// Matcher on the AudioType index, cached after the first read.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> AudioType {
        get {
            if (_matcherAudioType == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioType);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioType = matcher;
            }
            return _matcherAudioType;
        }
    }
    /// <summary>
    /// Matcher for the BlendAudio index. To accept entities carrying BlendAudio or FadeAudio,
    /// combine the two with AnyOf rather than reading either one alone.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> BlendAudio {
        get {
            if (_matcherBlendAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.BlendAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherBlendAudio = matcher;
            }
            return _matcherBlendAudio;
        }
    }
    /// <summary>
    /// Cached matcher on CheckAudioStatus. It returns the same instance on every read.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> CheckAudioStatus {
        get {
            if (_matcherCheckAudioStatus == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.CheckAudioStatus);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherCheckAudioStatus = matcher;
            }
            return _matcherCheckAudioStatus;
        }
    }
    /// <summary>
    /// Single-index matcher for DelayAudio.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> DelayAudio {
        get {
            if (_matcherDelayAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.DelayAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherDelayAudio = matcher;
            }
            return _matcherDelayAudio;
        }
    }
    /// <summary>
    /// Matcher on AudioComponentsLookup.Destroyed. DestroyDestroyedAudioSystem builds its group
    /// from it and destroys every entity in that group during cleanup.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Destroyed {
        get {
            if (_matcherDestroyed == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Destroyed);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }
            return _matcherDestroyed;
        }
    }
    /// <summary>
    /// Cached matcher for FadeAudio. FadeDuration below is a separate index, so AllOf(FadeAudio,
    /// FadeDuration) is needed to require both.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> FadeAudio {
        get {
            if (_matcherFadeAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.FadeAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherFadeAudio = matcher;
            }
            return _matcherFadeAudio;
        }
    }
    /// <summary>
    /// Matcher on the FadeDuration index alone.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> FadeDuration {
        get {
            if (_matcherFadeDuration == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.FadeDuration);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherFadeDuration = matcher;
            }
            return _matcherFadeDuration;
        }
    }
    /// <summary>
    /// Single-component matcher for FilterAudio. It is unrelated to AudioFilterStack's index.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> FilterAudio {
        get {
            if (_matcherFilterAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.FilterAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherFilterAudio = matcher;
            }
            return _matcherFilterAudio;
        }
    }
    /// <summary>
    /// Matcher on the Id index. Like every property here, it is cached after the first read, so
    /// later lookups cost only a null check.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Id {
        get {
            if (_matcherId == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Id);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherId = matcher;
            }
            return _matcherId;
        }
    }
    /// <summary>
    /// Cached matcher on the Loop index, often useful to combine through AllOf with Music or Sound.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Loop {
        get {
            if (_matcherLoop == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Loop);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherLoop = matcher;
            }
            return _matcherLoop;
        }
    }
    /// <summary>
    /// Matches MasterVolume only. Entities with just MusicVolume or SoundVolume are not included.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> MasterVolume {
        get {
            if (_matcherMasterVolume == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.MasterVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherMasterVolume = matcher;
            }
            return _matcherMasterVolume;
        }
    }
    /// <summary>
    /// Matcher on the Music index. AllOf(AudioMatcher.Music, AudioMatcher.PersistCurrentMusic)
    /// would merge this index with that one to require both.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Music {
        get {
            if (_matcherMusic == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Music);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherMusic = matcher;
            }
            return _matcherMusic;
        }
    }
    /// <summary>
    /// Cached matcher for MusicVolume.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> MusicVolume {
        get {
            if (_matcherMusicVolume == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.MusicVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherMusicVolume = matcher;
            }
            return _matcherMusicVolume;
        }
    }
    /// <summary>
    /// Single-index matcher on OverrideAmbience. It does not match entities that carry only
    /// Ambience.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> OverrideAmbience {
        get {
            if (_matcherOverrideAmbience == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.OverrideAmbience);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherOverrideAmbience = matcher;
            }
            return _matcherOverrideAmbience;
        }
    }
    /// <summary>
    /// Cached matcher on OverrideMusic, separate from the Music matcher above.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> OverrideMusic {
        get {
            if (_matcherOverrideMusic == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.OverrideMusic);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherOverrideMusic = matcher;
            }
            return _matcherOverrideMusic;
        }
    }
    /// <summary>
    /// Matcher for the PersistCurrentMusic index.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> PersistCurrentMusic {
        get {
            if (_matcherPersistCurrentMusic == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.PersistCurrentMusic);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPersistCurrentMusic = matcher;
            }
            return _matcherPersistCurrentMusic;
        }
    }
    /// <summary>
    /// Cached single-component matcher for PitchAudio.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> PitchAudio {
        get {
            if (_matcherPitchAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.PitchAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPitchAudio = matcher;
            }
            return _matcherPitchAudio;
        }
    }
    /// <summary>
    /// Matcher on the PlayingAudioEntity index, built on the first read.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> PlayingAudioEntity {
        get {
            if (_matcherPlayingAudioEntity == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.PlayingAudioEntity);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPlayingAudioEntity = matcher;
            }
            return _matcherPlayingAudioEntity;
        }
    }
    /// <summary>
    /// Position, the next property, uses a different lookup index than Positional. Each property
    /// yields its own matcher, and neither matches entities that hold only the other component.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Positional {
        get {
            if (_matcherPositional == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Positional);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPositional = matcher;
            }
            return _matcherPositional;
        }
    }
    /// <summary>
    /// Cached matcher for the audio context's Position index.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Position);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }
            return _matcherPosition;
        }
    }
    /// <summary>
    /// Single-index matcher on ProximityCheck.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> ProximityCheck {
        get {
            if (_matcherProximityCheck == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.ProximityCheck);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherProximityCheck = matcher;
            }
            return _matcherProximityCheck;
        }
    }
    /// <summary>
    /// Matcher on the Sound index. Sound and SoundData are separate indices, so an entity needs
    /// both to satisfy AllOf(Sound, SoundData).
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Sound {
        get {
            if (_matcherSound == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Sound);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSound = matcher;
            }
            return _matcherSound;
        }
    }
    /// <summary>
    /// Cached matcher for SoundData.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> SoundData {
        get {
            if (_matcherSoundData == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SoundData);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSoundData = matcher;
            }
            return _matcherSoundData;
        }
    }
    /// <summary>
    /// Matches SoundVolume only, not Volume or MasterVolume.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> SoundVolume {
        get {
            if (_matcherSoundVolume == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SoundVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSoundVolume = matcher;
            }
            return _matcherSoundVolume;
        }
    }
    /// <summary>
    /// Cached matcher on StopAudio. StopSound below has its own index and matcher.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> StopAudio {
        get {
            if (_matcherStopAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.StopAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherStopAudio = matcher;
            }
            return _matcherStopAudio;
        }
    }
    /// <summary>
    /// Single-index matcher for StopSound.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> StopSound {
        get {
            if (_matcherStopSound == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.StopSound);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherStopSound = matcher;
            }
            return _matcherStopSound;
        }
    }
    /// <summary>
    /// Matcher on the SwapAudio index, built and cached on first read.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> SwapAudio {
        get {
            if (_matcherSwapAudio == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SwapAudio);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSwapAudio = matcher;
            }
            return _matcherSwapAudio;
        }
    }
    /// <summary>
    /// Matcher on the Transform index taken from AudioComponentsLookup. Its AudioEntity type
    /// parameter ties it to audio entities.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Transform {
        get {
            if (_matcherTransform == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Transform);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherTransform = matcher;
            }
            return _matcherTransform;
        }
    }
    /// <summary>
    /// Matches the Volume index only. Entities carrying just MasterVolume, MusicVolume, SoundVolume
    /// or AmbienceVolume are excluded, because each of those has its own index and matcher.
    /// </summary>
    public static Entitas.IMatcher<AudioEntity> Volume {
        get {
            if (_matcherVolume == null) {
                var matcher = (Matcher<AudioEntity>)Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Volume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherVolume = matcher;
            }
            return _matcherVolume;
        }
    }
}
