using System.Collections.Generic;
using UnityEngine;
using Gardaro;
using UnityEngine.AddressableAssets;

namespace ProjectStar
{
    /// <summary>
    /// One pool per Addressables address, stored in a static table; each pool keeps its instances
    /// under a parent object that survives scene loads.
    /// </summary>
    public class GameObjectPool
	{
		// ObjectPool is shared everywhere: by the GameObjectManager and (for variety) by Triggers and levels
		// Thus, make sure this is the only object pool in the game and accessed the same way everywhere

        private static Dictionary<string, GameObjectPool> pools = new Dictionary<string, GameObjectPool>();
		private GameObject prefab;
		private readonly Stack<GameObject> objects = new Stack<GameObject>();
        public Transform parentTransform { get; private set; }

        private GameObjectPool(GameObject prefab)
		{
			this.prefab = prefab;
            var parent = new GameObject(prefab.name);
			parentTransform = parent.transform;
			GameObject.DontDestroyOnLoad(parent);
		}

        /// <summary>
        /// Calling this a second time for the same address logs an error and returns the existing
        /// pool without prewarming.
        /// </summary>
        public static GameObjectPool CreatePool(string address, int prewarm)
        {
            GameObjectPool pool;
            if (pools.TryGetValue(address, out pool))
            {
                Debug.LogError($"GameObjectPool for {address} already exists!");
            }
            else
            {
                // Find object, generates object pool
                pool = new GameObjectPool(Addressables.LoadAssetAsync<GameObject>(address).WaitForCompletion());
                pools.Add(address, pool);

                // Creates default number of all known poolable types, and place into internal spawned collector
                // Addtional objects will be created when a pool is out of objects
                for (var ii = 0; ii < prewarm; ++ii)
                {
                    // CreateInstance already pushes the instance onto the stack, so each prewarmed
                    // object is available to Take.
                    var gameObject = pool.CreateInstance();
                    GameObjectManager.Instance.AddToInternalSpawnedCollector(gameObject, pool);
                    UnityEntitasHelper.MarkEntityDestroy(gameObject);
					UnityEntitasHelper.SafeUnlink(gameObject, true);
                }
            }
            return pool;
        }

        /// <summary>
        /// Creates the pool on first use without prewarming, so the first Take instantiates.
        /// </summary>
        public static GameObjectPool GetPool(string address)
        {
            GameObjectPool pool;
            if (!pools.TryGetValue(address, out pool))
            {
                pool = new GameObjectPool(Addressables.LoadAssetAsync<GameObject>(address).WaitForCompletion());
                pools.Add(address, pool);
            }
            
            return pool;
        }

        /// <summary>
        /// With createNewInstanceIfEmpty false an empty pool returns null; otherwise the pool grows
        /// by one.
        /// </summary>
        public GameObject Take(bool createNewInstanceIfEmpty)
        {
            if (!createNewInstanceIfEmpty && objects.Count == 0)
            {
                return  null;
            }

            GameObject result = null;

            // if pool is empty, expands by 1 object
            // if pool is not empty, but top of the stack has been marked to destroy, will replace with new object


            if (objects.Count == 0)
            {
                CreateInstance();
            }
            else
            {
                // A top entry marked for entity destruction is covered by a fresh instance pushed
                // on top, and that fresh one is popped.
                var top = objects.Peek();
                if (top != null && UnityEntitasHelper.IsEntityMarkedDestroy(top))
                {
                    CreateInstance();
                }
            }


            result = objects.Pop();
            // A Unity-destroyed instance compares as null; it is discarded and replaced.
            if (result == null)
            {
                CreateInstance();
                result = objects.Pop();
            }

            var preUsable = result.GetComponent<IPoolableOnPreTransformAlive>();
            if (preUsable != null)
            {
                preUsable.OnPoolPreTransformAlive();
            }


            // Exception for weapons that rely on their hold node for setting position
            if (result.GetComponent<IRetainPositionInPool>() == null)
            {
                result.transform.SetPositionAndRotation(prefab.transform.position, prefab.transform.rotation);
            }

            // Position, rotation and scale are reset to the prefab's values before activation.
            result.transform.localScale = prefab.transform.localScale;

            if (result.GetComponent<IPoolable>() != null)
            {
                // poolStatusTable marks the object as in use while taken and not in use once
                // returned.
                Contexts.sharedInstance.game.poolStatusTable.value[result] = true;
            }

            result.SetActive(true);

            return result;
        }

		public bool Contains(GameObject item)
		{
			return objects.Contains(item);
		}

        /// <summary>
        /// Duplicate returns are ignored for the stack, but the position and status updates still
        /// run.
        /// </summary>
        public void Return(GameObject item, bool disableGameObject)
        {
	        if (!Contains(item))
	        {
		        objects.Push(item);
			}
            
            // Move Off Screen
            if (item.GetComponent<IRetainPositionInPool>() == null)
            {
	            // Move items off-camera so they don't become visible if set active again by pooling logic
	            item.transform.position = GameObjectManager.Instance.offCameraPos;
            }

            if (item.GetComponent<IPoolable>() != null)
            {
                Contexts.sharedInstance.game.poolStatusTable.value[item] = false;
            }
            // Deactivate
			if (disableGameObject)
			{
				item.SetActive(false);
			}
		}

        public int Count()
        {
            return objects.Count;
        }

        /// <summary>
        /// Releases every pooled instance through Addressables, destroying those it did not create,
        /// and empties the stack.
        /// </summary>
        public void Clear()
        {
            foreach (var obj in objects)
            {
                if (!Addressables.ReleaseInstance(obj))
                {
                    GameObject.Destroy(obj);
                }
            }

            objects.Clear();
        }

        GameObject CreateInstance()
        {
            var newInstance = GameObject.Instantiate(prefab, parentTransform);

            bool disableOnReset = true;

            // Instances with IDisableInPool stay active while pooled.
            if ( newInstance && newInstance.GetComponent<IDisableInPool>() != null )
            {
                disableOnReset = false;
            }

            if (newInstance && newInstance.TryGetComponent(out IPoolableOnInit result))
            {
                result.OnPoolInit();
            }

            // New instances go straight onto the stack, so a caller that wants one must pop it.
            Return(newInstance, disableOnReset);

            return newInstance;
        }
    }
}
