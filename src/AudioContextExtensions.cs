/*
 * Turns audio requests into entities in the audio context: most methods create a fresh entity,
 * attach components describing one request (play, loop, pitch, stop, fade, filter, status check)
 * and return without touching any AudioSource. Looped sounds, pitch changes and sound stops all
 * carry the attached entity id in PlayingAudioEntity together with the SoundData, so a stop or
 * pitch request must repeat both. CheckInstancesAndPlaySound is the one method here that starts
 * playback, capping simultaneous instances per SoundData.
 */
using Entitas;
using UnityEngine;


public static class AudioContextExtensions
{
    /// <summary>
    /// The default fadeDuration of positive infinity means no fade-in once AudioHelper.PlaySound
    /// runs, since that method only fades when the duration is finite.
    /// </summary>
    public static AudioEntity PlaySound(this AudioContext context, SoundData data, Vector3 sourcePos = default(Vector3), float fadeDuration = float.PositiveInfinity) 
    {
        var entity = context.CreateEntity();
        entity.AddSoundData(data);
        entity.AddPosition(sourcePos);
        entity.AddFadeDuration(fadeDuration);
        entity.isSound = true;

        return entity;
    }

    public static AudioEntity PlaySoundDelayedAction(this AudioContext context, SoundData data, Vector3 sourcePos = default(Vector3), float delayDuration = 0, float fadeDuration = float.PositiveInfinity) 
    {
        var entity = context.PlaySound(data, sourcePos, fadeDuration);

        // A delay of 0, the default, is not treated as a delay by AudioHelper.PlaySound, which
        // requires a value above Constants.EPSILON.
        entity.AddDelayAudio(delayDuration);
        
        return entity;
    }

    public static AudioEntity PlaySoundLooped(this AudioContext context, int attachedEntityID, SoundData data, Vector3 sourcePos = default(Vector3), float fadeDuration = float.PositiveInfinity)
    {
        var entity = context.PlaySound(data, sourcePos, fadeDuration);
        
        // Only looped sounds get PlayingAudioEntity, so StopAllSounds, which requires it, reaches
        // looped sounds and not one-shots from PlaySound.
        entity.AddPlayingAudioEntity(attachedEntityID);
        entity.isLoop = true;

        return entity;
    }

    public static AudioEntity PlaySoundLoopedDelayedAction(this AudioContext context, int attachedEntityID, SoundData data, Vector3 sourcePos = default(Vector3), float delayDuration = 0, float fadeOutDuration = float.PositiveInfinity)
    {
        var entity = context.PlaySoundLooped(attachedEntityID, data, sourcePos, fadeOutDuration);

        entity.AddDelayAudio(delayDuration);

        return entity;
    }

    public static void PitchSound(this AudioContext context, int soundEntityId, SoundData sound, float newPitch) 
    {
        var entity = context.CreateEntity();

        entity.AddPlayingAudioEntity(soundEntityId);
        entity.AddSoundData(sound);
        entity.AddPitchAudio(newPitch);
    }

    public static void PlayAudio(this AudioContext context, AudioCommand command, AudioType type, ProjectStar.AudioSettings data = null, float fadeOutDuration = 0.5f, float fadeInDuration = 0.5f) 
    {
        context.CreateEntity().
                AddAudioCommand(data, command, type, fadeOutDuration, fadeInDuration);
    }

    public static void SwapCurrentAudio(this AudioContext context, AudioType type, bool immediate = false, float fadeDuration = 0.5f)
    {
        AudioEntity entity = context.CreateEntity();

        entity.AddAudioType(type);
        entity.AddSwapAudio(immediate);
        entity.AddFadeDuration(fadeDuration);
    }

    public static void StopAudio(this AudioContext context, AudioType type, float fadeDuration = 0.5f)
    {
        AudioEntity e = context.CreateEntity();

        e.AddFadeDuration(fadeDuration);
        e.AddAudioType(type);
        e.isStopAudio = true;
    }

    public static void ResetAllAudio(this AudioContext context, float fadeDuration = 0.5f)
    {
        context.StopAudio(AudioType.Music, fadeDuration);
        context.StopAudio(AudioType.Ambience, fadeDuration);
        context.ReplaceAudioPriority(AudioPriority.None);
    }

    public static void StopSound(this AudioContext context, int attachedEntityID, SoundData data, float fadeDuration = 0.5f) 
    {
        var e = context.CreateEntity();
        e.AddPlayingAudioEntity(attachedEntityID);
        e.AddSoundData(data);
        e.AddFadeDuration(fadeDuration);
        e.isStopSound = true;
    }

    public static void FadeAudio(this AudioContext context, FadeTransition fadeTransition, AudioType type, SoundData data = null, float fadeDuration = 0.5f, float delayDuration = 0)
    {
        AudioEntity e = context.CreateEntity();

        e.AddAudioType(type);
        e.AddFadeAudio(fadeTransition);
        // DelayAudio and SoundData are always added, even with the defaults of 0 delay and null
        // data, so the entity always has both components.
        e.AddDelayAudio(delayDuration);
        e.AddFadeDuration(fadeDuration);
        e.AddSoundData(data);
    }

