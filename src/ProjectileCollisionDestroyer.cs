/*
 * Destroys every projectile collision entity during cleanup, whether it is marked as an enter, an
 * exit or neither.
 */
using Entitas;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class ProjectileCollisionDestroyer : ICleanupSystem 
{    
    CombatContext context;
    IGroup<CombatEntity> entities;

    List<CombatEntity> buffer = new List<CombatEntity>();
    
    public ProjectileCollisionDestroyer(Contexts contexts)
    {
        context = contexts.combat;
        entities = context.GetGroup(CombatMatcher.AllOf(CombatMatcher.ProjectileCollision)); // Don't include CollisionEnter or CollisionExit
    }

    public void Cleanup()
    {
        // Copying into the buffer first lets entities be destroyed, and so leave the group, while
        // the loop runs.
        foreach (var e in entities.GetEntities(buffer))
        {
          e.Destroy();
        }
    }


}
