/*
 * Sets up and animates an enemy ship: water foam, ripple particles, mesh renderers, a NavMeshAgent
 * and an animator-driven spawn and despawn. SetConfigsBehaviour stores the unit config and, on
 * objects named "Base...", the prefab and art references; it must run before LinkUp, because
 * SetRequiredComponents reads config. LinkUp builds the foam, adds movement, tilt, cannon and
 * ship-config components to the entity, collects the SpawnVFX children and calls FadeIn. FadeIn
 * and FadeOut both end in _Scale, whose forward branch starts the path agent and whose backward
 * branch fires Despawn and finishes when the despawn state exits. isSpawned and alreadySpawned
 * carry the spawn state between these calls.
 */
using ProjectStar;
using Sigtrap.Relays;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(BehaviorDesigner.Runtime.BehaviorTree))]
public class EnemyShipBehaviour : ExperimentalMonoBehaviour, IEnemyBehaviourConfig
{
    /// <summary>
    /// True from FadeIn until a backward _Scale or OnDisable; FadeIn returns early while it is set.
    /// </summary>
    public bool                isSpawned { get; set; }
    public GameObject          shipCannonObj;
    public MeshRendererTinter  tinter;

    public GameObject          waterFoam;

    UnitConfig config;

    public GameObject      prefabRef;
    public ArtPrefabReference artRef;

    public ParticleSystem waterRipplesParticles;

    MeshRenderer[] meshRenderers;
    SpawnVFX[] vfxs;
    /// <summary>
    /// Set by a despawn that doesn't destroy the ship, and cleared when a destroying despawn
    /// finishes; the forward _Scale fires Spawn only when it is true.
    /// </summary>
    bool alreadySpawned = false;

    [SerializeField]
    NavMeshAgent shipPathAgent;

    protected void Awake()
    {
        isSpawned = false;

        // Four facings around Y in 90-degree steps starting at 45; SetFacingDirection chooses from
        // these.
        facingDict.Add(Facing.BACKRIGHT, Quaternion.Euler(0, 45, 0));
        facingDict.Add(Facing.FRONTRIGHT, Quaternion.Euler(0, 135, 0));
        facingDict.Add(Facing.FRONTLEFT, Quaternion.Euler(0, 225, 0));
        facingDict.Add(Facing.BACKLEFT, Quaternion.Euler(0, 315, 0));
    }

    void SetRequiredComponents()
    {
        // Adds a new tinter on every call; LinkUp hands it to the entity.
        tinter = gameObject.AddComponent<MeshRendererTinter>();

        // waterfoam
        if (Application.isPlaying)
        {
            // In play mode, only "Base" objects take foam from the pool or reactivate the foam
            // they already have; in the editor, foam is instantiated from config when missing.
            if (gameObject.name.StartsWith("Base"))
            {
                if (waterFoam == null)
                {
                    waterFoam = GameObjectManager.Instance.Spawn(config.waterFoam.name);
                }
                else
                {
                    waterFoam.SetActive(true);
                }

                // foam should be enabled because it will only start animating after triggered by the particles attached
                SpriteRenderer[] foamRendererList = waterFoam.GetComponentsInChildren<SpriteRenderer>(true);
                foreach (SpriteRenderer foamRenderer in foamRendererList)
                {
                    foamRenderer.enabled = true;

                    var color = foamRenderer.color;
                    // Alpha is forced to 1 on every child sprite, including inactive ones, because
                    // the search passes true.
                    color.a = 1;

                    foamRenderer.color = color;
                }
                waterFoam.GetComponent<Animation>().enabled = true;
            }
        }
        else
        {
            if (waterFoam == null)
            {
                waterFoam = Object.Instantiate(config.waterFoam);
            }
        }
        // Parenting comes first so the scale and offset set next are local to the ship.
        waterFoam.transform.parent = transform;
        waterFoam.transform.localPosition = Vector3.zero;
        waterFoam.transform.localScale = config.foamScale;
        waterFoam.transform.localPosition = config.foamOffset;
        if (waterRipplesParticles != null)
        {
            waterRipplesParticles.transform.localScale = config.waterRippleScale;
        }
    }

