/*
 * Game component storing a single float value.
 */
using Entitas;

[Game]
public class ShipCannonRotationDeltaComponent : IComponent 
{
    public float value;
}
