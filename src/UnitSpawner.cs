/*
 * Configures enemy spawner entities and spawns enemy units. When linked, UnitSpawner fills its
 * world entity with spawner components, flags, callback relays and one tracking record per spawn
 * table entry. Its enable, disable and trigger callbacks then flip the entity's inactive and
 * activate flags. SpawnData is a chainable set of per-unit spawn parameters. The extension methods
 * fetch a BaseEnemy or BaseShipEnemy object, set its config, one-shot callbacks and position, and
 * populate it.
 */
using System;
using System.Collections.Generic;
using Entitas;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

/// <summary>
/// One weighted entry of a spawn table: the unit config to spawn, its probability and how many
/// units to spawn. PopulateSpawnerEntity creates one tracking record per entry.
/// </summary>
[Serializable]
public class SpawnTableItem {
    [Tooltip("Config of spawn")] public UnitConfig spawnConfig;
    [Tooltip("Probability of appearing")] public float probability = 1f;
    public int spawnCount = 1;

    /// <summary>
    /// Used when spawning a single unit from SpawnData. The field initializer still runs, so
    /// spawnCount stays 1.
    /// </summary>
    public SpawnTableItem(UnitConfig _config, float _probability) {
        spawnConfig = _config;
        probability = _probability;
    }
}

public class UnitSpawner : EntitasMono<WorldEntity, WorldContext> {
    
    
    // ----------- [ Private Serialize fields ] ---------------- //
    [SerializeField]
    private string _spawnerId;

    [SerializeField]
    [Tooltip("Mainly only used for demo scenes or specific save uses")]
    private bool manualOverrideSpawnerId;

    [SerializeField]
    private string newSpawnerId;


    // ---------- [ Public Fields ] ------------------- //

    // --- [ Id and hash fields] --- //
    public string spawnerId => _spawnerId;


    // --- [ Spawn Rewards ] --- //
    public KeyData giveKeyOnComplete;


    // --- [ Spawn Settings] --- //
    public bool respawn = true;
    /// <summary>
    /// The table used unless the RufferEnemies flag is set, enableOverrides is on and
    /// rufferSpawnList has entries.
    /// </summary>
    public List<SpawnTableItem> spawnList;

    [Space, Header("[ Ruffer Enemies Settings]"), SerializeField]
    public bool enableOverrides;
    public List<SpawnTableItem> rufferSpawnList;

    [SerializeField, Space]
    private int level;

    [Tooltip("This value is multiplied by the player's level, and the result will be used if it is greater than level.")]
    public LevelOverrride levelOverrrideDataFile;

    [Space, HideInInspector, Obsolete]
    public float
        levelOverride; //Create the difficulty based on player level and a float Multiplier in this float varaible Ignored incase the level var is higher then the player level


    /// <summary>
    /// The effective level is the serialized base level plus the bonus levels GameplayHelper
    /// reports; for example, base 5 with 2 bonus levels gives 7.
    /// </summary>
    public int Level => level + GameplayHelper.GetEnemyBonusLevels();

    public bool respawnInternalPortal;
    public float respawnTime;


    // --- [ Spawn Technical fields] --- //
    public SpawnLocation spawnLocation;
    public SpawnType spawnType;
    public SpawnSourceVfxEffect questSpawnVFX;
    public SpawnSourceVfxEffect spawnVFX;
    public bool overrideSpawnDuration;
    public float spawnDuration;
    public Facing facingDirection;

    public Transform waypoints;

    /// <summary>
    /// Rebuilt from the children of waypoints on each PopulateSpawnerEntity when the location is
    /// WAYPOINT. Otherwise it is null, or empty if an earlier call had filled it, and that value is
    /// what the entity's Waypoint component receives.
    /// </summary>
    private List<GameObject> wayPointObjects;

    // --- [ Custom Properties ] --- //
    public float radius; // cached radius values for Wandering location

    public bool doNotDespawnEnemy;
    public bool dontAutoPopulateEntity;
    public bool allowQuestSpawnerRespawn;


    /// <summary>
    /// Holds one record per spawn table entry, with its current count and dead timers. OnDisable
    /// pads each record's deadTimer list.
    /// </summary>
    [HideInInspector]
    public List<SpawnedObjects>
        spawnedObjs = new List<SpawnedObjects>(); //cache important data on spawnable objects internally, specifically count.

    public bool SpawnAsNPC;


    [HideInInspector] public float totalPercentage;

    #region unity methods

    /// <summary>
    /// With dontAutoPopulateEntity set, linking adds nothing, and PopulateSpawnerEntity is left for
    /// other code to call.
    /// </summary>
    protected override void Link(WorldEntity entity) {
        if (dontAutoPopulateEntity) return;

        PopulateSpawnerEntity();
    }

