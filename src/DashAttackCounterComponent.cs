/*
 * Game component storing the integer doAttackHitCounter for dash attacks.
 */
using Entitas;

[Game]
public class DashAttackCounterComponent : IComponent
{
    public int doAttackHitCounter;
}
