/*
 * Base for components that spawn and track one scene object by prefab name through
 * GameObjectManager. SpawnSceneObject checks CanSpawn, spawns the object and multiplies its scale
 * by the spawner's. It then lets the subclass set it up, refreshes its skin and subscribes to its
 * lifetime tracker, so HandleDespawnEvent clears the reference when it dies. DespawnSceneObject
 * and ToggleCulling remove the object, and culling remembers whether one existed so that unculling
 * can respawn it. Outside play mode nothing is linked or spawned.
 */
using UnityEngine;
using Entitas.Unity;
using ProjectStar;

[ExecuteInEditMode]
// Abstract base class for all object spawners
public abstract class GenericSpawner : EntitasMono<WorldEntity, WorldContext>
{
    /// <summary>
    /// The scene object that was last spawned by this spawner script. Can be null.
    /// </summary>
    public GameObject spawnedObject { get; private set; }
    public PrefabDatabase prefabDatabase;
    /// <summary>
    /// Set when an object existed as culling began; ToggleCulling(false) respawns only when it is
    /// set. HandleDespawnEvent clears it, so an object that died on its own is not brought back by
    /// unculling.
    /// </summary>
    private bool preCulledSpawnState = false;

    protected abstract string GetTargetSpawnPrefabName();
    public abstract GameObject GetTargetSpawnPrefab();
    protected abstract void InitSpawnInfo(GameObject spawnedGO);

    /// <summary>
    /// Links to Entitas only in play mode, so objects open in the editor create no entities.
    /// </summary>
    protected override void OnEnable()
    {
        if (Application.isPlaying)
            base.OnEnable();
    }

    /// <summary>
    /// Outside play mode any leftover object is destroyed immediately. Afterwards the reference
    /// reads as null, so the unsubscribe block is skipped. The spawner's own entity is then marked
    /// for destruction, and its object and children are unlinked.
    /// </summary>
    private void OnDisable()
    {
        if (!Application.isPlaying && spawnedObject)
        {
            DestroyImmediate(spawnedObject);
        }

        if (spawnedObject != null)
        {
            var trackObj = spawnedObject.GetComponent<ILifetimeTracker>();
            if(trackObj != null)
            {
                trackObj.OnDead.RemoveListener(HandleDespawnEvent);
            }
        }

        UnityEntitasHelper.MarkEntityDestroy(gameObject);
        UnityEntitasHelper.SafeUnlink(gameObject, includeAllChildren: true);
    }

    protected override void Link(WorldEntity entity)
    {
        entity.AddGenericSpawner(this);
    }

    /// <summary>
    /// Runs from the tracker's OnDead event. Clearing the reference lets CanSpawn pass again. The
    /// handler is removed only while this spawner is active and the dead object still exists.
    /// </summary>
    private void HandleDespawnEvent(GameObject despawnedObj)
    {
        if(gameObject.activeInHierarchy && despawnedObj)
        {
            var trackObj = despawnedObj.GetComponent<ILifetimeTracker>();
            if (trackObj != null)
            {
                trackObj.OnDead.RemoveListener(HandleDespawnEvent);
            }
        }

        spawnedObject = null;
        preCulledSpawnState = false;
    }

