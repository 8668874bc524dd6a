/*
 * Game component storing the current sensor radius as a float.
 */
using Entitas;

[Game]
public class CurrentSensorRadius : IComponent
{
    public float value;
}