    /// <summary>
    /// Uses Entitas Add calls rather than Replace, so it expects a linked entity that does not yet
    /// carry these components.
    /// </summary>
    public void PopulateSpawnerEntity() {
        if (wayPointObjects != null) wayPointObjects.Clear();
        var unitSpawnerEntity = GetLinkedEntity();

        if (spawnLocation == SpawnLocation.WAYPOINT) {
            wayPointObjects = new List<GameObject>();

            // Each direct child of waypoints becomes one waypoint, in hierarchy order.
            foreach (Transform waypoint in waypoints) wayPointObjects.Add(waypoint.gameObject);
        }

        // The spawner registers itself with two zero counters and a current count of 0; the flags
        // below start it as first-init and inactive.
        unitSpawnerEntity.AddUnitSpawner(this, 0, 0);
        unitSpawnerEntity.AddSpawnerCurrentCount(0);
        unitSpawnerEntity.AddSpawnLocation(spawnLocation);
        unitSpawnerEntity.AddSpawnType(spawnType);
        unitSpawnerEntity.AddWaypoint(wayPointObjects);

        // Empty relays for the spawner's callbacks. The first carries a list of game objects; the
        // other four carry no payload.
        unitSpawnerEntity.AddSpawnerCallback(
            new Relay<List<GameObject>>(),
            new Relay(),
            new Relay(),
            new Relay(),
            new Relay());

        unitSpawnerEntity.AddTimer(0);
        unitSpawnerEntity.isFirstInit = true;
        unitSpawnerEntity.isInactive = true;

        // Without the override, the spawn duration written to the entity is 0.5.
        if (overrideSpawnDuration)
            unitSpawnerEntity.ReplaceSpawnerOverrideDuration(spawnDuration);
        else
            unitSpawnerEntity.ReplaceSpawnerOverrideDuration(0.5f);

        // Only one table is tracked. Each entry of the chosen table gets a record starting at
        // count 0 with an empty dead-timer list, appended to spawnedObjs.
        if (GameplayHelper.HasMewGameFlag(MewGameFlags.RufferEnemies) && enableOverrides && rufferSpawnList.Count > 0)
            for (var i = 0; i < rufferSpawnList.Count; i++) {
                var spawnInfo = new SpawnedObjects();
                spawnInfo.tableItem = rufferSpawnList[i];
                spawnInfo.currentCount = 0;
                spawnInfo.deadTimer = new List<float>();
                spawnedObjs.Add(spawnInfo);
            }
        else
            for (var i = 0; i < spawnList.Count; i++) {
                var spawnInfo = new SpawnedObjects();
                spawnInfo.tableItem = spawnList[i];
                spawnInfo.currentCount = 0;
                spawnInfo.deadTimer = new List<float>();
                spawnedObjs.Add(spawnInfo);
            }


        unitSpawnerEntity.AddRespawnList(new List<float>());
        if (giveKeyOnComplete != null) unitSpawnerEntity.AddWaveClearGiveKey(giveKeyOnComplete);

        // Ordinary respawn is enabled only for non-quest spawners that respawn without the
        // internal portal. Internal-portal respawn is flagged separately below.
        if (respawn && !respawnInternalPortal && spawnType != SpawnType.QUEST_SPAWN)
            unitSpawnerEntity.isCanRespawn = true;

        if (respawnInternalPortal)
            unitSpawnerEntity.isRespawnInternalPortal = true;

        // Wave-clear and trigger spawners are tagged Enemy. Quest spawners are tagged QuestSpawn
        // and flagged as quest spawners.
        if (spawnType == SpawnType.WAVE_CLEAR || spawnType == SpawnType.TRIGGER_SPAWN)
            gameObject.tag = "Enemy";

        if (spawnType == SpawnType.QUEST_SPAWN) {
            gameObject.tag = "QuestSpawn";
            unitSpawnerEntity.isQuestSpawner = true;
        }

        if (spawnType == SpawnType.INFINITY_SPAWN)
            unitSpawnerEntity.isInfinitySpawner = true;

        if (spawnType == SpawnType.TRIGGER_SPAWN) unitSpawnerEntity.isInactive = true;

        unitSpawnerEntity.AddSpawnedEnemies(new List<GameObject>());

        // A wave-clear spawner that keeps its enemies is flagged for activation at once, though
        // isInactive is still set at this point.
        if (spawnType == SpawnType.WAVE_CLEAR && doNotDespawnEnemy) unitSpawnerEntity.isActivateSpawner = true;
    }

    /// <summary>
    /// Searches only spawnList for an entry using the given config; rufferSpawnList is not checked.
    /// </summary>
    public bool ContainsSpecificUnitConfig(UnitConfig unitConfig) {
        Debug.LogError("function is not used");
        return spawnList.Find(item => item.spawnConfig == unitConfig) != null;
    }

