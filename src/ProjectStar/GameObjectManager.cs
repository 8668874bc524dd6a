/*
 * Spawns and despawns pooled GameObjects by string identifier. Initialize merges the address
 * tables of all prefab databases. CreatePool then builds one pool per identifier on first use, and
 * Spawn takes instances from it. Spawned objects with IPoolable are recorded by instance ID
 * together with their pool. ProcessDestructionCollection uses that record to return them to the
 * pool instead of destroying them, and DespawnCleanup sweeps everything still out. Objects linked
 * to an entity are handed to entity destruction instead.
 */
using System;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Gardaro.Framework;
using Entitas.Unity;

namespace ProjectStar
{
    /// <summary>
    /// Game specific resource manager to be used by all Project Star scenes
    /// </summary>
    public class GameObjectManager : SingletonMonoBehaviour<GameObjectManager>
    {
        /// <summary>
        /// Parking position far from the play area. Main moves the second player here at startup.
        /// </summary>
        public readonly Vector3 offCameraPos = new Vector3(-1000, 1000, -1000);

        /// <summary>
        /// Filled only by Initialize. IdentifierToAddress throws for any identifier missing here,
        /// so Initialize must run before the first spawn.
        /// </summary>
        private Dictionary<string, string> prefabNameAddressDictionary = new Dictionary<string, string>();
        /// <summary>
        /// One pool per identifier, created on first use and never removed by this class.
        /// </summary>
        private Dictionary<string, GameObjectPool> gameObjectPools = new Dictionary<string, GameObjectPool>();
        /// <summary>
        /// Keyed by GetInstanceID. It holds only IPoolable objects spawned with persistSceneChange
        /// false.
        /// </summary>
        [SerializeField] private Dictionary<int, GOPoolPair> spawnedCollector = new Dictionary<int, GOPoolPair>();

        public PrefabDatabase[] databases;



        protected override void Awake()
        {
            base.Awake();

            // this reduces the likelihood of null reference on EditorApplication events
            if(GetComponentInParent<Main>() == null)
            {
                DestroyImmediate(gameObject);
            }
        }

        /// <summary>
        /// This needs to be called in the Main for initialization because SingletonMonoBehaviour are not scene changeable
        /// </summary>
        public void Initialize()
        {
            // Databases are merged in array order, and when two share a key the later database's
            // address wins because the indexer overwrites.
            for (int i = 0; i < databases.Length; i++)
            {
                foreach (KeyValuePair<string, string> kvp in databases[i].prefabNameAddressDictionary)
                {
                    prefabNameAddressDictionary[kvp.Key] = kvp.Value;
                }
            }
        }

        public Dictionary<int, GOPoolPair> SpawnedCollector => spawnedCollector;

        /// <summary>
        /// When a pool already exists, prewarm is ignored, so only the first call for an identifier
        /// decides prewarming. Spawn always passes 0.
        /// </summary>
        public GameObjectPool CreatePool(string identifier, int prewarm)
        {
            GameObjectPool targetPool;

            if(!gameObjectPools.TryGetValue(identifier, out targetPool))
            {
                targetPool = GameObjectPool.CreatePool(IdentifierToAddress(identifier), prewarm);
                gameObjectPools.Add(identifier, targetPool);
            }

            return targetPool;
        }

        /// <summary>
        /// Get GameObject from Pool based on identifier, usePrefabRotation = true will retain the rotation from the prefab, persistSceneChange = true will not add the spawned object to the spawn collector
        /// </summary>
        public GameObject Spawn(string identifier, bool usePrefabRotation = true, bool persistSceneChange = false)
        {
            return Spawn(identifier, Vector3.zero, Quaternion.identity, usePrefabRotation, persistSceneChange);
        }

        /// <summary>
        /// Take is asked not to create a new instance, and whatever it returns, including null, is
        /// passed straight back.
        /// </summary>
        public GameObject TrySpawn(string identifier, bool usePrefabRotation = true, bool persistSceneChange = false)
        {
            return Spawn(identifier, Vector3.zero, Quaternion.identity, usePrefabRotation, persistSceneChange, false);
        }

