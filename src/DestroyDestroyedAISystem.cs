/*
 * Destroys every AI entity carrying the Destroyed component during the cleanup phase.
 */
using System.Collections.Generic;
using Entitas;

public sealed class DestroyDestroyedAISystem : ICleanupSystem
{
    private readonly IGroup<AIEntity> _group;
    private readonly List<AIEntity> _buffer = new List<AIEntity>();

    public DestroyDestroyedAISystem(Contexts contexts)
    {
        _group = contexts.aI.GetGroup(AIMatcher.Destroyed);
    }

	
	public void Cleanup()
    {
        // Iterates a copy held in the reused buffer, because destroying entities removes them from
        // the group.
        foreach (var e in _group.GetEntities(_buffer))
        {
            e.Destroy();
        }
    }
}
