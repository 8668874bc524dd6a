/*
 * Groups the audio systems into one Entitas Feature. Their Add order is the order in which they
 * run each cycle. Game-driven music and command handling (settings, commands, swap, fade, filter,
 * volume, stop) are added before the sound pipeline of proximity, instances, play, pitch, loops
 * and checks. AudioCleanupSystems is added last, so it runs after all of the others.
 */
using Entitas;
using ProjectStar.Audio;

public class AudioSystems : Feature
{
    public AudioSystems(Contexts contexts)
    {
        Add(new PlaySpecialEnemiesAudioSystem(contexts));
        Add(new StopSpecialEnemiesAudioSystem(contexts));
        Add(new UpdateAudioSettingsSystem(contexts));
        Add(new ProcessAudioCommandSystem(contexts));
        Add(new SwapAudioSystem(contexts));
        Add(new FadeAudioSystem(contexts));
        Add(new FilterAudioSystem(contexts));
        Add(new AdjustAudioVolumeSystem(contexts));
        Add(new StopAudioSystem(contexts));
        Add(new HandleSoundProximitySystem(contexts));
        Add(new HandleSoundInstancesSystem(contexts));
        Add(new PlaySoundSystem(contexts));
        Add(new PitchSoundSystem(contexts));
        Add(new HandleLoopedSoundsSystem(contexts));
        Add(new CheckAudioSourcesSystem(contexts));
        Add(new StopSoundSystem(contexts));
        Add(new AudioCleanupSystems(contexts));
    }
}
