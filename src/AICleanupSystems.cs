/// <summary>
/// Names the "AI" context attribute and wraps DestroyDestroyedAISystem in a Feature that registers
/// it on construction.
/// </summary>
public sealed class AIAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public AIAttribute() : base("AI") {
    }
}


public sealed class AICleanupSystems : Feature {
    public AICleanupSystems(Contexts contexts) {
        Add(new DestroyDestroyedAISystem(contexts));
    }
}
