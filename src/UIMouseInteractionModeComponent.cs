using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Unique flag: its presence switches the UI to mouse interaction.
/// </summary>
[GUI]
[Unique]
public class UIMouseInteractionModeComponent : IComponent
{
}
