/// <summary>
/// Why a player is moving between two places.
/// </summary>
public enum TransitionType
{
    TOLANDWATER,
    ENTERSHIP,
    PLAYER_OUT,
    OutOfBuilding,
}
