/*
 * Per-entity heal settings, with an isHealing flag stored beside them.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class HealerComponent : Entitas.IComponent {
    public float healFactor;
    public int healFixedValue;
    public float healInterval;
    public bool isHealing;
}
