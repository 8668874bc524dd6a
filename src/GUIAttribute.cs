/*
 * Marks components as belonging to the context named "GUI" through Entitas's ContextAttribute.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class GUIAttribute : ContextAttribute {

    public GUIAttribute() : base("GUI") {
    }
}