        /// <summary>
        /// With usePrefabRotation false, both position and rotation are applied. With true, the
        /// current rotation is kept, and position is set only when the object lacks
        /// IRetainPositionInPool, so such objects ignore the position argument. The short overloads
        /// pass Vector3.zero.
        /// </summary>
        public GameObject Spawn(string identifier, Vector3 position, Quaternion rotation, bool usePrefabRotation = false, bool persistSceneChange = false, bool createNewInstanceIfEmpty = true)
        {
            GameObjectPool selectedPool = CreatePool(identifier, 0);
            GameObject createdGO = selectedPool.Take(createNewInstanceIfEmpty);
            if (createdGO != null)
            {
                if (usePrefabRotation == false)
                {
                    createdGO.transform.SetPositionAndRotation(position, rotation);
                }
                else
                {
                    if (createdGO.GetComponent<IRetainPositionInPool>() == null)
                    {
                        createdGO.transform.position = position;
                    }
                }

                IPoolableOnAlive poolableOnAlive;
                // OnPoolAlive runs after placement, so the component already has its new position
                // when notified.
                if (createdGO != null && createdGO.TryGetComponent(out poolableOnAlive))
                {
                    poolableOnAlive.OnPoolAlive();
                }

                //only pool-able can be added into collector, otherwise simple go will be simply returned and not managed by the spawner
                if (persistSceneChange == false)
                {
                    AddToInternalSpawnedCollector(createdGO, selectedPool);
                }
            }

            return createdGO;
        }

        /// <summary>
        /// A second registration of the same instance is ignored and keeps the first recorded pool.
        /// </summary>
        public void AddToInternalSpawnedCollector(GameObject go, GameObjectPool pool)
        {
            if (go.GetComponent<IPoolable>() == null)
                return;

            int instanceId = go.GetInstanceID();
            if (!spawnedCollector.ContainsKey(instanceId))
            {
                spawnedCollector.Add(instanceId, new GOPoolPair(go, pool));
            }
        }

        /// <summary>
        /// Entity-linked objects are only marked for entity destruction here. Everything else goes
        /// straight to ProcessDestructionCollection.
        /// </summary>
        public void DespawnNonEntity(GameObject targetGO)
        {
            if (targetGO.GetEntityLink() != null)
            {
                UnityEntitasHelper.MarkEntityDestroy(targetGO);
            }
            else
            {
                ProcessDestructionCollection(targetGO);
            }
        }

        /// <summary>
        /// Tracked objects with IPoolable go back to their recorded pool. Untracked objects and
        /// those without IPoolable are unlinked and destroyed unless they carry IRetainGameObject.
        /// The lifetime and spawner notifications at the end fire on both paths.
        /// </summary>
        public void ProcessDestructionCollection(GameObject targetGO)
        {
            bool destroy = true;
            IPoolable poolable = targetGO.GetComponent<IPoolable>();
            int instanceId = targetGO.GetInstanceID();

            // The entry is removed first, so a second despawn of the same object no longer finds
            // it and falls through to the destroy branch.
            if (spawnedCollector.ContainsKey(instanceId))
            {
                GOPoolPair selectedPair = spawnedCollector[instanceId];

                destroy = false;
                spawnedCollector.Remove(instanceId);

                if (poolable != null)
                {
                    // GetComponentsInChildren also returns the object's own components, hence the
                    // check against poolable. Each nested poolable is unparented so it does not go
                    // into the pool inside this object, then despawned recursively on its own.
                    IPoolable[] childPoolables = targetGO.GetComponentsInChildren<IPoolable>();

                    foreach (IPoolable childPoolable in childPoolables)
                    {
                        if (childPoolable != null && childPoolable != poolable)
                        {
                            MonoBehaviour extractedMB = childPoolable as MonoBehaviour;
                            if (extractedMB != null)
                            {
                                extractedMB.gameObject.transform.parent = null;
                                ProcessDestructionCollection(extractedMB.gameObject);
                            }
                        }
                    }

                    // Return-to-pool listeners are notified before the object is handed back to
                    // the pool.
                    poolable.onReturnToPoolRelay.Dispatch();
                    // Objects with IDisableInPool pass false, so Return is told not to change
                    // their active state.
                    bool activeStatusChange = true;
                    if (targetGO && targetGO.GetComponent<IDisableInPool>() != null)
                    {
                        activeStatusChange = false;
                    }
                    selectedPair.pool.Return(targetGO, activeStatusChange);

                    IPoolableOnDead poolableOnDead;
                    if (targetGO && targetGO.TryGetComponent(out poolableOnDead))
                    {
                        poolableOnDead.OnPoolDead();
                    }

                    UnityEntitasHelper.MarkEntityDestroy(targetGO);
                    UnityEntitasHelper.SafeUnlink(targetGO, false);
                }
                else
                {
                    // A tracked object without IPoolable leaves destroy false, but the null
                    // poolable still sends it through the destroy block below.
                    Debug.Log("poolable is null");
                }
            }

            // Reached for untracked objects and for tracked ones lacking IPoolable.
            // IRetainGameObject keeps the GameObject after it is unlinked.
            if (destroy || poolable == null)
            {
                UnityEntitasHelper.MarkEntityDestroy(targetGO);
                UnityEntitasHelper.SafeUnlink(targetGO, true);

                IRetainGameObject retainedGO;
                if (!targetGO.TryGetComponent(out retainedGO))
                {
                    Destroy(targetGO);
                }
            }

            // Unity defers Destroy to the end of the frame, so the components are still reachable
            // here even after the call above.
            ILifetimeTracker lifetimeTracker = targetGO.GetComponent<ILifetimeTracker>();
            if (lifetimeTracker != null)
            {
                lifetimeTracker.OnDead?.Dispatch(targetGO);
            }

            // Spawner targets report the despawn through the world's generic spawner event relay.
            if (targetGO.TryGetComponent(out IGenericSpawnerTarget spawnerTarget))
            {
                Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemDespawned.Dispatch(targetGO);
            }
        }

