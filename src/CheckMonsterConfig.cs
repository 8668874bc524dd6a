/*
 * Each cycle, finds attack-state AI entities whose owning AI state's game entity has no unit
 * config, and flags both that attack state and its owner as Destroyed.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;


public class CheckMonsterConfig : IExecuteSystem
{
    private IGroup<AIEntity> entities;
    private List<AIEntity> buffer = new List<AIEntity>(8);

    public CheckMonsterConfig(Contexts context)
    {
        entities = context.aI.GetGroup(AIMatcher.AllOf(AIMatcher.AIEntity, AIMatcher.MonsterMainAttack));
    }

    public void Execute()
    {
        if (entities.count == 0)
        {
            return; 
        }

        // GetEntities refills buffer with a snapshot of the group, so flagging entities inside the
        // loop cannot disturb the iteration.
        entities.GetEntities(buffer);
        
        for (int i = buffer.Count - 1; i >= 0; i--)
        {
            var ai = buffer[i];
            if (!ai.aIEntity.value.gameEntity.value.hasUnitConfig)
            {
                ai.aIEntity.value.isDestroyed = true;
                ai.isDestroyed = true;
            }

        }
    }
}
