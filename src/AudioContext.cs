/// <summary>
/// Keeps the audio world's one-of-a-kind state in an Entitas context of AudioEntity. Each unique
/// audio component gets a lookup, a presence check, a value getter and Set, Replace and Remove
/// calls. Every lookup asks the context for the group matching one component and takes that group's
/// single entity. Set gives each component its own new entity, and Remove destroys that whole
/// entity. The three flag components are bool properties whose setter creates or destroys a flagged
/// entity only when the requested state differs from the current one.
/// </summary>
public sealed class AudioContext : Entitas.Context<AudioEntity> {

    /// <summary>
    /// Uses AudioComponentsLookup for the component count, names and types, so the indices used by
    /// AudioMatcher line up with this context. The 0 is the starting creation index. The first
    /// lambda supplies each entity's reference-counting object (SafeAERC), and the second is how
    /// CreateEntity builds each new AudioEntity.
    /// </summary>
    public AudioContext()
        : base(
            AudioComponentsLookup.TotalComponents,
            0,
            new Entitas.ContextInfo(
                "Audio",
                AudioComponentsLookup.componentNames,
                AudioComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new AudioEntity()
        ) {
    }

    /// <summary>
    /// Calls GetGroup for this matcher on every access and returns its single entity. Entitas's
    /// GetSingleEntity gives null for an empty group and throws if the group holds more than one
    /// entity, which is why Set refuses to add a second.
    /// </summary>
    public AudioEntity ambienceVolumeEntity { get { return GetGroup(AudioMatcher.AmbienceVolume).GetSingleEntity(); } }

    /// <summary>
    /// Reads the component straight off the looked-up entity, so with no AmbienceVolume entity this
    /// throws NullReferenceException; check hasAmbienceVolume first.
    /// </summary>
    public AmbienceVolumeComponent ambienceVolume { get { return ambienceVolumeEntity.ambienceVolume; } }
    /// <summary>
    /// Presence comes from a fresh group lookup rather than a stored flag, so it reflects entities
    /// created or destroyed anywhere in this context.
    /// </summary>
    public bool hasAmbienceVolume { get { return ambienceVolumeEntity != null; } }

    public AudioEntity SetAmbienceVolume(float newValue) {
        // Enforces uniqueness: SetAmbienceVolume(0.5f) followed by SetAmbienceVolume(0.8f), with
        // no Remove in between, throws on the second call.
        if (hasAmbienceVolume) {
            throw new Entitas.EntitasException("Could not set AmbienceVolume!\n" + this + " already has an entity with AmbienceVolumeComponent!",
                "You should check if the context already has a ambienceVolumeEntity before setting it or use context.ReplaceAmbienceVolume().");
        }
        // Creates a new entity for this component alone instead of attaching it to an existing
        // one. Any components a caller later adds to the returned entity are lost when
        // RemoveAmbienceVolume destroys it.
        var entity = CreateEntity();
        entity.AddAmbienceVolume(newValue);
        return entity;
    }

    /// <summary>
    /// Behaves as an upsert. With no entity it delegates to Set, whose guard cannot fire because
    /// the lookup just returned null. Otherwise it swaps the component on the existing entity,
    /// which keeps that entity's identity. For example, calling ReplaceAmbienceVolume(0.3f) twice
    /// leaves one entity holding 0.3f.
    /// </summary>
    public void ReplaceAmbienceVolume(float newValue) {
        var entity = ambienceVolumeEntity;
        if (entity == null) {
            entity = SetAmbienceVolume(newValue);
        } else {
            entity.ReplaceAmbienceVolume(newValue);
        }
    }

    public void RemoveAmbienceVolume() {
        // Destroys the whole entity, not only the component, and throws NullReferenceException
        // when no AmbienceVolume entity exists.
        ambienceVolumeEntity.Destroy();
    }

    /// <summary>
    /// Same single-entity lookup as ambienceVolumeEntity, here for the AudioFilterStack matcher.
    /// </summary>
    public AudioEntity audioFilterStackEntity { get { return GetGroup(AudioMatcher.AudioFilterStack).GetSingleEntity(); } }

    /// <summary>
    /// Throws NullReferenceException when hasAudioFilterStack is false.
    /// </summary>
    public AudioFilterStackComponent audioFilterStack { get { return audioFilterStackEntity.audioFilterStack; } }
    public bool hasAudioFilterStack { get { return audioFilterStackEntity != null; } }

    public AudioEntity SetAudioFilterStack(AudioFilterStack newValue) {
        // Throws if a filter-stack entity already exists; use ReplaceAudioFilterStack to change
        // the value later.
        if (hasAudioFilterStack) {
            throw new Entitas.EntitasException("Could not set AudioFilterStack!\n" + this + " already has an entity with AudioFilterStackComponent!",
                "You should check if the context already has a audioFilterStackEntity before setting it or use context.ReplaceAudioFilterStack().");
        }
        var entity = CreateEntity();
        entity.AddAudioFilterStack(newValue);
        return entity;
    }

    public void ReplaceAudioFilterStack(AudioFilterStack newValue) {
        // Updates in place when present and creates the entity through Set when absent, so callers
        // need no has check beforehand.
        var entity = audioFilterStackEntity;
        if (entity == null) {
            entity = SetAudioFilterStack(newValue);
        } else {
            entity.ReplaceAudioFilterStack(newValue);
        }
    }

    public void RemoveAudioFilterStack() {
        // Requires an existing entity; destroying it also removes anything else attached to that
        // entity.
        audioFilterStackEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the listening-radius singleton; it is null until SetAudioListeningRadius or
    /// ReplaceAudioListeningRadius has run.
    /// </summary>
    public AudioEntity audioListeningRadiusEntity { get { return GetGroup(AudioMatcher.AudioListeningRadius).GetSingleEntity(); } }

    public AudioListeningRadiusComponent audioListeningRadius { get { return audioListeningRadiusEntity.audioListeningRadius; } }
    public bool hasAudioListeningRadius { get { return audioListeningRadiusEntity != null; } }

    /// <summary>
    /// Stores the float unchanged; this method does no range check on it.
    /// </summary>
    public AudioEntity SetAudioListeningRadius(float newValue) {
        if (hasAudioListeningRadius) {
            throw new Entitas.EntitasException("Could not set AudioListeningRadius!\n" + this + " already has an entity with AudioListeningRadiusComponent!",
                "You should check if the context already has a audioListeningRadiusEntity before setting it or use context.ReplaceAudioListeningRadius().");
        }
        var entity = CreateEntity();
        entity.AddAudioListeningRadius(newValue);
        return entity;
    }

    public void ReplaceAudioListeningRadius(float newValue) {
        var entity = audioListeningRadiusEntity;
        if (entity == null) {
            entity = SetAudioListeningRadius(newValue);
        } else {
            entity.ReplaceAudioListeningRadius(newValue);
        }
    }

    /// <summary>
    /// Requires hasAudioListeningRadius to be true, or the Destroy call runs on null.
    /// </summary>
    public void RemoveAudioListeningRadius() {
        audioListeningRadiusEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity that carries the mixer and its default snapshot together in one
    /// component.
    /// </summary>
    public AudioEntity audioMixerEntity { get { return GetGroup(AudioMatcher.AudioMixer).GetSingleEntity(); } }

    public AudioMixerComponent audioMixer { get { return audioMixerEntity.audioMixer; } }
    public bool hasAudioMixer { get { return audioMixerEntity != null; } }

    /// <summary>
    /// Both arguments go into a single AudioMixerComponent, so the mixer and the default snapshot
    /// are always set together.
    /// </summary>
    public AudioEntity SetAudioMixer(UnityEngine.Audio.AudioMixer newAudioMixer, UnityEngine.Audio.AudioMixerSnapshot newDefaultFilter) {
        if (hasAudioMixer) {
            throw new Entitas.EntitasException("Could not set AudioMixer!\n" + this + " already has an entity with AudioMixerComponent!",
                "You should check if the context already has a audioMixerEntity before setting it or use context.ReplaceAudioMixer().");
        }
        var entity = CreateEntity();
        entity.AddAudioMixer(newAudioMixer, newDefaultFilter);
        return entity;
    }

    /// <summary>
    /// Replaces both values at once; to change only the snapshot, pass the current mixer back in.
    /// </summary>
    public void ReplaceAudioMixer(UnityEngine.Audio.AudioMixer newAudioMixer, UnityEngine.Audio.AudioMixerSnapshot newDefaultFilter) {
        var entity = audioMixerEntity;
        if (entity == null) {
            entity = SetAudioMixer(newAudioMixer, newDefaultFilter);
        } else {
            entity.ReplaceAudioMixer(newAudioMixer, newDefaultFilter);
        }
    }

    public void RemoveAudioMixer() {
        audioMixerEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the AudioPriority singleton, following the same null-or-single rule as the other
    /// lookups.
    /// </summary>
    public AudioEntity audioPriorityEntity { get { return GetGroup(AudioMatcher.AudioPriority).GetSingleEntity(); } }

    public AudioPriorityComponent audioPriority { get { return audioPriorityEntity.audioPriority; } }
    public bool hasAudioPriority { get { return audioPriorityEntity != null; } }

    /// <summary>
    /// Throws if a priority entity already exists.
    /// </summary>
    public AudioEntity SetAudioPriority(AudioPriority newValue) {
        if (hasAudioPriority) {
            throw new Entitas.EntitasException("Could not set AudioPriority!\n" + this + " already has an entity with AudioPriorityComponent!",
                "You should check if the context already has a audioPriorityEntity before setting it or use context.ReplaceAudioPriority().");
        }
        var entity = CreateEntity();
        entity.AddAudioPriority(newValue);
        return entity;
    }

    /// <summary>
    /// Upserts the priority value, creating its entity on the first call.
    /// </summary>
    public void ReplaceAudioPriority(AudioPriority newValue) {
        var entity = audioPriorityEntity;
        if (entity == null) {
            entity = SetAudioPriority(newValue);
        } else {
            entity.ReplaceAudioPriority(newValue);
        }
    }

    public void RemoveAudioPriority() {
        audioPriorityEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity holding the queued-music value.
    /// </summary>
    public AudioEntity audioQueuedMusicEntity { get { return GetGroup(AudioMatcher.AudioQueuedMusic).GetSingleEntity(); } }

    public AudioQueuedMusicComponent audioQueuedMusic { get { return audioQueuedMusicEntity.audioQueuedMusic; } }
    public bool hasAudioQueuedMusic { get { return audioQueuedMusicEntity != null; } }

    /// <summary>
    /// Takes a ProjectStar.Audio.AudioQueuedMusic value and stores it in the component as given.
    /// </summary>
    public AudioEntity SetAudioQueuedMusic(ProjectStar.Audio.AudioQueuedMusic newValue) {
        if (hasAudioQueuedMusic) {
            throw new Entitas.EntitasException("Could not set AudioQueuedMusic!\n" + this + " already has an entity with AudioQueuedMusicComponent!",
                "You should check if the context already has a audioQueuedMusicEntity before setting it or use context.ReplaceAudioQueuedMusic().");
        }
        var entity = CreateEntity();
        entity.AddAudioQueuedMusic(newValue);
        return entity;
    }

    /// <summary>
    /// Swapping the component keeps the same entity, so code holding audioQueuedMusicEntity still
    /// points at the live holder.
    /// </summary>
    public void ReplaceAudioQueuedMusic(ProjectStar.Audio.AudioQueuedMusic newValue) {
        var entity = audioQueuedMusicEntity;
        if (entity == null) {
            entity = SetAudioQueuedMusic(newValue);
        } else {
            entity.ReplaceAudioQueuedMusic(newValue);
        }
    }

    public void RemoveAudioQueuedMusic() {
        audioQueuedMusicEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the queued-sounds singleton.
    /// </summary>
    public AudioEntity audioQueuedSoundsEntity { get { return GetGroup(AudioMatcher.AudioQueuedSounds).GetSingleEntity(); } }

    public AudioQueuedSoundsComponent audioQueuedSounds { get { return audioQueuedSoundsEntity.audioQueuedSounds; } }
    public bool hasAudioQueuedSounds { get { return audioQueuedSoundsEntity != null; } }

    /// <summary>
    /// Throws if a queued-sounds entity already exists; otherwise creates one holding newValue.
    /// </summary>
    public AudioEntity SetAudioQueuedSounds(ProjectStar.Audio.AudioQueuedSounds newValue) {
        if (hasAudioQueuedSounds) {
            throw new Entitas.EntitasException("Could not set AudioQueuedSounds!\n" + this + " already has an entity with AudioQueuedSoundsComponent!",
                "You should check if the context already has a audioQueuedSoundsEntity before setting it or use context.ReplaceAudioQueuedSounds().");
        }
        var entity = CreateEntity();
        entity.AddAudioQueuedSounds(newValue);
        return entity;
    }

    /// <summary>
    /// Upserts the queued-sounds value.
    /// </summary>
    public void ReplaceAudioQueuedSounds(ProjectStar.Audio.AudioQueuedSounds newValue) {
        var entity = audioQueuedSoundsEntity;
        if (entity == null) {
            entity = SetAudioQueuedSounds(newValue);
        } else {
            entity.ReplaceAudioQueuedSounds(newValue);
        }
    }

    /// <summary>
    /// Destroys the queued-sounds entity; requires hasAudioQueuedSounds.
    /// </summary>
    public void RemoveAudioQueuedSounds() {
        audioQueuedSoundsEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the BlendAudio entity, whose component stores a blend duration.
    /// </summary>
    public AudioEntity blendAudioEntity { get { return GetGroup(AudioMatcher.BlendAudio).GetSingleEntity(); } }

    public BlendAudioComponent blendAudio { get { return blendAudioEntity.blendAudio; } }
    public bool hasBlendAudio { get { return blendAudioEntity != null; } }

    /// <summary>
    /// The float parameter becomes the component's blend duration; this method does no range check
    /// on it.
    /// </summary>
    public AudioEntity SetBlendAudio(float newBlendDuration) {
        if (hasBlendAudio) {
            throw new Entitas.EntitasException("Could not set BlendAudio!\n" + this + " already has an entity with BlendAudioComponent!",
                "You should check if the context already has a blendAudioEntity before setting it or use context.ReplaceBlendAudio().");
        }
        var entity = CreateEntity();
        entity.AddBlendAudio(newBlendDuration);
        return entity;
    }

    /// <summary>
    /// Upserts the blend duration, creating the entity on the first call.
    /// </summary>
    public void ReplaceBlendAudio(float newBlendDuration) {
        var entity = blendAudioEntity;
        if (entity == null) {
            entity = SetBlendAudio(newBlendDuration);
        } else {
            entity.ReplaceBlendAudio(newBlendDuration);
        }
    }

    public void RemoveBlendAudio() {
        blendAudioEntity.Destroy();
    }

    /// <summary>
    /// Lookups for the master, music and sound volumes each run a separate group query and hold
    /// separate entities.
    /// </summary>
    public AudioEntity masterVolumeEntity { get { return GetGroup(AudioMatcher.MasterVolume).GetSingleEntity(); } }

    public MasterVolumeComponent masterVolume { get { return masterVolumeEntity.masterVolume; } }
    public bool hasMasterVolume { get { return masterVolumeEntity != null; } }

    /// <summary>
    /// Throws if a master-volume entity already exists.
    /// </summary>
    public AudioEntity SetMasterVolume(float newValue) {
        if (hasMasterVolume) {
            throw new Entitas.EntitasException("Could not set MasterVolume!\n" + this + " already has an entity with MasterVolumeComponent!",
                "You should check if the context already has a masterVolumeEntity before setting it or use context.ReplaceMasterVolume().");
        }
        var entity = CreateEntity();
        entity.AddMasterVolume(newValue);
        return entity;
    }

    /// <summary>
    /// Upserts the master volume.
    /// </summary>
    public void ReplaceMasterVolume(float newValue) {
        var entity = masterVolumeEntity;
        if (entity == null) {
            entity = SetMasterVolume(newValue);
        } else {
            entity.ReplaceMasterVolume(newValue);
        }
    }

    public void RemoveMasterVolume() {
        masterVolumeEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the music-volume singleton.
    /// </summary>
    public AudioEntity musicVolumeEntity { get { return GetGroup(AudioMatcher.MusicVolume).GetSingleEntity(); } }

    public MusicVolumeComponent musicVolume { get { return musicVolumeEntity.musicVolume; } }
    public bool hasMusicVolume { get { return musicVolumeEntity != null; } }

    public AudioEntity SetMusicVolume(float newValue) {
        if (hasMusicVolume) {
            throw new Entitas.EntitasException("Could not set MusicVolume!\n" + this + " already has an entity with MusicVolumeComponent!",
                "You should check if the context already has a musicVolumeEntity before setting it or use context.ReplaceMusicVolume().");
        }
        var entity = CreateEntity();
        entity.AddMusicVolume(newValue);
        return entity;
    }

    /// <summary>
    /// Upserts the music volume.
    /// </summary>
    public void ReplaceMusicVolume(float newValue) {
        var entity = musicVolumeEntity;
        if (entity == null) {
            entity = SetMusicVolume(newValue);
        } else {
            entity.ReplaceMusicVolume(newValue);
        }
    }

    public void RemoveMusicVolume() {
        musicVolumeEntity.Destroy();
    }

    /// <summary>
    /// Lookup for the entity flagged OverrideAmbience; the flag component has no data, so its
    /// presence alone is the state.
    /// </summary>
    public AudioEntity overrideAmbienceEntity { get { return GetGroup(AudioMatcher.OverrideAmbience).GetSingleEntity(); } }

    /// <summary>
    /// True exactly when a flagged entity exists.
    /// </summary>
    public bool isOverrideAmbience {
        get { return overrideAmbienceEntity != null; }
        set {
            var entity = overrideAmbienceEntity;
            // Acts only when the requested state differs from the current one. Setting true with
            // no entity: (entity != null) is false, so the values differ and an entity is created.
            // Setting true again compares true with true and does nothing, which keeps the flag
            // unique.
            if (value != (entity != null)) {
                if (value) {
                    // The flag goes on a brand-new entity, so each flag has its own entity.
                    CreateEntity().isOverrideAmbience = true;
                } else {
                    // Reached only when value is false and an entity exists, so entity is non-null
                    // here; the whole entity is destroyed.
                    entity.Destroy();
                }
            }
        }
    }

    public AudioEntity overrideMusicEntity { get { return GetGroup(AudioMatcher.OverrideMusic).GetSingleEntity(); } }

    /// <summary>
    /// Same toggle rule as isOverrideAmbience, applied to the OverrideMusic flag.
    /// </summary>
    public bool isOverrideMusic {
        get { return overrideMusicEntity != null; }
        set {
            var entity = overrideMusicEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isOverrideMusic = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public AudioEntity persistCurrentMusicEntity { get { return GetGroup(AudioMatcher.PersistCurrentMusic).GetSingleEntity(); } }

    /// <summary>
    /// Same toggle rule, applied to PersistCurrentMusic.
    /// </summary>
    public bool isPersistCurrentMusic {
        get { return persistCurrentMusicEntity != null; }
        set {
            var entity = persistCurrentMusicEntity;
            if (value != (entity != null)) {
                if (value) {
                    CreateEntity().isPersistCurrentMusic = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    /// <summary>
    /// Lookup for the sound-volume singleton.
    /// </summary>
    public AudioEntity soundVolumeEntity { get { return GetGroup(AudioMatcher.SoundVolume).GetSingleEntity(); } }

    public SoundVolumeComponent soundVolume { get { return soundVolumeEntity.soundVolume; } }
    public bool hasSoundVolume { get { return soundVolumeEntity != null; } }

    /// <summary>
    /// Throws if a sound-volume entity already exists.
    /// </summary>
    public AudioEntity SetSoundVolume(float newValue) {
        if (hasSoundVolume) {
            throw new Entitas.EntitasException("Could not set SoundVolume!\n" + this + " already has an entity with SoundVolumeComponent!",
                "You should check if the context already has a soundVolumeEntity before setting it or use context.ReplaceSoundVolume().");
        }
        var entity = CreateEntity();
        entity.AddSoundVolume(newValue);
        return entity;
    }

    /// <summary>
    /// Upserts the sound volume.
    /// </summary>
    public void ReplaceSoundVolume(float newValue) {
        var entity = soundVolumeEntity;
        if (entity == null) {
            entity = SetSoundVolume(newValue);
        } else {
            entity.ReplaceSoundVolume(newValue);
        }
    }

    public void RemoveSoundVolume() {
        // Destroys the sound-volume entity; requires hasSoundVolume to be true.
        soundVolumeEntity.Destroy();
    }
}
