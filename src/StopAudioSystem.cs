/*
 * Every frame, stops the pair of audio sources for each StopAudio entity's type, then clears the
 * Normal priority flag one frame after it is first seen.
 */
using Entitas;

public class StopAudioSystem : IExecuteSystem
{
    private IGroup<AudioEntity> entities;
    private AudioContext audioContext;
    private bool skipFrame;

    public StopAudioSystem(Contexts contexts)
    {
        this.audioContext = contexts.audio;
        this.entities = contexts.audio.GetGroup(AudioMatcher.AllOf(AudioMatcher.StopAudio));
    }

    public void Execute()
    {
        foreach (var stopEntity in entities)
        {
            // The audio type value doubles as a source ID. Both that source and the next one (for
            // example 0 and 1) are stopped using the entity's fade.
            AudioHelper.StopAudio(
                audioContext.GetEntityWithAudioSourceId((uint) stopEntity.audioType.value).audioSource.value,
                stopEntity.fadeDuration.value);
            
            AudioHelper.StopAudio(
                audioContext.GetEntityWithAudioSourceId((uint) stopEntity.audioType.value + 1)
                    .audioSource.value, stopEntity.fadeDuration.value);
       
            stopEntity.isDestroyed = true;
        }

        // skipFrame delays the clearing. The first frame that sees Normal only sets skipFrame, the
        // next frame removes Normal and resets skipFrame, so Normal survives one extra Execute.
        if (audioContext.audioPriority.value.HasFlag(AudioPriority.Normal))
        {
            if (!skipFrame)
            {
                skipFrame = true;
            }
            else
            {
                audioContext.audioPriority.value &= ~AudioPriority.Normal;
                skipFrame                         = false;
            }
        }
    }
}
