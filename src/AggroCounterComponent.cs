using Entitas;

/// <summary>
/// Aggro counters held separately for p1 and p2.
/// </summary>
[AI]
public class AggroCounterComponent : IComponent
{
    public int p1AggroCounter;
    public int p2AggroCounter;
}
