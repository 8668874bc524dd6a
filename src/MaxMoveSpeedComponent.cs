/*
 * Three float speeds kept side by side: current, actual and original.
 */
using Entitas;
using Gardaro;

[Game]
public class MaxMoveSpeedComponent : IComponent {
    public float current;
    public float actual;
    public float original;
}
