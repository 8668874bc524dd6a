/*
 * Drives the visible and physical setup of a pooled monster GameObject and keeps it in step with
 * its Entitas entity. A spawner first hands over config and art references through
 * SetConfigsBehaviour. AdditionalBehaviour then wires the facing sprites, the skin and the
 * optional water foam, and LinkUp adds the entity components and starts a fade-in. FadeIn and
 * FadeOut both run the _Fade coroutine, which lerps the alpha of the tinter's renderers, the
 * shadow and the foam; on fade-out it also hides them, stops spawn VFX and can mark the entity for
 * destruction. OnDisable resets the object for reuse, and Unlink returns pooled stat objects when
 * the object is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.U2D.Animation;

/// <summary>
/// LinkUp fetches the NavMeshAgent with GetComponent and never checks it, so RequireComponent
/// guarantees the agent exists.
/// </summary>
[RequireComponent(typeof(BehaviorTree))]
[RequireComponent(typeof(NavMeshAgent))]
public class MonsterBehaviour : ExperimentalMonoBehaviour, IEnemyBehaviourConfig
{
    /// <summary>
    /// LinkUp resets this to false, and while it is true FadeIn does nothing.
    /// </summary>
    public bool isSpawned
    {
        get;
        set;
    }

    private UnitConfig config;
    private GameObject prefabRef;
    public SpriteRendererTinter tinter;
    private FiringPoint firingPoint = new FiringPoint();
    /// <summary>
    /// LinkUp uses this as the entity's initial Facing component; it faces right unless
    /// SetFacingDirection ran before LinkUp.
    /// </summary>
    private FacingDirections startDirection = new FacingDirections(Vector3.right, true);
    /// <summary>
    /// Holds the renderers that were still enabled when the last fade-out finished, so the next
    /// fade-in re-enables only these; LinkUp clears it, and so does a fade-out that destroys the
    /// entity.
    /// </summary>
    private List<SpriteRenderer> activeRenderers = new List<SpriteRenderer>();
    private NavMeshAgent navMeshAgent;
    [SerializeField]
    private GameObject frontFacingSprites;
    [SerializeField]
    private GameObject backFacingSprites;
    private Dictionary<Facing, FacingDirections> facingDict = new Dictionary<Facing, FacingDirections>();
    public GameObject waterFoam;
    private SpriteLibrary[] fsprites;
    private SpriteLibrary[] bsprites;
    private SpriteRenderer shadowRenderer;
    private SpriteRenderer[] foamRenderer;
    public ArtPrefabReference artRef;

    /// <summary>
    /// Set in OnApplicationQuit so that OnDisable, which also runs during shutdown, skips resetting
    /// sprites and despawning the foam through the pool.
    /// </summary>
    private bool isApplicationQuitting = false;

    private void Awake()
    {
        // Makes sure a tinter exists, since LinkUp and OnDisable use it without null checks.
        if (!TryGetComponent<SpriteRendererTinter>(out tinter))
        {
            tinter = gameObject.AddComponent<SpriteRendererTinter>();
        }

        // The added body is kinematic, ignores gravity and has frozen rotation, so physics never
        // moves or turns the monster; LinkUp hands whichever Rigidbody is present to the entity.
        if (!TryGetComponent<Rigidbody>(out var rb))
        {
            var newRb = gameObject.AddComponent<Rigidbody>();
            newRb.isKinematic = true;
            newRb.freezeRotation = true;
            newRb.useGravity = false;
        }

        // The back-facing entries carry a small z of 0.08, and the left-facing ones have
        // facingRight set to false.
        facingDict.Add(Facing.FRONTLEFT, new FacingDirections(new Vector3(-1, 0, 0f), false));
        facingDict.Add(Facing.FRONTRIGHT, new FacingDirections(new Vector3(1, 0, 0f), true));
        facingDict.Add(Facing.BACKRIGHT, new FacingDirections(new Vector3(1, 0, 0.08f), true));
        facingDict.Add(Facing.BACKLEFT, new FacingDirections(new Vector3(-1, 0, 0.08f), false));
    }
    void OnDestroy()
    {
        // Unlink reads the linked entity without a null check, so it only runs while the link and
        // its entity still exist.
        if (gameObject.GetEntityLink() && gameObject.GetEntityLink().entity != null)
        {
            Unlink();
        }
    }

    public void OnEnable()
    {

    }

    void OnApplicationQuit()
    {
        isApplicationQuitting = true;
    }

    public void OnDisable()
    {
        // Resets the object for pool reuse: it clears the fade flag, shows the front sprites,
        // stops pending fades, stops the spawn VFX and despawns the foam.
        if (!isApplicationQuitting)
        {
            tinter.setFadeIn = false;
            backFacingSprites.SetActive(false);
            frontFacingSprites.SetActive(true);

            StopAllCoroutines();

            if (artRef != null && artRef.vfxSpawn != null)
            {
                artRef.vfxSpawn.StopVFXSpawn();
                artRef.vfxSpawn.OnDisable();
            }

            if (waterFoam != null)
            {
                if (!isApplicationQuitting)
                {
                    GameObjectManager.Instance.DespawnNonEntity(waterFoam);
                }
            }
        }

        // These are cleared even during shutdown, so the next spawn must pass a new art reference
        // through SetConfigsBehaviour, and SetFoam then spawns fresh foam.
        waterFoam = null;
        artRef = null;
    }

    /// <summary>
    /// Must run before AdditionalBehaviour and LinkUp, because both read config, prefabRef and
    /// artRef.
    /// </summary>
    public void SetConfigsBehaviour(UnitConfig _config, GameObject _prefabRef, ArtPrefabReference _artRef)
    {
        config = _config;
        prefabRef = _prefabRef;
        artRef = _artRef;
    }

    /// <summary>
    /// GetFacingSprites runs first because SetSkin loops over the sprite library arrays that it
    /// fills.
    /// </summary>
    public void AdditionalBehaviour()
    {
        GetFacingSprites();
        SetSkin();
        if (config.useFoam)
        {
            SetFoam();
        }
    }

    private void SetFoam()
    {
        // Runs only in play mode. It reuses the foam object if one is still held, and otherwise
        // spawns one through the pool by the configured prefab's name.
        if (Application.isPlaying)
        {
            if (waterFoam == null)
            {
                waterFoam = GameObjectManager.Instance.Spawn(config.waterFoam.name, true);
            }
            else
            {
                waterFoam.SetActive(true);
            }

            // Foam can come back from the pool faded or hidden, so every child renderer, inactive
            // ones included, is enabled and set to full alpha.
            SpriteRenderer[] sprites = waterFoam.GetComponentsInChildren<SpriteRenderer>(true);

            foreach (SpriteRenderer renderer in sprites)
            {
                renderer.enabled = true;
                Color c = renderer.color;
                c.a = 1;
                renderer.color = c;
            }

            waterFoam.GetComponent<Animation>().enabled = true;

            // The foam is parented to the monster so it follows it, with scale and offset taken
            // from the unit config.
            waterFoam.transform.parent = transform;
            waterFoam.transform.localPosition = Vector3.zero;
            waterFoam.transform.localScale = config.foamScale;
            waterFoam.transform.localPosition = config.foamOffset;
        }
    }

    public void UpdateFoamSize()
    {
    }

    /// <summary>
    /// Entitas Add calls throw when a component is already present, so the entity must not yet have
    /// these components; only MonsterTrait uses Replace. The position history starts with one zero
    /// point.
    /// </summary>
    public void LinkUp(IEntity ent, Animator animator, float fadeDuration)
    {
        var gameEntity = ent as GameEntity;
        activeRenderers.Clear();
        isSpawned = false;

        gameEntity.AddMonsterBehaviour(this);
        gameEntity.isMonster = true;
        gameEntity.AddPosition(Vector3.zero);
        gameEntity.AddFacing(startDirection.direction, startDirection.facingRight, false);
        gameEntity.AddRenderTransform(animator.transform, animator.transform.localScale);
        gameEntity.AddRigidbody(GetComponent<Rigidbody>());
        gameEntity.isUndamageableUnit = config.isUndamageable;
        gameEntity.AddDestinationRelay(new global::Sigtrap.Relays.Relay());
        gameEntity.AddAnimationFlags(AnimationFlags.None);
        gameEntity.AddAnimationProgress(0f);
        gameEntity.AddAttackAnimation(0f, 0f, 0f);
        // The tinter collects its renderers and base colours before it is stored on the entity,
        // because _Fade later iterates tinter.renderers.
        tinter.PopulateRenderers(true, false);
        tinter.InitColors();
        gameEntity.AddRendererTinter(tinter);
        gameEntity.ReplaceMonsterTrait(config.monsterTraits);
        navMeshAgent = GetComponent<NavMeshAgent>();
        gameEntity.AddKnockbackMultiplier(config.knockbackMultiplier);

        if (config.monsterTraits.HasFlag(MonsterTraitsTypes.NoFlashWhenHit))
        {
            gameEntity.isDisableHitFlash = true;
        }

        List<Vector3> posHistory = new List<Vector3>();
        posHistory.Add(Vector3.zero);
        gameEntity.AddPositionHistory(posHistory);

        gameEntity.AddMainSprite(frontFacingSprites, backFacingSprites);

        // This does nothing for objects whose name lacks the Base prefix, or for objects already
        // spawned or already fading in.
        FadeIn(fadeDuration);
    }

    public void Unlink()
    {
        // Returns every stat object the entity holds to its shared pool, then calls Kill on the
        // tinter.
        var entity = gameObject.GetEntityLink().entity as GameEntity;

        if (entity.hasHealthStat)
            IntStatPool.DefaultPool.Return(entity.healthStat.stat);
        if (entity.hasStrengthStat)
            IntStatPool.DefaultPool.Return(entity.strengthStat.stat);
        if (entity.hasMagicStat)
            IntStatPool.DefaultPool.Return(entity.magicStat.stat);
        if (entity.hasRecovery)
            FloatStatPool.DefaultPool.Return(entity.recovery.stat);

        tinter.Kill();
    }

    #region Material

    public void RefreshMaterial(string scene)
    {
        // The demo and preview overworld scenes use the main overworld's database entry.
        if (scene.Equals(Constants.DemoOverworldSceneName) || scene.Equals(Constants.PreviewOverworldSceneName))
            scene = Constants.MainOverworldSceneName;

        SceneData data = AddressableSingletonScriptableObject<SceneDatabase>.Instance.GetEntry(scene);

        // The foam is detached while SetMaterials walks every child renderer, so once reattached
        // it gets the world material instead of the enemy one.
        if (waterFoam != null)
        {
            waterFoam.transform.parent = null;
            SetMaterials(data.isOverworld);
            waterFoam.transform.parent = transform;
            SetWorldMaterials(data.isOverworld, waterFoam);
        }
        else
            SetMaterials(data.isOverworld);
    }

    private void SetMaterials(bool isOverworld)
    {
        // Enemy materials differ between outdoor and interior scenes. Setting sharedMaterial swaps
        // the asset on each renderer, inactive ones included, without creating material instances.
        Material myMaterial = (isOverworld) ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.enemiesOutdoor : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.enemiesInterior;

        foreach (SpriteRenderer renderer in gameObject.GetComponentsInChildren<SpriteRenderer>(true))
        {
            renderer.sharedMaterial = myMaterial;
        }
    }

    private void SetWorldMaterials(bool isOverworld, GameObject obj)
    {
        Material myMaterial = (isOverworld) ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.outdoor : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.interior;

        foreach (SpriteRenderer renderer in obj.GetComponentsInChildren<SpriteRenderer>(true))
        {
            renderer.sharedMaterial = myMaterial;
        }
    }

    #endregion

    #region NavMesh

    /// <summary>
    /// Returns the ID of the agent type whose settings name, in upper case, equals the string form
    /// of the trait flags, and falls back to agent type ID 0 when no name matches.
    /// </summary>
    private int GetNavMeshType(MonsterTraitsTypes traits)
    {
        int numNavMeshes = NavMesh.GetSettingsCount();
        string[] navMeshNames = new string[numNavMeshes + 2];

        for (int mi = 0; mi < numNavMeshes; mi++)
        {
            int navMeshAgentID = NavMesh.GetSettingsByIndex(mi).agentTypeID;
            if (NavMesh.GetSettingsNameFromID(navMeshAgentID).ToUpper() == traits.ToString())
                return navMeshAgentID;
        }

        return 0;
    }

    private void SetDestination()
    {
        // The target is the player entity with ID 0, read from the shared game context.
        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        navMeshAgent.SetDestination(player.transform.value.position);
    }

    #endregion

    #region Monster Behaviour

    private void ToggleCombatMode()
    {
        var entity = gameObject.GetEntityLink().entity as GameEntity;
        entity.isInCombatMode = !entity.isInCombatMode;
    }

    #endregion

    #region Sprites & FX Handling

    public void SetSkin()
    {
        // Only objects named with the Base prefix whose config has a prefab get the config's
        // sprite library on every front and back SpriteLibrary.
        if (!gameObject.name.StartsWith("Base"))
        {
            return;
        }

        if (config.prefab == null)
        {
            return;
        }

        for (int i = 0; i < fsprites.Length; i++)
        {
            fsprites[i].spriteLibraryAsset = config.spriteLibrary;
        }

        for (int i = 0; i < bsprites.Length; i++)
        {
            bsprites[i].spriteLibraryAsset = config.spriteLibrary;
        }
    }

    private void GetFacingSprites()
    {
        // Without a prefab reference, the previous sprite objects and libraries stay in place.
        if (prefabRef == null)
            return;

        frontFacingSprites = artRef.frontFacingSprites;
        backFacingSprites = artRef.backFacingSprites;
        fsprites = artRef.frontsprites; ;
        bsprites = artRef.backsprites;
    }

    public void FadeIn(float duration)
    {
        // The guards below stop repeated calls from restarting a fade-in that is underway or
        // already done.
        if (!gameObject.name.StartsWith("Base"))
        {
            return;
        }

        if (isSpawned)
            return;

        tinter = GetComponent<SpriteRendererTinter>();
        if (tinter.setFadeIn)
            return;

        shadowRenderer = artRef.shadowRenderer;

        foamRenderer = artRef.foam;

        if (artRef.particleSystem != null)
        {
            artRef.particleSystem.Play();
        }

        if (waterFoam != null)
        {
            waterFoam.SetActive(true);
        }

        // The hitbox is switched on at the start of the fade-in; FadeOut switches it off.
        if (UnityEntitasHelper.GetSpecificEntity<GameEntity>(this.gameObject, out var specificEntity))
            specificEntity.baseEnemyBehaviour.value.hitboxCollider.enabled = true;

        // A zero duration shows everything at once: the tinter, shadow and foam get opaque black,
        // and the renderers kept from the last fade-out are enabled. No coroutine runs, and
        // setFadeIn is left as it was.
        if (duration == 0)
        {
            tinter.SetColor(Color.black);
            foreach (var renderer in activeRenderers)
            {
                renderer.enabled = true;
            }
            if (shadowRenderer != null)
            {
                shadowRenderer.color = Color.black;
                shadowRenderer.enabled = true;
            }

            if (foamRenderer != null)
            {
                foreach (var foam in foamRenderer)
                {
                    foam.color = Color.black;
                    foam.enabled = true;
                }
            }

            return;
        }

        // Stopping coroutines cancels any running fade-out so that two fades never write alpha at
        // the same time; setFadeIn stays true until FadeOut or OnDisable clears it.
        StopAllCoroutines();
        tinter.setFadeIn = true;
        StartCoroutine(_Fade(0, 1, duration, false, false));
    }

    public void FadeOut(float duration, bool destroy, bool isTriggerSpawn)
    {
        if (!gameObject.name.StartsWith("Base"))
        {
            return;
        }

        // Trigger spawns always fade out over half a second, whatever duration was passed in.
        if (isTriggerSpawn)
            duration = 0.5f;

        if (UnityEntitasHelper.GetSpecificEntity<GameEntity>(this.gameObject, out var specificEntity))
            specificEntity.baseEnemyBehaviour.value.hitboxCollider.enabled = false;

        if (waterFoam != null)
        {
            waterFoam.SetActive(false);
        }

        if (artRef.particleSystem != null)
        {
            artRef.particleSystem.Stop();
        }

        tinter.setFadeIn = false;
        StopAllCoroutines();
        // Fade-out always passes disable as true, so the renderers end hidden; destroy also marks
        // the entity for destruction.
        StartCoroutine(_Fade(1, 0, duration, destroy, true));
    }

    private IEnumerator _Fade(float fromValue, float toValue, float duration, bool destroy, bool disable)
    {
        var color = Color.black;
        float elapsed = 0;
        // Alpha is interpolated on opaque black. For a duration at or below EPSILON, t starts at 1
        // and the loop below is skipped, so no alpha is written at all.
        float t = (duration > Constants.EPSILON) ? 0 : 1;

        if (shadowRenderer == null)
        {
            shadowRenderer = artRef.shadowRenderer;
        }
        if (foamRenderer == null)
        {
            foamRenderer = artRef.foam;
        }

        // On fade-in, the sprite resolvers, kept renderers, shadow, foam and spawn VFX are enabled
        // before the first alpha step.
        if (!disable)
        {
            artRef.EnableSpriteResolvers();
            foreach (var renderer in activeRenderers)
            {
                renderer.enabled = true;
            }
            if (shadowRenderer != null)
            {
                shadowRenderer.enabled = true;
            }

            if (foamRenderer != null)
            {
                foreach (var foam in foamRenderer)
                {
                    foam.enabled = true;
                }
            }

            if (artRef.vfxSpawn != null)
            {
                artRef.vfxSpawn.OnEnable();
            }
        }

        // Each pass writes the current alpha and then advances t from the elapsed time; the pass
        // that reaches t = 1 writes toValue exactly and breaks. With duration 0.5 and 0.1 s
        // frames, t goes 0, 0.2, 0.4, 0.6, 0.8, 1, which is six writes over five frames.
        while (duration > Constants.EPSILON)
        {
            color.a = Mathf.Lerp(fromValue, toValue, t);
            foreach (var renderer in tinter.renderers)
            {
                renderer.color = color;
            }

            if (shadowRenderer != null)
            {
                shadowRenderer.color = color;
            }

            if (foamRenderer != null)
            {
                foreach (var foam in foamRenderer)
                {
                    foam.color = color;
                }
            }

            if (t < 1)
            {
                elapsed += Time.deltaTime;
                t = Mathf.Clamp01(elapsed / duration);
                yield return null;
            }
            else
            {
                break;
            }
        }

        // Marking for destruction comes before the disable step, which still hides the renderers
        // in the same frame.
        if (destroy)
        {
            activeRenderers.Clear();
            gameObject.MarkEntityDestroy();
        }

        if (disable)
        {
            // The renderers still enabled are recorded only when the list is empty, so the next
            // fade-in re-enables exactly these.
            if (activeRenderers.Count == 0)
            {
                foreach (var item in tinter.renderers)
                {
                    if (item.enabled)
                    {
                        activeRenderers.Add(item);
                    }
                }
            }

            foreach (var renderer in activeRenderers)
            {
                renderer.enabled = false;
            }

            if (shadowRenderer != null)
            {
                shadowRenderer.enabled = false;
            }

            if (foamRenderer != null)
            {
                foreach (var foam in foamRenderer)
                {
                    foam.enabled = false;
                }
            }

            if (artRef.vfxSpawn != null)
            {
                artRef.vfxSpawn.StopVFXSpawn();
                artRef.vfxSpawn.OnDisable();
            }

            artRef.DisableSpriteResolvers();

            GameEntity thisEntity = UnityEntitasHelper.GetSpecificEntity<GameEntity>(this.gameObject);
            if (thisEntity != null)
            {
                // Flags the AI entity linked to this game entity so that its visuals count as
                // culled.
                AIEntity aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(thisEntity);
                if (aiEntity != null)
                {
                    aiEntity.isCulledVisuals = true;
                }
            }
            yield break;
        }
    }

    #endregion

    public void SetFacingDirection(Facing direction)
    {
        // RANDOM picks an entry by an index from Random.Range. Any other value must be one of the
        // four keys added in Awake, or the dictionary lookup throws.
        if (direction == Facing.RANDOM)
        {
            startDirection = facingDict.ElementAt(UnityEngine.Random.Range(0, facingDict.Count - 1)).Value;
        }
        else
        {
            startDirection = facingDict[direction];
        }
    }
}
