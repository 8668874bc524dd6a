/*
 * Destroys each input entity that holds an InputStateCommand during cleanup. It loops over a
 * snapshot in a reused list, because each Destroy takes the entity out of the live group.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyInputStateCommandInputSystem : ICleanupSystem {
    private readonly IGroup<InputEntity> _group;
    private readonly List<InputEntity> _buffer = new List<InputEntity>();
    public DestroyInputStateCommandInputSystem(Contexts contexts)
    {
        _group = contexts.input.GetGroup(InputMatcher.InputStateCommand);
    }
    public void Cleanup()
    {
        foreach (InputEntity e in _group.GetEntities(_buffer))
        {
            e.Destroy();
        }
    }
}
