/// <summary>
/// How UnitTintHandler applies a tint.
/// </summary>
public enum TintType
{
    NORMAL,
    FLASH,
    FLASH_HIT,
    PULSE,
    FLASH_DARK,
    SHIP_DEATH,
    FLASH_AND_FADE_OUT,
    RESET,
    RESET_IMMEDIATE,
    REMOVE,
    ADD,
}
