/*
 * Culls a TrapSpawner by setting isInActiveTrap to the culled state on the entity linked to its
 * spawned object and on the projectile dummy entity of that object's
 * PersistentDamageTrapBehaviour. It also caches the state on the behaviour.
 */
using Entitas.Unity;
using UnityEngine;
using Lanlezo.LodHelper;

public class TrapSpawnerCulling : CustomCulling<TrapSpawner>
{
    protected override void ForceCulled(TrapSpawner element)
    {
        // Forced culling applies only in play mode, while forced unculling applies in edit mode
        // too.
        if (Application.isPlaying)
        {
            this.ToggleCulling(element, true);
        }
    }

    protected override void ForceUnculled(TrapSpawner element)
    {
        this.ToggleCulling(element, false);
    }

    protected override void ToggleCulling(TrapSpawner element, bool cullState)
    {
        // An inactive spawner, or one with no spawned object, is left unchanged and keeps its
        // previous flags.
        if (element.gameObject.activeInHierarchy && element.spawnedObject != null)
        {
            var spawnedLink = element.spawnedObject.GetEntityLink();
            if (spawnedLink != null)
            {
                GameEntity spawnedEntity = spawnedLink.entity as GameEntity;
                if (spawnedEntity != null)
                {
                    spawnedEntity.isInActiveTrap = cullState;
                }
            }
            if(element != null && element.spawnedObject)
            {
                PersistentDamageTrapBehaviour trapBehavior = element.spawnedObject.GetComponent<PersistentDamageTrapBehaviour>();
                if (trapBehavior)
                {
                    if(trapBehavior)
                    {
                        // The cached state lets the behaviour read its culled state without
                        // querying the entity.
                        trapBehavior.cullStateCache = cullState;
                    }
                    
                    GameEntity dummyEntity = trapBehavior.GetSpawnedProjectileDummyEntity();
                    if (dummyEntity != null)
                    {
                        dummyEntity.isInActiveTrap = cullState;
                    }
                }
            }
        }
    }
}