    public void SetConfigsBehaviour(UnitConfig _config, GameObject _prefabRef, ArtPrefabReference _artRef)
    {
        config = _config;

        // avoid any confusion on children saving the same scripts.
        if (!gameObject.name.StartsWith("Base"))
        {
            return;
        }

        prefabRef = _prefabRef;
        artRef = _artRef;

        shipCannonObj = artRef.shipCannonObj;
        // Renderers come from the prefab reference, not this object; FadeIn and the despawn
        // callback toggle these.
        meshRenderers = prefabRef.GetComponentsInChildren<MeshRenderer>();
    }

    public void AdditionalBehaviour()
    {
        // Only runs outside play mode; in play mode LinkUp does this setup.
        if (!Application.isPlaying)
        {
            SetRequiredComponents();
        }
    }

    public void RefreshMaterial(string sceneName)
    {
        return;
    }

    public void FadeIn(float duration)
    {
        // Child objects carrying this script do nothing; only the "Base" object runs fades.
        if (!gameObject.name.StartsWith("Base"))
        {
            return;
        }

        // Repeated FadeIn calls while the ship is spawned are ignored.
        if (isSpawned) return;

        artRef.animator.enabled = true;

        isSpawned = true;

        // enable set water foam
        waterFoam.SetActive(true);

        SpriteRenderer[] foamRendererList = waterFoam.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer foamRenderer in foamRendererList)
        {
            foamRenderer.enabled = true;

            var color   = foamRenderer.color;
            color.a     = 1;

            foamRenderer.color = color;
        }

        waterFoam.GetComponent<Animation>().enabled = true;
        waterRipplesParticles.Play();

        waterFoam.transform.localScale = config.foamScale;
        waterFoam.transform.localPosition = config.foamOffset;

        // enable renderers
        foreach (MeshRenderer r in meshRenderers)
        {
            r.enabled = true;
        }

        // vfxs is filled by LinkUp just before it calls FadeIn.
        foreach(SpawnVFX spawnVfx in vfxs)
        {
            spawnVfx.enabled = true;
        }

        StopAllCoroutines();

