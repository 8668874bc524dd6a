/*
 * Game component storing a single integer counter value per entity.
 */
using Entitas;

[Game]
public class DashAttackUnlockedCounterComponent : IComponent
{
    public int value;
}
