/// <summary>
/// Change reported by a stack's event relay.
/// </summary>
public enum StackEventType
{
    PUSH,
    POP,
    CHANGE,
}
