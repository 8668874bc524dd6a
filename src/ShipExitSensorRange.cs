/*
 * Game component storing a single float range value.
 */
using Entitas;

[Game]
public class ShipExitSensorRange : IComponent 
{
	public float value;
}
