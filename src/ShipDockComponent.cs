/*
 * Game component referencing a ShipDockBehaviour in value.
 */
using Entitas;

[Game]
public class ShipDockComponent : IComponent
{
    public ShipDockBehaviour value;
}
