/*
 * Tells an audio entity's own listeners that it has been marked Destroyed. Unlike the Any systems,
 * no group is involved, and only listeners stored on the same entity are called.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class AudioDestroyedEventSystem : ReactiveSystem<AudioEntity> {

    readonly List<IAudioDestroyedListener> _listenerBuffer;

    public AudioDestroyedEventSystem(Contexts contexts) : base(contexts.audio) {
        _listenerBuffer = new List<IAudioDestroyedListener>();
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context) {
        return context.CreateCollector(AudioMatcher.Destroyed.Added());
    }

    protected override bool Filter(AudioEntity entity) {
        // Entities without their own AudioDestroyedListener component are skipped, as are those
        // whose flag was cleared before Execute.
        return entity.isDestroyed && entity.hasAudioDestroyedListener;
    }

    protected override void Execute(List<AudioEntity> entities) {
        foreach (var e in entities) {
            _listenerBuffer.Clear();
            _listenerBuffer.AddRange(e.audioDestroyedListener.value);
            foreach (var listener in _listenerBuffer) {
                    listener.OnDestroyed(e);
            }
        }
    }
}
