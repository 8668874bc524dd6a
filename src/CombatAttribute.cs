/*
 * Marks components as belonging to the Combat context by passing that name to ContextAttribute.
 */
using Entitas.CodeGeneration.Attributes;
public sealed class CombatAttribute : ContextAttribute {
    public CombatAttribute() : base("Combat") {
    }
}
