/*
 * Defines the game-wide configuration asset and the serializable sections it groups, from player
 * and ship tuning to developer cheats, new game plus scaling and build settings. Other code
 * reaches it through AddressableSingletonScriptableObject<GameConfig>.Instance, as the cannon
 * attack does for its fire sound. Most members are plain serialized values. A few read-only
 * properties combine those values at read time with bonuses from GameplayHelper or with the
 * NewGamePlusConfig section. Field initializers are only defaults for new instances, since Unity
 * replaces serialized fields with the values stored in the asset.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Entitas;
using ProjectStar;

/// <summary>
/// Each field below holds one subsystem's settings; the classes defined in this file show up as
/// nested sections of this one asset.
/// </summary>
[System.Serializable]
public class GameConfig : AddressableSingletonScriptableObject<GameConfig>
{
    /// <summary>
    /// An auto-property, not a serialized field, so its value is not stored in the asset and holds
    /// only what code sets while running.
    /// </summary>
    public bool isBuildProcessing { get; set; }
    public bool isReadFromLocalizationTable = true;

    public PlayerConfig player;
    public DevelopmentConfig development;
    /// <summary>
    /// Read through the singleton by DevelopmentConfig.EquipmentMaxLevelHardCap.
    /// </summary>
    public NewGamePlusConfig newGamePlusConfig;
    public BuildSettingsConfig build;
    public GlobalMonsterConfig globalMonsterConfig;
    public HitTintConfig hitTintColorConfig;
    public CombatDamageConfig combatDamageConfig;
    public LootDropConfig lootDropConfig;
    public ReviveConfig reviveConfig;
    public MonsterDetectionConfig monsterDetectionConfig;
    public UIConfig UIConfigRef;
    public ChestConfig chestConfig;
    public SpiritConfig spiritConfig;
    public TrapConfig trapConfig;
    public GlobalVisualConfig globalVisualConfig;
    public CameraPresetConfig cameraPresets;
    public InteractableConfig interactableConfig;
    public ScenePortalConfig scenePortalConfig;
    public GunAmmoConfig gunAmmoConfig;
    public DockRepairConfig dockRepairConfig;
    public InfinityTowerConfig infinityTowerConfig;
    public CombatSkillParamConfig combatSkillParamConfig;
    
    [Space]
    public MewGameSettings mewGameSettings;

    [Space]
    public DialogueReactTable dialogueReactTable;
    public QuestLogDataPriorityTable questLogDataPriorityTable;
    public QuestItemCategoryTable questItemCategoryTable;
    public GameDifficultyTable gameDifficultyTable;

    public UIInfoConfig UIInfoConfig;
    public MapConfig mapConfig;
    /// <summary>
    /// Read by EnemyShipCannonAttack.FireCannon for the enemy ship cannon sound.
    /// </summary>
    public AudioConfig audioConfig;
    public ControllerFeedbackConfig inputVibrationConfig;
}

/// <summary>
/// Player and ship tuning: stat growth, movement for walking, floating and sailing, input timing
/// windows, combat feedback, and the co-op second player's starting setup.
/// </summary>
[System.Serializable]
public class PlayerConfig
{
    public float onHitIFrameDuration = 0.08f;
    public StatGrowthInfo health = default;
    public StatGrowthInfo strength = default;
    public StatGrowthInfo magic = default;
    public StatGrowthInfo def = default;
    public int maxMana = default;
    public int defaultAttackManaGain = default;
    public SpawnSourceVfxEffect playerLevelUpVfx = default;
    public TintSourceEffect playerLevelUpTintEffect = default;
    public CameraShakeConfig playerLevelUpCameraShakeEffect;
    public TintSourceEffect shipLevelUpTintEffect = default;

    [SerializeField] private int baseLevelCap = default;

    /// <summary>
    /// Recomputed on each read as the serialized base plus GameplayHelper's bonus, so a base of 50
    /// with a bonus of 10 gives 60, and bonus changes need no refresh.
    /// </summary>
    public int levelCap => baseLevelCap + GameplayHelper.GetPlayerBonusLevelCap();

    /// <summary>
    /// Initialized to an empty list so a new instance never holds null here.
    /// </summary>
    public List<int> trinketSlotsLevelThreshold = new List<int>();

    public StatGrowthInfo shipHealth = default;
    public StatGrowthInfo shipStrength = default;

    public float acceleration = default;
    public float deceleration = default;
    public float maxMoveSpeed = default;
    public float maxSprintSpeed = default;

    public ChargeConfig waterCharge = default;

    public float floatAcceleration = default;
    public float floatDeceleration = default;
    public float floatMaxMoveSpeed = default;
    public float floatMaxSprintSpeed = default;
    public SpeedTweenConfig floatBoostConfig = default;

    [Tooltip("Time under which an axis is considered just active / newly moved")]
    public float axisJustActiveTime = default;
    [Tooltip("Input delay window to use for cancel to move in AttackRecoveryPhase of Attack animation")]
    public float cancelToMoveInputDelay = default;
    public float rollCommandInputDelay = default;
    public KnockbackConfig deathKnockback = default;
    public KnockbackConfig takeDamageKnockbackConfig = default;
    public CameraShakeConfig takeDamageCameraShakeConfig = default;

    public GameObject shipDeathParticles = default;
    public GameObject shipPostDeathLoopParticles = default;
    public GameObject shipPrimaryDeathplosion = default;

    [Tooltip("All targets under this angle threshold will be prioritized by distance instead, when the player is attacking.")]
    public float attackAnglePriorityThreshold = default;

    public float spellAutoAimRange = default;
    /// <summary>
    /// Each entry pairs a WeaponType with front and back rotation vectors.
    /// </summary>
    public List<LongEquipmentRotationInfo> longEquipmentRotationOverrideTable = new List<LongEquipmentRotationInfo>();

    public float shieldBlockEffectCooldown = 0.2f;
    public float shieldBlockPauseDuration = default;
    public GameObject shieldBlockVfx = default;
    public CameraShakeConfig shieldBlockCameraShakeConfig = default;
    public float shieldBlockKnockbackDistanceMultiplier = default;
    public HitStopConfig shieldBlockHitStop = default;

    public float hitShakeDuration = default;
    public Vector3 hitShakeStrength = default;
    public int hitShakeVibrato = default;
    public float hitShakeRandomness = default;

    public float destructibleAutoAimAngleLimit = default;

    public ShipConfig shipConfig = default;
    public float shipSailClothMovespeedMultiplier = default;
    public float shipBoostDuration;
    public float shipBoostDecayDuration;
    public float shipBoostAmountMultiplier;
    public float shipBoostCooldown;

    public float shipMaxSprintSpeed;

    public float shipCannonAimPredictionFactor;

    public float shipEnterTweenDuration = default;
    public Ease shipEnterTweenEase = default;

    public float shipExitMinDistance = default;
    public float shipExitOptimalDistance = default;
    public float shipExitTweenDuration = default;
    public Ease shipExitTweenEase = default;

    public GameObject shipHitVFX = default;

    /// <summary>
    /// The default multipliers rise from standing at 0.5 through running at 1 to rolling at 1.5,
    /// with running as the unscaled case.
    /// </summary>
    public float spellChargeStandingDistanceMultiplier = 0.5f;
    public float spellChargeRunningDistanceMultiplier = 1f;
    public float spellChargeRollingDistanceMultiplier = 1.5f;

    public float interactionConeOfSightAngle = 90f;

    #region animation
    public RuntimeAnimatorController humanoidAnimatorController = default;
    #endregion

    #region In-Game Co-operative

    public GameObject Player2Prefab = default;

    public float minimumDistanceFromP1 = default;
    public Vector2 maxInvisibleWallSize = default;
    public Vector2 xyWeightage = default;
    public TinterSequenceConfig bodyFadeTinterSequenceConfig;

    #region Player 2 Starting Stats

    /// <summary>
    /// Five groups for the second player share one shape: a growth formula, the parameter types for
    /// growth and for increment, and the growth and increment values. This unprefixed group is
    /// followed by attack, def, magic and weapon damage groups.
    /// </summary>
    public StatGrowthFormula growthFormula = default;
    public StatGrowthParamType growthCalculationType = default;
    public StatGrowthParamType incrementCalculationType = default;
    public float growthVal = default;
    public float incrementVal = default;

    public StatGrowthFormula attackGrowthFormula = default;
    public StatGrowthParamType attackGrowthCalculationType = default;
    public StatGrowthParamType attackIncrementCalculationType = default;
    public float attackGrowthVal = default;
    public float attackIncrementVal = default;

    public StatGrowthFormula defGrowthFormula = default;
    public StatGrowthParamType defGrowthCalculationType = default;
    public StatGrowthParamType defIncrementCalculationType = default;
    public float defGrowthVal = default;
    public float defIncrementVal = default;

    public StatGrowthFormula magicGrowthFormula = default;
    public StatGrowthParamType magicGrowthCalculationType = default;
    public StatGrowthParamType magicIncrementCalculationType = default;
    public float magicGrowthVal = default;
    public float magicIncrementVal = default;

    public StatGrowthFormula weaponDamageGrowthFormula = default;
    public StatGrowthParamType weaponDamageGrowthCalculationType = default;
    public StatGrowthParamType weaponDamageIncrementCalculationType = default;
    public float weaponDamageGrowthVal = default;
    public float weaponDamageIncrementVal = default;
    public List<ProjectStar.Data.EquipmentItemData> startEquipments = default;
    public List<SpellConfig> startingSpells = default;
    public List<ProjectStar.Data.EquipmentItemData> p2StartEquipments = default;

    [SerializeField]
    private List<SpellConfig> p2StartingSpells = default;
    [SerializeField]
    private List<SpellConfig> p2StartingSpellsPurreMagic = default;
    /// <summary>
    /// Chosen on each read: the PurreMagic list when GameplayHelper reports that MewGameFlags flag,
    /// else the regular list, so the two private lists are reached only through this property.
    /// </summary>
    public List<SpellConfig> player2StartingSpells => GameplayHelper.HasMewGameFlag(MewGameFlags.PurreMagic) ? p2StartingSpellsPurreMagic : p2StartingSpells;

    #endregion

    public ProjectStar.Data.EquipmentItemData nakedMeleeWeapon = default;
    public ProjectStar.Data.EquipmentItemData nakedRangeWeapon = default;

    public TintSourceEffect weaponSwapTint = default;
    public TintSourceEffect magicMirrorToggleTint = default;

    public SpawnSourceVfxEffect weaponSwapVfx = default;
    public SpawnSourceVfxEffect magicMirrorEquipVfx = default;
    public SpawnSourceVfxEffect magicMirrorUnequipVfx = default;

    #endregion	

    public SpawnSourceVfxEffect normalFootstepVfx = default;
    public SpawnSourceVfxEffect waterWalkingFootstepVfx = default;
    public SpawnSourceVfxEffect onRestVfx = default;
}

[System.Serializable]
public class LongEquipmentRotationInfo
{
    public WeaponType weaponType;
    public Vector3 frontRotation;
    public Vector3 backRotation;
}

/// <summary>
/// Timing and color settings for the gun ammo display and reload; the three colors tint the ammo UI
/// for a denied shot, a fully reloaded clip and a clip that is still reloading.
/// </summary>
[System.Serializable]
public class GunAmmoConfig
{
    public float reloadDelay;
    public Color ammoUIDenyFiringColorTint;
    public Color ammoUIClipFullyReloadedColorTint;
    [Tooltip("When entire clip is reloading, color tint adjustment to the regular bullet UI")]
    public Color ammoUIClipReloadingColorTint;
    public float ammoUIFadeDuration = 0.5f;
    public float ammoUISwapGunFadeDuration = 0.25f;
    public float ammoUIReloadingOpacity = 0.5f;
    public float weaponSwapGunBriefShowDuration = 1f;
}

/// <summary>
/// Developer-only switches, tuning for mana, save stone and ship-only destructible feedback, editor
/// overrides for Mew Game and new game plus, debug starting values and UI hiding toggles.
/// </summary>
[System.Serializable]
public class DevelopmentConfig
{
    [Header("[ Developer Mode ]")]
    public bool enableDeveloperMode;

    public bool enableFPSHUD;

    // Switch 60FPS
    public bool enable60FPSOnSwitch;

    public UnlockFlags unlockFlags;

    #region CheckBox/Cheat

    public SpawnSourceVfxEffect notEnoughManaVfx;
    public float outOfManaCrystalTintDuration;
    public Color outOfManaCrystalTintColor;
    public Color manaCrystalFillingColor;
    public Color manaCrystalFilledColor;
    public float saveStoneTintDuration;
    public TintType saveStoneTintType;
    public Color saveStoneHealTintColor;

    public float shipOnlyDestructibleHitShakeDuration;
    public float shipOnlyDestructibleHitShakeStrength;
    public GameObject shipOnlyDestructibleWeakVfx;
    public SoundData shipOnlyDestructibleWeakSfx;
    public float shipOnlyDestructibleWeakShakeDuration;
    public float shipOnlyDestructibleWeakShakeStrength;
    /// <summary>
    /// Paired with currentSaveSlotIndex on the next line.
    /// </summary>
    public bool useDebugSaveSlotIndex;
    public int currentSaveSlotIndex;
    public bool useLongPressSpellCast;

    #endregion


    #region FSM Automation
    [Tooltip("buffer time for before interactable input is cleared")]
    public float interactableInputBufferDuration = 0.1f;
    public float attackInputQueueDuration;
    /// <summary>
    /// A Behavior Designer external tree asset.
    /// </summary>
    public BehaviorDesigner.Runtime.ExternalBehaviorTree fsmMovableUnitBehaviorTree;
    public ScreenEffectPlayer demoCompletePreloadTransition;
    #endregion


    [Header("[ Dev mode cheats/check boxes ]")]
    public bool enableMultiRoll;
    public bool IgnoreTutorialInputDisables;
    public bool startAtDefaultGameStartPortal;
    public bool skipStartCutscene;

    [Tooltip("This forces both Mew Game and NG+ to unlock.")]
    public bool unlockMewGame = false;

    [Tooltip("Should only apply to editor mode.")]
    public bool useMewGameFlagsEditor = false;
    /// <summary>
    /// Defaults to no flags; paired with useMewGameFlagsEditor above.
    /// </summary>
    public MewGameFlags mewGameFlagsEditor = MewGameFlags.None;

    [Tooltip("Should only apply to editor mode.")]
    public bool startInNewGamePlus = false;
    /// <summary>
    /// Yields the serialized newGamePlusLevelOverride (default 1, declared near the end of this
    /// class) only when startInNewGamePlus is set, and 0 otherwise, so a stored override of 3 reads
    /// as 0 until the flag is turned on.
    /// </summary>
    public int NewGamePlusLevelOverride => startInNewGamePlus ? newGamePlusLevelOverride : 0;

    public bool startInP2Mode = false;
    public int startingGold = 0;
    public int startingCrystals = 0;

    [Tooltip("If true, all the map icons will be marked as explored")]
    public bool unlockAllExploredMapIcons = false;

    /// <summary>
    /// Base equipment level cap, default 100, read only through the two properties below.
    /// </summary>
    [SerializeField]
    private int equipmentMaxLevel = 100;
    /// <summary>
    /// Recomputed on each read with GameplayHelper's current bonus.
    /// </summary>
    public int EquipmentMaxLevel => equipmentMaxLevel + GameplayHelper.GetEquipmentBonusLevelCap();
    /// <summary>
    /// The highest reachable cap: the base plus MAX_NGPLUS_LEVEL times the equipment increment, so
    /// a base of 100, a constant of 3 and an increment of 10 give 130. It reads the increment from
    /// the GameConfig singleton, not from the object holding this section, so that singleton must
    /// already be loaded.
    /// </summary>
    public int EquipmentMaxLevelHardCap => equipmentMaxLevel + Constants.MAX_NGPLUS_LEVEL * AddressableSingletonScriptableObject<GameConfig>.Instance.newGamePlusConfig.EquipmentNGPlusLevelCapIncrement;
    public bool disableGlyphs;
    public bool disableLODCulling;
    public bool skipAllCutSceneFocusDialogue;

    public bool disableEnemyLevelScaling;
    public bool overrideAllEnemyLevels;
    /// <summary>
    /// Paired with overrideAllEnemyLevels on the line above.
    /// </summary>
    public int enemyLevel;

    public float cutSceneFastforwardTimeScale = 2.5f;

    [Header("[ UI Toggle Config ]")]
    public bool hidePlayerHUD = false;
    public bool hideEnemyHealth = false;
    public bool hideWorldUI = false;
    public bool hideTutorialPanel = false;
    public bool hideDamageText = false;
    [SerializeField] int newGamePlusLevelOverride=  1;
    public string replacementGlyphText = "  ";
    public ProjectStar.GameObjectManager manager = default;
}

[System.Serializable]
public class NewGamePlusConfig {
    [SerializeField] int defaultLevelIncrement;

    [SerializeField] bool overrideEnemyLevelIncrement;
    [SerializeField] int enemyLevelIncrement;

    [SerializeField] bool overridePlayerLevelCapIncrement;
    [SerializeField] int playerLevelCapIncrement;

    [SerializeField] bool overrideEquipmentLevelCapIncrement;
    [SerializeField] int equipmentLevelCapIncrement;

    [SerializeField] bool overrideRewardLevelIncrement;
    [SerializeField] int rewardLevelIncrement;

    public int EnemyNGPlusLevelIncrement => overrideEnemyLevelIncrement ? enemyLevelIncrement : defaultLevelIncrement;
    public int PlayerNGPlusLevelCapIncrement => overridePlayerLevelCapIncrement ? playerLevelCapIncrement : defaultLevelIncrement;
    public int EquipmentNGPlusLevelCapIncrement => overrideEquipmentLevelCapIncrement ? equipmentLevelCapIncrement : defaultLevelIncrement;
    public int RewardNGPlusLevelIncrement => overrideRewardLevelIncrement ? rewardLevelIncrement : defaultLevelIncrement;
}

/// <summary>
/// Settings for the kind of build: game mode, store link display, save and input behavior, cutscene
/// enabling, version text, and cheat and crash toggles.
/// </summary>
[System.Serializable] // Build Purpose Config
public class BuildSettingsConfig
{
    // Used to decide where the main menu will transition to, whether it's the regular overworld or the demo version.
    public bool demoMode => gameMode == GameMode.Demo;
    
    /// <summary>
    /// Only Demo makes demoMode true; Regular and Preview both read as false.
    /// </summary>
    public enum GameMode
    {
        Regular,
        Demo,
        Preview
    }
    
    // General Game Mode
    public GameMode gameMode;

    // Demo Build
    [Tooltip("Display the link to direct players to store for pre-order / wishlist.")]
    public bool displayLinkToStore;

    /// <summary>
    /// The HideInInspector fields below are not shown for editing, so they keep whatever the asset
    /// holds or their initializer; enableCutScenesAndBlocks defaults to true.
    /// </summary>
    [Tooltip("If checked, will create an unsavable save file (Cannot be saved to disk) when entering the game from the main menu.")]
    [HideInInspector] public bool dontSave = default;

    [Tooltip("30FPS input latency fixes")]
    [HideInInspector] public bool enable30FPSInputLatencyFixesOnSwitch;

    [Tooltip("Prepare for commercial build")]
    [HideInInspector] public bool enableCutScenesAndBlocks = true;

    public string buildVersion = "";
    public bool enableUIToggles;

    public bool useGameConfigCheats;

    public bool forceCrashOnException;
}