    public static void ApplyAudioFilter(this AudioContext context, AudioCommand command, ProjectStar.AudioFilter audioFilter = null) 
    {
        context.CreateEntity().AddFilterAudio(command, audioFilter);
    }

    public static void UpdateCurrentAudioStatus(this AudioContext context, AudioType type, float fadeDuration = 0.5f)
    {
        var entity = context.CreateEntity();

        entity.AddAudioType(type);
        entity.isCheckAudioStatus = true;
        entity.AddFadeDuration(fadeDuration);
    }

    public static void ResetAudioStack(this AudioContext context, AudioType type)
    {
        // The stack entity is looked up by the AudioType's numeric value; for types other than
        // Music and Ambience only the stack is cleared.
        AudioStack audioStack = context.GetEntityWithAudioStack((uint)type).audioStack.value;

        if(audioStack != null)
        {
            audioStack.Clear();
        }

        if(type == AudioType.Music)
        {
            context.isOverrideMusic = true;
        }
        else if (type == AudioType.Ambience)
        {
            context.isOverrideAmbience = true;
        }
    }

    public static void StopAllSounds(this AudioContext context, float fadeDuration = 0.5f) 
    {
        // Matches entities with Sound, SoundData and PlayingAudioEntity, such as loops from
        // PlaySoundLooped; the stop requests created in the loop lack the Sound flag, so they
        // never join this group while it is iterated.
        var group = context.GetGroup(AudioMatcher.AllOf(AudioMatcher.Sound, AudioMatcher.SoundData, AudioMatcher.PlayingAudioEntity));

        foreach (var entity in group) 
        {
            context.StopSound(entity.playingAudioEntity.playedEntityID, entity.soundData.value, fadeDuration);
        }
    }

    /// <summary>
    /// Returns true when the sound starts on source and false when the request entity is destroyed
    /// instead. Instances are counted on the SoundData asset and indexed in audioQueuedSounds by
    /// its instance id, so every entity using the same SoundData shares one cap.
    /// </summary>
    public static bool CheckInstancesAndPlaySound(this AudioContext audioContext, AudioEntity e, SoundData sound, AudioSource source) 
    {
        // check sound's instances, if exceeded max then halt it down (stop it instead Pause for optimisation)
        int key = sound.GetInstanceID();
        var entitySounds = audioContext.audioQueuedSounds.value; 

        var config = GameConfig.Instance.audioConfig;

        // Below the cap: count the new instance, register it and play. Example:
        // maxPlayingInstances 3 with 2 playing takes this branch and raises the count to 3.
        if (sound.currPlayingInstances < sound.maxPlayingInstances) 
        {
            sound.currPlayingInstances++;
            entitySounds.Add(key, new ProjectStar.Audio.EntitySoundData(e.id.value, sound));
            
            e.AddAudioSource(source);          
            float fadeDuration = e.hasFadeDuration ? e.fadeDuration.value : float.PositiveInfinity;
            float delayDuration = e.hasDelayAudio ? e.delayAudio.value : 0f;

            AudioHelper.PlaySound(source, sound, e.isLoop, delayDuration, fadeDuration);
            source.maxDistance = audioContext.audioListeningRadius.value;
            source.minDistance = config.conversionRadius;
        }
        else 
        {
            // At the cap, the entry Peek returns for this key is the candidate to be replaced; its
            // source's playback position decides whether replacing is allowed.
            var poorestSound = entitySounds.Peek(key);
            var findExistingEntity = audioContext.GetEntityWithId(poorestSound.entityID);
            var lowestTimeInstance = findExistingEntity.audioSource.value;

            // If that instance's playback position is at most CULL_TIME_LIMIT seconds (0.05), it
            // is kept and the new request is discarded instead.
            if (lowestTimeInstance.time <= AudioHelper.CULL_TIME_LIMIT) 
            {
                e.isDestroyed = true;
                return false;
            }

            // This path leaves currPlayingInstances unchanged because one instance is swapped for
            // another: the new entry is added, the old one removed, its entity destroyed and its
            // source faded out over 0.05 seconds.
            entitySounds.Add(key, new ProjectStar.Audio.EntitySoundData(e.id.value, sound));
            e.AddAudioSource(source);

            AudioSource asource = e.audioSource.value;

            entitySounds.Remove(key, poorestSound);
            findExistingEntity.isDestroyed = true;
            AudioHelper.StopAudio(findExistingEntity.audioSource.value, 0.05f);

            float fadeDuration = e.hasFadeDuration ? e.fadeDuration.value : float.PositiveInfinity;
            float delayDuration = e.hasDelayAudio ? e.delayAudio.value : 0f;

            AudioHelper.PlaySound(asource, sound, e.isLoop, delayDuration, fadeDuration);
            
            asource.maxDistance = audioContext.audioListeningRadius.value;
            asource.minDistance = config.conversionRadius;
        }

        return true;
    }
}
