/*
 * Holds game-wide settings: ordered swing codes, value caps, timing and mana conversion numbers,
 * scene, nav agent and save file names, controller GUIDs, message strings, physics layer masks and
 * tween ids. Most values are mutable static fields set once when their class's statics initialize,
 * so a derived value such as the mana reciprocal keeps the number computed at that moment. Only
 * the save path builders and GetAttackableTargets hold logic; everything else is read directly by
 * other code.
 */
using System;
using UnityEngine;

public static class Constants
{
    /// <summary>
    /// Don't change the order of these!
    /// </summary>
    public static SwingCode[] WeaponSwingCodes = new SwingCode[]
    {
        SwingCode.SWING_1,
        SwingCode.SWING_2,
        SwingCode.SWING_3,
        SwingCode.SWING_4,
        SwingCode.SWING_5,
        SwingCode.SWING_6,
        SwingCode.SWING_7,
        SwingCode.SWING_8,
        SwingCode.SWING_9,
        SwingCode.DASH_ATTACK,
    };

    /// <summary>
    /// At 100 mana per crystal, this cap equals 21 crystals' worth of mana.
    /// </summary>
    public static int MAX_MANA_CAP = 2100;

    /// <summary>
    /// This is how many times you can access NG+ without messing math tables up.
    /// </summary>
    public static int MAX_NGPLUS_LEVEL = 9;

    /// <summary>
    /// 30 seconds
    /// </summary>
    public static long MIN_TICKS_BETWEEN_AUTOSAVES = (30 * TimeSpan.TicksPerSecond);

    /// <summary>
    /// This is how much the damage is multiplied when a crit hit is dealt, and also
    ///  how "muted" the crit color is, compared to the original color. This value is
    ///  converted to a number between 0.0-1.0 before application.
    /// </summary>
    public static int BASE_CRIT_DAMAGE_PERCENTAGE = 150;

    /// <summary>
    /// This is the cap for on hard mod
    /// </summary>
    public static int ENEMY_HARD_LEVEL_CAP = 1999;

    /// <summary>
    /// Nine-digit caps stay under int.MaxValue (2,147,483,647), so even two capped amounts added
    /// together, 1,999,999,998, still fit in an int.
    /// </summary>
    public static int MAX_GOLD_AMOUNT = 999999999;
    public static int MAX_CRYSTAL_AMOUNT = 999999999;

    public static float SHIP_INPUT_PRIORITY_BARYCENTRIC_MAX = 0.8f;

    public static string PreviewOverworldSceneName = "MainOverworld_Preview";
    public static string DemoOverworldSceneName = "MainOverworld_Demo";
    public static string MainOverworldSceneName = "MainOverworld";

    /// <summary>
    /// StartMonsterAttack compares this against a squared length, so there it stands for a
    /// direction shorter than about 0.022, the square root of 0.0005.
    /// </summary>
    public static float EPSILON = 0.0005f;
    
    public static float DIRECTIONAL_ATTACK_INPUT_AXIS_MIN = 0.2f;

    /// <summary>
    /// Matches the six fixed names in Paths.saveFilePath, one per slot from 0 to 5.
    /// </summary>
    public static int numSaveFiles = 6;

    public static int ManaPerManaCrystal = 100;
    /// <summary>
    /// Computed once from ManaPerManaCrystal when statics initialize: 1 / 100 = 0.01, so 250 mana
    /// times this gives 2.5 crystals; reassigning ManaPerManaCrystal later does not update it.
    /// </summary>
    public static float ManaPerManaCrystalReciprocal = 1f / (float) ManaPerManaCrystal;

    public static Vector3 ShipDefaultPosition = new Vector3(-39.05f, 0.079f, -42.55f);
    public static Vector3 ShipDefaultRotation = new Vector3(0f, 149.509f, 0f);

    /// <summary>
    /// Opaque black, with all colour channels at zero and alpha at 1, rather than a transparent
    /// colour.
    /// </summary>
    public static Color emptyColor = new Color(0f, 0f, 0f, 1f);
    
    /// <summary>
    /// Nav mesh agent type names; NavMeshHelper.FindAgentID upper-cases its argument, so there
    /// these are looked up regardless of case, including the mixed-case playerShip.
    /// </summary>
    public static class NavAgents
    {
        public static string[] landAgents = {"LAND_NORMAL", "LAND_LARGE"};
        public static string[] flyingAgents = {"FLYING_NORMAL", "FLYING_LARGE"};
        public static string[] shipAgents = {"SHIP_NORMAL", "SHIP_LARGE"};
        public static string waterAgent = "WATER";
        public static string playerShip = "PlayerShip";
    }

    public static class Paths {
        public static string keyCreationPath = "Assets/_ProjectStar/Data/Keys";
        
        public static string basePath = "Cat Quest III";
        public static string dumpPath = "dumps";

        // note: don't change these as they're the original versions before any path changes and would mess up Atmosphere!
        public static string[] saveFilePath = {"cq3_save0.dat", "cq3_save1.dat", "cq3_save2.dat", "cq3_save3.dat", "cq3_save4.dat", "cq3_save5.dat"};
        public static string saveSettingsFilePath = "cq3_settings.dat";
        public static string keyBindsFilePath = "cq3_keybinds.dat";

