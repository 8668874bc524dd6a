/// <summary>
/// Player slots by player id: the first player and the second.
/// </summary>
public enum GamePlayer
{
    SOLID_SNAKE = 0,
    MINA = 1,
}
