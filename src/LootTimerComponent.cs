/*
 * Entitas component storing an index plus elapsed and goal float values.
 */
using Entitas;
//----------------------------------------------------------------------
[Game]
public class LootTimerComponent : IComponent
{
    public int currIndex;
    public float elapsed;
    public float goal;
}
