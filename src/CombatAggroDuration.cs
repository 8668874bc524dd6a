/*
 * Game component storing a single float aggro duration value.
 */
using Entitas;

[Game]
public class CombatAggroDuration : IComponent
{
    public float value;
}
