/*
 * Turns a pooled GameObject into a configured enemy entity. From a UnitConfig it swaps in the art
 * prefab, sizes the hitbox and nav agent and picks the monster or ship sub-behaviour, then adds
 * combat, movement, animation and behaviour-tree components to the linked GameEntity.
 * PopulateBaseEnemy is the central path; the populated flag, which OnDisable clears, keeps it from
 * running twice while the object is out of the pool. Three behaviour-tree clones made in Awake are
 * swapped into the BehaviorTree as the enemy moves between full AI, culled mode and NPC mode.
 * EnableVisuals, Spawn and Despawn hand fades to the sub-behaviour and use up a one-shot fade
 * override, while the pool callbacks reset that state, hide attack tells and run the same cleanup
 * as OnDisable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using DG.Tweening;
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;
using Sigtrap.Relays;
using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;
using Object = UnityEngine.Object;
/// <summary>
/// The pool callbacks lead into the same code as Unity's enable and disable: OnPoolAlive calls
/// OnEnable and OnPoolDead ends by calling OnDisable.
/// </summary>
public class BaseEnemyBehaviour : EntitasMono<GameEntity, GameContext>, IPoolable, IPoolableOnDead, IPoolableOnAlive, IDialogueSpeaker, IDisableInPool
{
    #region EntitasHelpers

    /// <summary>
    /// Source tree assets; Awake clones them and only the clones are assigned to behaviourTree.
    /// </summary>
    [SerializeField] private ExternalBehavior monsterTree;
    [SerializeField] private ExternalBehavior shipTree;
    /// <summary>
    /// Per-instance clones swapped into behaviourTree.ExternalBehavior by
    /// InitializeBehaviorTreeType (monster or ship) and by ActivateCulledMode and ActivateNPCMode
    /// (fsm).
    /// </summary>
    private ExternalBehavior monsterPool;
    private ExternalBehavior fsmPool;
    private ExternalBehavior shipPool;
    /// <summary>
    /// Copied from artRef during PopulateBaseEnemy; replaced by a fresh FiringPoint rooted on this
    /// transform when the art's main point is empty.
    /// </summary>
    public FiringPoint firingPoint;
    public Animator animator;

    #endregion

    /// <summary>
    /// OnEnable clears this relay and the next two, so listeners from a previous trip out of the
    /// pool are not called again.
    /// </summary>
    public Relay<GameObject> onDeathEvent = new Relay<GameObject>();

    public Relay<GameObject> onSceneChangeEvent = new Relay<GameObject>();

    //event listener for when the enemy finish its death animation and is about to get destroyed (different to OnDeath is that OnDeath is called way before the enemy starts fading)
    public Relay<GameObject> onDeathplosionEnd = new Relay<GameObject>();

    /// <summary>
    /// Null means there is nothing to build from: OnDisable clears it, and OnEnable only
    /// repopulates when a config has been assigned before the object is enabled again.
    /// </summary>
    public UnitConfig config;
    public GameObject prefabRef;
    public ArtPrefabReference artRef;
    public CapsuleCollider hitboxCollider;
    public NavMeshAgent navMeshAgent;
    public BehaviorTree behaviourTree;
    public MonsterBehaviour monsterRef;
    public EnemyShipBehaviour shipRef;
    /// <summary>
    /// Set at the start of PopulateBaseEnemy and cleared in OnDisable, so components are added to
    /// the entity at most once per activation.
    /// </summary>
    private bool populated;
    public IEnemyBehaviourConfig otherBehaviour;
    /// <summary>
    /// Default fade of 0.5 seconds; OverrideFadeTime replaces it, and EnableVisuals and Despawn
    /// restore 0.5 after using it.
    /// </summary>
    private float fadeDuration = 0.5f;
    private Relay _onReturnToPoolRelay = new Relay();

    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    GameObject IPoolable.gameObject => gameObject;

    /// <summary>
    /// Used as the behaviour tree's WanderCenter and as the target of ReturnToSpawnPoint.
    /// </summary>
    Vector3 spawnerPosition;
    private float spawnerRadius;

    //this is for spawn in condition
    private bool overrideFade = false;
    /// <summary>
    /// Passed to FadeOut; PopulateBaseEnemy resets it to false and OverrideFadeTime sets it.
    /// </summary>
    private bool isTriggerSpawn;

    List<GameEntity> buffer = new List<GameEntity>(8);

    /// <summary>
    /// Cloning the tree assets gives each enemy its own copies, so variables set later on one enemy
    /// do not reach the shared assets.
    /// </summary>
    protected void Awake()
    {
        monsterPool = Instantiate(monsterTree);
        fsmPool = Instantiate(
            AddressableSingletonScriptableObject<GameConfig>.Instance.development.fsmMovableUnitBehaviorTree);
        shipPool = Instantiate(shipTree);
        monsterPool.Init();
        fsmPool.Init();
        // WanderCenter stays at the origin until InitializeBehaviorTreeType writes spawnerPosition
        // into it.
        behaviourTree.SetVariableValue("WanderCenter", Vector3.zero);
    }

    /// <summary>
    /// Without a config it only strips the art children. Otherwise the order matters: SetPrefab
    /// assigns artRef, which SetAnimator reads, and otherBehaviour must be chosen before
    /// SetConfigsBehaviour and AdditionalBehaviour are called on it.
    /// </summary>
    private void SwapConfig()
    {
        if (config == null)
        {
            RemovePrefab();
            return;
        }

        if (gameObject.name.StartsWith("Base"))
        {
            NavMeshHelper.InitDictionary();
        }

        behaviourTree.RestartWhenComplete = true;
        // With zero angular speed the agent never turns the object while moving; facing is set
        // through otherBehaviour instead.
        navMeshAgent.angularSpeed = 0;
        // Base speed times the entity's speed modifier; for example moveSpeed 4 with a modifier of
        // 0.5 gives 2.
        navMeshAgent.speed = config.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameObject);
        navMeshAgent.acceleration = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.acceleration;
        // This uses the agent radius from before ChangeNavAgentRadius applies config.agentRadius
        // below, and PopulateBaseEnemy later overwrites it with 1.2 times the radius.
        navMeshAgent.stoppingDistance = navMeshAgent.radius * 0.5f;
        // The agent type ID is looked up by the name of the config's AgentNames value.
        navMeshAgent.agentTypeID = NavMeshHelper.FindAgentID(Enum.GetName(typeof(AgentNames), config.agentNavtype));
        if (config.unitType == UnitType.Monster)
        {
            monsterRef.enabled = true;
            shipRef.enabled = false;
            otherBehaviour = monsterRef;
        }
        else
        {
            // For ships only the reference is switched; the enabled flags of monsterRef and
            // shipRef are left as they are.
            otherBehaviour = shipRef;
        }

        SetPrefab();
        SetRadius();
        SetAnimator();
        SetScale();
        ChangeNavAgentRadius();
        otherBehaviour.SetConfigsBehaviour(config, prefabRef, artRef);
        otherBehaviour.AdditionalBehaviour();
    }

    /// <summary>
    /// A one-shot override: the next EnableVisuals fade-in or Despawn uses fadeTime and then resets
    /// it to 0.5, while the trigger-spawn flag stays set until the next populate.
    /// </summary>
    public void OverrideFadeTime(float fadeTime, bool _isTriggerSpawn)
    {
        overrideFade = true;
        this.fadeDuration = fadeTime;
        isTriggerSpawn = _isTriggerSpawn;
    }

    private void SetComponents()
    {
        SwapConfig();
    }

    /// <summary>
    /// Left empty and without a call to base, so the base class's OnDestroy logic does not run for
    /// this component.
    /// </summary>
    protected override void OnDestroy()
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        onDeathEvent.RemoveAll(); //remove all existing callback so that we don't duplicate callback when for spawn/despawn
        onDeathplosionEnd.RemoveAll();
        onSceneChangeEvent.RemoveAll();
        //we actually only want to set the components once on OnEnable when it's a fresh object pulled from the pool instead of resetting everything everytime the scene changes
        if (config != null)
        {
            // Repopulates using the current position as spawn centre, a wander radius of 1, random
            // facing and no spawn table item.
            PopulateBaseEnemy(null, Facing.RANDOM, transform.position, 1);
        }
    }

    /// <summary>
    /// Clearing populated lets the next PopulateBaseEnemy run, and clearing config keeps OnEnable
    /// from repopulating until a new config is assigned.
    /// </summary>
    protected void OnDisable()
    {
        populated = false;
        navMeshAgent.enabled = false;
        config = null;
        artRef = null;
        animator = null;
        if (otherBehaviour != null)
        {
            otherBehaviour.OnDisable();
        }
    }

    public void ReturnToSpawnPoint(GameEntity e)
    {
        // Sets both the agent's path and the entity's agentDestination component, so systems that
        // read the component see the same target.
        NavMeshHelper.SetDestination(e, spawnerPosition);
        e.agentDestination.value = spawnerPosition;
    }

    protected override void Link(GameEntity e)
    {
    }

    /// <summary>
    /// RemoveAll drops every death listener on the combat agent, including the boss slow-motion and
    /// camera callbacks added in PopulateBaseEnemy; afterwards only the spawner's kill check and,
    /// for bosses, a plain slow-motion callback remain.
    /// </summary>
    public void SetInfinitySpawn(WorldEntity spawner)
    {
        //Setting Tags
        GameEntity e = GetLinkedEntity();

        e.isInfinity = true;

        e.combatAgent.value.combatRelays.onDeathEvent.RemoveAll();
        e.combatAgent.value.combatRelays.onDeathEvent.AddOnce(() =>
        {
            spawner.spawnerCallback.CheckAllKilled?.Dispatch();
        });
        if (!e.isBossTrait) return;
        e.combatAgent.value.combatRelays.onDeathEvent.AddOnce(() =>
        {
            Debug.Log("triggered slowmo");
            //slowmo effect
            //set slowmo speed
            GameplayHelper.SetTimeScale(AddressableSingletonScriptableObject<GameConfig>.Instance
                .globalMonsterConfig.slowmoSpeed);
        });
    }

    public void AddWaypointComponent()
    {
        GetLinkedEntity().isWaypoint = true;
    }

    /// <summary>
    /// Expects config to be set already, since every step reads it; a second call before OnDisable
    /// returns at once. Adds the entity's components, scales stats by level and mode, and starts
    /// either the full AI tree or NPC mode.
    /// </summary>
    public void PopulateBaseEnemy(SpawnTableItem _refItem, Facing _direction, Vector3 _spawnerPosition, float _radius, int level = 1, bool spawnAsNPC = false)
    {
        if (populated) return;
        if (behaviourTree == null)
        {
            behaviourTree = gameObject.GetComponent<BehaviorTree>();
        }

        populated = true;
        isTriggerSpawn = false;
        GameEntity e = GetLinkedEntity();

        // SwapConfig spawns the art and sets artRef and otherBehaviour, which the following
        // SetAnimator and SetFacing depend on.
        SetComponents();
        SetAnimator();
        SetFacing(_direction);
        behaviourTree.SetVariableValue("PatrolPoints", null);
        animator.enabled = true;

        spawnerPosition = _spawnerPosition;
        spawnerRadius = _radius;

        #region NonPoolables

        if (_refItem != null)
            e.AddSpawnTableItem(_refItem);
        e.AddTransform(transform);
        e.AddUnitConfig(config);
        e.AddBaseEnemyBehaviour(this);
        e.AddLastSeenDuration(0f);
        if (config.freezeFacing)
            e.isFreezeFacing = true;
        if (config.XAxisOnly || config.movementType == MonsterMovementType.X_AXIS)
        {
            e.isXAxisOnly = true;
        }

        e.isEnemy = true;
        navMeshAgent.enabled = true;
        // Replaces the half-radius value set in SwapConfig; an agent radius of 0.5 gives a
        // stopping distance of 0.6.
        navMeshAgent.stoppingDistance = navMeshAgent.radius * 1.2f;
        if (config.agentNavtype == AgentNames.FLYING_NORMAL || config.agentNavtype == AgentNames.FLYING_LARGE)
        {
            e.isFlyingTrait = true;
        }
        if(config.agentNavtype == AgentNames.WATER)
        {
            e.isWaterTrait = true;
        }
        
        // Monsters glide through waypoints without braking and ships brake, but the next check
        // forces braking on for water and flying agents of either unit type.
        if (config.unitType == UnitType.Monster)
        {
            navMeshAgent.autoBraking = false;
            
        }
        else
        {
            navMeshAgent.autoBraking = true;
        }
        
        // check for some type for braking like get on navmesh 
        if (config.agentNavtype == AgentNames.WATER || config.agentNavtype == AgentNames.FLYING_LARGE || config.agentNavtype == AgentNames.FLYING_NORMAL)
        {
            navMeshAgent.autoBraking = true;
        }

        if (config.FacePlayerWhenFleeing)
            e.isFacePlayerWhenFlee = true;
        e.AddNavMeshAgent(navMeshAgent);
        e.AddAgentDestination(transform.position);
        e.AddAgentPreviousDestination(transform.position);

        // A development setting can force one level for every enemy, ignoring the requested one.
        level = AddressableSingletonScriptableObject<GameConfig>.Instance.development.overrideAllEnemyLevels
            ? AddressableSingletonScriptableObject<GameConfig>.Instance.development.enemyLevel
            : level;

        // A level above the hard cap is clamped to the cap, and the result is what the stat
        // lookups below use.
        level = Mathf.Min(level, Constants.ENEMY_HARD_LEVEL_CAP);

        e.AddUnitLevel(level);
        e.AddArtPrefabReference(artRef);

        //timed buff
        e.AddTimedBuff(new List<CombatTimedBuff>(), new Relay<BuffEventType>());
        // Each buff change recalculates nav speed, so a speed buff takes effect on the agent at
        // once.
        e.timedBuff.buffRelay.AddListener(OnBuffUpdated);

        //preload sound effect

        if (config.deathSfx != null)
            foreach (var item in config.deathSfx.list)
            {
                // Loads the audio data of the death clips now instead of on first play.
                item.clip.LoadAudioData();
            }

        //add firing point from the prefab art references to entity
        firingPoint = artRef.firingPoint;
        // When the art has no firing point, the entity gets no FiringPoint component at all.
        if (firingPoint != null)
        {
            if (firingPoint.main == null)
            {
                // Builds a new FiringPoint on this transform instead of editing the art's
                // instance; the back point is then filled from main below.
                firingPoint = new FiringPoint();
                firingPoint.main = transform;
            }

            if (firingPoint.back == null)
            {
                firingPoint.back = firingPoint.main;
            }

            e.AddFiringPoint(firingPoint);
        }

        //combat
        CombatAgent agent = new CombatAgent();
        // Health is scaled by the co-op multiplier and then the difficulty multiplier, each
        // rounded up; for example 101 with 1.5 gives 152, then 0.5 gives 76.
        var finalHealth = config.health.GetStatValue(level);
        if(Contexts.sharedInstance.gameState.isCoOpMode)
        {
            finalHealth = Mathf.CeilToInt(finalHealth * AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.CoOpHealthMultiplier);
        }
        if(Contexts.sharedInstance.game.hasGameDifficultyHeathModifier)
        {
            finalHealth = Mathf.CeilToInt(finalHealth * Contexts.sharedInstance.game.gameDifficultyHeathModifier.value);
        }
        
        int strength = config.strength.GetStatValue(level);
        int magic = config.magic.GetStatValue(level);
        
        
        // The difficulty damage modifier scales strength and magic, rounded up, but not defence.
        if(Contexts.sharedInstance.game.hasGameDifficultyDamageModifier)
        {
            strength = Mathf.CeilToInt(strength * Contexts.sharedInstance.game.gameDifficultyDamageModifier.value);
            magic = Mathf.CeilToInt(magic * Contexts.sharedInstance.game.gameDifficultyDamageModifier.value);
        }
        

        agent.Init(finalHealth, 0, strength,
            config.def.GetStatValue(level), magic);
        e.AddCombatAgent(agent);
        
        // Built from the agent's advancedStats; the resistance, lifesteal and trap modifiers below
        // are added to it.
        e.AddAdvancedStatModifiers(agent.advancedStats);
        
        e.AddAttachedVfxTracker(new Dictionary<string, GameObject>());
        
        // Set advanced stat modifiers from UnitConfig
        e.advancedStatModifiers.value.AddModifier(AdvancedStatType.FIRE_RESISTANCE_PERCENTAGE, config.fireResistance);
        e.advancedStatModifiers.value.AddModifier(AdvancedStatType.ICE_RESISTANCE_PERCENTAGE, config.iceResistance);
        e.advancedStatModifiers.value.AddModifier(AdvancedStatType.LIGHTNING_RESISTANCE_PERCENTAGE, config.lightningResistance);
        e.advancedStatModifiers.value.AddModifier(AdvancedStatType.LIFESTEAL_PERCENTAGE_OF_DAMAGE, config.lifestealPercentage);
    
        e.advancedStatModifiers.value.AddModifier(AdvancedStatType.TRAP_DAMAGE_RESISTANCE_PERCENTAGE, config.trapResistancePercentage);
    
        if (config.monsterTraits.HasFlag(MonsterTraitsTypes.BOSS))
        {
            e.isBossTrait = true;
        }
        
        // Shared by both closures below: the death callback fills it through MoveToPosition's out
        // parameter, and the death-animation callback pops it from the FOV stack.
        CameraFovStackInfo onDeathCameraFovInfo = null;
        
        agent.combatRelays.onDeathEvent.AddOnce(() =>
        {
            // Handle boss death camera effects and input disable
            var config = AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig;

            
            // Only apply slow motion if enableSlowmoOnDeath is true
            if (this.config.monsterTraits.HasFlag(MonsterTraitsTypes.BOSS) && this.config.enableSlowmoOnDeath)
            {
               
                // Apply slow motion
                GameplayHelper.SetTimeScale(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.slowmoSpeed);
                Contexts.sharedInstance.game.isPlayingBossDeathSlowMotion = true;
            }
            
            if (this.config.removePlayerControl)
            {
                // Disable input fully
                InputContextExtensions.CreateInputStateCommand(Contexts.sharedInstance.input, InputStateCommand.Push,
                    InputState.UI);
                Contexts.sharedInstance.game.isInCutscene = true;
                // Set camera on entity and zoom in
                var currentOffset = Contexts.sharedInstance.view.currentCameraInfo.zoneOffsetInfo.offset;
                // Centres the camera on the dying enemy with the configured FOV multiplier times
                // the zone multiplier and the current zone offset pushed along z by zOffSet.
                CameraHelper.MoveToPosition(gameObject.transform.position,
                    config.fovMultiplier * CameraHelper.GetCurrentZoneFOVMultiplier(),
                    new Vector3(currentOffset.x, currentOffset.y, currentOffset.z + config.zOffSet),
                    config.cameraMoveDuration, config.easeType, () => {}, out onDeathCameraFovInfo);
            }
           
        });
        
        var deathAnimFinish = new Relay();
        deathAnimFinish.AddOnce(() =>
        {
            // The FOV entry is popped only when the death callback actually pushed one and the
            // enemy is not an infinity spawn.
            if (!e.isInfinity && onDeathCameraFovInfo != null)
            {
                Contexts.sharedInstance.view.cameraStacks.fovStack.Pop(onDeathCameraFovInfo);
            }
            onDeathplosionEnd?.Dispatch(gameObject);
        });
        e.AddOnDeathAnimCompleteEvent(deathAnimFinish);
        
        // Recovery takes pooled float stats with no bounds: aggroAttackDelay is used for both the
        // first and third values and recovery for the last.
        e.AddRecovery(FloatStatPool.DefaultPool.Get(config.aggroAttackDelay, float.MinValue, float.MaxValue), 0, FloatStatPool.DefaultPool.Get(config.aggroAttackDelay, float.MinValue, float.MaxValue), FloatStatPool.DefaultPool.Get(config.recovery, float.MinValue, float.MaxValue));
        
        behaviourTree.SetVariableValue("Waypoint", 0);
        // NPC spawns get the simple fsm tree, invulnerability and hit reactions instead of the
        // combat tree.
        if (!spawnAsNPC)
        {
            InitializeBehaviorTreeType();
        }
        else
        {
            ActivateNPCMode();
        }

        e.AddBehaviourTree(behaviourTree);
        if (config.overrideController != null)
        {
            animator.runtimeAnimatorController = config.overrideController;
        }

        e.AddAnimator(animator);
        
        hitboxCollider.enabled = true;
        hitboxCollider.gameObject.layer = Constants.LayerMask.EnemyLayer;
        e.AddCollider(hitboxCollider);
        // The sub-behaviour receives the entity, the animator and the current fade duration, which
        // may still be an override set before populating.
        otherBehaviour.LinkUp(e, animator, fadeDuration);


        // Linking the animator and hitbox objects lets lookups made from those objects find this
        // same entity.
        animator.gameObject.Link(e);
        hitboxCollider.gameObject.Link(e);

        #endregion
    }

    //this is used when monster need to be in spawn but not active/moving for spawn-in vfx
    public void EnableBehaviourTree(bool enable)
    {
        GameEntity e = GetLinkedEntity();
        // With PauseWhenDisabled set, DisableBehavior pauses the tree and EnableBehavior resumes
        // it instead of restarting it.
        e.behaviourTree.value.PauseWhenDisabled = true;
        if (enable)
        {
            e.behaviourTree.value.EnableBehavior();
        }
        else
        {
            e.behaviourTree.value.DisableBehavior();
        }
        
        Debug.Log("enable behaviour tree");
    }

    /// <summary>
    /// Does nothing when the animator is null, as after OnDisable. Enabling clears invincibility
    /// and the culled flags and fades in with any override duration; disabling always fades out
    /// over 0.5 seconds. Both paths use up the override.
    /// </summary>
    public void EnableVisuals(bool enable)
    {
        if (animator == null)
        {
            return;
        }

        animator.enabled = enable;
        //set it fade to 1 back to original state
        var duration = 0.5f;
        if (overrideFade)
        {
            duration = fadeDuration;
        }

        behaviourTree.PauseWhenDisabled = true;
        hitboxCollider.enabled = enable;
        navMeshAgent.enabled = enable;

        GameEntity e = GetLinkedEntity();
        e.isCulledVisuals = !enable;
        if (enable)
        {
            e.isInvincible = false;
        }

        if (enable)
        {
            AIEntity ai = Contexts.sharedInstance.aI.GetEntityWithGameEntity(e);
            // The empty property pattern is a null check: the AI entity, when there is one, is
            // un-culled along with the game entity.
            if (ai is
                {
                })
            {
                ai.isCulledVisuals = false;
            }

            behaviourTree.EnableBehavior();
            otherBehaviour.FadeIn(duration);
        }
        else
        {
            duration = 0.5f;
            behaviourTree.DisableBehavior();
            otherBehaviour.FadeOut(duration, false, isTriggerSpawn);
        }

        overrideFade = false;
        fadeDuration = 0.5f;
    }

    public void RefreshMaterial(string sceneName)
    {
        otherBehaviour.RefreshMaterial(sceneName);
    }

    //culled mode is for when the enemies are still around the screen but not visibile, the behaviour tree is swapped for the simple movement tree
    public void ActivateCulledMode()
    {
        // Swaps in the simple fsm tree and points its destination at the current position so the
        // enemy holds still until something gives it a new target.
        behaviourTree.ExternalBehavior = fsmPool;
        behaviourTree.SetVariableValue("GameEntity", UnityEntitasHelper.GetSpecificEntity<GameEntity>(gameObject));
        behaviourTree.SetVariableValue("Destination", transform.position);
        GameEntity e = GetLinkedEntity();
        e.isCulled = true;
    }

    /// <summary>
    /// From here on, attack damage done to this enemy is healed back by InvulnerabilityFunc.
    /// </summary>
    public void ActivateInvulnerability()
    {
        var linkedEntity = GetLinkedEntity();
        var combatAgent = linkedEntity.combatAgent;
        var combatRelays = combatAgent.value.combatRelays;
        combatRelays.postprocessingTargetedEvents.AddListener(InvulnerabilityFunc);
    }

    /// <summary>
    /// Uses the same fsm tree as culled mode but marks the entity as an NPC, turns off obstacle
    /// avoidance, enables braking and adds the invulnerability and hit-react listeners, which
    /// InitializeBehaviorTreeType removes again.
    /// </summary>
    public void ActivateNPCMode()
    {
        behaviourTree.ExternalBehavior = fsmPool;
        behaviourTree.SetVariableValue("GameEntity", UnityEntitasHelper.GetSpecificEntity<GameEntity>(gameObject));
        behaviourTree.SetVariableValue("Destination", transform.position);
        GameEntity e = GetLinkedEntity();
        e.isNPC = true;
        navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        navMeshAgent.autoBraking = true;
        e.isCulled = false;
        var linkedEntity = GetLinkedEntity();
        var combatAgent = linkedEntity.combatAgent;
        var combatRelays = combatAgent.value.combatRelays;
        combatRelays.postprocessingTargetedEvents.AddListener(InvulnerabilityFunc);
        combatRelays.postprocessingTargetedEvents.AddListener(HitReact);
        if (e.isShip)
        {
            // Ships stop 0.45 short of their target while other units stop within 0.05.
            navMeshAgent.stoppingDistance = 0.45f;
        }
        else
        {
            navMeshAgent.stoppingDistance = 0.05f;
        }
    }

    /// <summary>
    /// Returns early with no config. The tree is disabled before its external behaviour is swapped
    /// and enabled again before the variables are written, then NPC and culled state is cleared.
    /// </summary>
    public void InitializeBehaviorTreeType()
    {
        if (config == null)
        {
            return;
        }

        behaviourTree.DisableBehavior();
        GameEntity e = GetLinkedEntity();
        // Read before the swap so a patrol route and waypoint index set on the previous tree carry
        // over to the new one.
        SharedGameObjectList patrolPoints = (SharedGameObjectList)behaviourTree.GetVariable("PatrolPoints");
        SharedInt waypoint = (SharedInt)behaviourTree.GetVariable("Waypoint");
        if (config.unitType == UnitType.Monster)
        {
            behaviourTree.ExternalBehavior = monsterPool;
        }
        else
        {
            behaviourTree.ExternalBehavior = shipPool;
        }

        behaviourTree.EnableBehavior();
        behaviourTree.SetVariableValue("WanderCenter", spawnerPosition);
        behaviourTree.SetVariableValue("GameEntity", UnityEntitasHelper.GetSpecificEntity<GameEntity>(gameObject));
        behaviourTree.SetVariableValue("WanderRadius", spawnerRadius);
        e.isNPC = false;
        e.isCulled = false;
        navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        var linkedEntity = GetLinkedEntity();
        var combatAgent = linkedEntity.combatAgent;
        var combatRelays = combatAgent.value.combatRelays;
        combatRelays.postprocessingTargetedEvents.RemoveListener(InvulnerabilityFunc);
        combatRelays.postprocessingTargetedEvents.RemoveListener(HitReact);

        behaviourTree.enabled = true;
        if (patrolPoints != null)
        {
            behaviourTree.SetVariableValue("PatrolPoints", patrolPoints);
            behaviourTree.SetVariableValue("Waypoint", waypoint);
            // The waypoint flag is set only when the carried-over variable actually holds a list.
            if (patrolPoints.Value != null)
                e.isWaypoint = true;
        }
        else
        {
            behaviourTree.SetVariableValue("PatrolPoints", null);
            behaviourTree.SetVariableValue("Waypoint", 0);
            e.isWaypoint = false;
        }
        
        // Repeats the braking rule from PopulateBaseEnemy, since NPC mode may have turned braking
        // on.
        if (config.unitType == UnitType.Monster)
        {
            navMeshAgent.autoBraking = false;
        }
        if (config.agentNavtype == AgentNames.WATER || config.agentNavtype == AgentNames.FLYING_LARGE || config.agentNavtype == AgentNames.FLYING_NORMAL)
        {
            navMeshAgent.autoBraking = true;    
        }
    }

    /// <summary>
    /// Listens after damage has been processed and heals the attack's event value back, so ATTACK
    /// events leave health unchanged; other event types pass through.
    /// </summary>
    private void InvulnerabilityFunc(CombatLog combatLog)
    {
        if (combatLog.combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK)
        {
            GetLinkedEntity().combatAgent.value.Heal(combatLog.combatEventInfo.eventVal);
        }
    }

    /// <summary>
    /// Only NPCs respond, showing a random on-hit line chosen by the unit's prefab at the unit's
    /// height.
    /// </summary>
    private void HitReact(CombatLog combatLog)
    {
        if (combatLog.combatEventInfo.attackInfo.eventType == CombatEventType.ATTACK)
        {
            GameEntity e = GetLinkedEntity();
            if (e.isNPC)
            {
                ReactDialogueInfo dialogueInfo =
                    AddressableSingletonScriptableObject<GameConfig>.Instance.dialogueReactTable
                        .GetNPCOnHitReactDialogueInfo(
                            e.unitConfig.value.prefab);
                Contexts.sharedInstance.gUI.ShowWorldDialogueRandom(dialogueInfo, gameObject,
                    e.unitConfig.value.height);
            }
        }
    }

    private void OnBuffUpdated(BuffEventType eventType)
    {
        //prevent enemy velocity from being overwritten
        UpdateNavMeshSpeed();
    }

    /// <summary>
    /// Without an entity, only the base speed is set. Otherwise the base speed is applied unless a
    /// destination relay is running, and a charging melee attack overrides it with the command's
    /// chasing speed.
    /// </summary>
    private void UpdateNavMeshSpeed()
    {
        GameEntity e = GetLinkedEntity();
        if (e == null)
        {
            navMeshAgent.speed = config.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameObject);
            return;
        }

        if (!e.isProcessingDestinationRelay)
        {
            navMeshAgent.speed = config.moveSpeed * GameplayHelper.GetEntitySpeedModifier(gameObject);
        }

        if (e.isChargingAttack && e.hasMeleeAttackCommand)
        {
            MeleeAttackCommandComponent mcc = e.meleeAttackCommand;

            navMeshAgent.speed = mcc.config.chasingSpeed * GameplayHelper.GetEntitySpeedModifier(e);
        }
    }

    /// <summary>
    /// Applies the config's override controller to both the art animator and the entity's animator,
    /// logs the clip names and calls Update(0) so the new controller takes effect in this frame.
    /// </summary>
    private void RefreshAnimator()
    {
        animator = null;
        SetAnimator();
        animator.runtimeAnimatorController = config.overrideController;
        GameEntity e = GetLinkedEntity();
        Animator effectiveAnimator = e.animator.value;
        effectiveAnimator.runtimeAnimatorController = config.overrideController;
        foreach (AnimationClip animationClip in effectiveAnimator.runtimeAnimatorController.animationClips)
        {
            Debug.Log(animationClip.name);
        }

        effectiveAnimator.Update(0);
    }

    #region editor functions

    public void SetRadius()
    {
        CapsuleCollider capsuleCollider = GetComponentInChildren<CapsuleCollider>();
        if (config.unitType == UnitType.Ship)
        {
            // Unity capsule directions are 0 for X, 1 for Y and 2 for Z, so ship hitboxes lie
            // along their length while monsters stand upright.
            hitboxCollider.direction = 2; // Z direction for ship
        }
        else
        {
            hitboxCollider.direction = 1;
        }

        hitboxCollider.height = config.hitboxHeight;
        hitboxCollider.radius = config.hitboxRadius;
        hitboxCollider.center = config.hitboxOffset;
    }

    public void SetSkin()
    {
        if (gameObject.TryGetComponent(out MonsterBehaviour monsterBehaviour))
        {
            monsterBehaviour.artRef = artRef;
            monsterBehaviour.SetSkin();
        }
    }

    public void ChangeNavAgentRadius()
    {
        navMeshAgent.radius = config.agentRadius;
    }

    /// <summary>
    /// For objects named starting with "Base", the existing first art child is destroyed; a new one
    /// is spawned through GameObjectManager in play mode or instantiated from the asset in the
    /// editor. Other objects always spawn through GameObjectManager. The new art is placed at the
    /// local origin at unit scale.
    /// </summary>
    public void SetPrefab()
    {
        if (config.prefab == null)
        {
            Debug.LogError("You need to set prefab");
            return;
        }

        prefabRef.transform.rotation = Quaternion.identity;
        GameObject prefab;
        if (gameObject.name.StartsWith("Base"))
        {
            if (prefabRef.transform.childCount > 0)
            {
                DestroyImmediate(prefabRef.transform.GetChild(0).gameObject);
            }

            if (Application.isPlaying)
            {
                prefab = GameObjectManager.Instance.Spawn(config.prefab.name, true);
            }
            else
            {
                prefab = GameObject.Instantiate(config.prefab);
            }
        }

        else
        {
            prefab = GameObjectManager.Instance.Spawn(config.prefab.name, true);
        }

        prefab.transform.parent = prefabRef.transform;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localScale = new Vector3(1, 1, 1);

        artRef = prefab.GetComponent<ArtPrefabReference>();
    }

    public void SetScale()
    {
        // Uniform scale goes on the art parent, so the art child itself stays at unit scale.
        prefabRef.transform.localScale = new Vector3(config.scale, config.scale, config.scale);
        EnemyBehaviourHelper.SetDirtyAndRepaint(this);
    }

    public void SetAnimator()
    {
        animator = artRef.animator;
    }

    private void RemovePrefab()
    {
        if (prefabRef.transform.childCount > 0)
        {
            // Iterates backwards because DestroyImmediate removes each child at once, shifting the
            // indices of those after it.
            for (int i = prefabRef.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(prefabRef.transform.GetChild(i).gameObject);
            }
        }
    }

    public void SetFacing(Facing direction)
    {
        otherBehaviour.SetFacingDirection(direction);
    }

    #endregion

    public void Spawn()
    {
        // Uses the sub-behaviour's default fade and ignores any fade override, which stays set for
        // the next EnableVisuals or Despawn.
        otherBehaviour.FadeIn();
        GetLinkedEntity().isInactive = false;
    }

    /// <summary>
    /// Fades out with the override duration when one is set, then restores the 0.5 default and
    /// marks the entity inactive.
    /// </summary>
    public void Despawn(bool destroy)
    {
        var duration = 0.5f;
        if (overrideFade)
        {
            duration = fadeDuration;
        }

        otherBehaviour.FadeOut(duration, destroy, isTriggerSpawn);
        overrideFade = false;
        fadeDuration = 0.5f;
        GetLinkedEntity().isInactive = true;
    }

    /// <summary>
    /// Clears the fade override first, then hides and unlinks every attack tell view entity tied to
    /// this enemy's id and flags it destroyed before running the OnDisable cleanup.
    /// </summary>
    public void OnPoolDead()
    {
        // if overrideFade and fadeDuration are not cleared, it will cause the monster to not fade in/out properly when respawned or despawned.
        overrideFade = false;
        fadeDuration = 0.5f;
        if (behaviourTree != null)
        {
            behaviourTree.PauseWhenDisabled = false;
        }

        GameEntity entityForDestroy = GetLinkedEntity();
        if (entityForDestroy != null)
        {
            foreach (var e in Contexts.sharedInstance.game.GetEntitiesWithGameEntityId(entityForDestroy.id.value))
            {
                if (e.hasAttackTellView)
                {
                    e.attackTellView.value.gameObject.SetActive(false);
                    e.attackTellView.value.gameObject.SafeUnlink();
                    e.isDestroyed = true;
                }
            }
        }

        // Called directly so populated and config are reset even when the pool does not deactivate
        // the object.
        OnDisable();
    }

    void IPoolableOnAlive.OnPoolAlive()
    {
        // Runs OnEnable directly, including base.OnEnable and the relay clearing.
        OnEnable();
    }
}
