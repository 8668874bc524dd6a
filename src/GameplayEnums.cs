/*
 * Holds the enums used across gameplay. Most are plain choices numbered from zero, and those
 * marked [Flags] use one bit per member so that members can be combined with bitwise OR.
 */
using System;

public enum GunReloadStatus
{
    reloadingBullet,
    reloadingClip,
    /// <summary>
    /// none is the last member, so a default-initialised GunReloadStatus reads as reloadingBullet
    /// and not as none.
    /// </summary>
    none
}

public enum HealEffectCalcType
{
    ATTACK_STAT,
    FLAT_VALUE,
    MAX_HEALTH_PERCENTAGE
}

public enum HitboxType
{
    NONE,
    RADIAL,
    BOX,
    SECTOR
}

public enum InteractableAcceptDenyState
{
    Unset,
    Accept,
    Deny
}

[Flags]
public enum InteractableTriggerType
{
    /// <summary>
    /// NONE is 0, so it means no trigger at all; ON_INTERACT | ON_TRIGGERENTER gives 3.
    /// </summary>
    NONE = 0,
    ON_INTERACT = 1 << 0,
    ON_TRIGGERENTER = 1 << 1
}

public enum LocalizedCategories
{
    Script = 1574624251
}

public enum LootTableHashEnum
{
    Base_Reward = 488952462,
    Base_MagicCrystal_Reward = -915630081
}

public enum MapRegion
{
    None,
    Catuga,
    PawmanIslands,
    LongIsland,
    Twilight,
    PurricadeIsland,
    Purvanna,
    SkinnyIsland,
    Sunset,
    StraitsIslands,
    SandyIsland,
    LovePurrIsland,
    Furtigua,
    FurggyIsland,
    TwinsIslands,
    CodeIsland
}

/// <summary>
/// The explicit values skip 1, so casting the int 1 to this enum gives no named member.
/// </summary>
public enum MeleeAttackType
{
    RADIAL = 0,
    CHARGE = 2,
    JUMPER = 3
}

public enum MessagePanelPromptPlayersConnectionState
{
    NONE,
    PROMPT_2PLAYERS,
    PROMPT_CONNECTCONTROLLERS,
    PROMPT_RECONNECT_CONTROLLER
}

[Serializable]
[Flags]
public enum MewGameFlags
{
    None = 0,
    NineLives = 1 << 0,
    FastFurwards = 1 << 1,
    RufferEnemies = 1 << 2,
    NakedPaws = 1 << 3,
    LevelOne = 1 << 4,
    PurreMagic = 1 << 5,
    NoUpgrades = 1 << 6,
    FurriendlyShip = 1 << 7,
    /// <summary>
    /// All is 255, the sum of the eight bits 1 through 128, which is every flag above.
    /// </summary>
    All = 255
}

public enum MonsterMovementType
{
    REGULAR,
    DASH,
    TELEPORT,
    STATIONARY,
    X_AXIS
}

[Flags]
public enum MonsterTraitsTypes
{
    None = 0,
    /// <summary>
    /// The bits begin at 1 &lt;&lt; 4 (16), so the lowest four bits are unused here.
    /// </summary>
    BOSS = 1 << 4,
    NOFLINCH = 1 << 5,
    NOKNOCKBACK = 1 << 6,
    NoFlashWhenHit = 1 << 7,
    NOSHAKE = 1 << 8,
    NOATTACKFLINCH = 1 << 9
}

[Serializable]
public enum ParagraphDuration
{
    Short,
    Medium,
    Long
}

public enum PauseCommand
{
    Pause,
    Unpause
}

[Flags]
public enum PauseFlags
{
    None = 0,
    TimeScale = 1 << 0,
    PlayerAI = 1 << 1,
    CompanionAI = 1 << 2,
    NPCAI = 1 << 3,
    MonsterAI = 1 << 4,
    Audio = 1 << 5,
    /// <summary>
    /// Half is 30, that is 2 + 4 + 8 + 16, the four AI bits without TimeScale or Audio; Full is 63,
    /// all six bits; FullWithoutAudio is 31, all but Audio (32).
    /// </summary>
    Half = 30,
    Full = 63,
    FullWithoutAudio = 31
}

public enum PressMode
{
    Regular,
    Short,
    Long
}

public enum ProjectileHomingNoTargetFoundMovementType
{
    TARGET_SOURCE,
    STRAIGHT_MOVEMENT
}

public enum ProjectileMovementType
{
    STRAIGHT,
    LOBBING,
    HOMING,
    ARCING
}

public enum RangeType
{
    MELEE,
    RANGED
}

public enum SaveAreaType
{
    NONE,
    SAVEPARROT,
    PORTALSAVEZONE,
    SAVESPAWNPOINT_OR_AUTOSAVEZONE
}

public enum SaveGameDifficulty
{
    EASY,
    NORMAL
}

public enum SaveGameType
{
    MANUAL_SAVE,
    AUTO_SAVE
}

/// <summary>
/// None comes last with value 6, so a default-initialised field reads as TransitIntroStart and not
/// as None.
/// </summary>
public enum SceneChangeStatus
{
    TransitIntroStart,
    TransitIntroEnd,
    Loading,
    TransitOutroStart,
    TransitOutroEnd,
    OverworldForceReloadCompleted,
    /// <summary>
    /// No transition under way.
    /// </summary>
    None
}

public enum SceneCommand
{
    Push,
    Pop,
    Reset
}

public enum SceneType
{
    None,
    Overworld,
    Cave
}