        /// <summary>
        /// GetSavePath builds the same names as the fixed saveFilePath list: slot 0 gives
        /// cq3_save0.dat.
        /// </summary>
        public static string saveFilePathPrefix = "cq3_save";
        public static string saveFilePathSuffix = ".dat";

        public static string autoSaveFilePathPrefix = "cq3_autosave";
        public static string autoSaveFilePathSuffix = ".dat";

        /// <summary>
        /// Concatenates prefix, slot number and suffix, e.g. slot 3 gives cq3_save3.dat; any int is
        /// accepted, so -1 yields cq3_save-1.dat.
        /// </summary>
        public static string GetSavePath(int slotNum) {
            return saveFilePathPrefix + slotNum.ToString() + saveFilePathSuffix;
        }

        /// <summary>
        /// Same scheme with the autosave prefix: slot 2 gives cq3_autosave2.dat, a name distinct
        /// from every manual save file.
        /// </summary>
        public static string GetAutoSavePath(int slotNum) {
            return autoSaveFilePathPrefix + slotNum.ToString() + autoSaveFilePathSuffix;
        }
    }

    /// <summary>
    /// Each string is parsed by the Guid constructor during static initialization, so a malformed
    /// one would throw and make the first access to this class fail with a
    /// TypeInitializationException.
    /// </summary>
    public static class RewiredControllerGuids
    {
        public static Guid dualshock4 = new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");
        public static Guid dualsense = new Guid("5286706d-19b4-4a45-b635-207ce78d8394");
        public static Guid xbox360Controller = new Guid("d74a350e-fe8b-4e9e-bbcd-efff16d34115");
        public static Guid xboxOneController = new Guid("19002688-7406-4f4a-8340-8d25335406c8");
        public static Guid joyconHandheld = new Guid("1fbdd13b-0795-4173-8a95-a2a75de9d204");
        public static Guid joyconDual = new Guid("521b808c-0248-4526-bc10-f1d16ee76bf1");
        public static Guid joyconLeft = new Guid("3eb01142-da0e-4a86-8ae8-a15c2b1f2a04");
        public static Guid joyconRight = new Guid("605dc720-1b38-473d-a459-67d5857aa6ea");
        public static Guid switchProController = new Guid("7bf3154b-9db8-4d52-950f-cd0eed8a5819");
    }

    public static class ErrorCodes
    {
        public static string warningPointOfInterestUnlistenable =
            "Couldn't register auto-removal of point of interest because it's attached to an unlistenable object. " +
            "This is usually no problem, but just make sure the point of interest is removed somehow. \n\n " +
            "Alternatively, just add a OnDestroyCallbackBehaviour to the target.";

        public static string errorParameterIsNull = "Parameter cannot be null!";
    }

    public static class LayerMask
    {
        /// <summary>
        /// GetMask returns a bitmask with one bit per named layer, while NameToLayer returns a
        /// layer index: a layer at index 8 gives 256 from GetMask but 8 from NameToLayer. Unknown
        /// names contribute no bit to a mask and give -1 as an index.
        /// </summary>
        public static int Default = UnityEngine.LayerMask.GetMask("Default");
        public static int Player = UnityEngine.LayerMask.GetMask("Player");
        public static int PlayerHitbox = UnityEngine.LayerMask.GetMask("PlayerHitbox");

        public static int Enemy = UnityEngine.LayerMask.GetMask("EnemyHitbox");
        /// <summary>
        /// Index of the same layer that Enemy masks; use it where a single layer number is
        /// expected, such as comparing against a GameObject's layer.
        /// </summary>
        public static int EnemyLayer = UnityEngine.LayerMask.NameToLayer("EnemyHitbox");
        /// <summary>
        /// Adds the NoAutoCollisions layer to enemy hitboxes, so queries with this mask also find
        /// entities on that layer.
        /// </summary>
        public static int EnemiesIncludingInvincible = UnityEngine.LayerMask.GetMask("EnemyHitbox", "NoAutoCollisions");
        public static int Spell = UnityEngine.LayerMask.GetMask("Spell");
        public static int Projectile = UnityEngine.LayerMask.GetMask("Projectile");
        public static int Destructible = UnityEngine.LayerMask.GetMask("Destructible");
        public static int Occludable = UnityEngine.LayerMask.GetMask("Occludable");
        
        /// <summary>
        /// Player-side targets are enemy hitboxes, destructibles and the NoAutoCollisions layer;
        /// the NonDestructible variants below keep only the opposing hitbox layer.
        /// </summary>
        public static int PlayerAttackables = UnityEngine.LayerMask.GetMask("EnemyHitbox", "Destructible", "NoAutoCollisions");
        public static int EnemyAttackables = UnityEngine.LayerMask.GetMask("PlayerHitbox", "Destructible");
        public static int PlayerAttackablesNonDestructible = UnityEngine.LayerMask.GetMask("EnemyHitbox");
        public static int EnemyAttackablesNonDestructible = UnityEngine.LayerMask.GetMask("PlayerHitbox");

