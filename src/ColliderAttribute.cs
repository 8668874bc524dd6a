/// <summary>
/// Tags components for the "Collider" context; the name handed to the base identifies that context.
/// </summary>
public sealed class ColliderAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public ColliderAttribute() : base("Collider") {
    }
}
