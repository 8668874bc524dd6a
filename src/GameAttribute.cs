/*
 * Marks components as belonging to the generated Entitas context named "Game".
 */
using Entitas.CodeGeneration.Attributes;

public sealed class GameAttribute : ContextAttribute
{
    public GameAttribute() : base("Game")
    {
    }
}
