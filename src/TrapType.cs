/// <summary>
/// Kind of trap.
/// </summary>
public enum TrapType
{
}
