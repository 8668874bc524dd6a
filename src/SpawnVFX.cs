/*
 * Spawns a VFX prefab through VFXFactory on a repeating coroutine and plays an optional sound at
 * the object's position with each spawn. Awake saves the inspector values as defaults. It also
 * resolves a spawn point from an ArtPrefabReference, falling back to this object's transform. In
 * event-driven mode the component turns itself off, and spawning runs only between StartVFXSpawn
 * and StopVFXSpawn. Those methods restore the defaults and then call OnEnable and OnDisable
 * directly. Otherwise, Unity's enable callback starts a loop that waits one interval before each
 * spawn.
 */
using System.Collections;
using Entitas;
using ProjectStar;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

[RequireComponent(typeof(SpawnVFXAnimationEvent))]
public class SpawnVFX : MonoBehaviour
{
    public GameObject vfxObj;
    public SoundData sound;
    public float     spawnInterval;
    public bool      eventDriven     = false;
    private bool     isEnabled       = false;
    public bool      followVFXPoint  = false;
    private Transform vfxSpawnPoint;

    Coroutine       currCoroutine;
    WaitForSeconds  delay;

    public void Awake()
    {
        // Snapshot the inspector interval so StartVFXSpawn can reset to it after earlier runs.
        config               = null;
        defaultSpawnInterval = spawnInterval;
        
        // Event-driven instances are switched off so Unity's enable callback does not start a loop
        // on its own.
        if (eventDriven)
        {
            enabled = false;
        }

        if (gameObject.TryGetComponent(out ArtPrefabReference artRef))
        {
            this.artRef = artRef;
            main        = artRef.frontFacingSprites;
            main_back   = artRef.backFacingSprites;
            spawnPointObj = artRef.VFXSpawnPoint;
            firingPoint = artRef.firingPoint.main;
            firingPoint_back = artRef.firingPoint.back;
            
            if (spawnPointObj == null)
            {
                spawnPointObj = gameObject.transform;
            }
        }
        else
        {
            spawnPointObj = gameObject.transform;
        }

        // vfxSpawnPoint is set only when following is on. Otherwise it stays null, so the saved
        // default is null and StartVFXSpawn turns following off.
        if (followVFXPoint)
        {
            vfxSpawnPoint = spawnPointObj;
        }

        defaultVfxSpawnPoint = vfxSpawnPoint;
        defaultfollowVFXPoint = followVFXPoint;
    }

    float defaultSpawnInterval;
    Transform defaultVfxSpawnPoint;
    bool defaultfollowVFXPoint;

    public void StartVFXSpawn(GameObject _vfx)
    {
        if (!eventDriven)
        {
            Debug.LogWarning("Existing vfx spawn detected. Use StartVFXSpawnByConfig instead");
            return;
        }

        // Every start resets to the Awake state, so earlier runs do not carry over their interval
        // or spawn point.
        spawnInterval = defaultSpawnInterval;
        vfxObj = _vfx;
        vfxSpawnPoint = defaultVfxSpawnPoint;
        followVFXPoint = defaultVfxSpawnPoint != null;
        isEnabled = true;

        config = null;
        OnEnable();
    }

    public void StopVFXSpawn()
    {
        // A component that is not event-driven and has a prefab ignores this call, because
        // enabling and disabling the component controls its loop.
        if (!eventDriven && vfxObj != null)
        {
            return;
        }

        isEnabled = false;
        config    = null;
        OnDisable();
    }

    public void OnEnable()
    {
        // Blocks Unity's enable callback for an event-driven instance until StartVFXSpawn has set
        // isEnabled.
        if (eventDriven && !isEnabled)
        {
            return;
        }

        // Stops any running loop first, so repeated calls never leave two coroutines spawning at
        // once.
        OnDisable();

        if (vfxObj == null)
        {
            return;
        }

        // The wait is built once per start, so a change to spawnInterval takes effect only on the
        // next OnEnable.
        delay = new WaitForSeconds(spawnInterval);

        if (!eventDriven)
        {
            currCoroutine = StartCoroutine(DelaySpawn());
        }
        else
        {
            currCoroutine = StartCoroutine(ConstantSpawn());
        }
    }

