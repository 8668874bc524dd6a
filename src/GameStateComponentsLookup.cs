/*
 * Gives each game-state component a fixed integer index and keeps two parallel tables that turn
 * that index into a display name and a runtime type. The named constants, componentNames and
 * componentTypes share one ordering, so a single index picks matching entries from both arrays.
 */
using ProjectStar;
public static class GameStateComponentsLookup {

    /// <summary>
    /// The indices run from 0 to 17 with no gaps, and each must equal its entry's position in both
    /// arrays.
    /// </summary>
    public const int CoOpMode = 0;
    public const int Crystal = 1;
    public const int CrystalListener = 2;
    public const int Destroyed = 3;
    public const int Experience = 4;
    public const int ExperienceListener = 5;
    public const int GameJustCompleted = 6;
    public const int GameStateDestroyedListener = 7;
    public const int Gold = 8;
    public const int GoldListener = 9;
    public const int InGame = 10;
    public const int LastOverworldPortalLocation = 11;
    public const int Level = 12;
    public const int LevelListener = 13;
    public const int PauseCommand = 14;
    public const int Pause = 15;
    public const int QuestFastForwardData = 16;
    public const int SpellItemData = 17;

    /// <summary>
    /// This equals the number of entries in each array and is one past the highest index, 17.
    /// </summary>
    public const int TotalComponents = 18;

    /// <summary>
    /// Names are looked up by index; for example, componentNames[Gold] is componentNames[8], which
    /// is "Gold".
    /// </summary>
    public static readonly string[] componentNames = {
        "CoOpMode",
        "Crystal",
        "CrystalListener",
        "Destroyed",
        "Experience",
        "ExperienceListener",
        "GameJustCompleted",
        "GameStateDestroyedListener",
        "Gold",
        "GoldListener",
        "InGame",
        "LastOverworldPortalLocation",
        "Level",
        "LevelListener",
        "PauseCommand",
        "Pause",
        "QuestFastForwardData",
        "SpellItemData"
    };

    /// <summary>
    /// The order must match componentNames exactly; for example, PauseCommand = 14 gives
    /// PauseCommandComponent and Pause = 15 gives PauseComponent.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(CoOpModeComponent),
        typeof(CrystalComponent),
        typeof(CrystalListenerComponent),
        typeof(DestroyedComponent),
        typeof(ExperienceComponent),
        typeof(ExperienceListenerComponent),
        typeof(GameJustCompletedComponent),
        typeof(GameStateDestroyedListenerComponent),
        typeof(GoldComponent),
        typeof(GoldListenerComponent),
        typeof(InGameComponent),
        typeof(LastOverworldPortalLocationComponent),
        typeof(LevelComponent),
        typeof(LevelListenerComponent),
        typeof(PauseCommandComponent),
        typeof(PauseComponent),
        typeof(QuestFastForwardDataComponent),
        typeof(SpellItemDataComponent)
    };
}
