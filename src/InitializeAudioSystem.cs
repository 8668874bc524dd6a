/*
 * Builds the audio context's starting state once. The mixer and default snapshot come from the
 * game config, and all four channels start at full volume. One stack entity each is created for
 * music and ambience, keyed by the audio type value, along with empty sound and music queues, an
 * empty filter stack and no priority. It then seeds the sound queue with each common sound's
 * instance id. Finally it creates a persistent pool of AudioSources, each registered as an entity
 * under its pool id so other systems can look it up.
 */
using Entitas;
using ProjectStar.Audio;
using UnityEngine;

public class InitializeAudioSystem : IInitializeSystem
{
    private AudioContext audioContext;
    private AudioConfig audioConfig;

    public InitializeAudioSystem(Contexts contexts)
    {
        audioContext = contexts.audio;

        audioConfig = GameConfig.Instance.audioConfig;
    }

    public void Initialize()
    {
        audioContext.SetAudioMixer(GameConfig.Instance.audioConfig.mainAudioMixer, GameConfig.Instance.audioConfig.defaultFilter);
        // Level 1 converts to 0 dB in AdjustAudioVolumeSystem, so every bus starts unattenuated.
        audioContext.SetMasterVolume(1f);
        audioContext.SetMusicVolume(1f);
        audioContext.SetAmbienceVolume(1f);
        audioContext.SetSoundVolume(1f);
        // The stack id equals the enum value, so an audio type maps straight to its stack entity
        // through the primary index.
        audioContext.CreateEntity().AddAudioStack((uint) AudioType.Music, new AudioStack());
        audioContext.CreateEntity().AddAudioStack((uint) AudioType.Ambience, new AudioStack());
        audioContext.SetAudioQueuedSounds(new AudioQueuedSounds());
        audioContext.SetAudioQueuedMusic(new AudioQueuedMusic());
        audioContext.SetAudioFilterStack(new AudioFilterStack());
        var value = audioContext.audioQueuedSounds.value;
        foreach (var item in audioConfig.commonSounds)
        {
            // Unity instance ids tell objects apart for the whole run, so each common sound gets
            // its own slot.
            value.Initialize(item.GetInstanceID());
        }
        // Replace works whether or not a priority entity already exists.
        audioContext.ReplaceAudioPriority(AudioPriority.None);
        SetupAudioSourcePool();
    }

        private void SetupAudioSourcePool(GameObject container = null)
        {
            if (container == null)
            {
                //Create gameobject container to store the audiosources
                container = new GameObject("AudioSource Container");
            }
            // Keeps the container and its sources alive across scene loads, matching the entities
            // that refer to them.
            GameObject.DontDestroyOnLoad(container);
            //The 2 simple sounds has priority to utilize 2 audio sources each
            for (uint i = 0; i < 1 + (uint) AudioType.Count; i++)
            {
                // Plain sources take ids 0 through AudioType.Count inclusive; for example, a Count
                // of 3 gives ids 0 to 3. ignoreListenerPause keeps them audible while the listener
                // is paused.
                var audioSource = container.AddComponent<AudioSource>();
                audioSource.playOnAwake = false;
                audioSource.spatialBlend = 0f;
                audioSource.ignoreListenerPause = true;
                AudioEntity entity = audioContext.CreateEntity();
                entity.AddAudioSourceId(i);
                entity.AddAudioSource(audioSource);
            }
            var fallOffCurve = GenerateFallOffCurve();
            //The rest of the pool are for proximity sound, which need 30 audio sources
            for (uint i = (uint) AudioType.Count + 1; i < (uint) AudioType.Count + 1 + 30; i++)
            {
                // Positional sources follow directly. With a Count of 3 they take ids 4 to 33,
                // named "AudioSource 0" to "AudioSource 29".
                var audioSourceChild = new GameObject($"AudioSource {i - (uint) AudioType.Count - 1}");
                audioSourceChild.transform.SetParent(container.transform);
                var audioSource = audioSourceChild.AddComponent<AudioSource>();
                audioSource.playOnAwake = false;
                audioSource.spatialBlend = 0;
                audioSource.dopplerLevel = 0;
                audioSource.rolloffMode = AudioRolloffMode.Custom;
                audioSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, fallOffCurve);
                audioSource.maxDistance = audioConfig.listenerRadius;
                audioSource.minDistance = audioConfig.conversionRadius;
                audioSource.Stop();

                AudioEntity entity = audioContext.CreateEntity();
                entity.AddAudioSourceId(i);
                entity.AddAudioSource(audioSource);
                // Only the positional sources carry a Transform component, through their own child
                // objects.
                entity.AddTransform(audioSourceChild.transform);
                
            }
        }

        private AnimationCurve GenerateFallOffCurve()
        {
            // The keys array is a copy, so the pooled sources get a curve separate from the config
            // asset's curve.
            return new AnimationCurve(audioConfig.fallOffCurve.keys);
        }
}
