/*
 * Destroys every audio entity that has the Destroyed component during cleanup. It first copies the
 * group's entities into a reused buffer, so destroying them does not change the collection being
 * looped over.
 */
using Entitas;
using System.Collections.Generic;
public sealed class DestroyDestroyedAudioSystem : ICleanupSystem {
    readonly IGroup<AudioEntity> _group;
    readonly List<AudioEntity> _buffer = new List<AudioEntity>();
    public DestroyDestroyedAudioSystem(Contexts contexts) {
        _group = contexts.audio.GetGroup(AudioMatcher.Destroyed);
    }
    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