    /// <summary>
    /// Only wave-clear spawners with doNotDespawnEnemy clear isInactive here. Every other type
    /// keeps the state OnDisable left it in.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        // Don't reactive the spawner if it was turned off by a player via death or scene change,
        // just put it back in the inactive state so it can be reactivated later.
        if (spawnType == SpawnType.WAVE_CLEAR && doNotDespawnEnemy) {
            var unitEntity = GetLinkedEntity();
            unitEntity.isActivateSpawner = true;
            unitEntity.isInactive = false;
        }
    }

    // Could be a deactivation from a OnDie() or OnSceneChange() call, which should disable
    // the spawner so it can be reactivated at a future time, respawning the encounter. When this
    // first happens, the spawn code begins to keep track of enemy deaths in real time... Only
    // when ALL the enemies have been killed does the spawner actually deactivate and reset
    // itself so it can be reactivated using another pool clip. <phew>
    private void OnDisable() {
        WorldEntity unitEntity = GetLinkedEntity();
        // For a respawning spawner past its first init, each entry's deadTimer list is padded with
        // zero timers up to spawnCount, so units still alive count as dead. For example,
        // spawnCount 4 with 1 timer adds 3 zeros, and a list already at or above spawnCount gets
        // none. Any other spawner is simply marked first-init again.
        if (unitEntity.isCanRespawn && !unitEntity.isFirstInit)
            for (int i = 0; i < unitEntity.unitSpawner.spawner.spawnedObjs.Count; i++) {
                var spawnedObj = unitEntity.unitSpawner.spawner.spawnedObjs[i];
                var deadCount = spawnedObj.tableItem.spawnCount - spawnedObj.deadTimer.Count;
                for (var g = 0; g < deadCount; g++)
                    unitEntity.unitSpawner.spawner.spawnedObjs[i].deadTimer.Add(0);
            }
        else
            unitEntity.isFirstInit = true;

        // In either branch the entity ends inactive and unarmed, with its live count zeroed and
        // its spawned-enemy list emptied. The has-checks cover entities lacking those components.
        unitEntity.isInactive = true;
        unitEntity.isActivateSpawner = false;
        if (unitEntity.hasSpawnerCurrentCount) unitEntity.spawnerCurrentCount.value = 0;
        if (unitEntity.hasSpawnedEnemies) unitEntity.spawnedEnemies.value.Clear();
    }

    /// <summary>
    /// Any collider entering arms a trigger spawner and clears isInactive.
    /// </summary>
    protected void OnTriggerEnter(Collider other) {
        if (spawnType == SpawnType.TRIGGER_SPAWN) {
            var entity = GetLinkedEntity();
            entity.isActivateSpawner = true;
            entity.isInactive = false;
        }
    }

    /// <summary>
    /// Leaving only marks the spawner inactive; isActivateSpawner stays set from entry.
    /// </summary>
    protected void OnTriggerExit(Collider other) {
        if (spawnType == SpawnType.TRIGGER_SPAWN) {
            var entity = GetLinkedEntity();
            entity.isInactive = true;
        }
    }

    #endregion

    /// <summary>
    /// Sets the base level only; the Level property still adds the bonus levels.
    /// </summary>
    public void SetSpawnerLevel(int level) {
        this.level = level;
    }

    // ---------- [ User Readable Data Management ] ------------ //
    [SerializeField]
    private bool alwaysShowSpawningCircleInSceneView;

    [SerializeField]
    private bool alwaysShowWaypoints;
}

/// <summary>
/// Per-unit spawn parameters, filled by chaining the Add methods. Being a struct, each method
/// changes the copy it runs on and returns that copy, so the value to keep is the one returned at
/// the end of the chain.
/// </summary>
public struct SpawnData {
    public UnitConfig config;
    public Vector3 position;
    public Facing facing;

    public Vector3 spawnerPosition;
    public float radius;

    public int level;

    public Action<GameObject> onDeathCallback;
    public Action<GameObject> sceneChange;

    public float probability;
    public bool doNotDespawn;

    public bool SpawnAsNPC;

    /// <summary>
    /// Defaults: facing RANDOM, level 1, position at the origin, and doNotDespawn and SpawnAsNPC
    /// false.
    /// </summary>
    public SpawnData AddEnemyData(
        UnitConfig _config,
        Vector3 _position = default,
        Facing _direction = Facing.RANDOM,
        int level = 1,
        bool _doNotDespawn = false,
        bool _npc = false) {
        config = _config;
        position = _position;
        facing = _direction;
        this.level = level;
        doNotDespawn = _doNotDespawn;
        SpawnAsNPC = _npc;
        return this;
    }

