/*
 * Counts each cooldown down by frame time and removes the component once it reaches zero or below.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class UpdateCooldown : IExecuteSystem
{
    private AIContext aIContext;    
    private IGroup<AIEntity> entities;

    private List<AIEntity> buffer = new List<AIEntity>(8);

    public UpdateCooldown(Contexts contexts)
    {
        aIContext = contexts.aI;
        entities = contexts.aI.GetGroup(AIMatcher.AllOf(AIMatcher.Cooldown));
    }

    public void Execute()
    {
        float deltaTime = Time.deltaTime;
        // Iterating a copy lets RemoveCooldown drop entities from the group without changing the
        // collection being looped over.
        entities.GetEntities(buffer);
        foreach (var e in buffer) {
            e.cooldown.value -= deltaTime;
            if (e.cooldown.value <= 0f) {
                e.RemoveCooldown();
            }
        }
    }
}
