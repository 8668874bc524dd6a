/*
 * Each frame, starts fades for every entity that carries both a fade command and sound data, then
 * flags that entity destroyed so each fade runs once. For one audio type it works on two pooled
 * sources, the ids type and type + 1, looked up by the audio source id index. Fade-in raises only
 * the first of the pair to the current sound item's volume. Fade-out takes both to zero and, when
 * the command also has StopAudio set, stops each source once its fade ends.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;

public class FadeAudioSystem : IExecuteSystem
{
    private readonly AudioContext audioContext;
    private IGroup<AudioEntity> entities;
    
    public FadeAudioSystem(Contexts contexts)
    {
        audioContext = contexts.audio;
        entities = audioContext.GetGroup(
            AudioMatcher.AllOf(
                AudioMatcher.FadeAudio,
                AudioMatcher.SoundData
                )
        );
    }
    
    public void Execute()
    {
        foreach (var e in entities)
        {
            AudioTweening(e, e.isStopAudio);
            e.isDestroyed = true;
        }
    }
    
    private void AudioTweening(AudioEntity e, bool stopWhenFaded)
    {
        var audioType = e.audioType.value;
        // Example: a type whose value is 1 makes the loop visit source ids 1 and 2.
        var end = (uint)audioType + 1;
        var fadeDuration = e.fadeDuration.value;
        for (var i = (uint) audioType; i <= end; i++)
        {
            var currAudioSource = audioContext.GetEntityWithAudioSourceId(i).audioSource.value;

            var fadeTransition = e.fadeAudio.fadeTransition;
            switch (fadeTransition)
            {
                case FadeTransition.FadeIn:
                {
                    var currAudioData = e.soundData.value;
                    
                    // The i == end test limits fade-in to the first source of the pair. This break
                    // leaves only the switch, so the loop still continues.
                    if(currAudioData == null || currAudioData.currentSoundItem == null || i == end) break;
                    
                    AudioHelper.FadeAudio(currAudioSource, currAudioData.currentSoundItem.volume, fadeDuration, null, true);
                    
                    break;
                }
                case FadeTransition.FadeOut:
                {
                    TweenCallback callback = null;
                    if (stopWhenFaded)
                    {
                        // currAudioSource is declared inside the loop body, so each callback
                        // captures and stops its own source.
                        callback = () => { AudioHelper.StopAudio(currAudioSource, fadeDuration); };
                    }

                    AudioHelper.FadeAudio(currAudioSource, 0, fadeDuration, callback, false);
                    break;
                }
            }
        }
    }
}
