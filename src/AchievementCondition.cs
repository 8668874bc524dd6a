/// <summary>
/// Enumerates fourteen achievement condition kinds, numbered 0 to 13 in the order declared, with
/// NONE as the zero default.
/// </summary>
public enum AchievementCondition
{
    NONE,
    DEFEAT_ENEMIES,
    OBTAIN_GOLD,
    ATTAIN_LEVEL,
    COMPLETE_QUESTS_COUNT,
    COMPLETE_DUNGEONS_COUNT,
    OPEN_CHESTS_COUNT,
    OBTAIN_SPELLS_COUNT,
    DEAL_DAMAGE_TOTAL,
    WANTED_POSTERS_COMPLETED,
    PUZZLES_COMPLETED,
    OBTAIN_EQUIPMENT,
    OBTAIN_SHIP_BLUEPRINTS,
    FIND_HIDDEN_ITEMS,
}
