/*
 * Game component with one float counter; nothing here resets or clamps it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class HealthRegenTickCounterComponent : IComponent {
    public float value;
}
