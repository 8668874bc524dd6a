/*
 * Matches each StopSound command against looping sound entities. It stops and destroys the first
 * one with the same player entity ID and the same sound data, then destroys the command.
 */
using Entitas;
using ProjectStar.Audio;
using UnityEngine;

public class StopSoundSystem : IExecuteSystem
{
    private IGroup<AudioEntity> stopCommandEntities, playingEntities;
    private AudioContext audioContext;

    public StopSoundSystem(Contexts contexts)
    {
        this.audioContext = contexts.audio;
        // Only entities that have both Loop and Sound can be stopped here.
        playingEntities = contexts.audio.GetGroup(AudioMatcher.AllOf(AudioMatcher.Loop, AudioMatcher.Sound));
        stopCommandEntities = contexts.audio.GetGroup(
            AudioMatcher.AllOf(AudioMatcher.StopSound));
    }
    
    public void Execute()
    {
        var sounds = audioContext.audioQueuedSounds.value;
        foreach (var stop in stopCommandEntities)
        {
            foreach (var playing in playingEntities)
            {
                // Entities already flagged destroyed, for example by an earlier command in the
                // same frame, are skipped.
                if (!playing.isDestroyed)
                {
                    var instanceIdPlaying = playing.soundData.value.GetInstanceID();

                    var isPlayedBySameEntity = stop.playingAudioEntity.playedEntityID == playing.playingAudioEntity.playedEntityID;
                    var isSound              = stop.soundData.value == playing.soundData.value;
                    if (isPlayedBySameEntity && isSound)
                    {
                        // An entity with no audio source is only flagged destroyed; its queue
                        // entry and instance count are left untouched.
                        if (playing.hasAudioSource)
                        {
                            // The queue entry is keyed by the sound data's instance ID, and the
                            // playing-instance counter is decremented before the source fades out.
                            sounds.Remove(instanceIdPlaying, new EntitySoundData(playing.id.value, playing.soundData.value));
                            playing.soundData.value.currPlayingInstances--;
                            AudioHelper.StopAudio(playing.audioSource.value, stop.fadeDuration.value);
                        }
                        
                        playing.isDestroyed = true;
                        // Each command stops only its first match, so two matching loops need two
                        // commands.
                        break;
                    }
                }
            }
            
            // The command is destroyed even when nothing matched.
            stop.isDestroyed = true;
        }
    }
}
