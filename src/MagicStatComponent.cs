/*
 * Wraps an IntStat from the Gardaro namespace as a Game component.
 */
using Entitas;
using Gardaro;

[Game]
public class MagicStatComponent : IComponent {
    public IntStat stat;
}
