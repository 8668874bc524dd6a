/// <summary>
/// Marks component classes as belonging to the context named "View".
/// </summary>
public sealed class ViewAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public ViewAttribute() : base("View") {
    }
}
