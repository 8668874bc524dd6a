/*
 * Game component attaching an AdvancedStats modifier collection to an entity.
 */
using Entitas;

[Game]
public class AdvancedStatModifiersComponent : IComponent
{
    public AdvancedStats value;
}