    /// <summary>
    /// Waits before each spawn. With an interval of 0.5, spawns happen at 0.5, 1.0, 1.5 seconds and
    /// so on.
    /// </summary>
    public IEnumerator DelaySpawn()
    {
        while (true)
        {
            yield return delay;
            SpawnVfx(vfxObj);
        }
    }

    /// <summary>
    /// Spawns before each wait. With an interval of 0.5, spawns happen at 0, 0.5, 1.0 seconds and
    /// so on.
    /// </summary>
    public IEnumerator ConstantSpawn()
    {
        while (true)
        {
            SpawnVfx(vfxObj);
            yield return delay;
        }
    }

    public void SpawnVfxFollow(GameObject obj)
    {
        config = null;

        // The instance is parented to this transform so it moves with the object.
        var spawnedObj = VFXFactory.CreateVFX(obj.name, transform.position, parent : transform);
        spawnedObj.transform.parent = transform;
        if (sound != null)
        {
            Contexts.sharedInstance.audio.PlaySound(sound, transform.position);
        }
    }

    public void SpawnVfx(GameObject obj)
    {
        // The sound plays before the position is chosen, so every branch below plays it.
        if (sound != null)
        {
            Contexts.sharedInstance.audio.PlaySound(sound, transform.position);
        }

        VFXData vfx = obj.GetComponent<VFXData>();
        // A prefab flagged to follow its parent is attached to this transform, which skips both
        // the spawn-point choice and the config choice.
        if (vfx != null && vfx.followParent)
        {
             VFXFactory.CreateVFX(obj.name, transform.position, parent : transform);
            return;
        }

        if (config == null)
        {
            if (followVFXPoint && vfxSpawnPoint != null)
            {
                VFXFactory.CreateVFX(obj.name, vfxSpawnPoint.position);
            }
            else
            {
                VFXFactory.CreateVFX(obj.name, transform.position);
            }
        }
        else
        {
            VFXFactory.CreateVFX(config.vfx.name, GetSpawnPosition(config));
        }

        // Config is cleared after use so it applies to a single spawn only.
        config = null;
    }

    public void OnDisable()
    {
        if (currCoroutine != null)
        {
            StopCoroutine(currCoroutine);
            currCoroutine = null;
        }
    }

    SpawnSourceVfxEffect config;

    Transform spawnPointObj;

    GameObject main;
    GameObject main_back;

    Transform firingPoint;
    Transform firingPoint_back;

    ArtPrefabReference artRef;

    /// <summary>
    /// Starts from the object origin, and SpriteMain and FiringPoint keep that origin when no
    /// ArtPrefabReference was found.
    /// </summary>
    Vector3 GetSpawnPosition(SpawnSourceVfxEffect config)
    {
        Vector3 spawnPosition = transform.position;

        switch (config.VFXSpawnPoint)
        {
            case VFXSpawnPosition.ObjectOrigin:

                spawnPosition = transform.position;
                break;

            case VFXSpawnPosition.VFXSpawnPoint:

                spawnPosition = vfxSpawnPoint.position;
                break;

            case VFXSpawnPosition.SpriteMain:

                if (artRef != null)
                {
                    // An IsFacingBack value below 0.5 counts as facing front. For example, 0
                    // selects the front sprites and 1 selects the back sprites.
                    if (artRef.animator.GetFloat(AnimatorHash.IsFacingBack) < 0.5f)
                    {
                        spawnPosition = main.transform.position;
                    }
                    else
                    {
                        spawnPosition = main_back.transform.position;
                    }
                }

                break;

            case VFXSpawnPosition.FiringPoint:

                if (artRef != null)
                {
                    spawnPosition = artRef.GetFiringPoint();
                }

                break;
        }

        return spawnPosition;
    }
}
