/*
 * Runs whole-scene spawn and despawn passes over every generic spawner when the world context's
 * command flags are set, clearing each flag after its pass. Spawning happens in Execute and
 * despawning in Cleanup, which also raises a completion flag. Despawning first expires and forgets
 * every tracked spell, then despawns each spawner's object, then asks the object manager for a
 * final cleanup.
 */
using Entitas;
using Gardaro;
using UnityEngine;

namespace ProjectStar
{
    /// <summary>
    /// Core system for handling all scene object spawn/despawn scene command
    /// </summary>
    public class SpawnerHandler: IInitializeSystem, ICleanupSystem, IExecuteSystem
    {
        IGroup<WorldEntity> entities;
        WorldContext worldContext;

        public SpawnerHandler(Contexts contexts)
        {
            worldContext = contexts.world;
            entities = contexts.world.GetGroup(WorldMatcher.GenericSpawner);
        }
        
        public void Initialize()
        {
            // Creates a separate world entity that holds a new relay for generic spawner events.
            Contexts
                .sharedInstance.world.CreateEntity()
                .AddGenericSpawnerEventHolder(new GenericSpawnerRelay());
        }
        public void Execute()
        {
            if (worldContext.isRespawnSceneCommand)
            {
                SpawnAllSceneObjects();
                // Cleared after the pass so each request produces one respawn.
                worldContext.isRespawnSceneCommand = false;
            }
        }
        
        public void Cleanup()
        {
            if (worldContext.isDespawnSceneCommand)
            {
                DespawnAllSceneObjects();
                worldContext.isDespawnSceneCommand = false;
                // Raised only after the despawn pass and the manager cleanup have run in this
                // Cleanup.
                worldContext.isDespawnSceneCompletedEvent = true;
            }
        }

        void SpawnAllSceneObjects()
        {
            foreach (var entity in entities)
            {
                var go = entity.genericSpawner.spawner;
                // Destroyed entities and spawners whose GameObject is inactive in the hierarchy
                // are skipped; the despawn pass below has no such check.
                if (entity.isDestroyed || !go.gameObject.activeInHierarchy)
                    continue;
                
                go.SpawnSceneObject();
            }
        }

        void DespawnAllSceneObjects()
        {
            CleanupTrackedSpells();
            foreach (var entity in entities)
            {
                entity.genericSpawner.spawner.DespawnSceneObject();
            }
            GameObjectManager.Instance.DespawnCleanup();
        }

        public static void CleanupTrackedSpells()
        {
            Debug.Log("SpawnerHandler --- CleanupTrackedSpells");
            // Unregister and despawn all tracked spell objects
            var spellTrackerEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.SpellTracker);
            foreach (var spellTrackerEntity in spellTrackerEntities)
            {
                var spellTracker = spellTrackerEntity.spellTracker.value;
                foreach (var kvp in spellTracker)
                {
                    foreach (var spell in kvp.Value)
                    {
                        if (spell.hasLifetime)
                            spell.lifetime.elapsed = spell.lifetime.value;
                    }
                }
                // The tracker is emptied after its spells are expired, so it no longer refers to
                // them.
                spellTracker?.Clear();
            }
        }

    }
}