    /// <summary>
    /// Radius and probability default to 1, and the spawner position defaults to the origin.
    /// </summary>
    public SpawnData AddSpawnerDetails(Vector3 _spawnerPos = default, float _radius = 1f, float _probability = 1f) {
        spawnerPosition = _spawnerPos;
        radius = _radius;
        probability = _probability;
        return this;
    }

    /// <summary>
    /// Callbacks left null stay null; SpawnUnit invokes them through null-conditional calls.
    /// </summary>
    public SpawnData AddCallBacks(Action<GameObject> _onDeathCallback = null, Action<GameObject> _sceneChange = null) {
        onDeathCallback = _onDeathCallback;
        sceneChange = _sceneChange;
        return this;
    }
}

public static class UnitSpawnerExtension {
    /// <summary>
    /// Monster configs get a BaseEnemy object from GameObjectManager and every other unit type a
    /// BaseShipEnemy one. The object is placed, given its config and one-shot death and
    /// scene-change listeners, populated from a fresh table item, then warped on its NavMeshAgent.
    /// </summary>
    public static GameObject SpawnUnit(this SpawnData spawnData,
        float _fadeDuration = 0.5f,
        bool isTriggerSpawn = false
    ) {
        GameObject spawnedUnit;
        if (spawnData.config.unitType == UnitType.Monster)
            spawnedUnit = GameObjectManager.Instance.Spawn("BaseEnemy");
        else
            spawnedUnit = GameObjectManager.Instance.Spawn("BaseShipEnemy");

        spawnedUnit.transform.position = spawnData.position;

        var baseEnemyBehaviour = spawnedUnit.GetComponent<BaseEnemyBehaviour>();
        baseEnemyBehaviour.config = spawnData.config;
        var onDeathCallback = spawnData.onDeathCallback;

        // AddOnce listeners are removed after their first dispatch, so each callback fires at most
        // once per spawned unit.
        baseEnemyBehaviour.onDeathplosionEnd.AddOnce(go => { onDeathCallback?.Invoke(go); });

        var sceneChange = spawnData.sceneChange;
        baseEnemyBehaviour.onSceneChangeEvent.AddOnce(go => { sceneChange?.Invoke(go); });

        var tableItem = new SpawnTableItem(spawnData.config, spawnData.probability);

        // The fade override is applied only when the duration differs from the 0.5 default.
        // Passing exactly 0.5 with isTriggerSpawn true therefore skips OverrideFadeTime entirely.
        if (_fadeDuration != 0.5f)
            baseEnemyBehaviour.OverrideFadeTime(_fadeDuration, isTriggerSpawn);

        baseEnemyBehaviour.PopulateBaseEnemy(tableItem, spawnData.facing, spawnData.spawnerPosition, spawnData.radius,
            spawnData.level, spawnData.SpawnAsNPC);

        // Warp moves the agent itself to the spawn point, since setting the transform position
        // alone does not reposition a NavMeshAgent.
        baseEnemyBehaviour.navMeshAgent.Warp(spawnData.position);

        return spawnedUnit;
    }

    /// <summary>
    /// Performs the same setup as SpawnUnit from separate parameters. It never overrides the fade
    /// time, always passes false for NPC spawning and does not warp the NavMeshAgent.
    /// </summary>
    public static GameObject SpawnUnitDisableAIVisuals(
        UnitConfig _config,
        Vector3 _position = default,
        Facing _direction = Facing.RANDOM,
        Vector3 _spawnerPos = default,
        float _radius = 1f,
        int level = 1,
        Action<GameObject> onDeathCallback = null,
        Action<GameObject> sceneChange = null,
        float _probability = 1f
    ) {
        GameObject spawnedUnit;
        if (_config.unitType == UnitType.Monster)
            spawnedUnit = GameObjectManager.Instance.Spawn("BaseEnemy");
        else
            spawnedUnit = GameObjectManager.Instance.Spawn("BaseShipEnemy");

        spawnedUnit.transform.position = _position;

        var baseEnemyBehaviour = spawnedUnit.GetComponent<BaseEnemyBehaviour>();
        baseEnemyBehaviour.config = _config;

        baseEnemyBehaviour.onDeathplosionEnd.AddOnce(go => { onDeathCallback?.Invoke(go); });

        baseEnemyBehaviour.onSceneChangeEvent.AddOnce(go => { sceneChange?.Invoke(go); });

        var tableItem = new SpawnTableItem(_config, _probability);
        baseEnemyBehaviour.PopulateBaseEnemy(tableItem, _direction, _spawnerPos, _radius, level, false);
        return spawnedUnit;
    }
}