        /// <summary>
        /// The keys are copied first because despawning can remove entries from spawnedCollector
        /// during the loop. TryGetValue then skips keys already removed, such as children despawned
        /// recursively.
        /// </summary>
        public void DespawnCleanup()
        {
            int[] keys = new int[spawnedCollector.Keys.Count];
            spawnedCollector.Keys.CopyTo(keys, 0);
            for (int i = keys.Length - 1; i >= 0; --i)
            {
                GOPoolPair selectedPair;
                if (!spawnedCollector.TryGetValue(keys[i], out selectedPair))
                {
                    continue;
                }

                // Only objects that are not already back in their pool are processed.
                if (!selectedPair.pool.Contains(selectedPair.go))
                {
                    // Entity-linked objects are not returned directly. Enemies first raise the
                    // scene change event and get their combat state, last seen duration and sensor
                    // radius reset, then the entity is marked for destruction.
                    if (selectedPair.go.GetEntityLink() != null)
                    {
                        GameEntity e = selectedPair.go.GetEntityLink().entity as GameEntity;

                        BaseEnemyBehaviour baseEnemyBehaviour;
                        if(selectedPair.go.TryGetComponent(out baseEnemyBehaviour))
                        {
                            baseEnemyBehaviour.onSceneChangeEvent?.Dispatch(selectedPair.go);
                            if(e != null)
                            {
                                e.isInCombatMode = false;
                                e.lastSeenDuration.value = 0;

                                if(e.hasCurrentSensorRadius)
                                {
                                    e.currentSensorRadius.value = 0;
                                }
                            }
                        }

                        // A player-owned or enemy-owned proxy with a lifetime is expired instead:
                        // elapsed is set to value, for example 3 of 3 seconds, and continue skips
                        // MarkEntityDestroy.
                        if(e != null && e.hasLifetime)
                        {
                            if(e.isPlayerOwnedProxy || e.isEnemyOwnedProxy)
                            {
                                e.lifetime.elapsed = e.lifetime.value;
                                continue;
                            }
                        }
                        
                        UnityEntitasHelper.MarkEntityDestroy(selectedPair.go);
                    }
                    else
                    {
                        // Non-entity objects go through DespawnNonEntity, which returns IPoolable
                        // ones to their pool.
                        DespawnNonEntity(selectedPair.go);
                    }
                }
            }
        }

        /// <summary>
        /// Unknown identifiers throw a KeyNotFoundException, so CreatePool adds no pool for them.
        /// </summary>
        private string IdentifierToAddress(string identifier)
        {
            string assigedAddress;
            if(prefabNameAddressDictionary.TryGetValue(identifier, out assigedAddress))
            {
                return assigedAddress;
            }

            throw new KeyNotFoundException("Key was " + identifier);
        }
    }
}