        // With backward false, _Scale takes the forward branch: it shows the ship and restarts the
        // path agent.
        _Scale(1f, duration, false, false);
    }

    public void UpdateFoamSize()
    {
        waterFoam.transform.localScale = config.foamScale;
        waterFoam.transform.localPosition = config.foamOffset;
    }

    public void FadeOut(float duration, bool destroy,bool isTriggerSpawn)
    {

        if (!gameObject.name.StartsWith("Base"))
        {
            return;
        }

        if (isTriggerSpawn)
        {
            // Trigger spawns replace the passed duration with 0.5.
            duration = 0.5f;
        }
        StopAllCoroutines();

        waterFoam.SetActive(false);

        waterRipplesParticles.Stop();

        // Waits 0.4 s, then disables the spawn VFX, then moves the ship to world Y -0.1 over 0.1
        // s; the sequence is tagged with this instance's ID so DOTween calls by ID can target it.
        DG.Tweening.Sequence playerShipDisappearSeq = DG.Tweening.DOTween.Sequence();
        playerShipDisappearSeq.AppendInterval(.4f);
        playerShipDisappearSeq.AppendCallback(() => {
            foreach (SpawnVFX spawnVfx in vfxs)
            {
                // The null check covers SpawnVFX objects destroyed during the 0.4 s wait.
                if (spawnVfx != null)
                {
                    spawnVfx.enabled = false;
                }
            }
        });
        playerShipDisappearSeq.Append(gameObject.transform.DOMoveY(-0.1f, 0.1f));
        playerShipDisappearSeq.SetId(GetInstanceID());
        playerShipDisappearSeq.Play();

        _Scale(1f, duration, destroy, true);
    }

    private void _Scale(float toValue, float duration, bool destroy, bool backward)
    {
        artRef.animator.enabled = true;
        // Clears callbacks left by an earlier despawn, so only the one added below runs on state
        // exit.
        artRef.animator.GetBehaviour<PlayerShipDespawnAnimatorStateBehaviour>().onStateExitCallback.RemoveAll();
        if (backward)
        {
            // Pending spawn triggers are reset so they can't fire after Despawn.
            artRef.animator.ResetTrigger(AnimatorHash.Spawn);
            artRef.animator.ResetTrigger(AnimatorHash.FirstSpawn);
            artRef.animator.SetTrigger(AnimatorHash.Despawn);
            isSpawned = false;
            if (!destroy)
            {
                alreadySpawned = true;
            }

            // AddOnce means the callback runs only on the next exit from the despawn state.
            artRef.animator.GetBehaviour<PlayerShipDespawnAnimatorStateBehaviour>().onStateExitCallback.AddOnce(() =>
            {
                shipPathAgent.enabled = false;
                if (destroy)
                {
                    // When destroying, alreadySpawned is cleared, so a reused object's next
                    // forward _Scale fires no Spawn trigger.
                    shipPathAgent.gameObject.transform.localPosition = Vector3.zero;
                    alreadySpawned = false;
                    gameObject.MarkEntityDestroy();
                }
                else
                {
                    shipPathAgent.gameObject.transform.localPosition = Vector3.zero;

                    foreach (MeshRenderer r in meshRenderers)
                    {
                        r.enabled = false;
                    }

                    AIEntity aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameObject.GetSpecificEntity<GameEntity>());

                    // use this flag to indicate despawning process has fully completed
                    if (aiEntity != null)
                        aiEntity.isCulledVisuals = true;
                }

                // The animator is switched off once despawn completes; the forward branch and
                // FadeIn turn it back on.
                artRef.animator.enabled = false;
            });
        }
        else
        {
            isSpawned = true;
            artRef.animator.enabled = true;
            shipPathAgent.gameObject.transform.localPosition = Vector3.zero;
            shipPathAgent.enabled = true;
            // Setting the destination to the current position lets the newly enabled agent start
            // at rest.
            shipPathAgent.SetDestination(transform.position);
            // Spawn fires only after an earlier despawn that didn't destroy the ship; a fresh ship
            // gets no trigger here.
            if (alreadySpawned)
            {
                artRef.animator.SetTrigger(AnimatorHash.Spawn);
            }
        }
    }

    public void OnDisable()
    {
        isSpawned = false;
        StopAllCoroutines();

        if (waterRipplesParticles != null)
        {
            waterRipplesParticles.Stop();
        }

        if(shipPathAgent != null)
        {
            // The agent's object is put back at local zero before the agent is disabled, matching
            // the despawn callback.
            shipPathAgent.gameObject.transform.localPosition = Vector3.zero;
            shipPathAgent.enabled = false;
        }
    }

    public void LinkUp(Entitas.IEntity ent, Animator animator, float fadeDuration)
    {
        SetRequiredComponents();

        GameEntity entity = ent as GameEntity;

        isSpawned = false;

        // give gameObject1 behavior
        entity.AddGraphicObjContainer(prefabRef);

        entity.AddEnemyShipBehaviour(this);

        // Uses the rotation picked by SetFacingDirection, or the 45-degree default, so
        // SetFacingDirection has to run before LinkUp to take effect.
        transform.rotation = startDirection;

        if (tinter != null)
            entity.AddRendererTinter(tinter);

        entity.AddShipPathAgent(shipPathAgent);

        // prepare shipconfig
        ShipConfig shipConfig = ScriptableObject.CreateInstance<ShipConfig>();
        shipConfig.shipMaxMoveSpeed                 = config.shipMaxMoveSpeed;
        shipConfig.shipAcceleration                 = config.shipAcceleration;
        shipConfig.shipDeceleration                 = config.shipDeceleration;
        shipConfig.shipTurnSpeedMax                 = config.shipTurnSpeedMax;
        shipConfig.shipTurnAcceleration             = config.shipTurnAcceleration;
        shipConfig.shipTurnDeceleration             = config.shipTurnDeceleration;
        shipConfig.shipTurnSlowAngleThreshold       = config.shipTurnSlowAngleThreshold;
        shipConfig.shipTurnSlowSpeedMultiplier      = config.shipTurnSlowSpeedMultiplier;
        shipConfig.shipTiltAcceleration             = config.shipTiltAcceleration;
        shipConfig.shipTiltDeceleration             = config.shipTiltDeceleration;
        shipConfig.shipTiltDecelerationCenter       = config.shipTiltDecelerationCenter;
        shipConfig.shipTiltAngleMax                 = config.shipTiltAngleMax;
        shipConfig.shipTiltSlowAngleMultiplier      = config.shipTiltSlowAngleMultiplier;
        shipConfig.shipTiltMinAngle                 = config.shipTiltMinAngle;
        shipConfig.shipTiltMinAngleDelta            = config.shipTiltMinAngleDelta;
        shipConfig.shipTiltDirectionInversed        = config.shipTiltDirectionInversed;
        shipConfig.shipCannonAutoAimMaxDistance     = config.shipCannonAutoAimMaxDistance;
        shipConfig.shipCannonRotationSpeed          = config.shipCannonRotationSpeed;

        // Adding Components

        entity.AddDestinationRelay(new Relay());

        // setup movement and turning data
        entity.AddTilt(0, 0);
        entity.AddTiltSpeed(0, 0);
        entity.AddDirection(Vector3.zero);
        entity.AddTurnSpeed(0, 0);
        entity.AddMoveSpeed(0);

        float move = shipConfig.shipMaxMoveSpeed;
        // All three max-speed values start at the configured maximum; for example, 5 gives (5, 5,
        // 5).
        entity.AddMaxMoveSpeed(move, move, move);
        entity.AddShipConfig(shipConfig);

        // item here
        entity.AddStrafeLane(0);

        entity.isMoving = false;

        // this is ONLY for battleships
        entity.isShip = true;
        // The ship starts with no path.
        entity.AddNavPath(null, 0);

        entity.AddShipCannon(shipCannonObj);
        entity.AddShipCannonRotationDelta(0);

        // for foam
        entity.AddFoam(waterFoam);

        entity.AddShipMovementPoint(transform.position);

        // Collected after SetRequiredComponents has parented the foam and before FadeIn enables
        // them.
        vfxs = GetComponentsInChildren<SpawnVFX>();

        // default ship feedback state should be none
        entity.AddShipFeedbackState(ShipFeedbackState.None);

        // FadeIn runs last, after every component above has been added to the entity.
        this.FadeIn(fadeDuration);
    }

    public void SetFacingDirection(Facing direction)
    {
        if (direction == Facing.RANDOM)
        {
            // RANDOM picks one of the four entries with equal chance by indexing into the
            // dictionary.
            startDirection = facingDict.ElementAt(Random.Range(0, facingDict.Count)).Value;
        }
        else
        {
            // Any other value must be one of the four keys added in Awake; the indexer throws on
            // any other key.
            startDirection = facingDict[direction];

        }
    }

    /// <summary>
    /// The default matches the BACKRIGHT entry in facingDict.
    /// </summary>
    Quaternion startDirection = Quaternion.Euler(0, 45, 0);
    Dictionary<Facing, Quaternion> facingDict = new Dictionary<Facing, Quaternion>();
    private void OnDestroy()
    {
    }
}
