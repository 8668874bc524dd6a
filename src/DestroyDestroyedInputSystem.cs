/*
 * Destroys every input entity that has the Destroyed flag during cleanup. It copies the group into
 * a reused list first, so each Destroy cannot disturb the loop.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedInputSystem : ICleanupSystem {
    private readonly IGroup<InputEntity> _group;
    private readonly List<InputEntity> _buffer = new List<InputEntity>();
    public DestroyDestroyedInputSystem(Contexts contexts)
    {
        _group = contexts.input.GetGroup(InputMatcher.Destroyed);
    }
    public void Cleanup()
    {
        foreach (InputEntity e in _group.GetEntities(_buffer))
        {
            e.Destroy();
        }
    }
}
