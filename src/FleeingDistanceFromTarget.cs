/*
 * Stores a single float per Game entity; nothing here checks its range or unit.
 */
using Entitas;

[Game]
public class FleeingDistanceFromTarget : IComponent {
    public float value;
}
