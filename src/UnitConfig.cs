/*
 * Describes an enemy type as a serialized asset. It holds stat growth, elemental resistances, ship
 * movement and tilt tuning, visuals and foam, death effects, AI radii, a list of attacks and a
 * loot table. EnemyMainAttack holds one attack entry: its trigger condition, health-range gate,
 * sight and distance checks, cooldown and per-attack configs. CombatSimulator reads the health,
 * strength and def growth from this asset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.U2D.Animation;
using ProjectStar.Localization;
using ProjectStar;

[System.Serializable]
public struct EnemyMainAttack
{
	/// <summary>
	/// Hidden in the inspector, so it is set from code rather than by hand.
	/// </summary>
	[HideInInspector]
	public UnitType attackUnitType;
	public string attackName;

	/// <summary>
	/// When set, minHealthCondition and maxHealthCondition bound when the attack may be used.
	/// </summary>
	public bool healthRangeCondition;
	public bool AttackOnLand;
	public float minHealthCondition;
	public float maxHealthCondition;

    public AttackConditions type;
    public TriggerValueComparison op;
    public bool WithinSight;
    public float distance;
	/// <summary>
	/// The inspector limits the angle to 0 to 180.
	/// </summary>
	[Range(0, 180)]
	public float angle;
	public float cooldown;
	
    public EnemyShipCannonAttack shipCannonAttack;

	[SerializeField]
	private bool disableAttack;
	/// <summary>
	/// True only when the serialized flag is set and developer mode is enabled in GameConfig, so
	/// the flag does nothing when developer mode is off.
	/// </summary>
	public bool DisableAttack
	{
		get { return disableAttack && AddressableSingletonScriptableObject<GameConfig>.Instance.development.enableDeveloperMode; }
    }
  
    public List<UnitMainAttackConfig> configs;

	/// <summary>
	/// Reports whether the trigger type is DistanceToTarget.
	/// </summary>
	public bool InstanceShowFunction()
	{
		return type == AttackConditions.DistanceToTarget;
    }
}

[CreateAssetMenu(menuName = "Project Star/Monster/New Config", fileName = "Assets/_ProjectStar/Data/Monster/NewConfig")]
public class UnitConfig : ScriptableObject, ILocalizableData
{
    public bool isUndamageable;
	[Tooltip("Even when aggroed, will never put player into combat mode")]
	public bool isNonRetaliate;

	[Space]
	public UnitType unitType;
	/// <summary>
	/// Growth assets queried with GetStatValue(level) to get a stat at a given level;
	/// CombatSimulator reads health, strength and def but not magic.
	/// </summary>
	public EnemyHpStatGrowthInfo health;
	public EnemyStrStatGrowthInfo strength;
	public EnemyMagicStatGrowthInfo magic;
	public EnemyDefStatGrowthInfo def;
	public float knockbackMultiplier;
	public float recovery;
	public float aggroAttackDelay;

	#region [ SECONDARY_STATS ]
	[Header("[ Secondary Stats] ")]
	public float moveSpeed;
	/// <summary>
	/// FormerlySerializedAs keeps values saved under the old field names when existing assets load.
	/// </summary>
	[FormerlySerializedAs("burnResistance")] public int fireResistance;
	[FormerlySerializedAs("frostResistance")] public int iceResistance;
	[FormerlySerializedAs("shockResistance")] public int lightningResistance;
	public int lifestealPercentage;
	public int trapResistancePercentage;

    #region SHIP_MONSTER
    public float shipMaxMoveSpeed;
	public float shipAcceleration;
	public float shipDeceleration;

	public bool AdvancedSettings;
	// Turn related
	public float shipTurnSpeedMax;
	public float shipTurnAcceleration;
	public float shipTurnDeceleration;
	public float shipTurnSlowAngleThreshold;
	public float shipTurnSlowSpeedMultiplier;
	// Tilt Related
	public float shipTiltAcceleration;
	public float shipTiltDeceleration;
	public float shipTiltDecelerationCenter;
    public float shipTiltAngleMax;
    public float shipTiltSlowAngleMultiplier;
	public float shipTiltMinAngle;
	public float shipTiltMinAngleDelta;
	public bool shipTiltDirectionInversed;
	// Cannon
	public float shipCannonAutoAimMaxDistance;
    public float shipCannonRotationSpeed;
    #endregion // SHIP_MONSTER

	#endregion // SECONDARY_STATS

	public string unitName;
	public string unitNameTerm;

	public float height;

	public GameObject prefab;
	public SpriteLibraryAsset spriteLibrary;
	public AnimatorOverrideController overrideController;

	public bool useFoam;
	public GameObject waterFoam;
	/// <summary>
	/// Defaults to unit scale and no offset, so foam matches the unit when left untouched.
	/// </summary>
	public Vector3 foamScale = Vector3.one;
	public Vector3 foamOffset = Vector3.zero;

	public Vector3 waterRippleScale = Vector3.one;

	public float scale = 1f;
	public float hitboxRadius;
	public float hitboxHeight;
	public Vector3 hitboxOffset;

	public AgentNames agentNavtype;
	public float agentRadius = 0.25f;
    public bool XAxisOnly;
	public MonsterMovementType movementType;

	[Header("[Traits]")]
	public MonsterTraitsTypes monsterTraits;

	#region [BGM]
	[Space]
	public SoundData overrideBGM;
	public int priority;
	public bool isOverrideBGMDuration;
	#endregion [BGM]

	#region [Death]
	[Space]
	public GameObject deathParticles;

	public GameObject primaryDeathplosion;
	public SoundData deathSfx;
	public KnockbackConfig knockbackWhenKilled;

	public GameObject secondaryDeathplosion;
	public float deathplosionInterval = 0.16667f;

	public bool enableSlowmoOnDeath;
	public bool removePlayerControl;
	#endregion [Death]

	#region [AI]
	[Header("[ AI ]")]
	public float sensorRadius;
	public float aggroRadius;
	
	public float fleeRadius;
	public bool overrideFleeSpeed;
	public float fleeSpeed;
	public bool overrideFleeAcceleration;
	public float fleeMaxAcceleration = 30f;
	public bool FacePlayerWhenFleeing;

	public bool freezeFacing;
	public bool ignoreHitMovementFreeze;
	
	public bool overrideAggroLineOfSight;
	public float LineOfSightRadius;

	#endregion [AI]

	[Header("[ Attack Config ]")]
	public List<EnemyMainAttack> attacks;

	[Header("[ Loot Table ]")]
	public LootTable lootTable;

	#region Monster Visual Data Override
	/// <summary>
	/// Paired with a blend priority and duration for the aggro visual override.
	/// </summary>
	public SceneZoneVisualsData onAggroVisualDataOverride;
	public int visualDataOverrideBlendPriority = 0;
	public float visualDataOverrideBlendDuration = -1;
	#endregion // Monster Visual Data Override

	#region Editor Function
	private void DrawTitleBarGUI()
	{ }
	private void UpdateFoam()
	{ }
	private void ChangeRadius()
	{ }
	private void ChangeScale()
	{ }
	private void ChangeNavAgentRadius()
	{ }
	private void SwapLibrary()
	{ }
	private void SwapPrefab()
	{ }
	#endregion //Editor Function
}
