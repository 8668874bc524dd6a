/*
 * Pushes the four unique volume levels of the audio context into the audio mixer as decibel values
 * whenever any of them is set. Each collected entity is checked in a fixed order (music, ambience,
 * sound, master), and only the first level found on it is written. The value is read from the
 * context's unique component rather than from the entity itself. Levels at or below
 * Constants.EPSILON are raised to 0.0001 before conversion.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.Audio;

public class AdjustAudioVolumeSystem : ReactiveSystem<AudioEntity>
{
    private AudioContext audioContext;

    public AdjustAudioVolumeSystem(Contexts contexts) : base(contexts.audio)
    {
        audioContext = contexts.audio;
    }

    protected override void Execute(List<AudioEntity> entities)
    {
        var mixer = audioContext.audioMixer.audioMixer;
        foreach (var e in entities)
        {
            if (e.hasMusicVolume)
            {
                var volume = audioContext.musicVolume.value;
                // 0.0001 converts to -80 dB (log10 gives -4, times 20). Without this floor,
                // Log10(0) would send negative infinity to the mixer.
                if(volume <= Constants.EPSILON) volume = 0.0001f;
                mixer.SetFloat("MusicVolume", ConvertVolumeValue(volume));
            }
            else if (e.hasAmbienceVolume)
            {
                var volume = audioContext.ambienceVolume.value;
                if(volume <= Constants.EPSILON) volume = 0.0001f;
                mixer.SetFloat("AmbienceVolume", ConvertVolumeValue(volume));
            }
            else if (e.hasSoundVolume)
            {
                var volume = audioContext.soundVolume.value;
                if(volume <= Constants.EPSILON) volume = 0.0001f;
                mixer.SetFloat("SoundVolume", ConvertVolumeValue(volume));
            }
            else if (e.hasMasterVolume)
            {
                var volume = audioContext.masterVolume.value;
                if(volume <= Constants.EPSILON) volume = 0.0001f;
                mixer.SetFloat("MasterVolume", ConvertVolumeValue(volume));
            }
        }
    }

    protected override bool Filter(AudioEntity entity)
    {
        return entity.hasMusicVolume || entity.hasAmbienceVolume || entity.hasSoundVolume || entity.hasMasterVolume;
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context)
    {
        // AnyOf lets one collector cover all four channels, so a single system handles every
        // volume change.
        return context.CreateCollector(AudioMatcher.AnyOf(AudioMatcher.MasterVolume, AudioMatcher.MusicVolume,
            AudioMatcher.AmbienceVolume, AudioMatcher.SoundVolume));
    }

    /// <summary>
    /// Converts a linear 0–1 gain to decibels: 1 gives 0 dB and 0.5 gives about -6 dB.
    /// </summary>
    private float ConvertVolumeValue(float volume)
    {
        return Mathf.Log10(volume) * 20f;
    }
}
