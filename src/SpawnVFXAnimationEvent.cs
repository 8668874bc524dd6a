/*
 * Spawns VFX prefabs for this object through VFXFactory, either once from a config or repeatedly
 * on a coroutine started by StartVFXSpawnByConfig. Config-based positions come from
 * GameplayHelper, using the game entity looked up on this GameObject. Both StartVFXSpawnByConfig
 * and SpawnSourceVfxByConfig refresh that entity before they use it. StopVFXSpawn clears the
 * stored config, so later SpawnVfx calls fall back to the object's origin.
 */
using System.Collections;
using Entitas;
using ProjectStar;
using UnityEngine;
using UnityEngine.Serialization;


public class SpawnVFXAnimationEvent : MonoBehaviour
{
    GameObject vfxObj;
    float spawnInterval;
    
    SpawnSourceVfxEffect config;

    Coroutine currCoroutine;
    WaitForSeconds delay;

    public void SpawnVfxFollow(GameObject obj)
    {
        var spawnedObj = VFXFactory.CreateVFX(obj.name, transform.position, parent : transform);
        spawnedObj.transform.parent = transform;
    }
    
    
    public void SpawnVfx(GameObject obj)
    {
        VFXData vfx = obj.GetComponent<VFXData>();
        if (vfx != null && vfx.followParent)
        {
            VFXFactory.CreateVFX(obj.name, transform.position, parent: transform);
            return;
        }

        if (config == null)
        {
            VFXFactory.CreateVFX(obj.name, transform.position);
        }
        else
        {
            var newVfx = VFXFactory.CreateVFX(obj.name,
                GameplayHelper.GetSpawnPosition(config: config, e: goEntity, parent: out Transform spawnPos));
            // The instance's scale is multiplied, so a local scale of 1 with a multiplier of 2
            // becomes 2.
            newVfx.transform.localScale *= config.scaleMultiplier;
        }
    }

    private GameEntity goEntity;
    private SoundData sfxObj;

    public void SpawnSourceVfxByConfig(SpawnSourceVfxEffect vfxEffect)
    {
        goEntity = gameObject.GetSpecificEntity<GameEntity>();

        var spawnPosition = GameplayHelper.GetSpawnPosition(config: vfxEffect, e: goEntity,
            parent: out Transform spawnPos);

        // Only Y is replaced, using the prefab's own Y position. X and Z stay at the computed
        // spawn point.
        if (vfxEffect.SpawnAtVFXDefaultYPosition)
        {
            spawnPosition = new Vector3(spawnPosition.x, vfxEffect.vfx.transform.position.y, spawnPosition.z);
        }
        
        vfxEffect.Spawn(spawnPosition, goEntity, vfxEffect.VFXSpawnPoint );
    }
    
    public void SpawnVfxByConfig(SpawnSourceVfxEffect config)
    {
        SpawnSourceVfxByConfig(config);
    }

    public void StartVFXSpawnByConfig(SpawnSourceVfxEffect _config)
    {
        goEntity = gameObject.GetSpecificEntity<GameEntity>();

        vfxObj = _config.vfx;
        spawnInterval = _config.interval;
        config = _config;
        sfxObj = _config.sfx;
        
        // The previous loop is stopped before the new one starts.
        OnDisable();

        // No loop starts when there is no prefab or the entity is killed, although the fields
        // above already hold the new config.
        if (vfxObj == null || goEntity.isKilled)
        {
            return;
        }

        delay = new WaitForSeconds(spawnInterval);
        // ConstantSpawn spawns immediately and then once per interval.
        currCoroutine = StartCoroutine(ConstantSpawn());
    }

    public void StopVFXSpawn()
    {
        config = null;
        OnDisable();
    }

    private void OnDisable()
    {
        if (currCoroutine != null)
        {
            StopCoroutine(currCoroutine);
            currCoroutine = null;
        }
    }

    public IEnumerator ConstantSpawn()
    {
        while (true)
        {
            SpawnVfx(vfxObj);

            if (sfxObj != null)
            {
                // The sound plays after each spawn, at the prefab's own transform position.
                Contexts.sharedInstance.audio.PlaySound(sfxObj, vfxObj.transform.position);    
            }
            
            yield return delay;
        }
    }
}
