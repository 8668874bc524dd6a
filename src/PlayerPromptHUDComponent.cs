/*
 * Holds the PlayerPromptHUD on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class PlayerPromptHUDComponent : IComponent
{
    public PlayerPromptHUD value;
}