        public static int IslandBounds = UnityEngine.LayerMask.GetMask("IslandBounds");
        public static int GroundCheck = UnityEngine.LayerMask.GetMask("GroundCheck");
        public static int Ground = UnityEngine.LayerMask.GetMask("Ground");

        public static int Unwalkables =
            UnityEngine.LayerMask.GetMask("IslandBounds", "Default", "Projectile");

        public static int PlayerWallCheckCollidables =
            UnityEngine.LayerMask.GetMask("Default", "IslandBounds", "PlayerHitbox", "Projectile");

        public static int CombinedExample = UnityEngine.LayerMask.GetMask("Grassland", "Desert");

        //This gets only the index for the layermask, not the actual bitmask
        public static int WallColliders = UnityEngine.LayerMask.NameToLayer("IslandBounds");
        public static int DefaultNameCompare = UnityEngine.LayerMask.NameToLayer("Default");
        public static int navMesh = UnityEngine.LayerMask.NameToLayer("NavMesh");
        public static int blockPlayersOnly = UnityEngine.LayerMask.NameToLayer("BlockPlayerOnly");
        public static int GroundCheckLayerName = UnityEngine.LayerMask.NameToLayer("GroundCheck");

        public static int Interactables = UnityEngine.LayerMask.GetMask("Interactable");
        public static int unitSpawners = UnityEngine.LayerMask.GetMask("UnitSpawner");

        /// <summary>
        /// StartMonsterAttack picks chargerBlocks by default, sideScrollerBlocks for x-axis-only
        /// units and wallMovementBlocks for flying units, and uses wallMovementBlocks for every
        /// jump check.
        /// </summary>
        public static int wallMovementBlocks = UnityEngine.LayerMask.GetMask("Default", "BlockPlayerOnly");
        public static int chargerBlocks = UnityEngine.LayerMask.GetMask("Default", "BlockPlayerOnly", "IslandBounds");

        public static int sideScrollerBlocks = UnityEngine.LayerMask.GetMask("Default", "IslandBounds");

        public static int MovingEntities = UnityEngine.LayerMask.GetMask("PlayerHitbox", "EnemyHitbox");
        public static int NoAutoCollisions = UnityEngine.LayerMask.GetMask("NoAutoCollisions");
        public static int NoAutoCollisionsLayer = UnityEngine.LayerMask.NameToLayer("NoAutoCollisions");

        public static int ProjectileLayer = UnityEngine.LayerMask.NameToLayer("Projectile");

        /// <summary>
        /// Player-controlled units and player-owned proxies get PlayerAttackables; every other
        /// source gets EnemyAttackables, which covers player hitboxes and destructibles.
        /// </summary>
        public static int GetAttackableTargets(GameEntity source) {
            if (source.isPlayerControlled || source.isPlayerOwnedProxy) {
                return PlayerAttackables;
            }
            return EnemyAttackables;
        }
    }

    public static class AppID
    {
        //Switch app IDs
        public const ulong SwitchGame = 0UL;
        public const ulong SwitchDemo = 0UL;
    }

    /// <summary>
    /// Shared string ids for tweens, so code that names a tween and code that refers to it by id
    /// use one constant and stay matched when a value here changes.
    /// </summary>
    public static class DoTweenNameID
    {
        //Overworld Camera
        public const string autoSavePromptTween = "AutoSavePrompt";
        public const string cameraFovTweens = "CameraFOV";
        public const string cameraOffsetTweens = "CameraOffset";
        public const string cameraRotationTweens = "CameraRotation";
        public const string cameraMovementTweens = "CameraMovement";
        public const string sceneZoneCameraBlendSeq = "sceneZoneCameraBlendSeq";
        public const string UIScaleAnimSeq = "UIScaleAnimSeq";
        public const string worldUIButtonCrossFadeTween = "worldUIButtonCrossFadeTween";
        public const string letterBoxTweenSeq = "letterBoxTweenSeq";
        public const string infinityEnvironmentTweens = "InfinityEnvironmentTweens";
        public const string cutSceneFastForwardTween = "CutSceneFastForwardTween";
        public const string videoSkipDecayTween = "VideoSkipDecayTween";
        public const string videoSubtitlesTween = "VideoSubtitlesTween";
        public const string mapMarkerClearTween = "MapMarkerClearTween";
        public const string infinityTimerTween = "InfinityTimerTween";
        public const string inventoryAllowOtherUserWaitTween = "InventoryAllowOtherUserWaitTween";
        public const string sceneZoneMapTextColorBlendTween = "SceneZoneMapTextColorBlendTween";
        public const string sceneZoneMapAdjustColorFlagTween = "SceneZoneMapAdjustColorFlagTween";
        public const string playerShadowReflectionTween = "PlayerShadowReflectionTween";
        public const string bossDeathSlowMotionTimeScaleTween = "BossDeathSlowMotionTimeScaleTween";
        public const string transitionClearSoundsTween = "TransitionClearSoundsTween";
    }
}