    public void ToggleCulling(bool cullState)
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (cullState == true)
        {
            // Read before despawning, because DespawnHelper nulls spawnedObject.
            preCulledSpawnState = spawnedObject != null;
            DespawnSceneObject(cullDespawn: true);
        }
        else
        {
            if (preCulledSpawnState == true)
            {
                var spawned = SpawnSceneObject();
                if (spawned == false && spawnedObject != null)
                {
                    // if spawning failed, it means the the object already exist
                    // in this case, we want to mark it down that it needs an immediate respawn check
                    IGenericSpawnerTarget target;
                    if(spawnedObject.TryGetComponent(out target))
                    {
                        target.MarkForCullSpawn();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks run in order: the spawner must be active in the hierarchy, it must hold no object,
    /// and the game must be playing.
    /// </summary>
    public bool CanSpawn()
    {
        if (gameObject.activeInHierarchy == false) //no point spawning if object is inactive
        {
            return false;
        }

        if (spawnedObject != null) // don't spawn if there's already a spawned object
        {
            return false;
        }

        if (Application.isPlaying == false) // don't spawn if game not running
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false only when CanSpawn fails. With an empty prefab name it still returns true even
    /// though nothing was spawned.
    /// </summary>
    public bool SpawnSceneObject()
    {
        if(!CanSpawn())
        {
            return false;
        }

        var spawnPos = transform.position;
        if (string.IsNullOrEmpty(GetTargetSpawnPrefabName()) == false)
        {
            spawnedObject = GameObjectManager.Instance.Spawn(GetTargetSpawnPrefabName(), spawnPos, Quaternion.identity, false, false, true);

            // Apply additional scale from game object
           Vector3 spawnedScale = spawnedObject.transform.localScale;
            // Multiplies per axis, so a prefab scale of (1,2,1) and a spawner scale of (2,2,2)
            // give (2,4,2).
            spawnedScale.x *= this.transform.localScale.x;
            spawnedScale.y *= this.transform.localScale.y;
            spawnedScale.z *= this.transform.localScale.z;

            spawnedObject.transform.localScale = spawnedScale;

            // The subclass sets up the object before the skin refresh and the spawn event, so
            // those see the initialised object.
            InitSpawnInfo(spawnedObject);

            // Apply spawner settings to spawned object
            var skinComp = spawnedObject.GetComponentInChildren<BaseSkin>();
            if(skinComp)
            {
                skinComp.UpdateSkin();
            }

            var trackObj = spawnedObject.GetComponent<ILifetimeTracker>();
            if (trackObj != null)
            {
                // Removing before adding leaves exactly one subscription, even if this handler was
                // already attached to the tracker.
                trackObj.OnDead.RemoveListener(HandleDespawnEvent);
                trackObj.OnDead.AddListener(HandleDespawnEvent);
            }

            Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemSpawned.Dispatch(spawnedObject);
        }

        return true;
    }

    /// <summary>
    /// Dispatches onItemDespawned while the reference is still valid. It unsubscribes first so
    /// HandleDespawnEvent does not fire for this removal, which keeps preCulledSpawnState intact.
    /// Only a non-cull despawn calls MarkForImmediateDespawn on a spawner target.
    /// </summary>
    public virtual void DespawnSceneObject(bool cullDespawn = false)
    {
        if (spawnedObject)
        {
            Contexts.sharedInstance.world.genericSpawnerEventHolder.relayObj.onItemDespawned.Dispatch(spawnedObject);
            var trackObj = spawnedObject.GetComponent<ILifetimeTracker>();
            if (trackObj != null)
            {
                trackObj.OnDead.RemoveListener(HandleDespawnEvent);
            }

            IGenericSpawnerTarget target;
            if(spawnedObject.TryGetComponent<IGenericSpawnerTarget>(out target) == true)
            {
                if(cullDespawn == true)
                {
                    DespawnHelper();
                    return;
                }

                target.MarkForImmediateDespawn();
            }

            DespawnHelper();
        }
    }

    /// <summary>
    /// Objects linked to an entity are marked for entity destruction; objects without one are
    /// handed back through DespawnNonEntity. The reference is then cleared.
    /// </summary>
    private void DespawnHelper()
    {
        if (spawnedObject == null)
        {
            return;
        }

        if (spawnedObject.GetEntityLink() != null)
        {
            UnityEntitasHelper.MarkEntityDestroy(spawnedObject);
        }
        else
        {
            GameObjectManager.Instance.DespawnNonEntity(spawnedObject);
        }

        spawnedObject = null;
    }

    private void Update()
    {

    }

}
