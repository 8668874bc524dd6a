/*
 * Game component holding an IntStat from the Gardaro namespace.
 */
using Gardaro;
using Entitas;

[Game]
public class StrengthStatComponent : IComponent
{
    public IntStat stat;
}
