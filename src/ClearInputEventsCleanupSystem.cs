/*
 * Each cleanup pass flags every input entity that carries an InputStackUpdatedEvent as destroyed,
 * so a stack update event is not seen again in later passes.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Rewired;
using UnityEngine;

public class ClearInputEventsCleanupSystem : ICleanupSystem
{
    private IGroup<InputEntity> inputEntities;

    public ClearInputEventsCleanupSystem(Contexts contexts)
    {
        this.inputEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
    }

    public void Cleanup()
    {
        foreach (var entity in inputEntities)
        {
            entity.isDestroyed = true;
        }
    }
}
