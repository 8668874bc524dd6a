/*
 * Game component storing a current float value alongside a goal value.
 */
using Entitas;

[Game]
public class TiltSpeedComponent : IComponent
{
    public float value;
    public float goal;
}
