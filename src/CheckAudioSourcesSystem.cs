/*
 * Each frame, scans the looped sound entities and logs an error for every one that has no
 * AudioSource. Entities that are destroyed or that still carry a proximity check or a status check
 * are excluded. When the owner id is known, it is added to the message to show which entity
 * triggered the loop.
 */
using Entitas;
using UnityEngine;

public class CheckAudioSourcesSystem : IExecuteSystem
{
    private AudioContext audioContext;
    private IGroup<AudioEntity> soundEntities;

    public CheckAudioSourcesSystem(Contexts contexts)
    {
        audioContext = contexts.audio;
        soundEntities = contexts.audio.GetGroup(AudioMatcher.AllOf(
            AudioMatcher.SoundData,
            AudioMatcher.Loop
        ));

    }

    public void Execute()
    {
        foreach (var e in soundEntities)
        {
            if (!e.isDestroyed && !e.hasProximityCheck && !e.isCheckAudioStatus && !e.hasAudioSource)
            {
                string message = $"Does not have audio source at audio entity {e.id.value} ";

                if (e.hasPlayingAudioEntity)
                {
                    message += $", looping sound which {e.playingAudioEntity.playedEntityID} triggered.";
                }
                
                Debug.LogError(message);
            }
        }
    }
}
