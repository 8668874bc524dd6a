/// <summary>
/// Tags component classes for the context named "GameState" by passing that name to the Entitas
/// context attribute base.
/// </summary>
public sealed class GameStateAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {
    public GameStateAttribute() : base("GameState") {
    }
}
