/*
 * Groups the audio cleanup systems, which destroy audio entities marked Destroyed.
 */
using Entitas;

public sealed class AudioCleanupSystems : Feature {

    public AudioCleanupSystems(Contexts contexts) {
        Add(new DestroyDestroyedAudioSystem(contexts));
    }
}
