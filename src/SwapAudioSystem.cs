/*
 * For each SwapAudio entity, swaps the top settings of that type's stack between the type's source
 * and the next source, provided the settings implement ISwappableAudio. Cleanup destroys every
 * swap entity afterwards.
 */
using Entitas;
using Sigtrap.Relays;

public class SwapAudioSystem : IExecuteSystem, ICleanupSystem
{
    private AudioContext audioContext;
    private IGroup<AudioEntity> entities;

    public SwapAudioSystem(Contexts contexts)
    {
        audioContext = contexts.audio;
        entities     = audioContext.GetGroup(AudioMatcher.AllOf(AudioMatcher.SwapAudio));
    }

    /// <summary>
    /// Entities skipped in Execute, because the stack was empty or the settings were not swappable,
    /// are still destroyed here, so requests never carry over to the next frame.
    /// </summary>
    public void Cleanup()
    {
        foreach (var entity in entities)
        {
            entity.isDestroyed = true;
        }
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            var type       = (uint) entity.audioType.value;
            var audioStack = audioContext.GetEntityWithAudioStack(type).audioStack.value;
            if (audioStack.Count <= 0)
            {
                continue;
            }

            var settings = audioStack.Peek();
            var swap     = settings as ISwappableAudio;
            if (swap == null)
            {
                continue;
            }

            var current = audioContext.GetEntityWithAudioSourceId(type).audioSource.value;
            // Type 0, for example, swaps from source 0 to source 1.
            var next    = audioContext.GetEntityWithAudioSourceId(++type).audioSource.value;
           
            // Both fades on the stack top are overwritten with the entity's fade duration.
            settings.fadeOutDuration = settings.fadeInDuration = entity.fadeDuration.value;
            // Precedence order: an immediate swap first, then a silent swap when blend audio
            // exists, and otherwise a normal Swap.
            if (entity.swapAudio.immediateSwap)
            {
                swap.SwapImmediate(current, next);
                continue;
            }

            if (audioContext.hasBlendAudio)
            {
                swap.SwapSilently(current, next);
                continue;
            }

            swap.Swap(current, next);
        }
    }
}
