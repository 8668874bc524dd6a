/// <summary>
/// Kind of enemy unit: a monster (BaseEnemy) or a ship (BaseShipEnemy).
/// </summary>
public enum UnitType
{
    Monster,
    Ship,
}
