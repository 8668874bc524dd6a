/// <summary>
/// Player modifiers a tavern tales encounter applies.
/// </summary>
public enum TavernTalesModifierType
{
    PLAYER_MAXHEALTH_PERCENTAGE_ADJUSTMENT,
    PLAYER_MOVESPEED_PERCENTAGE,
    PLAYER_ROLL_COOLDOWN_MILLISECONDS,
}
