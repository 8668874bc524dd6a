using System;
using UnityEngine;

[Serializable]
public class SoundDataItem
{
    public AudioClip clip; // Sound clip
    public int weight = 1; // Weight of this sound
    [Range(0f, 1f)]
    public float volume = 1.0f; // Initial volume
    public float minPitch = 1.0f; // minimum playback pitch
    public float maxPitch = 1.0f; // maximum playback pitch


    private void InitSource(AudioSource source)
    {
        source.clip = clip;
        source.volume = volume;
        // Equal minPitch and maxPitch give a fixed pitch.
        source.pitch = UnityEngine.Random.Range(minPitch, maxPitch);
        // Keeps the source's current playhead when it lies within the new clip, otherwise restarts
        // at 0. A null clip always gives 0.
        source.time = clip ? source.time >= clip.length ? 0 : source.time : 0;
    }

    public void Play(AudioSource source)
    {
        InitSource(source);
        source.Play();
    }
}
